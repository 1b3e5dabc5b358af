/*
 * Fills one row of the AI match list and starts that match when the row is pressed. OnSetData sets
 * the lock, newbie and cleared markers, clones a stage mark per stage with checks on the cleared
 * ones, and takes the header and description from the mission's static data. It then shows icons
 * for the reward matching the current clear count. The popup calls OnSetData once per row after
 * cloning. Pressing the button stores the mission id and AI match type on MyInfo, then loads the
 * match game context.
 */
using System;
using Common;
using Common.StaticData.Mission;
using Common.StaticInfo;
using Common.Types;
using DynamicInfo;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace UI2.Lobby.Battle.View
{
    public class AIMatchElement : MonoBehaviour
    {
        [SerializeField] private UIButton _button;
        [SerializeField] private GameObject _rewardGold;
        [SerializeField] private GameObject _rewardElixir;
        [SerializeField] private GameObject _rewardCube;
        [SerializeField] private GameObject _rewardJewel;
        [SerializeField] private GameObject _rewardEmptyCube;
        [SerializeField] private GameObject _clearMark;
        [SerializeField] private GameObject _newbieMark;
        [SerializeField] private Text _descField;
        [SerializeField] private Text _titleField;
        /// <summary>
        /// Template stage mark; it is cloned once per stage, and each clone's Check child marks a
        /// cleared stage.
        /// </summary>
        [SerializeField] private GameObject _stageMark;
        [SerializeField] private GameObject _lock;
        [SerializeField] private Text _lockTitleField;
        [SerializeField] private Text _lockDescField;
        [SerializeField] private GameObject _rewardBattry;

        /// <summary>
        /// Set by OnSetData and read back by the button handler to say which mission was chosen.
        /// </summary>
        public int MissionId { get; private set; }

        /// <summary>
        /// The popup computes clearedCount and stageCount from the mission's reward id range, so a
        /// stage here means one reward step.
        /// </summary>
        public void OnSetData(int id, bool isLocked, int openMysticOrbLevel, bool isNewbieBonus, int clearedCount
            , int stageCount)
        {
            MissionId = id;
            _button.onClick.AddListener(OnEnterButtonClick);

            _newbieMark.SetActive(isNewbieBonus);
            
            _lock.gameObject.SetActive(isLocked);

            // The cleared mark needs every stage done, e.g. 3 of 3; with 0 stages and 0 cleared it
            // also shows.
            _clearMark.SetActive(clearedCount == stageCount);

            for (int i = 0; i < stageCount; ++i)
            {
                // Clones are parented to the template's own parent, so they sit beside it in the
                // same layout.
                var instance = Object.Instantiate(_stageMark.gameObject, _stageMark.gameObject.transform.parent.gameObject.transform);

                // With clearedCount 2 and stageCount 4, clones 0 and 1 get a check and clones 2
                // and 3 stay blank.
                if (i < clearedCount)
                    instance.transform.Find("Check").gameObject.SetActive(true);

                instance.SetActive(true);
            }

            MissionInfo missionInfo = StaticInfoManager.Instance.MissionInfos[MissionId];
            AIMatchMissionInfo info = missionInfo as AIMatchMissionInfo;

            _titleField.text = info.Header.GetValue();
            _lockTitleField.text = info.Header.GetValue();
            // The modifier is scaled into the {0} slot of the title text, e.g. 0.25 becomes 25.
            _descField.text = string.Format(info.Title.GetValue(), info.EnemyStatusModifier * 100);

            if (isLocked)
            {
                _lockDescField.text = string.Format(Localizing.Instance.GetValue("AIMatch.Lobby.Lock"),
                    openMysticOrbLevel);
            }
            // The next reward is found by offset from the start id, e.g. start 500 with 2 cleared
            // gives 502.
            var rewardId = info.StartRewardId + clearedCount;
            // If no reward row exists for that id, the method returns here and every reward icon
            // keeps whatever state it already had.
            if (!StaticInfoManager.Instance.MissionRewardInfos.Exist(rewardId))
            {
                return;
            }
            
            MissionRewardInfo reward = StaticInfoManager.Instance.MissionRewardInfos[rewardId];

            // The newbie flag now also needs an ArenaMatch reward, so the Double markers below
            // need both, while the newbie mark set earlier used the flag alone.
            isNewbieBonus &= (reward.Type == MissionRewardType.ArenaMatch);
            
            if (reward.Elixir > 0)
            {
                _rewardElixir.SetActive(true);
                _rewardElixir.transform.Find("Double").gameObject.SetActive(isNewbieBonus);
                _rewardElixir.transform.Find("Count").GetComponent<Text>().text = reward.Elixir.ToString();
            }

            if (reward.Gold > 0)
            {
                _rewardGold.SetActive(true);
                _rewardGold.transform.Find("Double").gameObject.SetActive(isNewbieBonus);
                _rewardGold.transform.Find("Count").GetComponent<Text>().text = reward.Gold.ToString();
            }

            if (reward.Jewel > 0)
            {
                _rewardJewel.SetActive(true);
                _rewardJewel.transform.Find("Double").gameObject.SetActive(isNewbieBonus);
                _rewardJewel.transform.Find("Count").GetComponent<Text>().text = reward.Jewel.ToString();
            }

            if (reward.CubeCount > 0)
            {
                _rewardCube.SetActive(true);
                // The cube icon sprite name is built from the grade, e.g. grade 3 gives
                // "LobbyAtlas_Cube_3".
                _rewardCube.transform.Find("Icon").GetComponent<Image>().sprite =
                    LoadAllSprite.Instance.GetLobbyUIAtlas("LobbyAtlas_Cube_" + reward.CubeGrade);
                _rewardCube.transform.Find("Count").GetComponent<Text>().text = reward.CubeCount.ToString();
            }

            if (reward.EmptyCube > 0)
            {
                _rewardEmptyCube.SetActive(true);
                _rewardEmptyCube.transform.Find("Count").GetComponent<Text>().text = reward.EmptyCube.ToString();
            }
            
            if (reward.Battery > 0)
            {
                // The battery reward only turns on its object; no count text is set.
                _rewardBattry.SetActive(true);
            }
        }

        void OnEnterButtonClick()
        {
            MyInfo.Instance.SelectedMissionId = MissionId;
            MyInfo.Instance.MatchType = ArenaMatchType.ArenaAI;

            // The scene comes from StageSelector's single-arena stage id, not from the mission,
            // and is set before the match context starts loading.
            GameManager.Instance.SetArenaContextMainScene(StageSelector.GetStageIdInSingleArena());
            GameManager.Instance.LoadGameContext(GameContextType.MatchGame);
        }
    }
}
