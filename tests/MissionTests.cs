/*
 * Plays single-player missions from the design data, either through the lobby and GameManager or
 * on an ArenaRig. It checks the teams placed for each step, the turn flow, step messages, retries,
 * rewards and the result popup. EnterSingleMission sets the match type and mission id on MyInfo,
 * loads the SingleArenaGame context and waits for a turn actor with no turn change in progress.
 * Controller reads the arena's single touch handler, so tests can call OnShotReleased directly
 * instead of dragging. Tests that leave the lobby end with EnterLobby so later tests find it
 * again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Common.Locale;
using Common.StaticData.Condition;
using Common.StaticData.Mission;
using Common.StaticInfo;
using Common.Types;
using Dratavex.Network.Protocol;
using DynamicInfo;
using Events;
using Game.Controllers;
using Input;
using Mission.Conditions;
using UI2.Lobby;
using UI2.Mission;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using TeamType = Common.Types.TeamType;

[Collection("Engine")]
public class MissionTests
{
    private static ArenaMissionInfo Mission(int id)
    {
        return (ArenaMissionInfo)StaticInfoManager.Instance.MissionInfos[id];
    }

    private static GameObject MessagePart(string name)
    {
        return UnityEngine.Object.FindObjectOfType<MissionStateMessage>().transform.Find(name).gameObject;
    }

    private static string MessageText(string path)
    {
        return UnityEngine.Object.FindObjectOfType<MissionStateMessage>().transform.Find(path).GetComponent<Text>().text;
    }

    private static ArenaEntity EnterSingleMission(ArenaMatchType matchType, int missionId)
    {
        MyInfo.Instance.MatchType = matchType;
        MyInfo.Instance.SelectedMissionId = missionId;
        GameManager.Instance.LoadGameContext(GameContextType.SingleArenaGame);
        ArenaEntity arena = null;
        // The assignment inside the condition keeps the found arena for the return value.
        GameHost.StepUntil(() => (arena = UnityEngine.Object.FindObjectOfType<ArenaEntity>()) != null && arena.CurrentTurnActor != null
            && !arena.IsChangeTurnProcessing, 20);
        return arena;
    }

    private static SingleArenaController Controller(ArenaEntity arena)
    {
        // _touchHandlers is a private field of InputHandler read by reflection. Assert.Single
        // checks that exactly one handler was registered, and IsType checks that it is a
        // SingleArenaController.
        var handlers = (IList)typeof(InputHandler).GetField("_touchHandlers", BindingFlags.Instance | BindingFlags.NonPublic)
            .GetValue(arena.GetComponent<InputHandler>());
        return Assert.IsType<SingleArenaController>(Assert.Single(handlers.Cast<object>()));
    }

    [Fact]
    public void ASingleMissionStartsWithItsTeamsThePlayerShootsThroughTheSingleArenaControllerAndTheComputerShootsInItsTurn()
    {
        GameHost.EnterLobby();
        var arena = EnterSingleMission(ArenaMatchType.AIMatchSingle, 1001);

        var white = UnityEngine.Object.FindObjectsOfType<Actor>().Where(a => a.Team == TeamType.White);
        // Each white summon of step 0 must stand at its design position, with the protocol's X and
        // Y becoming world x and z at height 0; both sides are sorted by Id so their order does
        // not matter.
        Assert.Equal(Mission(1001).StepInfos[0].SummonInfos.Select(s => (s.Id, new Vector3(s.Position.X, 0f, s.Position.Y))).OrderBy(s => s.Id),
            white.Select(a => (a.Id, a.transform.position)).OrderBy(a => a.Id));
        var handler = Controller(arena);

        // A 0.05-power shot straight back ends the player's turn. In turn 2 the computer's actor
        // must be White and must have moved by the start of turn 3.
        handler.OnShotReleased(Vector3.back, 0.05f, arena.CurrentTurnActor.transform.position);
        GameHost.StepUntil(() => arena.TurnCount == 2 && !arena.IsChangeTurnProcessing);
        var computer = arena.CurrentTurnActor;
        var start = computer.transform.position;
        Assert.Equal(TeamType.White, computer.Team);
        GameHost.StepUntil(() => arena.TurnCount == 3 && !arena.IsChangeTurnProcessing, 20);
        Assert.NotEqual(start, computer.transform.position);
        GameHost.EnterLobby();
    }

    [Fact]
    public void AStepShowsItsGoalAClearedStepMovesOnAFailedOneIsSetAgainAndTheLastClearsTheMission()
    {
        using var rig = new ArenaRig();
        var mission = Mission(2001);
        MyInfo.Instance.MatchType = ArenaMatchType.ArenaMissionSingle;
        MyInfo.Instance.SelectedMissionId = 2001;
        // Sets the rig's room to mission 2001 with the computer side under the local Pid, then
        // starts the match; the goal line appears once the Condition part is active.
        rig.Room.Mission = mission;
        rig.Room.ComputerPlayedBy = MyInfo.Instance.Pid;
        rig.StartMatch();
        rig.StepUntil(() => MessagePart("Condition").activeSelf);
        Assert.Equal("Deal 10 damage to the enemy", MessageText("Condition"));

        // A full-power shot at the one white actor that is not a summoner deals the damage the
        // first step asks for.
        var target = UnityEngine.Object.FindObjectsOfType<Actor>().Single(a => a.Team == TeamType.White && !a.IsSummoner).transform.position;
        var shooter = rig.Arena.CurrentTurnActor.transform.position;
        rig.SingleArenaController.OnShotReleased((target - shooter).normalized, 1f, target);
        // Clearing step 0 sends a single ResetSingleArena for step index 1; MissionResetDone is
        // part of the wait so the next step is set up before the messages are read.
        rig.StepUntil(() => rig.Arena.TurnCount == 2 && !rig.Arena.IsChangeTurnProcessing && rig.Arena.MissionResetDone);
        Assert.Equal(1, rig.Sent.OfType<ResetSingleArena>().Single().StepIndex);
        // The praise line varies, so any of the three texts is accepted.
        Assert.Contains(MessageText("StateMessage"), new[] { "Perfect!", "Flawless!", "First try!" });
        Assert.Equal("Deal 8 damage to Frost within 1 turn", MessageText("Condition"));

        // A weak backward shot misses step 1's goal within its one turn. The step is reset again
        // with index 1 and the fail message, and Unity's == reports the old shooter destroyed by
        // the reset.
        var missed = rig.Arena.CurrentTurnActor;
        rig.SingleArenaController.OnShotReleased(Vector3.back, 0.05f, missed.transform.position);
        rig.StepUntil(() => rig.Arena.TurnCount == 3 && !rig.Arena.IsChangeTurnProcessing && rig.Arena.MissionResetDone);
        Assert.Equal(new[] { 1, 1 }, rig.Sent.OfType<ResetSingleArena>().Select(r => r.StepIndex));
        Assert.Equal("Step failed." + Environment.NewLine + "Once more!", MessageText("StateMessage"));
        Assert.True(missed == null);
        // Waits until every actor, sorted by team, id and position, matches step 1's summons,
        // because the reset places them over several frames.
        var summons = mission.StepInfos[1].SummonInfos.Select(s => ((int)s.Team, s.Id, new Vector3(s.Position.X, 0f, s.Position.Y))).OrderBy(s => s);
        rig.StepUntil(() => summons.SequenceEqual(UnityEngine.Object.FindObjectsOfType<Actor>()
            .Select(a => ((int)a.Team, a.Id, a.transform.position)).OrderBy(a => a)));

        // A full-power shot forward to (0, 0, 6) clears the last step. One EndSingleArena marked
        // cleared must follow, and a winning result whose gold equals the mission's reward.
        rig.SingleArenaController.OnShotReleased(Vector3.forward, 1f, new Vector3(0f, 0f, 6f));
        rig.StepUntil(() => rig.Events.Any(e => e.Key == EventAttributeType.OnStageResult));
        Assert.True(rig.Sent.OfType<EndSingleArena>().Single().IsCleared);
        var result = rig.Last<OnStageResultParam>(EventAttributeType.OnStageResult);
        Assert.True(result.IsWin);
        Assert.Equal(StaticInfoManager.Instance.MissionRewardInfos[2001].Gold, result.Gold);
    }

    [Fact]
    public void AClearedMissionsGoldAndClearShowInTheLobbyOnReturn()
    {
        GameHost.EnterLobby();
        var gold = LobbyModel.Instance.NumericPlayerInfo.Gold;
        var arena = EnterSingleMission(ArenaMatchType.ArenaMissionSingle, 2001);
        var target = UnityEngine.Object.FindObjectsOfType<Actor>().Single(a => a.Team == TeamType.White && !a.IsSummoner).transform.position;
        // The same two shots as the rig test, made through GameManager's context; the wait ends
        // when InGame's MissionResult popup is shown.
        Controller(arena).OnShotReleased((target - arena.CurrentTurnActor.transform.position).normalized, 1f, target);
        GameHost.StepUntil(() => arena.TurnCount == 2 && !arena.IsChangeTurnProcessing && arena.MissionResetDone, 20);
        Controller(arena).OnShotReleased(Vector3.forward, 1f, new Vector3(0f, 0f, 6f));
        GameHost.StepUntil(() => GameObject.Find("InGame").transform.Find("MissionResult").gameObject.activeSelf, 20);

        // Back in the lobby the gold has grown by exactly the mission's reward, and 2001 is marked
        // cleared.
        GameHost.EnterLobby();
        Assert.Equal(gold + StaticInfoManager.Instance.MissionRewardInfos[2001].Gold, LobbyModel.Instance.NumericPlayerInfo.Gold);
        Assert.True(LobbyModel.Instance.MissionClearList[2001]);
    }

    [Fact]
    public void TheStateMessageShowsTheBannerTheStateLineAndTheGoalWithItsCountsHiddenWhileThePlayerPresses()
    {
        InputTests.Play((rig, input, recorder) =>
        {
            var message = MissionStateMessage.Instance;
            try
            {
                // The title's escaped \n, a backslash followed by n, must be shown as a real line
                // break, Environment.NewLine.
                var task = message.OnSetMessage("First Mission", "Win both\\nsteps");
                Assert.True(MessagePart("CenterMessage").activeSelf);
                Assert.Equal("First Mission", MessageText("CenterMessage/Header"));
                Assert.Equal("Win both" + Environment.NewLine + "steps", MessageText("CenterMessage/Title"));
                // The banner runs as a timed task, and once it reports IsEnd the centre message is
                // hidden.
                GameHost.StepUntil(() => task.IsEnd);
                Assert.False(MessagePart("CenterMessage").activeSelf);

                message.OnShowStateMessage(MissionStateMessage.StateType.Retry, 0);
                Assert.True(MessagePart("StateMessage").activeSelf);
                Assert.Equal("Trying the step again", MessageText("StateMessage"));
                // A state line shown over a banner ends the banner's task.
                task = message.OnSetMessage("First Mission", "Win both\\nsteps");
                message.OnShowStateMessage(MissionStateMessage.StateType.Retry, 1);
                Assert.True(task.IsEnd);

                // The goal line is built from the conditions of mission 2001's second step,
                // created with no actor container.
                var conditions = Mission(2001).StepInfos[1].Conditions.Select(c => AbstractCondition.Create(c, null)).ToList();
                message.OnSetStepMessage(new LocaleType("Mission.2001.Step2"), conditions, false);
                Assert.Equal("Deal 8 damage to Frost within 1 turn", MessageText("Condition"));
                var shown = new List<bool> { MessagePart("Condition").activeSelf };
                // A pull back into the cancel area, then a shot.
                var shooter = rig.Actor(2).transform.position;
                // Offsets x and z from the shooter per frame: press, pull 2 along +x, back to 0.6
                // inside the cancel area, release there, press again, pull to (2, −2) and release
                // to shoot.
                var frames = new[] { (0f, 0f, true), (2f, 0f, true), (0.6f, 0f, true), (0.6f, 0f, false), (0f, 0f, true), (2f, -2f, true), (2f, -2f, false) };
                foreach (var (x, z, pressed) in frames)
                {
                    EngineHost.SetMouse(InputTests.ToScreen(shooter + new Vector3(x, 0f, z)), pressed);
                    EngineHost.Step(Time.fixedDeltaTime);
                    rig.StepUntil(() => true);
                    shown.Add(MessagePart("Condition").activeSelf);
                }
                // The first entry is taken before any frame. The goal hides while pressed and
                // shows again at the cancelled release. It hides at the next press and is still
                // hidden right after the shot, returning only later, as the wait below checks.
                Assert.Equal(new[] { true, false, false, false, true, false, false, false }, shown);
                rig.StepUntil(() => MessagePart("Condition").activeSelf);
            }
            finally
            {
                // Closed in finally so the message does not stay over the scene for later tests.
                message.OnClose();
                GameHost.Step();
            }
        });
    }

    [Fact]
    public void TheResultPopupShowsLoseOrClearWithTheRewardsAndItsButtonGoesBackOrToTheNextMission()
    {
        GameHost.EnterLobby();
        EnterSingleMission(ArenaMatchType.ArenaMissionSingle, 2001);
        var popup = GameObject.Find("InGame").transform.Find("MissionResult");
        // A loss is raised straight as an OnStageResult event, and only the _lose part may show.
        EventSystem.Instance.SendMessage(EventAttributeType.OnStageResult, new OnStageResultParam { IsWin = false });
        Assert.True(popup.gameObject.activeSelf);
        Assert.Equal(new[] { false, true, false, false }, new[] { "_win", "_lose", "_clear", "_fail" }.Select(n => popup.Find(n).gameObject.activeSelf));
        // OK after a loss returns to the lobby; the player info is nulled so the wait sees the
        // lobby fetch it again.
        LobbyModel.Instance.NumericPlayerInfo = null;
        popup.Find("OkButton").GetComponent<Button>().onClick.Invoke();
        GameHost.StepUntil(() => LobbyModel.Instance.NumericPlayerInfo != null);

        EnterSingleMission(ArenaMatchType.AIMatchSingle, 1001);
        popup = GameObject.Find("InGame").transform.Find("MissionResult");
        // Set before the win event so the popup is built with this clear list and shows _clear.
        LobbyModel.Instance.MissionClearList = new Dictionary<int, bool> { { 1101, true } };
        EventSystem.Instance.SendMessage(EventAttributeType.OnStageResult, new OnStageResultParam { IsWin = true });
        Assert.Equal(new[] { false, false, true, false }, new[] { "_win", "_lose", "_clear", "_fail" }.Select(n => popup.Find(n).gameObject.activeSelf));
        // Only the elixir and gold rewards show, with 15 and 150, and the reward background is 460
        // wide for these two.
        var shown = new[] { "_cube", "_monster", "_skill", "_elixir", "_gold", "_jewel", "_emptyCube" }.Where(n => popup.Find("WinReward/" + n).gameObject.activeSelf);
        Assert.Equal(new[] { "_elixir", "_gold" }, shown);
        Assert.Equal("150", popup.Find("WinReward/_gold/CountField").GetComponent<Text>().text);
        Assert.Equal("15", popup.Find("WinReward/_elixir/CountField").GetComponent<Text>().text);
        Assert.Equal(460f, popup.Find("WinReward/Background").GetComponent<RectTransform>().sizeDelta.x);
        // The button reads Next; pressing it selects mission 1002 with the same match type and
        // loads it, destroying the popup with the old scene.
        Assert.Equal("Next", popup.Find("OkButton/Text").GetComponent<Text>().text);

        popup.Find("OkButton").GetComponent<Button>().onClick.Invoke();
        Assert.Equal(1002, MyInfo.Instance.SelectedMissionId);
        Assert.Equal(ArenaMatchType.AIMatchSingle, MyInfo.Instance.MatchType);
        GameHost.StepUntil(() => popup == null && UnityEngine.Object.FindObjectOfType<ArenaEntity>()?.CurrentTurnActor != null);
        GameHost.EnterLobby();
    }

    [Fact]
    public void ConditionsCountOnlyTheOtherTeamsLossesAndTheLocalPlayersTurns()
    {
        using var rig = new ArenaRig();
        rig.StartMatch();
        var container = rig.Actor(1).GetActorContainer();
        // Builds a condition from an id and a single parameter, with actor 1's container passed
        // in.
        Func<string, ConditionParamType, int, AbstractCondition> create = (id, type, value) => AbstractCondition.Create(
            new ConditionInfo { Id = id, Params = { new ConditionParam { Type = type, Value = value.ToString() } } }, container);
        var damage = create("GiveNDamage", ConditionParamType.TargetDamage, 20);
        var kill = create("KillNEnemys", ConditionParamType.KillCount, 1);
        var turns = create("ClearInNTurnOrReset", ConditionParamType.TurnCount, 1);
        var conditions = new[] { damage, kill, turns };
        // Each condition is registered so it hears the hp changes, and the finally block
        // unregisters all three.
        foreach (var condition in conditions)
        {
            EventSystem.Instance.Register(condition);
        }
        try
        {
            // Actor 2 killed, actor 5 damaged by 10 and healed by 5, and White's turn ending must
            // leave all three flags false.
            rig.Actor(2).ChangeHp(-rig.Actor(2).Hp);
            rig.Actor(5).ChangeHp(-10);
            rig.Actor(5).ChangeHp(5);
            turns.TurnEnd(TeamType.White);
            Assert.Equal(new[] { false, false, false }, conditions.Select(c => c.Flag));

            // Killing actor 6 must meet the damage and kill goals, and ending Black's turn the
            // turn count, so all three flags become true.
            rig.Actor(6).ChangeHp(-rig.Actor(6).Hp);
            turns.TurnEnd(TeamType.Black);
            Assert.Equal(new[] { true, true, true }, conditions.Select(c => c.Flag));
        }
        finally
        {
            foreach (var condition in conditions)
            {
                EventSystem.Instance.Unregister(condition);
            }
        }
    }
}
