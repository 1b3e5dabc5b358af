/*
 * Holds five tables, for sling action, combo action, minion, skill and buff, each bound to its
 * JSON file name when the singleton is built. Init loads all five from one root with the same
 * flags, and the properties hand out the held table objects.
 */
using Common.StaticData;
using Common.StaticData.Actor;
using Common.StaticData.ComboAction;
using Common.StaticData.Skill;
using Common.StaticData.SlingAction;

namespace Common.StaticInfo {
    /// <summary>
    /// The per-level tables of the mono mode, which tooltips read instead of StaticInfoManager's
    /// when asked with isMono.
    /// </summary>
    public sealed class MonoStaticInfoManager {
        /// <summary>
        /// Built once, when the type is first used; the private constructor keeps it the only
        /// instance.
        /// </summary>
        static readonly MonoStaticInfoManager _instance = new MonoStaticInfoManager();

        /// <summary>
        /// Only the file name is fixed here; the root comes with each Init call.
        /// </summary>
        readonly StaticTableInfo<ActionKeyType, SlingActionParam> _slingActionTable =
            new StaticTableInfo<ActionKeyType, SlingActionParam>("SlingActionTableInfo.json");
        readonly StaticTableInfo<ActionKeyType, ComboActionParam> _comboActionTable =
            new StaticTableInfo<ActionKeyType, ComboActionParam>("ComboActionTableInfo.json");
        readonly StaticTableInfo<IntegerKeyType, MinionTable> _minionTable =
            new StaticTableInfo<IntegerKeyType, MinionTable>("MinionTableInfo.json");
        readonly StaticTableInfo<SkillKeyType, SkillTable> _skillTable =
            new StaticTableInfo<SkillKeyType, SkillTable>("SkillTableInfo.json");
        readonly StaticTableInfo<BuffKeyType, BuffTable> _buffTable =
            new StaticTableInfo<BuffKeyType, BuffTable>("BuffTableInfo.json");

        MonoStaticInfoManager() {
        }

        public static MonoStaticInfoManager Instance {
            get { return _instance; }
        }

        /// <summary>
        /// Loads the five tables from the same file names as StaticInfoManager's, under this
        /// mode's own root, which must end with '/'.
        /// </summary>
        public void Init(string resourcePath, bool isBinary = false, bool truncate = true, bool isReload = false) {
            // Tables load one after another in this order; if one throws, the tables after it are
            // not loaded by this call, while those before it already hold the new load.
            _slingActionTable.Init(resourcePath, isBinary, truncate, isReload);
            _comboActionTable.Init(resourcePath, isBinary, truncate, isReload);
            _minionTable.Init(resourcePath, isBinary, truncate, isReload);
            _skillTable.Init(resourcePath, isBinary, truncate, isReload);
            _buffTable.Init(resourcePath, isBinary, truncate, isReload);
        }

        /// <summary>
        /// Each property returns the held table itself, not a copy.
        /// </summary>
        public StaticTableInfo<ActionKeyType, SlingActionParam> SlingActionParamTable {
            get { return _slingActionTable; }
        }

        public StaticTableInfo<ActionKeyType, ComboActionParam> ComboActionParamTable {
            get { return _comboActionTable; }
        }

        public StaticTableInfo<IntegerKeyType, MinionTable> MinionTable {
            get { return _minionTable; }
        }

        public StaticTableInfo<SkillKeyType, SkillTable> SkillTable {
            get { return _skillTable; }
        }

        public StaticTableInfo<BuffKeyType, BuffTable> BuffTable {
            get { return _buffTable; }
        }
    }
}
