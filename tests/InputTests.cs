/*
 * Feeds pointer presses to the arena's InputHandler frame by frame and records what reaches the
 * touch handlers and the event system. Play starts a match on an ArenaRig, loads Stage1 additively
 * and registers a Recorder both as a touch handler and as an event listener. Its finally block
 * undoes the registration, the guide line lock, the mouse and the scene, so later tests start from
 * the same state. ToScreen maps ground points to pixels, DragOnScreen turns a press into one frame
 * per fixed step, and the tests compare the recorded arrow states and the messages in rig.Sent
 * with the expected shot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.StaticInfo;
using Common.Types;
using Dratavex.Network.Protocol;
using Events;
using Input;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Pointer input set on the engine stand-in, read by the arena's InputHandler in the stage's view.
/// </summary>
[Collection("Engine")]
public class InputTests
{
    /// <summary>Hears the input handler after the arena controller, and the long presses.</summary>
    internal sealed class Recorder : ITouchHandler
    {
        public readonly List<(SyncArrowState State, Vector3 Position, float Time)> Inputs = new List<(SyncArrowState, Vector3, float)>();
        public readonly List<int> Picked = new List<int>();
        public readonly List<int> LongPressed = new List<int>();

        public bool OnShotReleased(Vector3 dir, float speedRate, Vector3 position) => true;

        public bool OnShotInputChanged(int monsterSerial, SyncArrowState state, Vector3 worldPosition)
        {
            Inputs.Add((state, worldPosition, Time.time));
            return true;
        }

        public bool OnChangeShotActor(int monsterSerial) => true;

        public bool OnSelectActor(int serial) => true;

        public bool OnActiveToggledInstantSkill(int monsterSerial)
        {
            Picked.Add(monsterSerial);
            return true;
        }

        [Event(EventAttributeType.OnMonsterLongPressed)]
        public void OnMonsterLongPressed(OnMonsterLongPressedParam param) => LongPressed.Add(param.Serial);
    }

    /// <summary>The local player's first turn, seen through the stage's camera.</summary>
    internal static void Play(Action<ArenaRig, InputHandler, Recorder> test)
    {
        using var rig = new ArenaRig();
        rig.StartMatch();
        // Camera.main returns only an enabled camera, so once the first main camera is off it
        // resolves to the stage's camera, the one ToScreen projects through.
        Camera.main.enabled = false;
        SceneManager.LoadScene("Stage1", LoadSceneMode.Additive);
        // LoadScene takes effect on the next frame, so one step is needed before the stage's
        // objects exist.
        GameHost.Step();
        var recorder = new Recorder();
        // Registered both ways: arrow, shooter and skill callbacks come through the arena's touch
        // handler list, while long presses come as events.
        rig.Arena.AddTouchHandler(recorder);
        EventSystem.Instance.Register(recorder);
        try
        {
            test(rig, rig.Arena.GetComponent<InputHandler>(), recorder);
        }
        finally
        {
            EventSystem.Instance.Unregister(recorder);
            GameManager.Instance.UserConfig.GuideLineLockEnable = false;
            EngineHost.SetMouse(Vector3.zero, false);
            // UnloadSceneAsync needs the loaded Scene, and the last loaded scene named Stage1 is
            // the one this call added.
            SceneManager.UnloadSceneAsync(Enumerable.Range(0, SceneManager.sceneCount).Select(SceneManager.GetSceneAt).Last(s => s.name == "Stage1"));
            GameHost.Step();
        }
    }

    /// <summary>
    /// Uses a pinhole model of Camera.main with a half vertical angle of 30 degrees (tan ≈ 0.577).
    /// Depth is the offset along the camera's forward axis, and x and y are the offsets along its
    /// right and up axes, divided by depth and tan. x is further scaled by height/width for the
    /// aspect. The −1..1 result is then mapped to pixels. Example: a point straight ahead gives x =
    /// y = 0 and lands at (width/2, height/2).
    /// </summary>
    internal static Vector3 ToScreen(Vector3 world)
    {
        var camera = Camera.main.transform;
        var offset = world - camera.position;
        var tan = (float)Math.Tan(Math.PI / 6.0);
        var depth = Vector3.Dot(offset, camera.forward);
        var x = Vector3.Dot(offset, camera.rotation * new Vector3(1f, 0f, 0f)) / depth / tan * Screen.height / Screen.width;
        var y = Vector3.Dot(offset, camera.rotation * Vector3.up) / depth / tan;
        return new Vector3((x + 1f) * Screen.width / 2f, (y + 1f) * Screen.height / 2f, 0f);
    }

    /// <summary>
    /// One fixed step per frame: down at the first screen point, held at each move's point for its
    /// steps, up at the last.
    /// </summary>
    private static void DragOnScreen(ArenaRig rig, Vector3 down, params (Vector3 Point, int Steps)[] moves)
    {
        // Builds one pressed frame at the down point, then each move's point repeated Steps times,
        // then one released frame; moves (A,1),(B,30) give 1 + 1 + 30 + 1 = 33 frames.
        var frames = new List<(Vector3, bool)> { (down, true) };
        foreach (var move in moves)
        {
            frames.AddRange(Enumerable.Repeat((move.Point, true), move.Steps));
        }
        // With no moves the release comes at the down point, so a call with only a point is a tap.
        frames.Add((moves.Length > 0 ? moves.Last().Point : down, false));
        foreach (var (point, pressed) in frames)
        {
            EngineHost.SetMouse(point, pressed);
            EngineHost.Step(Time.fixedDeltaTime);
            rig.StepUntil(() => true);
        }
    }

    /// <summary>As DragOnScreen, at the screen points of ground points.</summary>
    private static void Drag(ArenaRig rig, Vector3 down, params (Vector3 Point, int Steps)[] moves)
    {
        DragOnScreen(rig, ToScreen(down), moves.Select(m => (ToScreen(m.Point), m.Steps)).ToArray());
    }

    private static void AssertNear(Vector3 expected, Dratavex.Network.Protocol.Vector2 actual)
    {
        // Only x and z are compared, within 0.01, because the protocol vector carries the ground
        // coordinates x and z as X and Y.
        Assert.True(Math.Abs(expected.x - actual.X) < 1e-2f && Math.Abs(expected.z - actual.Y) < 1e-2f, $"{expected} != ({actual.X}, {actual.Y})");
    }

    [Fact]
    public void APullFromTheShooterSyncsTheArrowAndItsReleaseShootsTheOtherWayUnlessBackInTheGrownCancelArea()
    {
        Play((rig, input, recorder) =>
        {
            var shooter = rig.Actor(2).transform.position;
            // Back to 0.6, past MinDragDistance but inside the area grown by the 2 unit pull.
            Drag(rig, shooter, (shooter + new Vector3(1f, 0f, 0f), 1), (shooter + new Vector3(2f, 0f, 0f), 1), (shooter + new Vector3(0.6f, 0f, 0f), 1));
            // Releasing at 0.6 inside the cancel area grown by the pull leaves the handler Ready
            // and sends no ShotInfo.
            Assert.Equal(InputHandler.State.Ready, input.CurrentState);
            Assert.Empty(rig.Sent.OfType<ShotInfo>());

            // Cleared so this drag's inputs can be matched against the tail of the SyncArrow
            // messages in rig.Sent.
            recorder.Inputs.Clear();
            var release = shooter + new Vector3(1.5f, 0f, -2f);
            // The 30 frames held at the release point make the drag long enough for several
            // Sliding notifications.
            Drag(rig, shooter, (shooter + new Vector3(0.5f, 0f, -1f), 1), (release, 30));

            Assert.Equal(InputHandler.State.Cant, input.CurrentState);
            Assert.Equal(SyncArrowState.Down, recorder.Inputs.First().State);
            Assert.Equal(SyncArrowState.Up, recorder.Inputs.Last().State);
            var slides = recorder.Inputs.Where(i => i.State == SyncArrowState.Sliding).Select(i => i.Time).ToList();
            // Sliding notifications are throttled: each gap between consecutive ones must exceed
            // ChangeNotifyInterval, and the 3 to 6 range leaves room for frame timing.
            Assert.InRange(slides.Count, 3, 6);
            Assert.All(slides.Skip(1).Zip(slides, (later, earlier) => later - earlier), gap => Assert.True(gap > InputHandler.ChangeNotifyInterval));
            var syncs = rig.Sent.OfType<SyncArrow>().ToList();
            // Every recorded state must also have gone out as a SyncArrow, in the same order, as
            // the last messages of that type; the first of them is at the shooter and the last at
            // the release.
            Assert.Equal(recorder.Inputs.Select(i => (int)i.State), syncs.Skip(syncs.Count - recorder.Inputs.Count).Select(s => s.State));
            AssertNear(shooter, syncs[syncs.Count - recorder.Inputs.Count].WorldPosition);
            AssertNear(release, syncs.Last().WorldPosition);

            var shot = rig.Sent.OfType<ShotInfo>().Single();
            // The pull is (1.5, 0, −2), of length 2.5. The shot goes the opposite way, so the
            // direction is (−0.6, 0, 0.8), the power is 2.5 / MaxDragDistance, and the arrival
            // point mirrors the release about the shooter.
            Assert.Equal(2, shot.MonsterSerial);
            AssertNear(new Vector3(-0.6f, 0f, 0.8f), shot.Direction);
            Assert.Equal(2.5f / StaticInfoManager.Instance.ArrowInfo.MaxDragDistance, shot.Power, 3);
            AssertNear(shooter + new Vector3(-1.5f, 0f, 2f), shot.ArrivedPosition);
        });
    }

    [Fact]
    public void ALongPressShowsTheMonsterATapOnATeammateChangesTheShooterAndASkillPicksItsTarget()
    {
        Play((rig, input, recorder) =>
        {
            var enemy = rig.Actor(6).transform.position;
            // Holding still on enemy 6 for 31 frames is a long press: it must raise
            // OnMonsterLongPressed with serial 6, end in no Up input and leave the handler Ready.
            Drag(rig, enemy, (enemy, 30));
            Assert.Equal(new[] { 6 }, recorder.LongPressed);
            Assert.DoesNotContain(recorder.Inputs, i => i.State == SyncArrowState.Up);
            Assert.Equal(InputHandler.State.Ready, input.CurrentState);

            // A tap on the current shooter, serial 2, sends nothing, while a tap on teammate 3
            // sends exactly one ChangeShotActor for 3.
            Drag(rig, rig.Actor(2).transform.position);
            Assert.Empty(rig.Sent.OfType<ChangeShotActor>());
            Drag(rig, rig.Actor(3).transform.position);
            Assert.Equal(3, rig.Sent.OfType<ChangeShotActor>().Single().MonsterSerial);

            // With the countdown finished and skill 10003 pressed, the next tap on the enemy is
            // expected to go to OnActiveToggledInstantSkill and send ActiveInstanceSkill for
            // serial 6. It must add no arrow input.
            rig.ArenaController.SetCountdownFinish();
            rig.ArenaController.OnPressActiveSkill(10003);
            var inputs = recorder.Inputs.Count;
            Drag(rig, enemy);
            Assert.Equal(new[] { 6 }, recorder.Picked);
            Assert.Equal(6, rig.Sent.OfType<ActiveInstanceSkill>().Single().EnemySerial);
            Assert.Equal(inputs, recorder.Inputs.Count);
        });
    }

    [Fact]
    public void APressOverTheInGameUIDoesNotReachTheWorld()
    {
        Play((rig, input, recorder) =>
        {
            SceneManager.LoadScene("InGame", LoadSceneMode.Additive);
            GameHost.Step();
            try
            {
                // The point (1180, 100) is treated as over a skill button of the InGame scene, so
                // pressing there and dragging away must reach no touch handler.
                var skillButton = new Vector3(1180f, 100f, 0f);
                DragOnScreen(rig, skillButton, (skillButton + new Vector3(-300f, 200f, 0f), 30));
                Assert.Empty(recorder.Inputs);
                Assert.Equal(InputHandler.State.Ready, input.CurrentState);

                // 100 pixels to the left the press reaches the world, giving exactly one Down.
                DragOnScreen(rig, skillButton + new Vector3(-100f, 0f, 0f));
                Assert.Equal(SyncArrowState.Down, recorder.Inputs.Single().State);

                // A scene's own raycaster waking after the canvas registered keeps it blocking.
                UnityEngine.Object.Destroy(new GameObject("UIRaycaster").AddComponent<UIRaycaster>().gameObject);
                DragOnScreen(rig, skillButton, (skillButton + new Vector3(-300f, 200f, 0f), 30));
                Assert.Single(recorder.Inputs);
            }
            finally
            {
                // Unloaded in finally so a failed assertion does not leave the InGame scene loaded
                // for later tests.
                SceneManager.UnloadSceneAsync(Enumerable.Range(0, SceneManager.sceneCount).Select(SceneManager.GetSceneAt).Last(s => s.name == "InGame"));
            }
        });
    }

    [Fact]
    public void AtTwiceTheFixedStepRateADragStillStartsAndShoots()
    {
        Play((rig, input, recorder) =>
        {
            var shooter = rig.Actor(2).transform.position;
            var release = shooter + new Vector3(1.5f, 0f, -2f);
            // Down, ten held frames, up: only every other 0.01 second frame runs a fixed step.
            var frames = new[] { (shooter, true) }.Concat(Enumerable.Repeat((release, true), 10)).Append((release, false));
            foreach (var (point, pressed) in frames)
            {
                EngineHost.SetMouse(ToScreen(point), pressed);
                // Each frame advances half a fixed step, so the down or up frame can fall on a
                // frame without a fixed step; the test requires that neither is lost and that the
                // shot still goes out for serial 2.
                EngineHost.Step(Time.fixedDeltaTime / 2f);
            }

            // Sliding states are filtered out because their count depends on timing; only Down
            // followed by Up must remain.
            Assert.Equal(new[] { SyncArrowState.Down, SyncArrowState.Up }, recorder.Inputs.Select(i => i.State).Where(s => s != SyncArrowState.Sliding));
            Assert.Equal(2, rig.Sent.OfType<ShotInfo>().Single().MonsterSerial);
        });
    }

    [Fact]
    public void WithTheGuideLineLockOnASteadyAimLocksAndASteadySwingAfterItStillShootsAlongIt()
    {
        Play((rig, input, recorder) =>
        {
            GameManager.Instance.UserConfig.GuideLineLockEnable = true;
            var shooter = rig.Actor(2).transform.position;
            // held is (−2, 0, 2) and swung is held rotated 20 degrees about the up axis. After 20
            // frames at shooter − held and 20 at shooter − swung, the lock must keep the shot
            // along held.normalized, about (−0.707, 0, 0.707).
            var held = new Vector3(-2f, 0f, 2f);
            var swung = Quaternion.AngleAxis(20f, Vector3.up) * held;
            Drag(rig, shooter, (shooter - held, 20), (shooter - swung, 20));

            AssertNear(held.normalized, rig.Sent.OfType<ShotInfo>().Single().Direction);
        });
    }

    [Fact]
    public void WithoutTheLockALastMomentSwingPastTheAllowableAngleShootsAlongTheAimBeforeIt()
    {
        Play((rig, input, recorder) =>
        {
            var shooter = rig.Actor(2).transform.position;
            var held = new Vector3(-2f, 0f, 2f);
            var swung = Quaternion.AngleAxis(20f, Vector3.up) * held;
            // Here the lock is off and the swing lasts a single frame before release; the shot is
            // still expected along held.normalized, about (−0.707, 0, 0.707).
            Drag(rig, shooter, (shooter - held, 20), (shooter - swung, 1));

            AssertNear(held.normalized, rig.Sent.OfType<ShotInfo>().Single().Direction);
        });
    }
}
