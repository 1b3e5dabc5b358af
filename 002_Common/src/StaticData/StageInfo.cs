/*
 * Stage selection data read from XML: the single-arena and fallback stage ids, stage ids paired
 * with summoner ids and with casino match levels, and an intro BGM collection. The pair lists
 * become repeated SummonerStage and CasinoMatchStage elements and start empty, so their absence
 * yields empty lists, not null.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Common.StaticData
{
    [Serializable]
    public class StageInfo
    {
        public string SingleArenaStageId;
        public string FallbackStageId;

        [XmlElement("SummonerStage")]
        public List<SummonerStagePair> SummonerId = new List<SummonerStagePair>();

        [XmlElement("CasinoMatchStage")]
        public List<CasinoMatchStagePair> CasinoMatchStages = new List<CasinoMatchStagePair>();

        public IdAudioCollection<string> IntroBgmCollection = new IdAudioCollection<string>();
    }

    [Serializable]
    public class SummonerStagePair
    {
        public int SummonerId;
        public string StageId;
    }

    [Serializable]
    public class CasinoMatchStagePair
    {
        public int Level;
        public string StageId;
    }
}
