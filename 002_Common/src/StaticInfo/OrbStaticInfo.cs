using Common.StaticData;

namespace Common.StaticInfo {
    /// <summary>
    /// Orb rows with their grade rates worked out from the card counts, since the rates are not
    /// stored in the data.
    /// </summary>
    public class OrbStaticInfo : StaticInfo<int, OrbInfo> {
        public OrbStaticInfo(string path) : base(path) {
        }

        protected override void PreAddInfo(OrbInfo info) {
            info.CommonRate = (float)info.CommonCount / info.TotalNumCard;
            info.RareRate = (float)info.RareCount / info.TotalNumCard;
            info.EpicRate = (float)info.EpicCount / info.TotalNumCard;
            info.LegenedaryRate = (float)info.LegendaryCount / info.TotalNumCard;
        }
    }
}
