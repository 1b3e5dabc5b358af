using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using AI;
using Common.StaticData.Mission;
using Common.StaticInfo;
using Controllers;
using Dratavex.Network.Protocol;
using DynamicInfo;
using Effect;
using Events;
using Google.Protobuf.Collections;
using Input;
using Mission;
using Pool;
using Rule;
using UnityEngine;
using ChangeMpReason = Common.Types.ChangeMpReason;
using InstantSkillType = Common.Types.InstantSkillType;
using SkillResultParameterType = Common.Types.SkillResultParameterType;
using SkillResultInfo = Dratavex.Network.Protocol.SkillResultInfo;
using ToggleSkillResult = Common.Types.ToggleSkillResult;

/// <summary>
/// The arena of one match: its actors, turns and shots, as the game server decides them. The arena
/// context creates one per (re)load of its scenes.
/// </summary>
public class ArenaEntity : MonoBehaviour
{
    private readonly TurnController _turnController = new TurnController();
    private readonly List<int> _reservedSkillIds = new List<int>();
    private ActorContainer _actorContainer;
    private PickShotController _pickShotController;
    private InputHandler _inputHandler;
    private GameObject _shotTimer;
    private MissionRunner _missionRunner;
    private AbstractAI _ai;

    public event Action OnArenaInit;

    public string StageSceneId { get; set; }
    public int RoomId { get; set; }

    /// <summary>
    /// Set once the loading screen has gone, the camera has zoomed in and the actors have appeared.
    /// </summary>
    public bool IsGameStartReady { get; private set; }

    /// <summary>
    /// A shot or a skipped turn is playing.
    /// </summary>
    public bool IsTurnProcessing { get; private set; }

    public bool IsChangeTurnProcessing { get; set; }

    public bool IsAllActionEnd
    {
        get { return _actorContainer == null || _actorContainer.IsAllEnd(); }
    }

    /// <summary>
    /// Set when the in-game countdown has finished, cleared when input is disabled.
    /// </summary>
    public bool ShotAllowable { get; private set; }

    public bool MissionResetDone
    {
        get { return _missionRunner == null || _missionRunner.IsResetDone; }
    }

    /// <summary>
    /// The local player's mp.
    /// </summary>
    public int Mp { get; private set; }

    public Actor CurrentTurnActor
    {
        get { return _actorContainer?.CurrentTurnActor; }
    }

    public int TurnCount
    {
        get { return _turnController.TurnCount; }
    }

    public float TurnElapsedTime
    {
        get { return (float)(DateTime.UtcNow - _turnController.TurnStartTime).TotalSeconds; }
    }

    public static ArenaEntity CreateArena()
    {
        return new GameObject("ArenaEntity").AddComponent<ArenaEntity>();
    }

    /// <summary>
    /// Spawns both teams under an actor parent at the origin and prepares input and shot picking.
    /// </summary>
    public void Init(ArenaInfo info)
    {
        var actorParent = new GameObject("Actors");
        actorParent.transform.SetParent(transform, false);
        _actorContainer = new ActorContainer(actorParent, new StatusController(), new ArrowSharer());
        _actorContainer.OnCurrentTurnActorChange += OnCurrentTurnActorChange;
        _actorContainer.Init(info.TeamBlack, info.TeamWhite);
        _inputHandler = gameObject.AddComponent<InputHandler>();
        _pickShotController = new PickShotController(_actorContainer, _turnController, _inputHandler);
        StartCoroutine(GameStartRoutine());
        OnArenaInit?.Invoke();
    }

    private IEnumerator GameStartRoutine()
    {
        yield return new WaitUntil(() => AsyncSceneLoader.Instance.DisableLoadingScene);
        var zoomIn = StaticInfoManager.Instance.DirectingInfo.Camera.ZoomIn;
        yield return new WaitForSeconds(zoomIn.StartTime + zoomIn.Time);
        yield return new WaitForSeconds(_actorContainer.ShowAppearEffects());
        IsGameStartReady = true;
    }

    private void OnCurrentTurnActorChange(Actor prev, Actor current)
    {
        if (_shotTimer != null)
        {
            _shotTimer.transform.SetParent(current.transform, false);
        }
    }

    /// <summary>
    /// In a single mission the input goes out through the AI handler alone, so no shot is sent twice.
    /// </summary>
    public void AddTouchHandler(ITouchHandler handler)
    {
        if (!MyInfo.Instance.IsSingleMission)
        {
            _inputHandler.AddTouchHandler(handler);
        }
    }

    /// <summary>
    /// A single mission gets the runner of the selected mission's steps; other matches have none.
    /// </summary>
    public void AddMissionHandler(IMissionHandler handler)
    {
        if (MyInfo.Instance.IsSingleMission)
        {
            _missionRunner = gameObject.AddComponent<MissionRunner>();
            _missionRunner.Init(handler, this, _actorContainer, _turnController);
        }
    }

    /// <summary>
    /// In a single mission the handler takes the local player's input, and the computer opponent of
    /// the selected mission plays the other side through it.
    /// </summary>
    public void AddAIHandler(IAIHandler handler)
    {
        if (MyInfo.Instance.IsSingleMission)
        {
            _inputHandler.AddTouchHandler(handler);
            var info = (ArenaMissionInfo)StaticInfoManager.Instance.MissionInfos[MyInfo.Instance.SelectedMissionId];
            var team = MyInfo.Instance.IsOurTeam(Common.Types.TeamType.Black) ? Common.Types.TeamType.White : Common.Types.TeamType.Black;
            _ai = AbstractAI.Create(info.AIId, handler, team, _actorContainer);
            if (_ai != null)
            {
                _ai.transform.SetParent(transform, false);
            }
        }
    }

    public void CountDownFinish()
    {
        ShotAllowable = true;
    }

    public void DisableInput()
    {
        ShotAllowable = false;
        _inputHandler.SetCant();
    }

    /// <summary>
    /// The losing summoner falls, and the winners hold for the win directing time.
    /// </summary>
    public IEnumerator StageEnd(TeamType won)
    {
        var directing = StaticInfoManager.Instance.DirectingInfo;
        var loser = _actorContainer.GetSummoner(won == TeamType.Black ? Common.Types.TeamType.White : Common.Types.TeamType.Black);
        loser.AnimationController.Play(directing.MotionAnimation.SummonerDead, directing.WinDirectingDelayTime);
        yield return loser.AnimationController.WaitUntilAnimationFinish();
    }

    public void Snapping(SnappingResult result)
    {
        _actorContainer.Snapping((Common.Types.TeamType)result.Team, new List<SnappingResult.Types.Position>(result.Positions));
    }

    /// <summary>
    /// The team's summoner speaks the emote: its sound plays and the UI hears of it.
    /// </summary>
    public void Speech(SpeechInfo speechInfo)
    {
        var summoner = _actorContainer.GetSummoner((Common.Types.TeamType)speechInfo.Team);
        var emotion = StaticInfoManager.Instance.EmotionInfos[summoner.Id].States.Find(state => state.Id == speechInfo.Speech);
        EffectManager.Instance.PlayUISound(emotion.SpeechSoundPath);
        EventSystem.Instance.SendMessage(EventAttributeType.OnEmotionSpeech, new OnEmotionSpeechParam(summoner.Serial, emotion));
    }

    /// <summary>
    /// The skills toggled on for the next shot; a new turn clears them.
    /// </summary>
    public IEnumerable<int> GetReservedSkillId()
    {
        return _reservedSkillIds;
    }

    /// <summary>
    /// The instant skill toggled on goes to the picked monster: its toggle turns off and the request
    /// for the server is made. Null when no instant skill is on.
    /// </summary>
    public ActiveInstanceSkill CreateActiveInstantSkillInfo(int monsterSerial)
    {
        var skillId = _reservedSkillIds.Find(id => StaticInfoManager.Instance.SkillInfos[id].InstantSkillType != InstantSkillType.None);
        if (skillId == 0)
        {
            return null;
        }
        SetReservedActiveSkillId(skillId, ToggleSkillResult.ActiveOff);
        _inputHandler.SetMonsterPickSkillType(InstantSkillType.None);
        EventSystem.Instance.SendMessage(EventAttributeType.OnToggleSkillResult,
            new OnToggleSkillResultParam(skillId, ToggleSkillResult.ActiveOff, _reservedSkillIds));
        return new ActiveInstanceSkill
        {
            Pid = MyInfo.Instance.Pid, OwnerSerial = CurrentTurnActor.Serial, SkillId = skillId, EnemySerial = monsterSerial
        };
    }

    public void SetMonsterHeader(GameObject header, int serial)
    {
        var monster = _actorContainer.GetMonster(serial);
        var offset = monster.Info.ActorInfo.Model.HeaderOffset;
        header.transform.SetParent(monster.transform, false);
        header.transform.localPosition = new Vector3(offset.X, offset.Y, offset.Z);
    }

    public void SetSummonerDamageUI(GameObject summonerDamageUI, bool isMyTeam)
    {
        var team = (Common.Types.TeamType)MyInfo.Instance.Team;
        if (!isMyTeam)
        {
            team = team == Common.Types.TeamType.Black ? Common.Types.TeamType.White : Common.Types.TeamType.Black;
        }
        summonerDamageUI.transform.SetParent(_actorContainer.GetSummoner(team).transform, false);
    }

    /// <summary>
    /// A skill toggled on goes with the next shot, or for an instant skill waits for a monster to be
    /// picked; toggled again it is off. Whether it may be used is the server's call.
    /// </summary>
    public ToggleSkillResult ToggleSkill(int skillId)
    {
        var result = _reservedSkillIds.Contains(skillId) ? ToggleSkillResult.ActiveOff : ToggleSkillResult.ActiveOn;
        _inputHandler.SetMonsterPickSkillType(result == ToggleSkillResult.ActiveOn ? StaticInfoManager.Instance.SkillInfos[skillId].InstantSkillType : InstantSkillType.None);
        return result;
    }

    public void SetReservedActiveSkillId(int skillId, ToggleSkillResult result)
    {
        if (result == ToggleSkillResult.ActiveOn)
        {
            _reservedSkillIds.Add(skillId);
        }
        else
        {
            _reservedSkillIds.Remove(skillId);
        }
    }

    /// <summary>
    /// From the next change of shooter on, the timer goes along with the shooter.
    /// </summary>
    public void SetShotTimer(GameObject timer)
    {
        _shotTimer = timer;
    }

    public void OnRetryMission()
    {
        if (_missionRunner != null)
        {
            _missionRunner.Retry();
        }
    }

    /// <summary>
    /// A recovery's state: each actor's hp and position.
    /// </summary>
    public void Sync(PlayerSyncInfo playerSyncInfo)
    {
        foreach (var info in playerSyncInfo.MonsterSyncInfos)
        {
            var actor = _actorContainer.GetActor(info.Serial);
            actor.ChangeHp((int)info.Hp - actor.Hp);
            actor.SyncPosition(new Vector3(info.Position.X, 0f, info.Position.Y));
        }
    }

    /// <summary>
    /// One shot plays at a time, and not while the turn changes.
    /// </summary>
    public bool CanDoShotResult(ShotResult shotResult)
    {
        return !IsTurnProcessing && !IsChangeTurnProcessing;
    }

    public void ChangeShotActor(int serial)
    {
        _pickShotController.ChangeShotActor(serial, false);
    }

    /// <summary>
    /// The local player's own change, made before the server hears of it.
    /// </summary>
    public void OnChangeShotActor(int serial)
    {
        _pickShotController.ChangeShotActor(serial, false);
    }

    public void ChangeMp(int mp, ChangeMpReason reason)
    {
        Mp = mp;
    }

    public void ApplyChangeTurn(TeamType turn, DateTime turnStartTime)
    {
        _turnController.ChangeTurn((Common.Types.TeamType)turn, turnStartTime);
        _reservedSkillIds.Clear();
        _inputHandler.SetMonsterPickSkillType(InstantSkillType.None);
    }

    /// <summary>
    /// Revives the dead monsters the server names, one after another, each called up by its summoner.
    /// </summary>
    public IEnumerator ReviveAndPickCapsuledMonsters(TeamType turn, List<int> dropCapsuleGettableMonsterSerials)
    {
        foreach (var serial in dropCapsuleGettableMonsterSerials)
        {
            var monster = _actorContainer.GetMonster(serial);
            yield return _actorContainer.ReviveMonster(monster.Team, monster);
            yield return new WaitForSeconds(StaticInfoManager.Instance.DirectingInfo.Revive.MonsterReviveInterval);
        }
    }

    /// <summary>
    /// Sets who may shoot and the shooter the server chose, then begins the team's turn.
    /// </summary>
    public IEnumerator NextTurn(TeamType turn, int currentTurnSerial, int nextTurnChangeMpAmount, Dictionary<int, int> blackTeamRemainShots,
        Dictionary<int, int> whiteTeamRemainShots, bool turnSkipped, int specialItemMp)
    {
        var team = (Common.Types.TeamType)turn;
        _pickShotController.SetShotableMonsters(team, blackTeamRemainShots, whiteTeamRemainShots, TurnCount);
        _pickShotController.ChangeShotActor(currentTurnSerial, true);
        _actorContainer.BeginNextTurn(team);
        if (_ai != null)
        {
            _ai.OnChangeTurn(team, turnSkipped);
        }
        yield break;
    }

    /// <summary>
    /// A turn without a shot: it holds for the skip time, then ends.
    /// </summary>
    public IEnumerator SkipTurnProcess(ShotResult skipTurnResult)
    {
        IsTurnProcessing = true;
        _inputHandler.SetCant();
        yield return new WaitForSeconds(StaticInfoManager.Instance.DirectingInfo.SkipTurnTime);
        _actorContainer.TurnEnd(_turnController.Turn);
        IsTurnProcessing = false;
    }

    /// <summary>
    /// The buffs land once the turn change under way has finished.
    /// </summary>
    public IEnumerator AddBuffs(List<BuffInfo> buffInfos, Coroutine nextTurnCoroutine)
    {
        yield return nextTurnCoroutine;
        foreach (var info in buffInfos)
        {
            ((Actor)_actorContainer.GetActor(info.TargetSerial)).AddBuff(info.BuffId, info.Level, 1, false);
        }
    }

    /// <summary>
    /// Plays the shot from frame 1 until every actor has ended its moves, hits, actions and skills,
    /// then its summoner's action, then ends the turn and sets the summoners' faint turns.
    /// </summary>
    public IEnumerator ShotCoroutine(ShotResult shotResult)
    {
        IsTurnProcessing = true;
        _inputHandler.SetCant();
        FrameController.Instance.Restart();
        var shooter = _actorContainer.GetMonster(shotResult.MonsterSerial);
        shooter.Go(shotResult);
        ReserveActions(shooter, shotResult);
        foreach (var info in shotResult.ActiveSkillInfos)
        {
            shooter.ActiveSkill(info.Id, info.Level, info.Serial, ToSkillResults(shotResult.SkillResults[info.Serial].Results));
        }
        yield return new WaitUntil(() => _actorContainer.IsAllEnd());
        if (shotResult.SummonerActionResults.Count > 0)
        {
            var summoner = _actorContainer.GetSummoner(shooter.Team);
            yield return summoner.StartCoroutine(summoner.SummonerAction.DoSummonerAction(shotResult.SummonerActionResults.ToList()));
        }
        _actorContainer.GetSummoner(Common.Types.TeamType.Black)?.SummonerFaintController.SetFaintTurn(shotResult.TeamBlackFaintTurn);
        _actorContainer.GetSummoner(Common.Types.TeamType.White)?.SummonerFaintController.SetFaintTurn(shotResult.TeamWhiteFaintTurn);
        _actorContainer.TurnEnd(_turnController.Turn);
        IsTurnProcessing = false;
        EventSystem.Instance.SendMessage(EventAttributeType.OnTurnEndAvailable, new EventParamType());
    }

    /// <summary>
    /// The summoner of the team whose time ran out loses the hp.
    /// </summary>
    public void TimeOver(int deltaHp)
    {
        _actorContainer.GetSummoner(_turnController.Turn).ChangeHp(deltaHp);
        EventSystem.Instance.SendMessage(EventAttributeType.OnTurnTimeOver, new EventParamType());
    }

    /// <summary>
    /// Each combo action the shot sets off, and the shooter's sling action, get their damages and
    /// extends and go off at their activation frames.
    /// </summary>
    private void ReserveActions(Actor shooter, ShotResult shotResult)
    {
        foreach (var activate in shotResult.ComboActionActivates)
        {
            var owner = _actorContainer.GetMonster(activate.TargetSerial);
            owner.ComboAction.Init(owner,
                shotResult.ComboActionDamages.Where(d => d.OwnerSerial == owner.Serial).Select(d => new ActionDamageInfo
                {
                    Frame = d.FrameCount, Index = d.Index, Target = _actorContainer.GetActor(d.TargetSerial), Damage = d.Damage
                }).ToList(),
                shotResult.ComboActionExtends.Where(e => e.OwnerSerial == owner.Serial).Select(e => new ActionExtendInfo
                {
                    Frame = e.FrameCount, Index = e.Index, Target = _actorContainer.GetActor(e.TargetSerial), Position = new Vector3(e.Position.X, 0f, e.Position.Y)
                }).ToList());
            owner.ReserveAction(activate.FrameCount, () => owner.ComboAction.Activate(shooter));
        }
        foreach (var activate in shotResult.SlingActionActivates)
        {
            shooter.SlingAction.Init(shooter,
                shotResult.SlingActionDamages.Select(d => new ActionDamageInfo
                {
                    Frame = d.FrameCount, Index = d.Index, Target = _actorContainer.GetActor(d.TargetSerial), Damage = d.Damage
                }).ToList(),
                shotResult.SlingActionExtends.Select(e => new ActionExtendInfo
                {
                    Frame = e.FrameCount, Index = e.Index, Target = _actorContainer.GetActor(e.TargetSerial), Position = new Vector3(e.Position.X, 0f, e.Position.Y)
                }).ToList());
            var target = _actorContainer.GetActor(activate.TargetSerial);
            shooter.ReserveAction(activate.FrameCount, () => shooter.SlingAction.Activate(target));
        }
    }

    private List<Controllers.SkillResultInfo> ToSkillResults(IEnumerable<SkillResultInfo> results)
    {
        return results.Select(r => new Controllers.SkillResultInfo
        {
            Param = new KeyValuePair<SkillResultParameterType, string>((SkillResultParameterType)r.Key, r.Value),
            HitActor = _actorContainer.GetActor(r.HitSerial), FrameCount = r.FrameCount
        }).ToList();
    }

    /// <summary>
    /// An instant skill that the server let go ahead plays from the next fixed frame, at its
    /// summoner's level.
    /// </summary>
    public void ActiveSkill(int ownerSerial, int skillId, int skillSerial, RepeatedField<SkillResultInfo> results)
    {
        var owner = _actorContainer.GetMonster(ownerSerial);
        FrameController.Instance.Restart();
        owner.ActiveSkill(skillId, _actorContainer.GetSummoner(owner.Team).Level, skillSerial, ToSkillResults(results));
    }

    /// <summary>
    /// A monster leaves the board as a removed one does; any other actor only goes.
    /// </summary>
    public void RemoveAlive(int serial)
    {
        if (_actorContainer.GetMonster(serial) != null)
        {
            _actorContainer.RemoveMonster(serial);
        }
        else
        {
            _actorContainer.RemoveAlive(_actorContainer.GetActor(serial).Team, serial);
        }
    }

    public void AddMonster(ArenaInfo.Types.Monster monster, int positionIndex)
    {
        _actorContainer.AddMonster(monster, positionIndex);
    }

    /// <summary>
    /// The actor takes the server's hp and position, back in play if it had died.
    /// </summary>
    public void SyncAlive(ShotResult.Types.MonsterSyncInfo syncInfo)
    {
        var actor = _actorContainer.GetActor(syncInfo.Serial);
        actor.gameObject.SetActive(true);
        actor.ChangeHp((int)syncInfo.Hp - actor.Hp);
        actor.SyncPosition(new Vector3(syncInfo.Position.X, 0f, syncInfo.Position.Y));
    }

    public void SetShotableMonsters(Common.Types.TeamType team, Dictionary<int, int> blackTeamRemainTurns, Dictionary<int, int> whiteTeamRemainTurns)
    {
        _pickShotController.SetShotableMonsters(team, blackTeamRemainTurns, whiteTeamRemainTurns, TurnCount);
    }

    public void OnResetMission(int stepIndex)
    {
        _missionRunner.OnResetMission(stepIndex);
    }
}
