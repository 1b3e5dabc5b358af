/*
 * Stands in for the client's network sender. Each message the controllers send is kept in Sent and
 * routed by type to the matching Room call. Room replies through Room.Send into Receive, which
 * keeps them in Received and queues them on the local dispatcher. Nothing is handled until
 * StepUntil runs: each step first runs the room's due scheduled actions, then polls the dispatcher
 * so the registered controllers act on queued replies, then checks the condition. Construct the
 * rig, call StartMatch, then step and inspect Sent, Received and Events; Dispose unregisters it
 * and destroys the arena and camera.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Common.Types;
using DynamicInfo;
using Events;
using Game.Controllers;
using Google.Protobuf;
using Net;
using Net.Dispatcher;
using Net.Utility;
using Servers;
using UnityEngine;
using TeamType = Dratavex.Network.Protocol.TeamType;
using Dratavex.Network.Protocol;

/// <summary>
/// An arena with its controllers on a local dispatcher, as the arena context wires them, for the
/// local player on Black against a room of the game server stand-in answering in the process, its
/// timers running on the game's time. The messages the client sends and the events it raises are kept.
/// </summary>
public sealed class ArenaRig : INetSender, IDisposable
{
    public readonly ArenaEntity Arena;
    public readonly ArenaController ArenaController;
    public readonly SingleArenaController SingleArenaController;
    public readonly Room Room;
    /// <summary>
    /// Every message handed to Send, in order; nothing in the rig clears it.
    /// </summary>
    public readonly List<IMessage> Sent = new List<IMessage>();
    public readonly List<IMessage> Received = new List<IMessage>();
    /// <summary>
    /// Each recorded event with its parameter, in the order raised, filled by the [Event] handlers
    /// below through Record.
    /// </summary>
    public readonly List<KeyValuePair<EventAttributeType, EventParamType>> Events = new List<KeyValuePair<EventAttributeType, EventParamType>>();
    /// <summary>
    /// Holds received messages until StepUntil polls it, so controllers only react inside a step
    /// and never during Receive itself.
    /// </summary>
    private readonly LocalMessageDispatcher _dispatcher = new LocalMessageDispatcher();
    /// <summary>The room's scheduled actions by the game time they are due.</summary>
    private readonly List<KeyValuePair<float, Action>> _scheduled = new List<KeyValuePair<float, Action>>();
    private readonly GameObject _camera;

    /// <summary>
    /// The lobby is entered first, and the match type and Black team are set before the controllers
    /// are built. Registering the rig with EventSystem makes its [Event] handlers record.
    /// </summary>
    public ArenaRig()
    {
        GameHost.EnterLobby();
        Arena = ArenaEntity.CreateArena();
        Room = new Room(1);
        _camera = new GameObject("Main Camera").AddComponent<Camera>().gameObject;
        MyInfo.Instance.MatchType = ArenaMatchType.Single;
        MyInfo.Instance.Team = TeamType.Black;
        ArenaController = new ArenaController(this, Arena);
        _dispatcher.RegisterHandler(ArenaController);
        _dispatcher.RegisterHandler(new GameLogicController(this, Arena));
        SingleArenaController = new SingleArenaController(this, Arena);
        _dispatcher.RegisterHandler(SingleArenaController);
        EventSystem.Instance.Register(this);
        // Room.Send ignores the pid, so every message the room sends, to any player, arrives here.
        Room.Players[TeamType.Black] = MyInfo.Instance.Pid;
        Room.Send = (pid, message) => Receive(message);
        Room.Lobby = GameHost.Lobby;
        // Turns a delay in seconds into a due Time.time; the action runs only when a later
        // StepUntil step reaches that time.
        Room.Schedule = (seconds, action) => _scheduled.Add(new KeyValuePair<float, Action>(Time.time + (float)seconds, action));
    }

    public Actor Actor(int serial)
    {
        // Single throws if no actor, or more than one, has this serial.
        return UnityEngine.Object.FindObjectsOfType<Actor>().Single(a => a.Serial == serial);
    }

    public T Last<T>(EventAttributeType type) where T : EventParamType
    {
        // Takes the most recent event of the type. With none recorded it returns the default
        // pair's value, and the cast throws if the recorded parameter is not a T.
        return (T)Events.LastOrDefault(e => e.Key == type).Value;
    }

    public void Receive(IMessage message)
    {
        Received.Add(message);
        // The dispatcher keys a message by the hash of its protobuf full name.
        _dispatcher.AddMessage(message, StringUtil.GetHashCode(message.Descriptor.FullName));
    }

    /// <summary>Starts the match and steps until the local player's first turn has begun.</summary>
    public void StartMatch()
    {
        Room.Start();
        StepUntil(() => Arena.CurrentTurnActor != null && !Arena.IsChangeTurnProcessing);
    }

    /// <summary>
    /// Due actions run before the poll, so a reply a scheduled action sends through Room.Send is
    /// dispatched in the same step.
    /// </summary>
    public void StepUntil(Func<bool> condition, double seconds = 20)
    {
        GameHost.StepUntil(() =>
        {
            // ToList copies the due entries, so removing them while looping is allowed. Removing
            // before invoking means an action runs once even if it throws, and actions it
            // schedules wait for a later step.
            foreach (var due in _scheduled.Where(s => s.Key <= Time.time).ToList())
            {
                _scheduled.Remove(due);
                due.Value();
            }
            _dispatcher.PollMessage();
            return condition();
        }, seconds);
    }

    /// <summary>Steps until the turn is finished, calling record on each fixed frame meanwhile.</summary>
    public void StepUntilFinishTurn(Action<float, int> record)
    {
        Controllers.FrameController.Instance.OnFixedFrame += record;
        try
        {
            // The condition checks all of Sent, so it only waits for the first FinishTurn the rig
            // has ever kept.
            StepUntil(() => Sent.OfType<FinishTurn>().Any());
        }
        finally
        {
            // Unsubscribes even when the wait throws, so record is not called on later frames.
            Controllers.FrameController.Instance.OnFixedFrame -= record;
        }
    }

    /// <summary>Keeps the message and hands it to the room as the game server would.</summary>
    public void Send(IMessage message, bool isFlush = true)
    {
        // Kept before routing; types the switch does not name are only kept, and isFlush plays no
        // part.
        Sent.Add(message);
        var pid = MyInfo.Instance.Pid;
        switch (message)
        {
            case ArenaReady _:
                Room.Ready(pid);
                break;
            case ShotInfo shot:
                Room.Shoot(pid, shot);
                break;
            case FinishTurn _:
                Room.FinishTurn(pid);
                break;
            case Surrender _:
                Room.Surrender(pid);
                break;
            case ChangeShotActor change:
                Room.ChangeShotActor(pid, change.MonsterSerial);
                break;
            case ActiveInstanceSkill skill:
                Room.InstantSkill(pid, skill);
                break;
            // Resetting a step passes no pid, unlike the other calls.
            case ResetSingleArena reset:
                Room.ResetStep(reset.StepIndex);
                break;
            case EndSingleArena end:
                Room.EndMission(pid, end.IsCleared);
                break;
        }
    }

    [Event(EventAttributeType.OnArenaMatchResult)]
    public void OnArenaMatchResult(EventParamType param) => Record(EventAttributeType.OnArenaMatchResult, param);

    [Event(EventAttributeType.OnSetShotable)]
    public void OnSetShotable(EventParamType param) => Record(EventAttributeType.OnSetShotable, param);

    [Event(EventAttributeType.OnSetCurrentActor)]
    public void OnSetCurrentActor(EventParamType param) => Record(EventAttributeType.OnSetCurrentActor, param);

    [Event(EventAttributeType.OnChangeActorHp)]
    public void OnChangeActorHp(EventParamType param) => Record(EventAttributeType.OnChangeActorHp, param);

    [Event(EventAttributeType.OnTurnTimeOver)]
    public void OnTurnTimeOver(EventParamType param) => Record(EventAttributeType.OnTurnTimeOver, param);

    [Event(EventAttributeType.OnEmotionSpeech)]
    public void OnEmotionSpeech(EventParamType param) => Record(EventAttributeType.OnEmotionSpeech, param);

    [Event(EventAttributeType.OnStageEnd)]
    public void OnStageEnd(EventParamType param) => Record(EventAttributeType.OnStageEnd, param);

    [Event(EventAttributeType.OnStageResult)]
    public void OnStageResult(EventParamType param) => Record(EventAttributeType.OnStageResult, param);

    [Event(EventAttributeType.OnToggleSkillResult)]
    public void OnToggleSkillResult(EventParamType param) => Record(EventAttributeType.OnToggleSkillResult, param);

    [Event(EventAttributeType.OnShowSkillMarking)]
    public void OnShowSkillMarking(EventParamType param) => Record(EventAttributeType.OnShowSkillMarking, param);

    [Event(EventAttributeType.OnSkillAttack)]
    public void OnSkillAttack(EventParamType param) => Record(EventAttributeType.OnSkillAttack, param);

    /// <summary>
    /// Shared by every handler above, each of which forwards its own event type with the parameter.
    /// </summary>
    private void Record(EventAttributeType type, EventParamType param)
    {
        Events.Add(new KeyValuePair<EventAttributeType, EventParamType>(type, param));
    }

    /// <summary>
    /// Connects at once with success and no socket; the rig answers in process.
    /// </summary>
    public Task<ConnectResult> Connect(string host, int port) => Task.FromResult(ConnectResult.Success);

    public Task Cleanup() => Task.CompletedTask;

    public bool IsConnected => true;

    /// <summary>
    /// Unregisters first so tearing down the arena records no events. Object.Destroy takes effect
    /// at the end of a frame, so one step completes it.
    /// </summary>
    public void Dispose()
    {
        EventSystem.Instance.Unregister(this);
        UnityEngine.Object.Destroy(Arena.gameObject);
        UnityEngine.Object.Destroy(_camera);
        GameHost.Step();
    }
}
