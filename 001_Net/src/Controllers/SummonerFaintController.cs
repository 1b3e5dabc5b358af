using Common.StaticInfo;
using Effect;

namespace Controllers
{
    /// <summary>
    /// How many more turns a summoner stays fainted, shown by the faint effect while any remain.
    /// </summary>
    public class SummonerFaintController
    {
        private readonly Actor _summoner;
        private int _effectSerial;

        public SummonerFaintController(Actor summoner)
        {
            _summoner = summoner;
        }

        public void SetFaintTurn(int faintTurn)
        {
            if (faintTurn > 0 && _effectSerial == 0)
            {
                _effectSerial = EffectManager.Instance.Attach(_summoner.gameObject,
                    StaticInfoManager.Instance.EffectInfo.SummonerFaintEffectPath?.GetValue());
            }
            else if (faintTurn <= 0)
            {
                EffectManager.Instance.Detach(_effectSerial);
                _effectSerial = 0;
            }
        }
    }
}
