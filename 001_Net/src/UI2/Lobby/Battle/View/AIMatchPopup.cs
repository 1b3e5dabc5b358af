/*
 * Loads the AI match popup from an asset bundle the first time it is asked for, and on OnShow
 * builds one AIMatchElement row per AI match mission not marked hidden. Each row gets its cleared
 * count from its reward id range, a Mystic Orb lock and a first-user flag, all passed to
 * OnSetData. The grid is then resized to fit the rows. Close unregisters the back handler and
 * destroys the popup.
 */
using System;
using UI2.Stages;
using UnityEngine;
using UnityEngine.UI;

namespace UI2.Lobby.Battle.View
{
    public class AIMatchPopup : MonoBehaviour
    {
        [SerializeField] private AIMatchElement _element;
        [SerializeField] private GridLayoutGroup _grid;
        [SerializeField] private Button _closeButton;
        [SerializeField] private Button _blank;

        private static AIMatchPopup _instance;

        public static AIMatchPopup Instance
        {
            get
            {
                // Unity reports a destroyed object as equal to null, so after Close the next
                // access loads a fresh popup.
                if (_instance == null)
                {
                    var instance = Instantiate(BundleManager.Load<GameObject>("ui2/common:AIMatchPopup"));
                    _instance = instance.GetComponent<AIMatchPopup>();
                }

                return _instance;
            }
        }

        public void OnShow()
        {
            GameManager.Instance.BackButtonController.OnAddBack(Close);
            _closeButton.onClick.AddListener(Close);
            _blank.onClick.AddListener(Close);

            var missionCount = 0;

            // A player with no best arena points yet counts as a first user, which drives each
            // row's newbie bonus.
            var isFirstUser = LobbyModel.Instance.BestArenaPoint <= 0;

            foreach (var missionInfo in global::Common.StaticInfo.StaticInfoManager.Instance.MissionInfos.GetList())
            {
                var aiInfo = missionInfo as global::Common.StaticData.Mission.AIMatchMissionInfo;
                if (aiInfo == null) continue;
                if(aiInfo.IsHide)continue;

                var instance = Instantiate(_element.gameObject, _grid.gameObject.transform, false);

                var clearedCount = 0;

                var range = aiInfo.GetRewardIdRange();
                // The range is inclusive, e.g. ids 10 to 14 give 5 stages.
                var totalCount = range.Item2 - range.Item1 + 1;
                for (var rewardId = range.Item1; rewardId <= range.Item2; ++rewardId)
                {
                    // A null clear list counts nothing as cleared.
                    if (LobbyModel.Instance.MissionClearList?.ContainsKey(rewardId) == true)
                        ++clearedCount;
                }
               

                var element = instance.GetComponent<AIMatchElement>();
                
                var isLocked = false;
                var openMysticLevel = 0;
                
                var condit = missionInfo.ActivateConditions.Find((c) => c.Type == global::Common.Types.MissionActivateConditionType.MysticOrb);
                // Without a Mystic Orb condition the row stays unlocked with level 0; otherwise
                // the parameter is parsed as the needed orb count.
                if (condit != null)
                {
                    openMysticLevel = int.Parse(condit.Param);
                    isLocked = LobbyModel.Instance.Achievement.numMystic < openMysticLevel;
                }

                element.OnSetData(aiInfo.Id, isLocked, openMysticLevel, isFirstUser, clearedCount, totalCount);
               
                instance.SetActive(true);

                ++missionCount;
            }

            var gridRect = _grid.gameObject.GetComponent<RectTransform>();
            // Only the height changes: with cell height 200, spacing 20 and 3 rows it becomes 660.
            gridRect.sizeDelta = new Vector2(gridRect.sizeDelta.x, (_grid.cellSize.y + _grid.spacing.y) * missionCount);
        }

        public void Close()
        {
            GameManager.Instance.BackButtonController?.OnRemoveBack(Close);

            Destroy(gameObject);
        }
    }
}
