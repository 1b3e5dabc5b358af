using System;
using System.Collections;
using System.Collections.Generic;
using Actions.ComboAction;
using Actions.SlingAction;
using Actions.SummonerAction;
using Common.Simulation;
using Common.StaticData;
using Common.StaticInfo;
using Common.Types;
using Controllers;
using Dratavex.Network.Protocol;
using DynamicInfo;
using Effect;
using Pool;
using Rule;
using Skill;
using UnityEngine;
using PositionInfo = Controllers.PositionInfo;
using TeamType = Common.Types.TeamType;

/// <summary>
/// A summoner or monster that takes shots. It plays the moves and hits of a shot in the frames of
/// the FrameController.
/// </summary>
public class Actor : ActorBase
{
    private class Buff
    {
        public int RemainTurn;
        public int EffectSerial;
    }

    private readonly Dictionary<string, Buff> _buffs = new Dictionary<string, Buff>();
    private readonly List<SkillImpl> _skills = new List<SkillImpl>();
    private readonly List<KeyValuePair<int, Action>> _reservedActions = new List<KeyValuePair<int, Action>>();
    private NormalHitController _normalHitController;
    private PressController _pressController;
    private IInputController _inputController;
    private ScaleController _scaleController;
    private bool _isShotable;
    private int _shotableEffectSerial;
    private Vector3 _othersArrowDownPosition;
    private int _sealedComboTurn;

    public int PId { get; set; }

    public ActorStaticInfo Info { get; private set; }

    public int PositionIndex { get; private set; }

    public bool IsSummoner
    {
        get { return Info.ActorInfo.Type == ActorType.Summoner; }
    }

    /// <summary>
    /// This actor shoots in the turn being played.
    /// </summary>
    public bool IsActiveTurn { get; private set; }

    /// <summary>
    /// This actor's team holds the turn.
    /// </summary>
    public bool IsActiveTeam { get; private set; }

    /// <summary>
    /// A move without damping hits hard.
    /// </summary>
    public bool IsStrongNormalHit
    {
        get { return MoveController.StaticInfo is ParabolicInfo; }
    }

    public float DefenseSize
    {
        get { return Info.ActorInfo.DefenseSize; }
    }

    public SphereCollider DefenseCollider { get; private set; }

    /// <summary>
    /// Null for a monster.
    /// </summary>
    public SummonerFaintController SummonerFaintController { get; private set; }

    public AnimationController AnimationController { get; private set; }

    public MoveController MoveController { get; private set; }

    /// <summary>
    /// The effect this actor's hits show on their target instead of the target's own.
    /// </summary>
    public VAPathInfo OverrideDefenderHitEffect { get; set; }

    /// <summary>
    /// Each is null when the actor's data gives it no such action.
    /// </summary>
    internal IComboAction ComboAction { get; private set; }

    internal ISlingAction SlingAction { get; private set; }

    internal ISummonerAction SummonerAction { get; private set; }

    /// <summary>
    /// A dead actor, as a recovery may bring, stays out of play until it is revived.
    /// </summary>
    public override void Init(ActorContainer actorContainer, IStatusController statusController, int serial, int id, int level,
        TeamType team, int hp, int shield, int positionIndex)
    {
        base.Init(actorContainer, statusController, serial, id, level, team, hp, shield, positionIndex);
        var actorInfo = StaticInfoManager.Instance.ActorInfos[id];
        Info = new ActorStaticInfo
        {
            ActorInfo = actorInfo,
            MoveInfo = StaticInfoManager.Instance.MoveInfos[Convert.ToInt32(actorInfo.MoveInfoId)]
        };
        PositionIndex = positionIndex;
        MaxHp = (int)statusController.GetMaxHp(this);
        DefenseCollider = GetComponent<SphereCollider>();
        DefenseCollider.radius = DefenseSize;
        AnimationController = new AnimationController(GetComponent<Animator>());
        if (IsSummoner)
        {
            SummonerFaintController = new SummonerFaintController(this);
        }
        MoveController = new MoveController(this);
        MoveController.Init();
        _normalHitController = new NormalHitController(this);
        _pressController = new PressController(this);
        _inputController = new SlingInputController(this);
        _inputController.Init();
        _scaleController = new ScaleController(this);
        if (actorInfo.ComboActionInfoId != 0)
        {
            ComboAction = new ComboActionImpl(this, StaticInfoManager.Instance.ComboActionInfos[actorInfo.ComboActionInfoId]);
        }
        if (actorInfo.SlingActionInfoId != 0)
        {
            SlingAction = new SlingActionImpl(this, StaticInfoManager.Instance.SlingActionInfos[actorInfo.SlingActionInfoId]);
        }
        if (actorInfo.SummonerActionInfoId != 0)
        {
            SummonerAction = new SummonerActionImpl();
            SummonerAction.Init(this);
        }
        FrameController.Instance.OnFixedFrame += OnFixedFrame;
        gameObject.SetActive(!IsDead);
    }

    private void OnDestroy()
    {
        FrameController.Instance.OnFixedFrame -= OnFixedFrame;
    }

    private void OnFixedFrame(float deltaTime, int frameCount)
    {
        MoveController.FixedUpdate(deltaTime, frameCount);
        _normalHitController.FixedUpdate(frameCount);
        foreach (var action in _reservedActions.FindAll(a => a.Key <= frameCount))
        {
            _reservedActions.Remove(action);
            action.Value();
        }
        ComboAction?.UpdateAction(frameCount);
        SlingAction?.UpdateAction(frameCount);
        foreach (var skill in _skills)
        {
            skill.UpdateAction(frameCount);
        }
    }

    /// <summary>
    /// Sets one of this actor's actions off at the frame of the shot.
    /// </summary>
    public void ReserveAction(int frameCount, Action action)
    {
        _reservedActions.Add(new KeyValuePair<int, Action>(frameCount, action));
    }

    /// <summary>
    /// Sets a skill of this actor to work on the server's results, in an object of the skill's data
    /// type beside the actors.
    /// </summary>
    public void ActiveSkill(int id, int level, int serial, List<Controllers.SkillResultInfo> results)
    {
        var skillObject = new GameObject("Skill" + id) { transform = { parent = transform.parent } };
        SkillImpl skill;
        switch (StaticInfoManager.Instance.SkillInfos[id])
        {
            case Common.StaticData.Skill.BoomShot _:
                skill = skillObject.AddComponent<BoomShot>();
                break;
            case Common.StaticData.Skill.Betray _:
                skill = skillObject.AddComponent<Betray>();
                break;
            case Common.StaticData.Skill.ChainFireBall _:
                skill = skillObject.AddComponent<ChainFireBall>();
                break;
            case Common.StaticData.Skill.ChainLightning _:
                skill = skillObject.AddComponent<ChainLightning>();
                break;
            default:
                skill = skillObject.AddComponent<ChangeSize>();
                break;
        }
        skill.SetInfo(id, level, serial);
        skill.ActiveSkill(this);
        skill.SetSkillResult(results);
        _skills.Add(skill);
    }

    /// <summary>
    /// Plays a shot of this actor: its path and the paths of those it pushes, and its hits.
    /// </summary>
    public void Go(ShotResult shotResult)
    {
        _inputController.Shot();
        MoveController.Go(shotResult);
        _normalHitController.GoHit(shotResult);
    }

    public bool IsAllActionEnd()
    {
        return !MoveController.IsMoving && _normalHitController.IsEnd && _reservedActions.Count == 0 && ComboAction?.IsDoing != true
            && SlingAction?.IsDoing != true && !_skills.Exists(skill => skill.IsDoing);
    }

    public void Rotate(Quaternion rotation)
    {
        transform.rotation = rotation;
    }

    /// <summary>
    /// Takes this actor's effects off before it leaves the board.
    /// </summary>
    public void Clear()
    {
        EffectManager.Instance.Detach(_shotableEffectSerial);
        foreach (var buff in _buffs.Values)
        {
            EffectManager.Instance.Detach(buff.EffectSerial);
        }
        _buffs.Clear();
    }

    public void ChangeMode(bool isActiveTeam, bool isCurrentTurnActor, bool isActiveTurn)
    {
        IsActiveTeam = isActiveTeam;
        IsActiveTurn = isActiveTurn;
        ComboAction?.TurnStart(isActiveTeam && _sealedComboTurn == 0, isActiveTurn);
        SlingAction?.TurnStart(isActiveTeam, isActiveTurn);
        if (isActiveTurn)
        {
            _inputController.Enable();
        }
        else
        {
            _inputController.Disable();
        }
    }

    public void BeginNextTurn(TeamType currentTurnTeam)
    {
        IsActiveTeam = Team == currentTurnTeam;
    }

    /// <summary>
    /// Forgets the last shot's path and lets go of the skills that end with the turn; at the end of
    /// its own team's turn counts down its buffs and the turns its combo action stays sealed.
    /// </summary>
    public void TurnEnd(TeamType currentTurnTeam)
    {
        MoveController.TurnChanged();
        foreach (var skill in _skills)
        {
            skill.TurnEnd(currentTurnTeam);
        }
        _skills.RemoveAll(skill => skill.IsEnd);
        if (currentTurnTeam != Team)
        {
            return;
        }
        if (_sealedComboTurn > 0)
        {
            _sealedComboTurn--;
        }
        foreach (var pair in new List<KeyValuePair<string, Buff>>(_buffs))
        {
            if (pair.Value.RemainTurn > 0 && --pair.Value.RemainTurn == 0)
            {
                EffectManager.Instance.Detach(pair.Value.EffectSerial);
                _buffs.Remove(pair.Key);
            }
        }
    }

    /// <summary>
    /// Shows the buff until its turns run out, or for good when it is permanent or its data gives
    /// it no turns; a buff already on is renewed. What a buff does to damage is the server's part.
    /// </summary>
    public void AddBuff(string buffId, int level, int stackCount, bool isPermanent)
    {
        var info = StaticInfoManager.Instance.BuffInfos[buffId];
        Buff buff;
        if (!_buffs.TryGetValue(buffId, out buff))
        {
            _buffs[buffId] = buff = new Buff { EffectSerial = EffectManager.Instance.Attach(gameObject, info.EffectPath?.GetValue()) };
        }
        buff.RemainTurn = isPermanent ? 0 : info.AliveTurn;
    }

    public void Appear(float delay)
    {
        if (!IsDead)
        {
            StartCoroutine(AppearRoutine(delay));
        }
    }

    private IEnumerator AppearRoutine(float delay)
    {
        yield return new WaitForSeconds(delay);
        EffectManager.Instance.Attach(gameObject, Info.ActorInfo.Effect.AppearEffectPath?.GetValue());
    }

    /// <summary>
    /// Back in play with the given share of its max hp, appearing unless told to skip the effect.
    /// </summary>
    public void Revive(bool skipEffect, float hpRate)
    {
        gameObject.SetActive(true);
        ChangeHp((int)(MaxHp * hpRate) - Hp);
        if (!skipEffect)
        {
            Appear(0f);
        }
    }

    /// <summary>
    /// A dead monster leaves the board until it is revived; a dead summoner stays for the end.
    /// </summary>
    protected override void OnDead()
    {
        base.OnDead();
        EffectManager.Instance.Attach(gameObject, Info.ActorInfo.Effect.DeadEffectPath?.GetValue());
        ShowShotableEffect(false);
        if (!IsSummoner)
        {
            gameObject.SetActive(false);
        }
    }

    public void SetShotable(bool isShotable)
    {
        _isShotable = isShotable;
    }

    /// <summary>
    /// Marks a living monster of the local player's team as able to shoot or not.
    /// </summary>
    public void ShowShotableEffect(bool isShow)
    {
        EffectManager.Instance.Detach(_shotableEffectSerial);
        _shotableEffectSerial = 0;
        if (isShow && !IsDead && MyInfo.Instance.IsOurTeam(this))
        {
            var effectInfo = StaticInfoManager.Instance.EffectInfo;
            _shotableEffectSerial = EffectManager.Instance.Attach(gameObject, (_isShotable
                ? effectInfo.OurTeamShotableMonsterEffectPath : effectInfo.OurTeamNotShotableMonsterEffectPath)?.GetValue());
        }
    }

    public void SetRenderQueue(int renderQueue)
    {
        // Nothing is drawn in this build, so there is no material queue to set.
    }

    public void ReservePositionInfos(List<PositionInfo> positionInfos)
    {
        MoveController.Reserve(positionInfos);
    }

    public void SetMoveFreezeInfo(List<MoveFreezeInfo> freezeInfos)
    {
        MoveController.SetFreezeInfo(freezeInfos);
    }

    public void SetMoveExtendInfo(List<MoveExtendInfo> extendInfos)
    {
        MoveController.SetExtendInfo(extendInfos);
    }

    public void Arrived()
    {
        SlingAction?.Arrived();
        foreach (var skill in _skills)
        {
            skill.Arrived();
        }
    }

    public void SetMoveSpeedRate(float moveSpeedRate)
    {
        // No move animation plays in this build, so there is no speed to set.
    }

    /// <summary>
    /// Shows the hit on the target and takes the damage off it; this actor's skills hear of its
    /// normal hits.
    /// </summary>
    public void Hit(ActorBase target, float damage, AttackType type, VAPathInfo hitEffectPath = null, int skillId = 0)
    {
        var defender = target as Actor;
        if (hitEffectPath == null && OverrideDefenderHitEffect == null && defender != null)
        {
            var effect = defender.Info.ActorInfo.Effect;
            hitEffectPath = ((type & AttackType.BackAttack) != 0 ? effect.BackHitEffectPath : effect.HitEffectPath)?.GetValue();
        }
        EffectManager.Instance.Attach(target.gameObject, hitEffectPath ?? OverrideDefenderHitEffect);
        target.ChangeHp(-(int)damage);
        if ((type & AttackType.Normal) != 0)
        {
            foreach (var skill in _skills)
            {
                skill.Hit(target, (type & AttackType.BackAttack) != 0);
            }
        }
    }

    public void RecoverHp(int hp)
    {
        ChangeHp(hp);
    }

    /// <summary>
    /// The combo action is not ready for the turns of its own team to come.
    /// </summary>
    public void SealComboAction(int turn)
    {
        _sealedComboTurn = turn;
        ComboAction?.TurnStart(false, IsActiveTurn);
    }

    public void ChangeModelSize(AnimationCurve curve, float scale, bool isReverse, ScaleController.ScaleType scaleType)
    {
        _scaleController.Change(curve, scale, isReverse, scaleType);
    }

    /// <summary>
    /// Turns to the other player's aim as it arrives: away from where the pull has gone since it
    /// started on the actor.
    /// </summary>
    public void SyncOthersArrow(SyncArrowState state, Vector3 worldPosition)
    {
        if (state == SyncArrowState.Down)
        {
            _othersArrowDownPosition = worldPosition;
            return;
        }
        var pull = _othersArrowDownPosition - worldPosition;
        if (pull != Vector3.zero)
        {
            Rotate(Quaternion.LookRotation(pull));
        }
    }

    public void SetArrowSharer(ArrowSharer arrowSharer)
    {
        _inputController.SetArrowSharer(arrowSharer);
    }

    public void SetShotDraggablePosition(Vector3 position)
    {
        _inputController.SetShotDraggablePosition(position);
    }

    public void Press(Vector3 worldPosition)
    {
        _pressController.OnPressed(worldPosition);
        _inputController.Press(worldPosition);
    }

    public bool Drag(Vector3 worldPosition)
    {
        return _inputController.Drag(worldPosition);
    }

    public bool Release(Vector3 worldPosition, out Vector3 direction, out float speedRate, out Vector3 position)
    {
        _pressController.OnReleased(worldPosition);
        return _inputController.Release(worldPosition, out direction, out speedRate, out position);
    }
}
