/*
 * Holds sound settings read from static data: background music paths per screen, a long set of
 * sound-effect paths for UI and battle events, and a list of sounds keyed by shot grade.
 * XmlSerializer maps each public field to an element of the same name, and only the
 * ShotGradeSounds list overrides that name. Some fields get defaults from constructors or
 * initializers and others do not, so what a missing XML element leaves behind (an empty string, a
 * default object or null) differs from field to field.
 */
using Common.Types;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Common.StaticData
{
    [Serializable]
    public class SoundInfo
    {
        [Serializable]
        public class BgmInfo
        {
            public string LobbyBgmPath;
            public string StoryBgmPath;
            public string StageBgmPath;
            public string ArenaMissionBgmPath;

            /// <summary>
            /// XmlSerializer runs this parameterless constructor before filling fields, so any BGM
            /// element missing from the XML leaves an empty string rather than null.
            /// </summary>
            public BgmInfo()
            {
                LobbyBgmPath = string.Empty;
                StoryBgmPath = string.Empty;
                StageBgmPath = string.Empty;
                ArenaMissionBgmPath = string.Empty;
            }
        }

        [Serializable]
        public class ShotGradeSoundInfo
        {
            public ShotGradeType Type;
            public string Path;

            /// <summary>
            /// Defaults for an entry that omits an element: the grade becomes Amazing and the path
            /// empty.
            /// </summary>
            public ShotGradeSoundInfo()
            {
                Type = ShotGradeType.Amazing;
                Path = string.Empty;
            }
        }

        /// <summary>
        /// Created eagerly so a fresh SoundInfo always has a Bgm object; deserialization assigns a
        /// new one only when a Bgm element is present.
        /// </summary>
        public BgmInfo Bgm = new BgmInfo();
        /// <summary>
        /// None of the SFX path fields from here on has an initializer, so any of them absent from
        /// the XML stays null, unlike the BGM paths, which default to empty strings.
        /// </summary>
        public string MyTurnSfxPath;
        public string EnemyTurnSfxPath;
        public string MultiKillSfxPath;
        public string TimeWarningSfxPath;
        public string TimeOverSfxPath;             
        public string RageModePopupSfxPath;
        public string SkillActiveButtonSfxPath;
        public string SkillInactiveButtonSfxPath;
        public string CommonButtonSfxPath;
        public string CommonPopupShowSfxPath;
        public string CommonPopupHideSfxPath;
        public string SkillActivePopupShowSfxPath;
        public string SkillActivePopupHideSfxPath;
        public string WinPopupSfxPath;
        public string LosePopupSfxPath;
        public string CommonPageSlideSfxPath;
        public string PickShotSfxPath;
        public string SkillTargetSelectSfxPath;
        public string SystemMessageSfxPath;
        public string ToolTipActiveSfxPath;
        public string NPCPopupSfxPath;
        public string StartButtonSfxPath;
        public string StepClearSfxPath;
        public string StepFailSfxPath;
        public string ClearPopupSfxPath;
        public string CraftResultOpenSfxPath;
        public string DeckPageCardSelecSfxPath;
        public string MakeCubeSfxPath;
        public string OpenCubeSfxPath;
        public string OpenCardSfxPath;
        public string UpgradeUseCardSfxPath;
        public string UpgradeShowStatsSfxPath;
        public string UpgradeShowStatsEndSfxPath;
        public string ChangeMachineSfxPath;
        public string SelectMachineSfxPath;
        public string CraftResultRandomSfxPath;
        public string BattleQuestSfxPath;
        public string BattleQuestRewardSfxPath;
        public string AdsRewardSfxPath;
        public string ElixerMatchEntranceSfxPath;
        public string ElixerMatchRewardSfxPath;
        public string DamageBonusSfxPath;
        public string DamageBonusApplySfxPath;
        public string BattleQuestStarSfxPath;
        public string UpgradeRewardSfxPath;
        public string BuyElixirSfxPath;
        public string BuyGoldSfxPath;
        public string BuyJemSfxPath;
        public string ElixerMatchShowRewardSfxPath;
        public string CraftResultRandomInfoSfxPath;
        public string ChangeCubeSfxPath;
        public string OpenCubeEpicSfxPath;
        public string OpenCardEpicSfxPath;

        /// <summary>
        /// XmlElement flattens the list into repeated ShotGradeSound elements directly under
        /// SoundInfo, with no wrapper element. Nothing here stops two entries from sharing the same
        /// ShotGradeType.
        /// </summary>
        [XmlElement("ShotGradeSound")]
        public List<ShotGradeSoundInfo> ShotGradeSounds;
    }
}
