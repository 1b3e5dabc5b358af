/*
 * Central singleton registry of the static game-data containers, each bound to a resource file
 * path relative to a root folder. The private constructor uses reflection to sort every container
 * field into one of three lists by the interface its object implements, so Init can load them all
 * in one pass without naming each one. Callers must run Init with the root path before reading
 * data. The public members then expose either whole keyed containers or the single object a
 * SpecificInfo holds. A few helper methods derive values, such as an orb level or a tier grade,
 * from an Elo score.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Common.StaticData;
using Common.StaticData.Actor;
using Common.StaticData.ComboAction;
using Common.StaticData.Mission;
using Common.StaticData.MysticOrbLevelTable;
using Common.StaticData.Ranking;
using Common.StaticData.Shop;
using Common.StaticData.Skill;
using Common.StaticData.SlingAction;
using Common.StaticData.SummonerAction;
using Common.StaticData.Tooltip;
using Common.Types;
using Common.Utility;
using EffectInfo = Common.StaticData.EffectInfo;
using SoundInfo = Common.StaticData.SoundInfo;
using EventInfo = Common.StaticData.Shop.EventInfo;
using Cube = Common.StaticData.Cube;

namespace Common.StaticInfo {
    public sealed class StaticInfoManager {
        /// <summary>
        /// Lock object that guards the first creation of the singleton in Instance.
        /// </summary>
        private static readonly object SyncRoot = new object();

        /// <summary>
        /// Marked volatile so that a thread taking the lock-free path in Instance sees a fully
        /// constructed manager once another thread has published it.
        /// </summary>
        private static volatile StaticInfoManager _instance;

        /// <summary>
        /// These three lists are filled only by the constructor's reflection pass and read by Init.
        /// The list fields themselves implement none of the three interfaces, so the reflection
        /// pass skips them.
        /// </summary>
        private List<IStaticInfo> _staticInfos = new List<IStaticInfo>();
        private List<ISpecificInfo> _specificInfos = new List<ISpecificInfo>();
        private List<IStaticTableInfo> _staticTableInfos = new List<IStaticTableInfo>();

        // Static Info
        readonly StaticInfo<int, MoveInfo> _moveInfo = new StaticInfo<int, MoveInfo>("MoveInfo.xml");
        readonly StaticInfo<int, ActorInfo> _actorInfo = new StaticInfo<int, ActorInfo>("ActorInfo.xml");
        readonly StaticInfo<int, ComboActionInfo> _comboActionInfo =
            new StaticInfo<int, ComboActionInfo>("ComboActionInfo.xml");
        readonly StaticInfo<int, SlingActionInfo> _slingActionInfo =
            new StaticInfo<int, SlingActionInfo>("SlingActionInfo.xml");
        readonly StaticInfo<int, SummonerActionInfo> _summonerActionInfo =
            new StaticInfo<int, SummonerActionInfo>("SummonerActionInfo.xml");
        readonly StaticInfo<int, SkillInfo> _skillInfo = new StaticInfo<int, SkillInfo>("SkillInfo.xml");
        /// <summary>
        /// Built as the OrbStaticInfo subclass while typed as the base class. Registration still
        /// works because the constructor tests the runtime object, not the field's declared type.
        /// </summary>
        readonly StaticInfo<int, OrbInfo> _orbInfo = new OrbStaticInfo("OrbInfo.json");
        readonly StaticInfo<string, ShakeInfo> _shakeInfo = new StaticInfo<string, ShakeInfo>("ShakeInfo.xml");
        readonly StaticInfo<string, BuffInfo> _buffInfo = new StaticInfo<string, BuffInfo>("BuffInfo.xml");
        /// <summary>
        /// Keys need not be ints. This container is keyed by the SizeType enum, like the
        /// ArenaMatchType and ConsumeGrade containers below, so lookups take the enum value
        /// directly.
        /// </summary>
        readonly StaticInfo<SizeType, TeamPushingSpeedInfo> _teamPushingSpeedInfo =
            new StaticInfo<SizeType, TeamPushingSpeedInfo>("TeamPushingSpeedInfo.xml");
        readonly StaticInfo<int, EmotionInfo> _emotionInfo = new StaticInfo<int, EmotionInfo>("EmotionInfo.xml");
        readonly StaticInfo<int, DailyRewardLimitInfo> _dailyRewardLimitInfo =
            new StaticInfo<int, DailyRewardLimitInfo>("MysticOrbLevelTable/DailyRewardLimitInfo.json");
        readonly StaticInfo<int, MatchRewardInfo> _matchRewardInfo =
            new StaticInfo<int, MatchRewardInfo>("MysticOrbLevelTable/MatchRewardInfo.json");
        readonly StaticInfo<int, MinionInfo> _minionInfo = new StaticInfo<int, MinionInfo>("MinionInfo.xml");
        readonly StaticInfo<int, SkillTooltipInfo> _skillTooltipInfo =
            new StaticInfo<int, SkillTooltipInfo>("SkillTooltipInfo.xml");
        readonly StaticInfo<int, MonsterTooltipInfo> _monsterTooltipInfo =
            new StaticInfo<int, MonsterTooltipInfo>("MonsterTooltipInfo.xml");
        readonly StaticInfo<int, MissionInfo> _missionInfo = new StaticInfo<int, MissionInfo>("Mission/MissionInfo.xml");
        readonly StaticInfo<int, MissionRewardInfo> _missionRewardInfo =
            new StaticInfo<int, MissionRewardInfo>("Mission/MissionRewardInfo.json");
        readonly StaticInfo<int, PeriodicMissionInfo> _periodicMissionInfo =
            new StaticInfo<int, PeriodicMissionInfo>("Mission/PeriodicMissionInfo.json");
        readonly StaticInfo<int, SummonerDirectingInfo> _summonerDirectingInfo =
            new StaticInfo<int, SummonerDirectingInfo>("SummonerDirectingInfo.xml");
        readonly StaticInfo<int, SummonerSkillLevelUpInfo> _summonerSkillLevelUpInfo =
            new StaticInfo<int, SummonerSkillLevelUpInfo>("SummonerSkillLevelUpInfo.json");
        readonly StaticInfo<int, ProductInfo> _shopProductInfo =
            new StaticInfo<int, ProductInfo>("Shop/ProductInfo.json");
        readonly StaticInfo<int, EventInfo> _shopEventInfo = new StaticInfo<int, EventInfo>("Shop/EventInfo.json");
        readonly StaticInfo<int, CashProductInfo> _shopCashProductInfo =
            new StaticInfo<int, CashProductInfo>("Shop/CashProductInfo.json");
        readonly StaticInfo<ArenaMatchType, ElixirMatchInfo> _elixirMatchInfo =
            new StaticInfo<ArenaMatchType, ElixirMatchInfo>("ElixirMatchInfo.xml");
        readonly StaticInfo<ConsumeGrade, CubeUIInfo> _cubeUIInfo =
            new StaticInfo<ConsumeGrade, CubeUIInfo>("Cube/CubeUIInfo.json");
        readonly StaticInfo<int, AdsRewardInfo> _adsRewardInfo = new StaticInfo<int, AdsRewardInfo>("AdsRewardInfo.json");
        readonly StaticInfo<int, Cube.DisplayInfo> _cubeDisplayInfo = new StaticInfo<int, Cube.DisplayInfo>("Cube/CubeDisplayInfo.json");
        readonly StaticInfo<int, MakeCubeRewardInfo> _makeCubeRewardInfo = new StaticInfo<int, MakeCubeRewardInfo>("Mission/MakeCubeRewardInfo.json");

        readonly VAStaticInfoList<VisualEffectInfo> _visualEffectInfo =
            new VAStaticInfoList<VisualEffectInfo>("VisualEffectInfoList.xml", "Visual");
        readonly VAStaticInfoList<AudioEffectInfo> _audioEffectInfo =
            new VAStaticInfoList<AudioEffectInfo>("AudioEffectInfoList.xml", "Audio");

        // Specific Info
        readonly SpecificInfo<MpInfo> _mpInfo = new SpecificInfo<MpInfo>("MpInfo.xml");
        /// <summary>
        /// SpecificInfo fields hold one object per file. Their properties below return the result
        /// of Get() instead of the container.
        /// </summary>
        readonly SpecificInfo<EffectInfo> _effectInfo = new SpecificInfo<EffectInfo>("EffectInfo.xml");
        readonly SpecificInfo<ArrowInfo> _arrowInfo = new SpecificInfo<ArrowInfo>("ArrowInfo.xml");
        readonly SpecificInfo<DirectingInfo> _directingInfo = new SpecificInfo<DirectingInfo>("DirectingInfo.xml");
        readonly SpecificInfo<LevelUpInfoList> _levelUpInfoList =
            new SpecificInfo<LevelUpInfoList>("LevelUpInfo.json");
        readonly SpecificInfo<NormalHitInfo> _normalHitInfo =
            new SpecificInfo<NormalHitInfo>("NormalHitInfo.xml");
        readonly SpecificInfo<SoundInfo> _soundInfo = new SpecificInfo<SoundInfo>("SoundInfo.xml");
        readonly SpecificInfo<DamageInfo> _damageInfo = new SpecificInfo<DamageInfo>("DamageInfo.xml");
        readonly SpecificInfo<ColorInfo> _colorInfo = new SpecificInfo<ColorInfo>("ColorInfo.xml");
        readonly SpecificInfo<MatchRewardFixedInfo> _matchRewardFixedInfo =
            new SpecificInfo<MatchRewardFixedInfo>("MatchRewardFixedInfo.json");
        readonly SpecificInfo<GameLogicInfo> _gameLogicInfo =
            new SpecificInfo<GameLogicInfo>("GameLogicInfo.json");
        readonly SpecificInfo<EloInfo> _eloInfo = new SpecificInfo<EloInfo>("MysticOrbLevelTable/EloInfo.json");
        readonly SpecificInfo<IntroInfo> _introInfo = new SpecificInfo<IntroInfo>("IntroInfo.xml");
        readonly SpecificInfo<MakeCubeInfo> _makeCubeInfo =
            new SpecificInfo<MakeCubeInfo>("Cube/MakeCubeInfo.json");
        readonly SpecificInfo<StageInfo> _stageInfo = new SpecificInfo<StageInfo>("StageInfo.xml");
        /// <summary>
        /// A SpecificInfo can wrap any single object. Here it is a dictionary mapping an int key to
        /// a list of fixed cube entries, loaded as one unit from one file.
        /// </summary>
        readonly SpecificInfo<Dictionary<int, List<FixedCubeInfo>>> _fixedCubeInfo =
            new SpecificInfo<Dictionary<int, List<FixedCubeInfo>>>("Cube/FixedCubeInfo.json");
        readonly SpecificInfo<WinEloMatchRewardInfo> _winEloMatchRewardInfo
            = new SpecificInfo<WinEloMatchRewardInfo>("Mission/WinELOMatchRewardInfo.json");
        readonly SpecificInfo<TierLeagueInfo> _tierLeagueInfo =
            new SpecificInfo<TierLeagueInfo>("Ranking/TierLeagueInfo.json");

        // Static Table Info
        readonly StaticTableInfo<IntegerKeyType, ActorTable> _actorTable =
            new StaticTableInfo<IntegerKeyType, ActorTable>("ActorTableInfo.json");
        /// <summary>
        /// Table paths are joined to Init's root by plain concatenation in StaticTableInfo.Init. A
        /// root of "Data" would give "DataComboActionTableInfo.json", so the root needs its
        /// trailing separator.
        /// </summary>
        readonly StaticTableInfo<ActionKeyType, ComboActionParam> _comboActionTable =
            new StaticTableInfo<ActionKeyType, ComboActionParam>("ComboActionTableInfo.json");
        readonly StaticTableInfo<ActionKeyType, SlingActionParam> _slingActionTable =
            new StaticTableInfo<ActionKeyType, SlingActionParam>("SlingActionTableInfo.json");
        readonly StaticTableInfo<IntegerKeyType, SummonerActionParam> _summonerActionTable =
            new StaticTableInfo<IntegerKeyType, SummonerActionParam>("SummonerActionTableInfo.json");
        readonly StaticTableInfo<SkillKeyType, SkillTable> _skillTable =
            new StaticTableInfo<SkillKeyType, SkillTable>("SkillTableInfo.json");
        readonly StaticTableInfo<BuffKeyType, BuffTable> _buffTable =
            new StaticTableInfo<BuffKeyType, BuffTable>("BuffTableInfo.json");
        readonly StaticTableInfo<IntegerKeyType, MinionTable> _minionTable =
            new StaticTableInfo<IntegerKeyType, MinionTable>("MinionTableInfo.json");

        /// <summary>
        /// Double-checked locking. The outer null test avoids taking the lock after creation, and
        /// the inner test stops a thread that waited on the lock from building a second manager.
        /// Construction only registers containers; no data is loaded until Init runs.
        /// </summary>
        public static StaticInfoManager Instance {
            get {
                if (_instance == null) {
                    lock (SyncRoot) {
                        if (_instance == null)
                            _instance = new StaticInfoManager();
                    }
                }

                return _instance;
            }
        }

        /// <summary>
        /// Set by Init to the root it was last given.
        /// </summary>
        public string ResourcePath;

        /// <summary>
        /// Field initializers have already run when this body executes, so GetValue returns each
        /// container object. Each non-public instance field whose value implements IStaticInfo,
        /// ISpecificInfo or IStaticTableInfo joins the matching list. The tests run in that order,
        /// so an object implementing more than one lands only in the first. A new container needs
        /// only a field declaration to be loaded by Init, plus a property if callers must reach it.
        /// Reflection does not promise declaration order, so load order within a list should not be
        /// relied on.
        /// </summary>
        StaticInfoManager() {
            foreach (var it in GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)) {
                var info = it.GetValue(this);
                if (info is IStaticInfo) {
                    _staticInfos.Add(info as IStaticInfo);
                } else if (info is ISpecificInfo) {
                    _specificInfos.Add(info as ISpecificInfo);
                } else if (info is IStaticTableInfo) {
                    _staticTableInfos.Add(info as IStaticTableInfo);
                }
            }
        }

        /// <summary>
        /// Loads every registered container from resourcePath: first the keyed infos, then the
        /// single-object infos, then the tables. The truncate flag is not passed to SpecificInfo
        /// loaders. A loader exception propagates and skips the remaining loaders, leaving those
        /// containers as they were.
        /// </summary>
        public void Init(string resourcePath, bool isBinary = false, bool truncate = true, bool isReload = false) {
            ResourcePath = resourcePath;

            foreach (var it in _staticInfos) {
                it.Init(resourcePath, isBinary, truncate, isReload);
            }

            foreach (var it in _specificInfos) {
                it.Init(resourcePath, isBinary, isReload);
            }

            foreach (var it in _staticTableInfos) {
                it.Init(resourcePath, isBinary, truncate, isReload);
            }
        }

        /// <summary>
        /// Keyed containers are returned whole, and callers look entries up on them.
        /// </summary>
        public StaticInfo<int, ActorInfo> ActorInfos {
            get { return _actorInfo; }
        }

        public StaticInfo<int, ComboActionInfo> ComboActionInfos {
            get { return _comboActionInfo; }
        }

        public StaticInfo<int, SlingActionInfo> SlingActionInfos {
            get { return _slingActionInfo; }
        }

        public StaticInfo<int, SummonerActionInfo> SummonerActionInfos {
            get { return _summonerActionInfo; }
        }

        public StaticInfo<int, MoveInfo> MoveInfos {
            get { return _moveInfo; }
        }

        public StaticInfo<int, SkillInfo> SkillInfos {
            get { return _skillInfo; }
        }

        public StaticInfo<int, OrbInfo> OrbInfos {
            get { return _orbInfo; }
        }

        public StaticInfo<string, ShakeInfo> ShakeInfos {
            get { return _shakeInfo; }
        }

        public StaticInfo<string, BuffInfo> BuffInfos {
            get { return _buffInfo; }
        }

        public StaticInfo<int, EmotionInfo> EmotionInfos {
            get { return _emotionInfo; }
        }

        public StaticInfo<int, DailyRewardLimitInfo> DailyRewardLimitInfos {
            get { return _dailyRewardLimitInfo; }
        }

        public StaticInfo<int, MinionInfo> MinionInfos {
            get { return _minionInfo; }
        }

        public StaticInfo<int, SkillTooltipInfo> SkillTooltipInfos {
            get { return _skillTooltipInfo; }
        }

        public StaticInfo<int, MonsterTooltipInfo> MonsterTooltipInfos {
            get { return _monsterTooltipInfo; }
        }

        public StaticInfo<int, MissionInfo> MissionInfos {
            get { return _missionInfo; }
        }

        public StaticInfo<int, MissionRewardInfo> MissionRewardInfos {
            get { return _missionRewardInfo; }
        }

        public StaticInfo<int, PeriodicMissionInfo> PeriodicMissionInfos {
            get { return _periodicMissionInfo; }
        }

        public StaticInfo<int, SummonerDirectingInfo> SummonerDirectingInfos {
            get { return _summonerDirectingInfo; }
        }

        public StaticInfo<int, SummonerSkillLevelUpInfo> SummonerSkillLevelUpInfos {
            get { return _summonerSkillLevelUpInfo; }
        }

        public StaticInfo<int, ProductInfo> ShopProductInfos {
            get { return _shopProductInfo; }
        }

        public StaticInfo<int, EventInfo> ShopEventInfos {
            get { return _shopEventInfo; }
        }

        public StaticInfo<ArenaMatchType, ElixirMatchInfo> ElixirMatchInfos {
            get { return _elixirMatchInfo; }
        }

        public StaticInfo<ConsumeGrade, CubeUIInfo> CubeUIInfos {
            get { return _cubeUIInfo; }
        }

        public StaticInfo<int, AdsRewardInfo> AdsRewardInfos {
            get { return _adsRewardInfo; }
        }

        public StaticInfo<int, Cube.DisplayInfo> CubeDisplayInfos {
            get { return _cubeDisplayInfo; }
        }

        public StaticInfo<int, MakeCubeRewardInfo> MakeCubeRewardInfos {
            get { return _makeCubeRewardInfo; }
        }

        public VAStaticInfoList<VisualEffectInfo> VisualEffectInfos {
            get { return _visualEffectInfo; }
        }

        public VAStaticInfoList<AudioEffectInfo> AudioEffectInfos {
            get { return _audioEffectInfo; }
        }

        /// <summary>
        /// Each single-object property calls Get() on every read rather than caching the result in
        /// this class.
        /// </summary>
        public MpInfo MpInfo {
            get { return _mpInfo.Get(); }
        }

        public EffectInfo EffectInfo {
            get { return _effectInfo.Get(); }
        }

        public ArrowInfo ArrowInfo {
            get { return _arrowInfo.Get(); }
        }

        public DirectingInfo DirectingInfo {
            get { return _directingInfo.Get(); }
        }

        /// <summary>
        /// Both level-up helpers delegate, by monster grade, to the one LevelUpInfoList loaded from
        /// LevelUpInfo.json.
        /// </summary>
        public LevelUpInfo LevelUpInfo(MonsterGrade type, int level) {
            return _levelUpInfoList.Get().Retrieve(type, level);
        }

        public int LevelUpInfoGetMaxLevel(MonsterGrade type) {
            return _levelUpInfoList.Get().GetMaxLevel(type);
        }

        public SoundInfo SoundInfo {
            get { return _soundInfo.Get(); }
        }

        public DamageInfo DamageInfo {
            get { return _damageInfo.Get(); }
        }

        public ColorInfo ColorInfo {
            get { return _colorInfo.Get(); }
        }

        public EloInfo EloInfos {
            get { return _eloInfo.Get(); }
        }

        /// <summary>
        /// Returns the level just below the first entry whose Elo threshold exceeds elo, or the
        /// last entry's level if none does. Example with thresholds 0, 1000, 2000 for levels 1, 2,
        /// 3: elo 1500 stops at the 2000 entry and returns 3 - 1 = 2. Elo 2500 runs off the end and
        /// returns 3. Elo -10 stops at the first entry and returns 0.
        /// </summary>
        public int GetMysticOrbLevel(int elo) {
            // 낮은 Elo에서 높은 Elo 순으로 정렬되어 있다고 가정하고 진행합니다.
            var eloInfoList = _eloInfo.Get().items;
            int index = 0;
            for (; index < eloInfoList.Count; ++index) {
                if (elo < eloInfoList[index].Elo) {
                    return eloInfoList[index].Level - 1;
                }
            }

            // Reached only when elo is at or above every threshold, with index equal to Count. The
            // list needs at least one entry, since index - 1 would otherwise be -1.
            return eloInfoList[index - 1].Level;
        }

        public MatchRewardFixedInfo MatchRewardFixedInfo {
            get { return _matchRewardFixedInfo.Get(); }
        }

        public GameLogicInfo GameLogicInfo {
            get { return _gameLogicInfo.Get(); }
        }

        public MakeCubeInfo MakeCubeInfos {
            get { return _makeCubeInfo.Get(); }
        }

        public StageInfo StageInfo {
            get { return _stageInfo.Get(); }
        }

        /// <summary>
        /// Returns the first WinReward entry whose Level equals mysticOrbLevel, or the default
        /// RewardData value when none matches, so callers must handle a missing level.
        /// </summary>
        public WinEloMatchRewardInfo.RewardData GetWinEloMatchRewards(int mysticOrbLevel) {
            return _winEloMatchRewardInfo.Get().WinReward.Where(x => x.Level == mysticOrbLevel).FirstOrDefault();
        }

        /// <summary>
        /// Same lookup and same no-match result as above, over CompleteReward instead of WinReward.
        /// </summary>
        public WinEloMatchRewardInfo.RewardData GetCompleteEloMatchRewards(int mysticOrbLevel) {
            return _winEloMatchRewardInfo.Get().CompleteReward.Where(x => x.Level == mysticOrbLevel).FirstOrDefault();
        }

        public TierLeagueInfo GetTierLeagueInfo() {
            return _tierLeagueInfo.Get();
        }

        /// <summary>
        /// Walks the grades from lowest to highest threshold and keeps the last grade whose Elo is
        /// at or below elo, stopping at the first threshold above it. With thresholds 0, 500, 1200,
        /// an elo of 800 yields the grade of the 500 entry. An elo below the first threshold, or an
        /// empty list, yields ConsumeGrade.Unknown.
        /// </summary>
        public ConsumeGrade GetTierLeagueGrade(int elo) {
            var resultGrade = ConsumeGrade.Unknown;
            var grades = _tierLeagueInfo.Get().Grades;
            for (int i = 0; i < grades.Count; ++i) {
                // 마지막이 가장 높은 점수입니다.
                if (elo < grades[i].Elo) {
                    break;
                }
                resultGrade = grades[i].Grade;
            }
            return resultGrade;
        }

        /// <summary>
        /// Table properties return the StaticTableInfo container itself. Its indexer and Get throw
        /// StaticInfoNotFoundException for a missing key, while IsExist tests without throwing.
        /// </summary>
        public StaticTableInfo<IntegerKeyType, ActorTable> ActorTable {
            get { return _actorTable; }
        }

        public StaticTableInfo<ActionKeyType, ComboActionParam> ComboActionParamTable {
            get { return _comboActionTable; }
        }

        public StaticTableInfo<ActionKeyType, SlingActionParam> SlingActionParamTable {
            get { return _slingActionTable; }
        }

        public StaticTableInfo<IntegerKeyType, SummonerActionParam> SummonerActionParamTable {
            get { return _summonerActionTable; }
        }

        /// <summary>
        /// Written with global:: because inside this class the bare name SkillTable would resolve
        /// to this property rather than the type. The same holds for BuffTable below.
        /// </summary>
        public StaticTableInfo<SkillKeyType, global::Common.StaticData.Skill.SkillTable> SkillTable {
            get { return _skillTable; }
        }

        public StaticTableInfo<BuffKeyType, global::Common.StaticData.Skill.BuffTable> BuffTable {
            get { return _buffTable; }
        }

        public StaticTableInfo<IntegerKeyType, MinionTable> MinionTable {
            get { return _minionTable; }
        }

        public IntroInfo IntroInfo {
            get { return _introInfo.Get(); }
        }
    }
}
