/*
 * Plays skills through an ArenaRig that runs a match in the engine and records outgoing messages
 * in Sent, incoming ones in Received and raised game events in Events. Some tests drive the
 * controller as a player would, through in-game buttons, skill presses and shot releases, then
 * compare actor hp and events with the server's answer. Others feed a hand-built ShotResult
 * through Receive and step frames to see when each damage lands. Projectile, laser and missile
 * components are also run alone by stepping engine time. xUnit runs tests of the Engine collection
 * one at a time, and these share loaded scenes and engine time.
 */
using System.Collections.Generic;
using System.Linq;
using Common.StaticData.Skill.Projectile;
using Common.StaticInfo;
using Common.Types;
using Controllers;
using Dratavex.Network.Protocol;
using Events;
using Projectile;
using Skill;
using UI2.InGame;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Vector2 = Dratavex.Network.Protocol.Vector2;

[Collection("Engine")]
public class SkillTests
{
    private static Dictionary<int, int> Hps()
    {
        // Maps each Actor in the scene from serial to hp. ToDictionary throws if two actors share
        // a serial.
        return Object.FindObjectsOfType<Actor>().ToDictionary(a => a.Serial, a => a.Hp);
    }

    /// <summary>
    /// The summoner's skill (ChainFireBall, picking an enemy) toggles on from the in-game UI; the
    /// pick sends it and turns the toggle off, and the server's targets lose its damage as its
    /// fireballs arrive. A pick the server refuses (a teammate) plays nothing.
    /// </summary>
    [Fact]
    public void AnInstantSkillFromTheInGameUIGoesToThePickedEnemyAndARefusalOnlyTurnsTheToggleOff()
    {
        using var rig = new ArenaRig();
        rig.StartMatch();
        // The InGame UI scene is loaded on top of the arena, and one step lets the load finish so
        // its root object can be found.
        SceneManager.LoadScene("InGame", LoadSceneMode.Additive);
        GameHost.Step();
        var inGame = GameObject.Find("InGame");
        try
        {
            inGame.GetComponent<InGameManager>().Init(rig.ArenaController);
            // Pressing CountdownFinish ends the countdown before the skill button is pressed.
            inGame.transform.Find("CountdownFinish").GetComponent<Button>().onClick.Invoke();
            var activeSkill = inGame.transform.Find("ActiveSkill").GetComponent<Button>();
            activeSkill.onClick.Invoke();
            var toggled = rig.Last<OnToggleSkillResultParam>(EventAttributeType.OnToggleSkillResult);
            Assert.Equal((10003, ToggleSkillResult.ActiveOn), (toggled.SkillId, toggled.Result));

            // Hp is captured before the pick, so each fireball's damage is measured from here.
            var hps = Hps();
            rig.ArenaController.OnActiveToggledInstantSkill(5);
            var request = Assert.IsType<ActiveInstanceSkill>(rig.Sent.Last());
            Assert.Equal((2, 10003, 5), (request.OwnerSerial, request.SkillId, request.EnemySerial));
            Assert.Equal(ToggleSkillResult.ActiveOff, rig.Last<OnToggleSkillResultParam>(EventAttributeType.OnToggleSkillResult).Result);
            Assert.Empty(rig.Arena.GetReservedSkillId());
            var result = rig.Received.OfType<ActiveInstanceSkillResult>().Single();
            // Only CreateMoveObject entries carry a fireball, one per target, here 5 and then 6.
            var fireballs = result.Results.Where(r => r.Key == (int)SkillResultParameterType.CreateMoveObject).ToList();
            Assert.Equal(new[] { 5, 6 }, fireballs.Select(r => r.HitSerial));
            // Each target's hp must fall by exactly its entry's Value, a string parsed as int:
            // "12" taken from 100 leaves 88. IsAllActionEnd also has to hold, so no fireball is
            // still in flight.
            rig.StepUntil(() => fireballs.All(r => rig.Actor(r.HitSerial).Hp == hps[r.HitSerial] - int.Parse(r.Value)) && rig.Arena.IsAllActionEnd);
            // Attack events follow the order of the server's entries.
            Assert.Equal(fireballs.Select(r => r.HitSerial), rig.Events.Select(e => e.Value).OfType<OnSkillAttackParam>().Select(e => e.Serial));

            // Second use: the skill is toggled on again, then serial 3, a teammate, is picked. Hp
            // and the live SkillImpl count are captured first.
            activeSkill.onClick.Invoke();
            hps = Hps();
            var skills = Object.FindObjectsOfType<SkillImpl>().Length;
            rig.ArenaController.OnActiveToggledInstantSkill(3);
            var frames = 0;
            // Nothing marks the end of a refused pick, so 60 frames give any effect time to show.
            rig.StepUntil(() => ++frames > 60);
            // The refusal comes back as a result with SkillId 0. The toggle still turns off, no hp
            // changes and no SkillImpl is created.
            Assert.Equal(0, rig.Received.OfType<ActiveInstanceSkillResult>().Last().SkillId);
            Assert.Equal(ToggleSkillResult.ActiveOff, rig.Last<OnToggleSkillResultParam>(EventAttributeType.OnToggleSkillResult).Result);
            Assert.Equal(hps, Hps());
            Assert.Equal(skills, Object.FindObjectsOfType<SkillImpl>().Length);
        }
        finally
        {
            // Unloads the last scene named InGame, even when an assertion failed.
            SceneManager.UnloadSceneAsync(Enumerable.Range(0, SceneManager.sceneCount).Select(SceneManager.GetSceneAt).Last(s => s.name == "InGame"));
        }
    }

    /// <summary>
    /// A skill toggled on goes with the shot of the second Black monster, which lands on the first
    /// White one; the server works its results out from the shot, and once the shot has played
    /// every actor's hp is the server's. Each skill shows its own work; Betray ends when its target
    /// has died or its turns have passed, as ChangeSize's do once the computer's shot has played.
    /// </summary>
    [Theory]
    [InlineData(10001)]
    [InlineData(10002)]
    [InlineData(10003)]
    [InlineData(10004)]
    [InlineData(10005)]
    public void ASkillUsedWithAShotPlaysTheServersResults(int skillId)
    {
        using var rig = new ArenaRig();
        rig.StartMatch();
        rig.ArenaController.SetCountdownFinish();
        // Serial 3 is made the shooter before the skill is pressed, so the skill goes with its
        // shot.
        rig.Arena.ChangeShotActor(3);
        rig.ArenaController.OnPressActiveSkill(skillId);
        var actors = Object.FindObjectsOfType<Actor>().ToDictionary(a => a.Serial);
        var shooter = actors[3];
        var buffed = false;
        // Called on every frame by StepUntilFinishTurn. buffed latches once any child of actor 5
        // has a name starting with Buff, so a buff seen at any point counts even if it is gone by
        // the end of the turn.
        System.Action<float, int> record = (dt, frame) => buffed |= actors[5].GetComponentsInChildren<Transform>().Any(t => t.name.StartsWith("Buff"));
        // The shot is aimed at actor 5's position.
        rig.ArenaController.OnShotReleased(Vector3.forward, 1f, rig.Actor(5).transform.position);
        // The server's view of both teams, compared with every actor's hp once the turn has
        // finished.
        var server = rig.Room.Info();
        rig.StepUntilFinishTurn(record);

        var shot = rig.Received.OfType<ShotResult>().First();
        // The first ShotResult must carry exactly one active skill, the pressed one. Its results
        // are keyed by that skill's serial.
        Assert.Equal(skillId, shot.ActiveSkillInfos.Single().Id);
        var results = shot.SkillResults[shot.ActiveSkillInfos[0].Serial].Results;
        // Both summoners are checked along with the monsters, and MonsterUid is used as the actor
        // serial.
        foreach (var monster in new[] { server.TeamBlack, server.TeamWhite }.SelectMany(t => t.Monsters.Append(t.Summoner)))
        {
            Assert.Equal((int)monster.Hp, actors[monster.MonsterUid].Hp);
        }
        var attacks = rig.Events.Select(e => e.Value).OfType<OnSkillAttackParam>().Select(e => e.Serial).ToList();
        var markings = rig.Events.Select(e => e.Value).OfType<OnShowSkillMarkingParam>().Select(e => e.Serial).ToList();
        // Targets of the CreateMoveObject entries, in server order.
        var hits = results.Where(r => r.Key == (int)SkillResultParameterType.CreateMoveObject).Select(r => r.HitSerial).ToList();
        switch (skillId)
        {
            // BoomShot: one marking and one attack, both on 5, a Damage entry for 5, and the
            // explosion placed on 5 within 0.1.
            case 10001:
                Assert.Equal(new[] { 5 }, markings);
                Assert.Equal(new[] { 5 }, attacks);
                Assert.Contains(results, r => r.Key == (int)SkillResultParameterType.Damage && r.HitSerial == 5);
                Assert.True(Vector3.Distance(actors[5].transform.position, Object.FindObjectOfType<Explosion>().transform.position) < 0.1f);
                break;
            // Betray: a buff shows on 5 during the shot but no attack happens. Stepping then goes
            // on until an attack on 5, and TurnCount must be 1 if 5 died, otherwise 2.
            case 10002:
                Assert.Equal(new[] { 5 }, markings);
                Assert.True(buffed);
                Assert.Empty(attacks);
                rig.StepUntil(() => rig.Events.Any(e => e.Key == EventAttributeType.OnSkillAttack));
                Assert.Equal(actors[5].IsDead ? 1 : 2, rig.Arena.TurnCount);
                Assert.Equal(5, rig.Last<OnSkillAttackParam>(EventAttributeType.OnSkillAttack).Serial);
                break;
            // ChainFireBall: one fireball per target, each marked and attacked in the same order.
            case 10003:
                Assert.Equal(new[] { 5, 6 }, hits);
                Assert.Equal(hits, markings);
                Assert.Equal(hits, attacks);
                break;
            // Three hits, 5, 6 and 4, but only 5 gets a marking and an attack event.
            case 10004:
                Assert.Equal(new[] { 5, 6, 4 }, hits);
                Assert.Equal(new[] { 5 }, markings);
                Assert.Equal(new[] { 5 }, attacks);
                break;
            // ChangeSize: the shooter shrinks to 0.8, then returns to 1 once two FinishTurn
            // messages have been sent.
            case 10005:
                Assert.Contains(results, r => r.Key == (int)SkillResultParameterType.Damage && r.HitSerial == 5);
                rig.StepUntil(() => shooter.transform.localScale.x == 0.8f);
                rig.StepUntil(() => rig.Sent.OfType<FinishTurn>().Count() == 2 && shooter.transform.localScale.x == 1f);
                break;
        }
    }

    /// <summary>
    /// Results may lack what a skill looks up: BoomShot without a SkillActive entry (nothing was
    /// struck) goes off on its owner once it stops, and ChangeSize still deals the defender its
    /// damage when a buff entry, which names no actor, comes first.
    /// </summary>
    [Theory]
    [InlineData(10001)]
    [InlineData(10005)]
    public void ASkillPlaysResultsWithoutASkillActiveEntryOrWithAnEntryNamingNoActor(int skillId)
    {
        using var rig = new ArenaRig();
        rig.StartMatch();
        var from = rig.Actor(2).transform.position;
        var shot = new ShotResult { MonsterSerial = 2 };
        // Actor 2 moves 1 unit along +z from frame 0 to frame 20. Point's Y carries world z.
        shot.Positions.Add(new ShotResult.Types.PositionInfo { FrameCount = 0, OwnerSerial = 2, Position = Point(from.x, from.z), Direction = Point(0f, 1f), Speed = 3f });
        shot.Positions.Add(new ShotResult.Types.PositionInfo { FrameCount = 20, OwnerSerial = 2, Position = Point(from.x, from.z + 1f), Direction = Point(0f, 1f) });
        shot.ActiveSkillInfos.Add(new ShotResult.Types.ActiveSkillInfo { Serial = 1, Id = skillId, Level = 1 });
        var results = new SkillResultInfoList();
        // For 10005 only: a normal hit of 10 on 5 at frame 10, then a Buff entry with no HitSerial
        // ahead of a Damage entry of 20.
        if (skillId == 10005)
        {
            shot.HitInfos.Add(new ShotResult.Types.NormalHitDamageInfo { FrameCount = 10, TargetSerial = 5, Damage = 10, HitPoint = Point(0f, 0f) });
            results.Results.Add(new Dratavex.Network.Protocol.SkillResultInfo { Key = (int)SkillResultParameterType.Buff });
            results.Results.Add(new Dratavex.Network.Protocol.SkillResultInfo { FrameCount = 10, HitSerial = 5, Key = (int)SkillResultParameterType.Damage, Value = "20" });
        }
        // For 10001 the list under serial 1 stays empty, so there is no SkillActive entry to look
        // up.
        shot.SkillResults.Add(1, results);
        var hp = rig.Actor(5).Hp;
        rig.Receive(shot);
        rig.StepUntil(() => rig.Sent.OfType<FinishTurn>().Any());
        // Last gives null when no attack event exists, read as 0. BoomShot must go off on its
        // owner 2, and ChangeSize must raise no attack on a serial.
        Assert.Equal(skillId == 10001 ? 2 : 0, rig.Last<OnSkillAttackParam>(EventAttributeType.OnSkillAttack)?.Serial ?? 0);
        // ChangeSize takes 10 + 20 = 30 from actor 5, while BoomShot leaves it untouched.
        Assert.Equal(skillId == 10001 ? hp : hp - 30, rig.Actor(5).Hp);
    }

    /// <summary>
    /// The skills' projectiles reach their targets and report the hit with its damage, the arc
    /// rising on its way; a beam ends after its time and a missile once it has flown its distance.
    /// </summary>
    [Fact]
    public void ProjectilesHitTheirTargetsAndBeamsAndMissilesEndAfterTheirTimeOrDistance()
    {
        GameHost.EnterLobby();
        var owner = new GameObject("Owner").AddComponent<Actor>();
        var target = new GameObject("Target").AddComponent<ActorBase>();
        target.transform.position = new Vector3(4f, 0f, 10f);
        var skills = StaticInfoManager.Instance.SkillInfos;
        // The move-object data of ChainFireBall (10003) and BoomShot (10001), read from the static
        // skill table.
        foreach (var move in new[] { ((Common.StaticData.Skill.ChainFireBall)skills[10003]).ActiveMoveObject, ((Common.StaticData.Skill.BoomShot)skills[10001]).ActiveMoveObject })
        {
            // The component type comes from the data's runtime type, so each kind of move object
            // gets its own projectile class.
            var projectile = Helper.AddComponentByType(new GameObject("Projectile"), move.GetType());
            projectile.Init(move);
            var arrivals = new List<(ActorBase, float)>();
            var height = 0f;
            projectile.OnArrived += (arrived, position, damage) => arrivals.Add((arrived, damage));
            // The damage of 7 passed here must come back unchanged in OnArrived.
            projectile.Active(owner, target, 7f, Vector3.forward);
            GameHost.StepUntil(() =>
            {
                // Keeps the highest point of the path seen on any step. Only Parabolic data must
                // rise above 1.
                height = System.Math.Max(height, projectile.transform.position.y);
                return arrivals.Count > 0;
            });
            Assert.Equal((target, 7f), arrivals.Single());
            Assert.True(Vector3.Distance(projectile.transform.position, target.transform.position) < 1.5f);
            Assert.Equal(move is Parabolic, height > 1f);
            Object.Destroy(projectile.gameObject);
        }

        var laser = new GameObject("Laser").AddComponent<Projectile.Laser>();
        laser.Init(owner, null);
        var laserDone = -1f;
        laser.OnDone += () => laserDone = Time.time;
        var start = Time.time;
        laser.Active(0.5f, 8f, 1f);
        GameHost.StepUntil(() => laserDone >= 0f);
        // The laser is activated for 0.5 s, and the upper bound leaves room for finishing on a
        // later frame step.
        Assert.InRange(laserDone - start, 0.5f, 0.55f);
        var missile = new GameObject("Missile").AddComponent<PenetrationMissile>();
        // Shared by both runs: each run's OnDone overwrites it, and the missile is initialized
        // again before each run.
        var done = 0f;
        missile.OnDone += () => done = Time.time;
        var flights = new List<float>();
        // The same flight takes about the same time at 60 and at 15 frames a second.
        foreach (var frame in new[] { 1f / 60f, 1f / 15f })
        {
            missile.Init(owner, null);
            var from = Time.time;
            missile.Active(8f, 1f, 1f, new Vector3(0f, 0f, 8f));
            // Capped at 300 frames, which is 5 s at 60 fps and 20 s at 15 fps.
            for (var i = 0; i < 300 && missile.IsActive; i++)
            {
                EngineHost.Step(frame);
            }
            Assert.InRange(missile.transform.position.z, 6.5f, 9.5f);
            flights.Add(done - from);
        }
        // A missile that moved a fixed step per frame would take four times as long at 15 fps and
        // fall outside this range.
        Assert.InRange(flights[1] - flights[0], -0.2f, 0.2f);
        Assert.False(missile.IsActive || laser.IsActive);
        foreach (var gameObject in new Component[] { owner, target, laser, missile })
        {
            Object.Destroy(gameObject.gameObject);
        }
    }

    /// <summary>
    /// Builds the protocol's Vector2, not Unity's. Callers pass world x and z.
    /// </summary>
    private static Vector2 Point(float x, float y)
    {
        return new Vector2 { X = x, Y = y };
    }

    /// <summary>
    /// The teammate the shooter passes sets off its combo action and the shooter its sling action
    /// (a laser) on the enemy it strikes: their damages land at their frames, and the laser holds
    /// the turn's end for its time. The summoner strikes after both, before the turn finishes.
    /// </summary>
    [Fact]
    public void AShotsComboSlingAndSummonerResultsDealTheirDamageAtTheirFrames()
    {
        using var rig = new ArenaRig();
        rig.StartMatch();
        var actors = Object.FindObjectsOfType<Actor>();
        var shot = new ShotResult { MonsterSerial = 2 };
        // Actor 2 moves from (2, -4) to (2, 0) over frames 0 to 40.
        shot.Positions.Add(new ShotResult.Types.PositionInfo { FrameCount = 0, OwnerSerial = 2, Position = Point(2f, -4f), Direction = Point(0f, 1f), Speed = 6f });
        shot.Positions.Add(new ShotResult.Types.PositionInfo { FrameCount = 40, OwnerSerial = 2, Position = Point(2f, 0f), Direction = Point(0f, 1f) });
        // Teammate 3's combo starts at frame 5 and hits 5 for 15 at frames 5 and 23.
        shot.ComboActionActivates.Add(new ShotResult.Types.ComboActionActivateInfo { FrameCount = 5, TargetSerial = 3 });
        shot.ComboActionDamages.Add(new ShotResult.Types.ComboActionDamageInfo { FrameCount = 5, OwnerSerial = 3, TargetSerial = 5, Damage = 15 });
        shot.ComboActionDamages.Add(new ShotResult.Types.ComboActionDamageInfo { FrameCount = 23, OwnerSerial = 3, Index = 1, TargetSerial = 5, Damage = 15 });
        shot.ComboActionExtends.Add(new ShotResult.Types.ComboActionExtendInfo { FrameCount = 5, OwnerSerial = 3, TargetSerial = 5, Position = Point(-2f, 5f) });
        // The shooter's sling laser hits 6 for 25 at frame 30. The summoner's 15 on 6 carries no
        // frame.
        shot.SlingActionActivates.Add(new ShotResult.Types.SlingActionActivateInfo { FrameCount = 30, TargetSerial = 6 });
        shot.SlingActionDamages.Add(new ShotResult.Types.SlingActionDamageInfo { FrameCount = 30, OwnerSerial = 2, TargetSerial = 6, Damage = 25 });
        shot.SummonerActionResults.Add(new ShotResult.Types.SummonerActionResultInfo { TargetSerial = 6, Damage = 15 });
        var hps = new Dictionary<int, Dictionary<int, int>>();
        var times = new Dictionary<int, float>();
        // Called with each frame number. It stores every actor's hp and the time, so each damage
        // can be tied to one frame.
        System.Action<float, int> record = (dt, frame) =>
        {
            hps[frame] = actors.ToDictionary(a => a.Serial, a => a.Hp);
            times[frame] = Time.time;
        };
        rig.Receive(shot);
        rig.StepUntilFinishTurn(record);

        foreach (var (frame, target, damage) in shot.ComboActionDamages.Select(d => (d.FrameCount, d.TargetSerial, d.Damage))
            .Concat(shot.SlingActionDamages.Select(d => (d.FrameCount, d.TargetSerial, d.Damage))))
        {
            // For 5 at frame 23: hp at frame 22 minus 15 must equal hp at frame 23, so the damage
            // lands on its frame and not earlier or later.
            Assert.Equal(hps[frame - 1][target] - damage, hps[frame][target]);
        }
        var last = hps.Keys.Max();
        var laser = (Common.StaticData.SlingAction.Laser)StaticInfoManager.Instance.SlingActionInfos[3];
        // From frame 30 to the last recorded frame must span at least the laser's total time, so
        // the turn ends only after the laser.
        Assert.True(times[last] - times[30] >= laser.LaserInfos[0].TotalProcessTime);
        // The summoner's 15 lands after frame 30: actor 6 ends at its frame-30 hp minus 15.
        Assert.Equal(hps[30][6] - 15, actors.Single(a => a.Serial == 6).Hp);
        // Hp change events come in order: two combo hits on 5, the sling on 6, then the summoner
        // on 6.
        Assert.Equal(new[] { (5, -15), (5, -15), (6, -25), (6, -15) },
            rig.Events.Select(e => e.Value).OfType<OnChangeActorHpParam>().Select(e => (e.Serial, e.Delta)));
    }
}
