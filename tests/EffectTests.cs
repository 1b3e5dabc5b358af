/*
 * Exercises the effect, sound and background music managers against the engine host. Each test
 * enters the lobby and registers asset factories by path with EngineHost.AddAsset. It then
 * attaches or plays them, steps frames and checks the hierarchy, playing state and pooling. Attach
 * returns a serial used later for Detach, SetSpeed, team colour and lookups, or 0 when nothing can
 * play. The helpers turn seconds into 60 steps per second and build the prefabs and target
 * hierarchies the tests need.
 */
using System.Collections.Generic;
using System.Linq;
using Bgm;
using Common.StaticData;
using Common.StaticInfo;
using DynamicInfo;
using Effect;
using UnityEngine;
using Utility;
using Xunit;

[Collection("Engine")]
public class EffectTests
{
    /// <summary>
    /// The loop runs while i is below seconds × 60, so 0.5 gives 30 steps and a fractional product
    /// gets one extra step.
    /// </summary>
    private static void StepFor(float seconds)
    {
        for (var i = 0; i < seconds * 60f; i++)
        {
            GameHost.Step();
        }
    }

    /// <summary>
    /// Hand sits 1 above Arm, and Arm sits at the target's origin, so with the target at (5, 0, 0)
    /// Hand is at (5, 1, 0).
    /// </summary>
    private static GameObject Target()
    {
        var target = new GameObject("Target");
        var arm = new GameObject("Arm");
        arm.transform.SetParent(target.transform, false);
        var hand = new GameObject("Hand");
        hand.transform.SetParent(arm.transform, false);
        hand.transform.localPosition = new Vector3(0f, 1f, 0f);
        target.transform.position = new Vector3(5f, 0f, 0f);
        return target;
    }

    [Fact]
    public void AnEffectFollowsItsBoneStartsItsPartsInTurnAndReturnsThemToThePool()
    {
        GameHost.EnterLobby();
        EngineHost.AddAsset("effect:Composite", () =>
        {
            var prefab = new GameObject("Composite");
            var controller = prefab.AddComponent<EffectController>();
            controller.PlayTime = 1f;
            var glow = new GameObject("Glow");
            glow.AddComponent<ParticleSystem>();
            glow.AddComponent<TeamColorApplier>().EnemyTeamColor = Color.red;
            // Glow loops on bone Hand with offset (0, 0, 1), a 90° y rotation and scale 2; Spark
            // starts at 0.5 seconds and plays for 0.2 seconds.
            controller.EffectMutationList.Add(new EffectMutation
            {
                EffectPrefab = glow, IsLoop = true, BoneName = "Hand",
                Offset = new Vector3(0f, 0f, 1f), Rotation = new Vector3(0f, 90f, 0f), Scale = new Vector3(2f, 2f, 2f)
            });
            controller.EffectMutationList.Add(new EffectMutation { EffectPrefab = new GameObject("Spark"), StartTime = 0.5f, PlayTime = 0.2f });
            return prefab;
        });
        var target = Target();
        var path = new VAPathInfo { Visual = "effect:Composite" };
        // Playing White (Blue), offsets are mirrored on x and z, and a Black actor is an enemy.
        MyInfo.Instance.Team = Dratavex.Network.Protocol.TeamType.White;

        var serial = EffectManager.Instance.Attach(target, path);
        GameHost.Step();

        var effect = Object.FindObjectsOfType<EffectController>().Single(c => c.Serial == serial);
        var glow = target.transform.FindRecursive("Glow(Clone)");
        var spark = target.transform.FindRecursive("Spark(Clone)");
        Assert.True(glow.gameObject.activeSelf);
        Assert.False(spark.gameObject.activeSelf);
        // Glow's grandparent is Hand, so one holder object sits between the bone and the part.
        Assert.Same(target.transform.FindRecursive("Hand"), glow.parent.parent);
        // Hand at (5, 1, 0) plus the z offset mirrored for White gives (5, 1, -1).
        Assert.True(glow.position == new Vector3(5f, 1f, -1f));
        Assert.True(glow.forward == new Vector3(1f, 0f, 0f));
        Assert.True(glow.localScale == new Vector3(2f, 2f, 2f));
        // After the target moves to x = 8, one step brings Glow to (8, 1, -1), so it follows the
        // bone.
        target.transform.position = new Vector3(8f, 0f, 0f);
        GameHost.Step();
        Assert.True(glow.position == new Vector3(8f, 1f, -1f));

        // Spark turns on at 0.5 seconds. By 0.75 seconds it is past its 0.2-second play time, and
        // it is off and unparented again.
        StepFor(0.5f);
        Assert.True(spark.gameObject.activeSelf);
        StepFor(0.25f);
        Assert.False(spark.gameObject.activeSelf);
        Assert.Null(spark.parent);

        var particle = glow.GetComponent<ParticleSystem>();
        var enemy = new GameObject("Enemy").AddComponent<ActorBase>();
        // Applying team colour against the bare ActorBase must set the start colour to the part's
        // EnemyTeamColor, red, and SetSpeed(2) must double the simulation speed.
        EffectManager.Instance.TryApplyTeamColor(serial, enemy.gameObject);
        effect.SetSpeed(2f);
        Assert.Equal(Color.red, particle.main.startColor.color);
        Assert.Equal(2f, particle.main.simulationSpeed);

        // Detach returns Glow to the pool at once, while the controller plays on until it
        // deactivates itself.
        EffectManager.Instance.Detach(serial);
        Assert.False(glow.gameObject.activeSelf);
        Assert.Null(glow.parent);
        Assert.True(effect.IsPlaying);
        GameHost.StepUntil(() => !effect.gameObject.activeSelf);
        Assert.False(effect.IsPlaying);

        // Attaching the same path again must give a new serial but reuse the same controller and
        // Glow instance.
        var again = EffectManager.Instance.Attach(target, path);
        GameHost.Step();
        Assert.NotEqual(serial, again);
        Assert.Equal(again, effect.Serial);
        Assert.Same(glow, target.transform.FindRecursive("Glow(Clone)"));
        Object.Destroy(target);
        Object.Destroy(enemy.gameObject);
    }

    /// <summary>
    /// A part that freezes its scale keeps the world scale of its data under a scaled target, and
    /// an effect sped up reaches its play time sooner.
    /// </summary>
    [Fact]
    public void AFrozenScaleHoldsUnderAScaledTargetAndASpedUpEffectEndsSooner()
    {
        GameHost.EnterLobby();
        EngineHost.AddAsset("effect:Frozen", () =>
        {
            var prefab = new GameObject("Frozen");
            var controller = prefab.AddComponent<EffectController>();
            controller.PlayTime = 1f;
            controller.EffectMutationList.Add(new EffectMutation { EffectPrefab = new GameObject("Ring"), IsLoop = true, Scale = new Vector3(2f, 2f, 2f), FreezeScale = true });
            return prefab;
        });
        EngineHost.AddAsset("sound:Timed", () =>
        {
            var prefab = Sound("Timed", false);
            prefab.GetComponent<AudioController>().PlayTime = 1f;
            return prefab;
        });
        var target = new GameObject("Target");
        // With the target scaled by 2 and the part's scale at 2, the frozen scale must keep the
        // world scale at 2 rather than 4.
        target.transform.localScale = new Vector3(2f, 2f, 2f);
        var serial = EffectManager.Instance.Attach(target, new VAPathInfo { Visual = "effect:Frozen", Audio = "sound:Timed" });
        GameHost.Step();
        var effect = Object.FindObjectsOfType<EffectController>().Single(c => c.Serial == serial);
        var sound = EffectManager.Instance.GetComponentsInChildren<AudioController>().Single(c => c.Serial == serial);
        // At double speed the 1-second play time ends after about 0.5 seconds, so 0.55 seconds of
        // steps must stop both the effect and its sound.
        effect.SetSpeed(2f);
        sound.SetSpeed(2f);
        StepFor(0.1f);
        Assert.True(target.transform.FindRecursive("Ring(Clone)").lossyScale == new Vector3(2f, 2f, 2f));

        StepFor(0.45f);
        Assert.False(effect.IsPlaying || sound.IsPlaying);
        Object.Destroy(target);
    }

    /// <summary>
    /// Builds a sound prefab with three 0.5-second clips and a 0.3-second duplicate window, and the
    /// flag chooses its RandomPlay mode.
    /// </summary>
    private static GameObject Sound(string name, bool randomPlay)
    {
        var prefab = new GameObject(name);
        var controller = prefab.AddComponent<AudioController>();
        controller.RandomPlay = randomPlay;
        controller.IgnoreDuplicateTime = 0.3f;
        for (var i = 0; i < 3; i++)
        {
            controller.AudioMutationList.Add(new AudioMutation { Clip = new AudioClip { length = 0.5f } });
        }
        return prefab;
    }

    [Fact]
    public void ASoundPlaysOnAnObjectOrAtAPointEndsAfterItsTimeAndIsNotRepeatedInItsWindow()
    {
        GameHost.EnterLobby();
        EngineHost.AddAsset("sound:All", () => Sound("All", false));
        EngineHost.AddAsset("sound:OneOf", () => Sound("OneOf", true));
        var target = new GameObject("Target");
        var all = new VAPathInfo { Audio = "sound:All" };

        Assert.NotEqual(0, EffectManager.Instance.Attach(target, all));
        // A second attach of the same path inside the 0.3-second window must return 0. OneOf is
        // placed at (1, 2, 3), and the only sources under the target are the three from All.
        Assert.Equal(0, EffectManager.Instance.Attach(target, all));
        Assert.NotEqual(0, EffectManager.Instance.Attach(target.transform, new Vector3(1f, 2f, 3f), new VAPathInfo { Audio = "sound:OneOf" }));
        GameHost.Step();

        var sources = target.transform.GetComponentsInChildren<AudioSource>();
        Assert.Equal(3, sources.Length);
        Assert.All(sources, s => Assert.True(s.isPlaying));
        var oneOf = Object.FindObjectsOfType<AudioEntity>().Where(e => e.name == "OneOf(Clone)_Audio").ToList();
        Assert.True(Assert.Single(oneOf).transform.position == new Vector3(1f, 2f, 3f));

        // Past the 0.3-second window All plays again, giving six sources. By 0.6 seconds the first
        // three 0.5-second clips have ended and the OneOf entity is destroyed.
        StepFor(0.35f);
        Assert.NotEqual(0, EffectManager.Instance.Attach(target, all));
        GameHost.Step();
        Assert.Equal(6, target.transform.GetComponentsInChildren<AudioSource>().Length);
        StepFor(0.25f);
        Assert.Equal(3, target.transform.GetComponentsInChildren<AudioSource>().Length);
        Assert.True(oneOf[0] == null);
        // Steps until the second set has also ended and the target has no children.
        GameHost.StepUntil(() => !target.transform.Cast<Transform>().Any());
        Object.Destroy(target);
    }

    private static List<string> Tracks()
    {
        // Returns the names of the tracks under BgmParent, in hierarchy order.
        return GameObject.Find("BgmParent").transform.GetComponentsInChildren<AudioController>().Select(c => c.name).ToList();
    }

    [Fact]
    public void BackgroundMusicPlaysQueuesStopsPausesAndMutes()
    {
        GameHost.EnterLobby();
        // Entering the lobby must start exactly the lobby track.
        Assert.Equal(new[] { "LobbyBgm(Clone)" }, Tracks());
        var bgm = BgmManager.Instance;
        var source = GameObject.Find("BgmParent").transform.GetComponentInChildren<AudioSource>();
        bgm.Pause();
        Assert.False(source.isPlaying);
        bgm.Resume();
        Assert.True(source.isPlaying);

        bgm.StopAll();
        GameHost.Step();
        Assert.Empty(Tracks());
        // PlaySequence must start with Hit alone and move on to Explosion when Hit ends.
        bgm.PlaySequence("sound:Hit", "sound:Explosion");
        GameHost.Step();
        Assert.Equal(new[] { "Hit(Clone)" }, Tracks());
        GameHost.StepUntil(() => Tracks().SequenceEqual(new[] { "Explosion(Clone)" }));
        // Over a playing track, the sequence plays its first path once, then the rest.
        var heard = new SortedDictionary<int, string>();
        // heard collects every track seen while stepping, keyed by serial. The assertion therefore
        // needs Hit to have been heard with a lower serial than Explosion.
        bgm.PlaySequence("sound:Hit", "sound:Explosion");
        GameHost.Step();
        GameHost.StepUntil(() =>
        {
            foreach (var track in GameObject.Find("BgmParent").transform.GetComponentsInChildren<AudioController>())
            {
                heard[track.Serial] = track.name;
            }
            return Tracks().SequenceEqual(new[] { "Explosion(Clone)" });
        });
        Assert.Equal(new[] { "Hit(Clone)", "Explosion(Clone)" }, heard.Values);

        // Play must return a nonzero serial for a known path and 0 for an unknown one, and Stop by
        // serial must remove the track by the next step.
        var serial = bgm.Play("sound:HitWall");
        Assert.NotEqual(0, serial);
        Assert.Equal(0, bgm.Play("sound:Missing"));
        serial = bgm.Play("sound:HitWall");
        bgm.Stop(serial);
        GameHost.Step();
        Assert.Empty(Tracks());

        GameManager.Instance.UserConfig.BgmVolume = 0.7f;
        // The second Mute must not overwrite the saved 0.7, so Unmute can still restore it.
        bgm.Mute();
        bgm.Mute();
        Assert.Equal(0f, GameManager.Instance.UserConfig.BgmVolume);
        bgm.Unmute();
        Assert.Equal(0.7f, GameManager.Instance.UserConfig.BgmVolume);
    }

    [Fact]
    public void NothingToPlayGivesSerialZeroAndClearEndsWhatStillRuns()
    {
        GameHost.EnterLobby();
        var target = new GameObject("Target");
        // A null path, and a path with a missing visual and empty audio, must both give serial 0,
        // and Detach(0) must not throw.
        Assert.Equal(0, EffectManager.Instance.Attach(target, null));
        Assert.Equal(0, EffectManager.Instance.Attach(target, new VAPathInfo { Visual = "effect:Missing", Audio = "" }));
        EffectManager.Instance.Detach(0);

        var hitWall = StaticInfoManager.Instance.EffectInfo.HitWallEffectPath.GetValue();
        // The hit-wall path from static data is played at (0, 0, 4). Its part sits under a holder
        // named after the effect and the part, at that point.
        var serial = EffectManager.Instance.Attach(target.transform, new Vector3(0f, 0f, 4f), hitWall);
        GameHost.Step();
        var effect = Object.FindObjectsOfType<EffectController>().Single(c => c.Serial == serial);
        Assert.True(effect.transform.Find("HitWall(Clone) HitWallPart(Clone)(parent)/HitWallPart(Clone)").position == new Vector3(0f, 0f, 4f));
        var sound = EffectManager.Instance.GetComponentsInChildren<AudioController>().Single(c => c.Serial == serial);

        // Clear must stop and deactivate the running effect and stop its sound at once, with no
        // step in between.
        EffectManager.Instance.Clear();
        Assert.False(effect.IsPlaying);
        Assert.False(effect.gameObject.activeSelf);
        Assert.False(sound.IsPlaying);
        Object.Destroy(target);
    }

    [Fact]
    public void AFollowerFollowedAgainLetsGoOfTheEffectItAttachedBefore()
    {
        GameHost.EnterLobby();
        var owner = new GameObject("Owner");
        var path = StaticInfoManager.Instance.EffectInfo.HitWallEffectPath.GetValue();
        var follower = new Projectile.OwnerFollowerWithBaseHitInfo(owner, 0f, 1, 0f, new Common.StaticData.Action.OffsetInfo(), 5f, path);
        // The follower follows twice, and the owner must end up with one EffectEntity: the second
        // follow lets go of the effect the first attached.
        for (var i = 0; i < 2; i++)
        {
            follower.Follow(Vector3.forward, false);
            follower.Update(0.1f);
            GameHost.Step();
        }
        Assert.Single(owner.transform.GetComponentsInChildren<EffectEntity>());
        Object.Destroy(owner);
    }
}
