/*
 * Drives an arena match through a test rig and checks what the client does in response. Each test
 * builds an ArenaRig, feeds it server messages with Receive and advances frames with StepUntil. It
 * then asserts on the spawned actors, the events raised and the messages the client sent. Most
 * tests call StartMatch first, so both teams are already in play before anything is checked. The
 * Engine collection makes xUnit run these tests one at a time with the effect tests that share the
 * same engine host. The curved arrow test is the only one that runs on a bare GameObject without a
 * rig.
 */
using System.Collections.Generic;
using System.Linq;
using Common.StaticInfo;
using Common.Types;
using Controllers;
using Dratavex.Network.Protocol;
using DynamicInfo;
using Events;
using Input;
using UI2.InGame;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using TeamType = Dratavex.Network.Protocol.TeamType;
using Vector2 = Dratavex.Network.Protocol.Vector2;

[Collection("Engine")]
public class ArenaTests
{
    [Fact]
    public void ArenaInfoSpawnsBothTeamsShowsTheIntroAndSendsArenaReadyOnceTheGameIsReady()
    {
        using var rig = new ArenaRig();
        var info = rig.Room.Info();
        rig.Receive(info);
        // Stepping stops at the first event, which is when the intro shows; at that point the
        // ready flag must still be false and nothing must have been sent.
        rig.StepUntil(() => rig.Events.Count > 0);

        // Each team's summoner is appended to its monsters, so the position, team and id checks
        // cover all six units and not only the monsters.
        var monsters = new[] { info.TeamBlack, info.TeamWhite }.SelectMany(t => t.Monsters.Append(t.Summoner)).ToList();
        Assert.Equal(6, monsters.Count);
        foreach (var monster in monsters)
        {
            var actor = rig.Actor(monster.MonsterUid);
            // A protocol position (X, Y) maps to world (X, 0, Y); for example (3, -2) becomes (3,
            // 0, -2).
            Assert.Equal(new Vector3(monster.Position.X, 0f, monster.Position.Y), actor.transform.position);
            // Both teams are compared as ints because the protocol TeamType alias and the actor's
            // Common.Types.TeamType are different enums.
            Assert.Equal((int)monster.Team, (int)actor.Team);
            Assert.Equal(monster.Id, actor.Id);
        }
        var intro = rig.Last<OnArenaMatchResultParam>(EventAttributeType.OnArenaMatchResult);
        // The intro's nickname is "Player" followed by the pid, so a pid of 7 gives "Player7".
        Assert.Equal("Player" + MyInfo.Instance.Pid, intro.MyUserInfo.NickName);
        Assert.Equal(info.TeamWhite.Summoner.Id, intro.EnemyUserInfo.SummonerId);
        Assert.False(rig.Arena.IsGameStartReady);
        Assert.Empty(rig.Sent);

        // ArenaReady goes out only after the arena reports it is start-ready; Single also requires
        // it to be the only message sent so far.
        rig.StepUntil(() => rig.Sent.Count > 0);
        Assert.True(rig.Arena.IsGameStartReady);
        var ready = Assert.IsType<ArenaReady>(rig.Sent.Single());
        Assert.Equal(MyInfo.Instance.Pid, ready.Pid);
        Assert.Equal(info.RoomId, ready.RoomId);
    }

    [Fact]
    public void BeginNextTurnSetsTheTurnAndASkippedTurnRevivesItsMonstersAndFinishesAfterItsSkip()
    {
        using var rig = new ArenaRig();
        rig.StartMatch();

        // After StartMatch, turn 1 belongs to serial 2 with the turn-change MP. The shotable event
        // lists black serials 2 and 3 and white serials 5 and 6 as the ones with turns left.
        Assert.Equal(StaticInfoManager.Instance.MpInfo.TurnChange, rig.Arena.Mp);
        Assert.Equal(1, rig.Arena.TurnCount);
        Assert.Equal(2, rig.Arena.CurrentTurnActor.Serial);
        Assert.True(rig.Arena.CurrentTurnActor.IsActiveTurn);
        var shotable = rig.Last<OnSetShotableParam>(EventAttributeType.OnSetShotable);
        Assert.Equal(new[] { 2, 3 }, shotable.BlackTeamRemainTurns.Keys.OrderBy(k => k));
        Assert.Equal(new[] { 5, 6 }, shotable.WhiteTeamRemainTurns.Keys.OrderBy(k => k));

        var dead = rig.Actor(5);
        // Lowering Hp by its own value takes it to zero, which must deactivate the actor; the
        // skipped turn then names serial 5 in its revive list.
        dead.ChangeHp(-dead.Hp);
        Assert.False(dead.gameObject.activeSelf);
        var skipped = new BeginNextTurn
        {
            CurrentTurnTeam = TeamType.White, TurnSkipped = true, UtcStartTime = System.DateTime.UtcNow.ToBinary(),
            ReviveRemainTurn = new BeginNextTurn.Types.RemainTurnInfo { WhiteTeam = { new BeginNextTurn.Types.SerialTurn { Serial = 5 } } },
            ShotRemainTurn = new BeginNextTurn.Types.RemainTurnInfo()
        };
        rig.Receive(skipped);
        // Time is read before stepping so the wait for FinishTurn can be held against the
        // configured skip time. FinishTurn carries turn count 2, and serial 5 must come back
        // active at full Hp.
        var start = Time.time;
        rig.StepUntil(() => rig.Sent.OfType<FinishTurn>().Any());

        Assert.True(Time.time - start >= StaticInfoManager.Instance.DirectingInfo.SkipTurnTime);
        Assert.Equal(2, rig.Sent.OfType<FinishTurn>().Single().TurnCount);
        Assert.True(dead.gameObject.activeSelf);
        Assert.Equal(dead.MaxHp, dead.Hp);
    }

    [Fact]
    public void AShotResultMovesAndHitsAtTheServersFramesWithTheClientsDampingFinishesTheTurnAndSnapsToTheServer()
    {
        using var rig = new ArenaRig();
        rig.StartMatch();
        var positions = new Dictionary<int, Dictionary<int, Vector3>>();
        var speeds = new Dictionary<int, float>();
        var hps = new Dictionary<int, Dictionary<int, int>>();
        var actors = Object.FindObjectsOfType<Actor>();
        var shooter = rig.Actor(2);
        // record receives a delta time and a frame number. For each frame it keeps every actor's
        // position and Hp by serial, plus the shooter's current speed.
        System.Action<float, int> record = (dt, frame) =>
        {
            positions[frame] = actors.ToDictionary(a => a.Serial, a => a.transform.position);
            speeds[frame] = shooter.MoveController.Speed;
            hps[frame] = actors.ToDictionary(a => a.Serial, a => a.Hp);
        };
        // The shooter aims straight forward at full power toward serial 6's position, and the
        // server's ShotResult must then list a position for serial 6.
        rig.ArenaController.OnShotReleased(Vector3.forward, 1f, rig.Actor(6).transform.position);
        rig.StepUntilFinishTurn(record);

        var shot = rig.Received.OfType<ShotResult>().First();
        Assert.Contains(shot.Positions, p => p.OwnerSerial == 6);
        // Frame 0 entries are skipped because no client step precedes them; every later entry must
        // match the client's position at that frame within 1e-4.
        foreach (var entry in shot.Positions.Where(p => p.FrameCount > 0))
        {
            Assert.True(Vector3.Distance(new Vector3(entry.Position.X, 0f, entry.Position.Y), positions[entry.FrameCount][entry.OwnerSerial]) < 1e-4f);
        }
        // The shooter's last entry has speed 0. Its position must equal the previous frame's
        // position plus direction times that frame's speed times fixedDeltaTime. For example, a
        // speed of 6 at a 0.02 step moves it 0.12 along the direction.
        var stop = shot.Positions.Last(p => p.OwnerSerial == 2);
        Assert.Equal(0f, stop.Speed);
        var extrapolated = positions[stop.FrameCount - 1][2]
            + new Vector3(stop.Direction.X, 0f, stop.Direction.Y) * (speeds[stop.FrameCount - 1] * Time.fixedDeltaTime);
        Assert.True(Vector3.Distance(new Vector3(stop.Position.X, 0f, stop.Position.Y), extrapolated) < 1e-3f);
        Assert.Contains(shot.HitInfos, h => h.TargetSerial == 6);
        // Normal hits and sling action damages are merged into one list. For each frame and
        // target, Hp must drop by the summed damage of that frame. For example, two 10-damage hits
        // on serial 6 at frame 12 take it from 100 at frame 11 to 80.
        var damages = shot.HitInfos.Select(h => (h.FrameCount, h.TargetSerial, h.Damage))
            .Concat(shot.SlingActionDamages.Select(d => (d.FrameCount, d.TargetSerial, d.Damage))).ToList();
        foreach (var (frame, target, _) in damages)
        {
            Assert.Equal(hps[frame - 1][target] - damages.Where(d => d.FrameCount == frame && d.TargetSerial == target).Sum(d => d.Damage), hps[frame][target]);
        }
        // There must be one Hp change event per damage entry, in frame order, with the damage
        // negated as its delta.
        Assert.Equal(damages.OrderBy(d => d.FrameCount).Select(d => (d.TargetSerial, -d.Damage)),
            rig.Events.Select(e => e.Value).OfType<OnChangeActorHpParam>().Select(e => (e.Serial, e.Delta)));
        Assert.True(rig.Arena.IsAllActionEnd);
        // The client must have stepped at least as far as the last frame the server reported.
        Assert.True(positions.Keys.Max() >= shot.Positions.Max(p => p.FrameCount));
        Assert.Equal(1, rig.Sent.OfType<FinishTurn>().First().TurnCount);

        // Exactly one snapping result arrives, for the black team, and stepping goes on until
        // every listed monster sits exactly on its snapped position.
        var snapping = rig.Received.OfType<SnappingResult>().Single();
        Assert.Equal(TeamType.Black, snapping.Team);
        rig.StepUntil(() => snapping.Positions.All(p => rig.Actor(p.MonsterUid).transform.position == new Vector3(p.Position_.X, 0f, p.Position_.Y)));
    }

    /// <summary>
    /// A shot past the teammate whose combo action adds a buff, into an enemy, fires the shooter's
    /// laser; the buff lands on the shooter with the next turn. The parabolic teammate landing on
    /// an enemy fires its missile. Both fly and their damage lands.
    /// </summary>
    [Fact]
    public void TheLineUpsLaserMissileAndComboBuffComeFromTheServersShots()
    {
        using var rig = new ArenaRig();
        rig.StartMatch();
        var flying = new HashSet<string>();
        // watch always returns false. Or-ed into a StepUntil condition, it records every active
        // laser or missile on each step without ending the wait itself.
        System.Func<bool> watch = () =>
        {
            flying.UnionWith(Object.FindObjectsOfType<Projectile.Laser>().Where(l => l.IsActive).Select(l => "Laser"));
            flying.UnionWith(Object.FindObjectsOfType<Projectile.PenetrationMissile>().Where(m => m.IsActive).Select(m => "Missile"));
            return false;
        };
        // The shot goes along (-4, 0, 2) normalized, and stepping runs until turn 2; only a laser
        // may have flown by then.
        rig.ArenaController.OnShotReleased(new Vector3(-4f, 0f, 2f).normalized, 1f, Vector3.zero);
        rig.StepUntil(() => watch() || rig.Arena.TurnCount == 2);
        Assert.Equal(new[] { "Laser" }, flying);
        // One AddBuffInfo must carry a single level 1 PowerUp for serial 2. Stepping then waits
        // for a child transform whose name starts with Buff under that actor.
        Assert.Equal(new BuffInfo { TargetSerial = 2, BuffId = "PowerUp", Level = 1 }, rig.Received.OfType<AddBuffInfo>().Single().ActiveBuffInfos.Single());
        rig.StepUntil(() => rig.Actor(2).GetComponentsInChildren<Transform>().Any(t => t.name.StartsWith("Buff")));
        // Waiting for turn 3 and for the turn change to finish processing lets the shot actor
        // switch to serial 3.
        rig.StepUntil(() => rig.Arena.TurnCount == 3 && !rig.Arena.IsChangeTurnProcessing);

        flying.Clear();
        rig.ArenaController.OnChangeShotActor(3);
        rig.StepUntil(() => rig.Arena.CurrentTurnActor.Serial == 3);
        // The nearest living white non-summoner is chosen as the target, so serial 3's shot lands
        // on an enemy.
        var enemy = Object.FindObjectsOfType<Actor>().Where(a => a.Team == Common.Types.TeamType.White && !a.IsSummoner && !a.IsDead)
            .OrderBy(a => Vector3.Distance(a.transform.position, rig.Actor(3).transform.position)).First().transform.position;
        rig.ArenaController.OnShotReleased((enemy - rig.Actor(3).transform.position).normalized, 1f, enemy);
        // Stepping ends when the third FinishTurn has been sent; only a missile may have flown
        // during this shot.
        rig.StepUntil(() => watch() || rig.Sent.OfType<FinishTurn>().Count() == 3);
        Assert.Equal(new[] { "Missile" }, flying);
        var hps = rig.Events.Select(e => e.Value).OfType<OnChangeActorHpParam>().Select(e => (e.Serial, e.Delta)).ToList();
        var shots = rig.Received.OfType<ShotResult>().ToList();
        // The first shot and serial 3's shot must each carry exactly one sling action damage, and
        // each must appear as an Hp change event with the damage negated.
        Assert.All(new[] { shots.First(), shots.Single(s => s.MonsterSerial == 3) }, shot => Assert.Contains((shot.SlingActionDamages.Single().TargetSerial, -shot.SlingActionDamages.Single().Damage), hps));
    }

    /// <summary>
    /// The parabolic shooter arcs over each stretch of its path, not only the first; hits of a
    /// result that comes while an earlier one's hits still play fire at their frames after them.
    /// </summary>
    [Fact]
    public void AParabolicShotArcsOverEveryStretchAndALaterResultsHitsFireAfterTheEarlierOnes()
    {
        using var rig = new ArenaRig();
        rig.StartMatch();
        // Serial 3 becomes the shooter. Positions at frames 0, 20 and 40 each move one unit along
        // z, with speed 3 on the first two and 0 on the last, which makes two stretches.
        rig.Arena.ChangeShotActor(3);
        var shooter = rig.Actor(3);
        var from = shooter.transform.position;
        var shot = new ShotResult { MonsterSerial = 3 };
        for (var i = 0; i < 3; i++)
        {
            shot.Positions.Add(new ShotResult.Types.PositionInfo { FrameCount = i * 20, OwnerSerial = 3,
                Position = new Vector2 { X = from.x, Y = from.z + i }, Direction = new Vector2 { Y = 1f }, Speed = i < 2 ? 3f : 0f });
        }
        var heights = new Dictionary<int, float>();
        System.Action<float, int> record = (dt, frame) => heights[frame] = shooter.transform.position.y;
        rig.Receive(shot);
        rig.StepUntilFinishTurn(record);
        // Frames 10 and 30 are the middles of the two stretches, so a height above 1 at both shows
        // the arc over the second stretch too.
        Assert.True(heights[10] > 1f && heights[30] > 1f);

        var target = rig.Actor(5);
        var hp = target.Hp;
        // The hit controller is driven by hand without the rig, so the frames passed to
        // FixedUpdate are its only clock.
        var hits = new NormalHitController(rig.Actor(2));
        var first = new ShotResult();
        first.HitInfos.Add(new ShotResult.Types.NormalHitDamageInfo { FrameCount = 1, TargetSerial = 5, Damage = 10, HitPoint = new Vector2() });
        first.HitInfos.Add(new ShotResult.Types.NormalHitDamageInfo { FrameCount = 3, TargetSerial = 5, Damage = 10, HitPoint = new Vector2() });
        hits.GoHit(first);
        // After frame 1 only the first 10-damage hit has landed. The second result then arrives
        // while the frame-3 hit is still pending.
        hits.FixedUpdate(1);
        var second = new ShotResult();
        second.HitInfos.Add(new ShotResult.Types.NormalHitDamageInfo { FrameCount = 4, TargetSerial = 5, Damage = 10, HitPoint = new Vector2() });
        hits.GoHit(second);
        // Frames 2 to 4 play the frame-3 hit and then the frame-4 hit. Hp ends 30 below its start,
        // and the controller reports the end.
        for (var frame = 2; frame <= 4; frame++)
        {
            hits.FixedUpdate(frame);
        }
        Assert.True(hits.IsEnd);
        Assert.Equal(hp - 30, target.Hp);
    }

    [Fact]
    public void ATurnLeftAloneTakesOnePenaltyAtItsTimeOutAndTheNextOnlyAfterTheInterval()
    {
        using var rig = new ArenaRig();
        rig.StartMatch();
        // After one shot nothing more is done, and stepping waits for the third BeginNextTurn,
        // whose turn is left idle.
        rig.ArenaController.OnShotReleased(Vector3.forward, 1f, rig.Actor(6).transform.position);
        rig.StepUntil(() => rig.Received.OfType<BeginNextTurn>().Count() == 3, 30);
        var begun = Time.time;

        // The first timeout ChangeHp must come no sooner than TotalTurnSeconds after that turn
        // began, and the second no sooner than PenaltyIntervalSeconds after the first.
        rig.StepUntil(() => rig.Received.OfType<ChangeHp>().Any(), 30);
        var first = Time.time;
        rig.StepUntil(() => rig.Received.OfType<ChangeHp>().Count() == 2, 30);

        var turnDamage = StaticInfoManager.Instance.DamageInfo.TurnDamageInfo;
        Assert.True(first - begun >= turnDamage.TotalTurnSeconds);
        Assert.True(Time.time - first >= turnDamage.PenaltyIntervalSeconds);
    }

    [Fact]
    public void TheShooterAimTimeOutAndSpeechFollowTheServer()
    {
        using var rig = new ArenaRig();
        rig.StartMatch();
        var shooter = rig.Actor(3);

        // The server picks serial 3. SyncArrow then goes Down at the shooter and Sliding two units
        // along +x, which must turn the shooter to face -x.
        rig.Receive(new ChangeShotActor { MonsterSerial = 3 });
        var down = shooter.transform.position;
        rig.Receive(new SyncArrow { MonsterSerial = 3, State = (int)SyncArrowState.Down, WorldPosition = new Vector2 { X = down.x, Y = down.z } });
        rig.Receive(new SyncArrow { MonsterSerial = 3, State = (int)SyncArrowState.Sliding, WorldPosition = new Vector2 { X = down.x + 2f, Y = down.z } });
        // A timeout ChangeHp of -20 on serial 1 must leave it 20 below its max Hp and also raise
        // the turn-time-over event.
        var changeHp = new ChangeHp { Team = TeamType.Black, Reason = (int)ChangeHpReason.TimeOut };
        changeHp.DeltaHps.Add(new ChangeHp.Types.SerialDeltaHpPair { Serial = 1, DeltaHp = -20 });
        rig.Receive(changeHp);
        // The white team's speech must show on serial 4, with the speech text as the emotion id;
        // stepping stops once that event fires.
        rig.Receive(new SpeechInfo { Team = TeamType.White, Speech = "Hello" });
        rig.StepUntil(() => rig.Events.Any(e => e.Key == EventAttributeType.OnEmotionSpeech));

        Assert.Same(shooter, rig.Arena.CurrentTurnActor);
        Assert.Equal(3, rig.Last<OnSetCurrentActorParam>(EventAttributeType.OnSetCurrentActor).Serial);
        Assert.True(Vector3.Distance(new Vector3(-1f, 0f, 0f), shooter.transform.forward) < 1e-4f);
        Assert.Equal(rig.Actor(1).MaxHp - 20, rig.Actor(1).Hp);
        Assert.NotNull(rig.Last<EventParamType>(EventAttributeType.OnTurnTimeOver));
        var speech = rig.Last<OnEmotionSpeechParam>(EventAttributeType.OnEmotionSpeech);
        Assert.Equal(4, speech.Serial);
        Assert.Equal("Hello", speech.Emotion.Id);
    }

    [Fact]
    public void SurrenderFromTheInGameUIEndsTheStageAndShowsTheResultAfterItsDelay()
    {
        using var rig = new ArenaRig();
        rig.StartMatch();
        // The InGame scene is loaded additively and given one step before its root object is
        // looked up.
        SceneManager.LoadScene("InGame", LoadSceneMode.Additive);
        GameHost.Step();
        var inGame = GameObject.Find("InGame");
        // finally unloads the last InGame scene even when an assertion fails, so the following
        // tests do not find its objects.
        try
        {
            inGame.GetComponent<InGameManager>().Init(rig.ArenaController);
            Assert.Equal(InputHandler.State.Ready, rig.Arena.GetComponent<InputHandler>().CurrentState);
            // Clicking Surrender sends a Surrender with the player's pid at once, before any step.
            inGame.transform.Find("Surrender").GetComponent<Button>().onClick.Invoke();
            Assert.Equal(MyInfo.Instance.Pid, Assert.IsType<Surrender>(rig.Sent.Last()).Pid);

            // When the stage ends, input must be locked and white must have won. The result must
            // wait at least the win directing delay plus the arena result delay, and it must be a
            // loss with GetCompleteEloMatchRewards(1) gold.
            rig.StepUntil(() => rig.Events.Any(e => e.Key == EventAttributeType.OnStageEnd));
            var end = Time.time;
            Assert.Equal(InputHandler.State.Cant, rig.Arena.GetComponent<InputHandler>().CurrentState);
            Assert.Equal(TeamType.White, rig.Last<OnStageEndParam>(EventAttributeType.OnStageEnd).WonTeam);
            rig.StepUntil(() => rig.Events.Any(e => e.Key == EventAttributeType.OnStageResult));

            var directing = StaticInfoManager.Instance.DirectingInfo;
            Assert.True(Time.time - end >= directing.WinDirectingDelayTime + directing.UI.ArenaResultDelayTime);
            var result = rig.Last<OnStageResultParam>(EventAttributeType.OnStageResult);
            Assert.False(result.IsWin);
            Assert.Equal(StaticInfoManager.Instance.GetCompleteEloMatchRewards(1).Gold, result.Gold);
        }
        finally
        {
            SceneManager.UnloadSceneAsync(Enumerable.Range(0, SceneManager.sceneCount).Select(SceneManager.GetSceneAt).Last(s => s.name == "InGame"));
        }
    }

    [Fact]
    public void TheCurvedArrowDestroysItsOldMeshOnARebuildAndComesBackAfterBeingHidden()
    {
        // Each SetControlPoint rebuilds the arrow's mesh on the next step.
        var arrow = new GameObject("CurvedArrow").AddComponent<Arrows.SplineController>();
        arrow.SetControlPoint(new List<Vector3> { Vector3.zero, Vector3.zero, Vector3.forward, Vector3.forward });
        GameHost.Step();
        var mesh = arrow.SplineObj.GetComponent<MeshFilter>().sharedMesh;
        arrow.SetControlPoint(new List<Vector3> { Vector3.zero, Vector3.zero, Vector3.back, Vector3.back });
        GameHost.Step();
        // Unity's overloaded == reports a destroyed object as null, so this shows the first mesh
        // was destroyed when the second was built.
        Assert.True(mesh == null);

        // Hiding the arrow for a step and then showing it again must leave a spline object in
        // place.
        arrow.gameObject.SetActive(false);
        GameHost.Step();
        arrow.gameObject.SetActive(true);
        GameHost.Step();
        Assert.True(arrow.SplineObj != null);
        Object.Destroy(arrow.gameObject);
    }
}
