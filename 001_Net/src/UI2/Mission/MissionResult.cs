/*
 * Shows the end-of-stage result popup. OnSetData hides every banner and reward panel, then shows a
 * win/clear or lose/fail banner chosen by match type and plays the matching sound. On a win it
 * looks up the mission's reward info and, unless that mission is already in the clear list, shows
 * one panel per nonzero reward kind and sizes the background to fit. OnSetData must run before any
 * click, because it hooks OnOkButtonClick to both the OK button and the back-button controller.
 * The click either moves to the next mission and loads a single-arena game, or plays a button
 * sound and invokes ClickAction.
 */
using UnityEngine;
using UnityEngine.UI;
using Mission;
using DynamicInfo;
using Common.Types;
using Common.StaticInfo;
using Utility;
using Common.StaticData.Mission;
using UI2.Lobby;
using UI2.Common;

namespace UI2.Mission {
	public class MissionResult : MonoBehaviour {

		[SerializeField] private Image _win;
		[SerializeField] private Image _lose;
		[SerializeField] private Image _clear;
		[SerializeField] private Image _fail;

		[SerializeField] private Button _okButton;

		[SerializeField] private GameObject _gold;
		[SerializeField] private GameObject _cube;
		[SerializeField] private GameObject _skill;
		[SerializeField] private GameObject _monster;
		[SerializeField] private GameObject _elixir;
		[SerializeField] private GameObject _jewel;
		[SerializeField] private GameObject _emptyCube;
        [SerializeField] private GameObject _winReward;
        [SerializeField] private Image _winRewardBackground;

        [SerializeField] private Text _okButtonTextField;

		/// <summary>
		/// Invoked on an OK or back click only when _isNext is false; it may be left null.
		/// </summary>
		public System.Action ClickAction = null;

		/// <summary>
		/// Copied from OnSetData's isNext and read by OnOkButtonClick to choose between advancing
		/// and invoking ClickAction.
		/// </summary>
		private bool _isNext;

		/// <summary>
		/// Both the OK button and the back-button controller reach this method, and it first
		/// unregisters itself from the controller that OnSetData registered it with.
		/// </summary>
		private void OnOkButtonClick() {
			GameManager.Instance.BackButtonController.OnRemoveBack(OnOkButtonClick);
            if (_isNext) {
                // The selected mission id is advanced and the match type forced to a single AI
                // match before the scene and game context calls below run.
                MyInfo.Instance.SelectedMissionId++;
                MyInfo.Instance.MatchType = ArenaMatchType.AIMatchSingle;
                GameManager.Instance.SetArenaContextMainScene(StageSelector.GetStageIdInSingleArena());
                GameManager.Instance.LoadGameContext(GameContextType.SingleArenaGame);
            } else {
                Effect.EffectManager.Instance.PlayUISound(
                StaticInfoManager.Instance.SoundInfo.CommonButtonSfxPath
                );
                ClickAction?.Invoke();
            }
		}

		/// <summary>
		/// isNext picks the OK behaviour and the button label. A matchType of AIMatchSingle shows
		/// the Clear/Fail images, and any other type shows Win/Lose.
		/// </summary>
		public void OnSetData(Events.OnStageResultParam param, bool isNext = false,
			ArenaMatchType matchType = ArenaMatchType.AIMatchSingle) {
            GameManager.Instance.BackButtonController.OnAddBack(OnOkButtonClick);
			bool win = param.IsWin;
			_okButton.onClick.AddListener(OnOkButtonClick);

			// Everything starts hidden, so only the banner and reward panels chosen below end up
			// visible.
			_clear.gameObject.SetActive(false);
			_fail.gameObject.SetActive(false);
			_win.gameObject.SetActive(false);
			_lose.gameObject.SetActive(false);

			_elixir.SetActive(false);
			_gold.SetActive(false);
			_jewel.SetActive(false);
			_cube.SetActive(false);
			_monster.SetActive(false);
			_skill.SetActive(false);
			_emptyCube.SetActive(false);

			_isNext = isNext;

			if (win) {
				_clear.gameObject.SetActive(matchType == ArenaMatchType.AIMatchSingle);
				_win.gameObject.SetActive(matchType != ArenaMatchType.AIMatchSingle);
				Effect.EffectManager.Instance.PlayUISound(
				StaticInfoManager.Instance.SoundInfo.ClearPopupSfxPath
				);
				var missionId = MyInfo.Instance.SelectedMissionId;

				var isFirstMissionFinish = false;
				ArenaMissionInfo arenaMissionInfo;

				// The `as` cast yields null for a mission that is not an ArenaMissionInfo, so the
				// AI-match branch below is skipped for it.
				arenaMissionInfo = StaticInfoManager.Instance.MissionInfos[missionId] as ArenaMissionInfo;
				if (arenaMissionInfo is AIMatchMissionInfo) {
					isFirstMissionFinish = LobbyModel.Instance.BestArenaPoint <= 0;
					var info = arenaMissionInfo as AIMatchMissionInfo;
					var range = info.GetRewardIdRange();

					// Because the loop runs upward, the last cleared id wins, giving the mission
					// after the highest cleared one. For a range of 1001–1005 with 1001 and 1002
					// cleared, missionId becomes 1003. If nothing is cleared, missionId keeps the
					// selected id.
					for (int i = range.Item1; i <= range.Item2; i++) {
						if (LobbyModel.Instance.MissionClearList?.ContainsKey(i) == true) {
							missionId = i + 1;
						}
					}

					// If the top id is cleared, 1005 in that range yields 1006, which falls
					// outside it, so the selected mission id is used instead.
					if (missionId > range.Item2) {
						missionId = MyInfo.Instance.SelectedMissionId;
					}
				}

				// The lifted `!` turns a null clear list into null, and null == true is false. The
				// flag is therefore true only when the list exists without id 2003, the best arena
				// point is zero or less, and the match is ArenaMissionSingle.
				var eventGetDoubleReward = LobbyModel.Instance.BestArenaPoint <= 0 && !LobbyModel.Instance.MissionClearList?.ContainsKey(2003) == true && matchType == ArenaMatchType.ArenaMissionSingle;

				MissionRewardInfo missionRewardInfo = null;
				// Checking Exist first keeps the indexer from running on a missing id. Without
				// reward info, nothing in the reward area is touched.
				if (StaticInfoManager.Instance.MissionRewardInfos.Exist(missionId)) {
					missionRewardInfo = StaticInfoManager.Instance.MissionRewardInfos[missionId];
				}

				if (missionRewardInfo != null) {
                    isFirstMissionFinish &= missionRewardInfo.Type == MissionRewardType.FirstWinBattle;

                    // A mission already in the clear list shows no reward panels, and a null list
                    // counts as not rewarded.
                    var isRewarded = LobbyModel.Instance.MissionClearList?.ContainsKey(missionId) == true;
                    int rewardCount = 0;

					if (!isRewarded) {
						if (missionRewardInfo.CubeCount > 0) {
							// The cube icon is taken from the lobby atlas by name, using the cube
							// grade's ToString value.
							Sprite sprite = LoadAllSprite.Instance.GetLobbyUIAtlas("LobbyAtlas_Cube_" + missionRewardInfo.CubeGrade.ToString());
							_cube.transform.Find("Icon").GetComponent<Image>().sprite = sprite;
							_cube.SetActive(true);
							rewardCount++;
						}

						if (missionRewardInfo.DiscCapsuleCount > 0) {
							int id = missionRewardInfo.DiscCapsuleId;
							Color32 color = new Color32(0, 0, 0, 0);
							Sprite sprite = null;
							// Ids below 10000 are looked up in ActorInfos and shown on the monster
							// panel, and all other ids in SkillInfos on the skill panel. Either
							// way the capsule counts as one reward.
							if (id < 10000) {
								color = GradeInfo.Instance.GetInfo(StaticInfoManager.Instance.ActorInfos[id].MonsterGrade).Color;
								sprite = LoadAllSprite.Instance.GetCardAtlas("CardAtlas_head_" + id);
								_monster.transform.Find("DiscCapsuleIcon").GetComponent<Image>().sprite = sprite;
								_monster.transform.Find("DiscCapsuleCountField").GetComponent<Text>().text = "x" + missionRewardInfo.DiscCapsuleCount;
								_monster.transform.Find("Grade").GetComponent<Image>().color = color;
                                _monster.SetActive(true);
							} else {
								color = GradeInfo.Instance.GetInfo(StaticInfoManager.Instance.SkillInfos[id].SkillGrade).Color;
								sprite = LoadAllSprite.Instance.GetCardAtlas("CardAtlas_" + id);
								_skill.transform.Find("DiscCapsuleIcon").GetComponent<Image>().sprite = sprite;
								_skill.transform.Find("DiscCapsuleCountField").GetComponent<Text>().text = "x" + missionRewardInfo.DiscCapsuleCount;
								_skill.transform.Find("Grade").GetComponent<Image>().color = color;
								_skill.SetActive(true);
                            }
                            rewardCount++;
						}

						if (missionRewardInfo.Elixir > 0) {
							_elixir.transform.Find("CountField").GetComponent<Text>().text = missionRewardInfo.Elixir.ToString();
							// The Double marker only follows eventGetDoubleReward, and the shown
							// count stays the raw reward value.
							_elixir.transform.Find("Double").gameObject.SetActive(eventGetDoubleReward);
							_elixir.SetActive(true);
                            rewardCount++;
						}

						if (missionRewardInfo.Gold > 0) {
							_gold.transform.Find("CountField").GetComponent<Text>().text = missionRewardInfo.Gold.ToString();
							_gold.transform.Find("Double").gameObject.SetActive(eventGetDoubleReward);
							_gold.SetActive(true);
                            rewardCount++;
						}

						if (missionRewardInfo.Jewel > 0) {
							_jewel.transform.Find("CountField").GetComponent<Text>().text = missionRewardInfo.Jewel.ToString();
							_jewel.transform.Find("Double").gameObject.SetActive(eventGetDoubleReward);
							_jewel.SetActive(true);
							rewardCount++;
						}

						if (missionRewardInfo.EmptyCube > 0) {
							_emptyCube.SetActive(true);
                            rewardCount++;
						}

                        // Width is 200 per shown reward plus 60, so three rewards give 660. With
                        // no rewards the whole reward area is hidden.
                        var back = _winRewardBackground.GetComponent<RectTransform>();
                        back.sizeDelta = new Vector2(200 * rewardCount + 60, back.sizeDelta.y);
                        _winReward.SetActive(rewardCount != 0);
                    }
				}
			} else {
				// On a loss no reward lookup happens, and only the banner and lose sound change.
				_fail.gameObject.SetActive(matchType == ArenaMatchType.AIMatchSingle);
				_lose.gameObject.SetActive(matchType != ArenaMatchType.AIMatchSingle);
				Effect.EffectManager.Instance.PlayUISound(
				StaticInfoManager.Instance.SoundInfo.LosePopupSfxPath
				);
			}

            // The button label is replaced only when advancing and the text field is assigned;
            // otherwise it keeps its existing text.
            if (isNext && _okButtonTextField != null) {
                _okButtonTextField.text = Localizing.Instance.GetValue("UI.Ingame.Result.NextButton");
            }
		}
	}
}
