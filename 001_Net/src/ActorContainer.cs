/*
 * Keeps every arena actor for both teams and drives them through spawning, turns and removal.
 * Three per-team registries are kept in step. _monsters holds only non-summoner Actors, _summoners
 * holds one Actor per team, and _allActors holds everything, including minions. Init (or
 * ResetAllActor) must run first, because it creates the dictionaries that every add, get and turn
 * method reads. Spawned actors are announced through OnActorAdded and the OnInitActor event; the
 * private Remove helpers unregister, notify and destroy them. Turn calls fan out to each
 * registered monster and summoner.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Dratavex.Network.Protocol;
using Common.Types;
using DynamicInfo;
using Effect;
using Events;
using Pool;
using Rule;
using UnityEngine;
using Utility;
using TeamType = Common.Types.TeamType;

/// <summary>
/// アクターのリスト
/// GameMainでインスタンスを作成し、保持させる
/// </summary>
public class ActorContainer
{
    /// <summary>
    /// Receives the previous and the new current-turn actor; prev is null for the first assignment
    /// and after RemoveMonster has cleared the field.
    /// </summary>
    public delegate void OnCurrentTurnActorChangeFunc(Actor prev, Actor current);
    public event OnCurrentTurnActorChangeFunc OnCurrentTurnActorChange;

    public event Action<Actor> OnActorAdded;
    public event Action<Actor> OnActorRemoved;
    private readonly GameObject _actorRes;
    private readonly GameObject _minionRes;
    private GameObject _actorParent;
    /// <summary>
    /// Lists are created lazily in AddMonster, with capacity 5, the first time a team gets an
    /// actor.
    /// </summary>
    private Dictionary<TeamType, List<Actor>> _monsters;
    /// <summary>
    /// Dictionary.Add throws if a second summoner is added for the same team.
    /// </summary>
    private Dictionary<TeamType, Actor> _summoners;
    /// <summary>
    /// This is the only registry that also holds minions, so GetActor, IsSyncPositionEnd and
    /// Snapping see minions while GetMonster, IsAllEnd and TurnEnd do not.
    /// </summary>
    private Dictionary<TeamType, List<ActorBase>> _allActors;
    /// <summary>
    /// AddMonster replaces this with a fresh instance on each call, so a listener holding an
    /// earlier param keeps that actor's Info.
    /// </summary>
    private OnInitActorParam _onInitActorParam = new OnInitActorParam();
    private IStatusController _statusController;
    private ArrowSharer _arrowSharer;
    
    private Actor _currentTurnActor;
    public Actor CurrentTurnActor {
        get {
            return _currentTurnActor;
        }
        private set {
            // Assigning the same actor again is a no-op and raises no event.
            if (value == _currentTurnActor) {
                return;
            }
			var prev = _currentTurnActor;
			_currentTurnActor = value;
            // The field is already updated at this point, so handlers that read CurrentTurnActor
            // see the new actor.
            if (OnCurrentTurnActorChange == null) {
                return;
            }

            OnCurrentTurnActorChange(prev, _currentTurnActor);
        }
    }

    /// <summary>
    /// Loads the actor and minion prefabs once; the registries are not created here, so Init must
    /// run before any add or lookup.
    /// </summary>
    public ActorContainer(GameObject actorParent, IStatusController statusController, ArrowSharer arrowSharer) 
    {
        _statusController = statusController;
        _actorRes = BundleManager.Load<GameObject>("prefab:Actor");
        _minionRes = BundleManager.Load<GameObject>("prefab:Minion");
        _actorParent = actorParent;
        _arrowSharer = arrowSharer;
    }

	/// <summary>
	/// Black is processed before white, and each summoner before its monsters, so the summoner gets
	/// position index 0 and its monsters 1, 2, and so on.
	/// </summary>
	public void Init(ArenaInfo.Types.TeamContext teamBlack, ArenaInfo.Types.TeamContext teamWhite) {
        _monsters = new Dictionary<TeamType, List<Actor>>();
        _summoners = new Dictionary<TeamType, Actor>();
        _allActors = new Dictionary<TeamType, List<ActorBase>>();

        // まずは黒チームの処理
        if (teamBlack.Summoner != null) {
            AddMonster(teamBlack.Summoner, 0);
            // The lookup finds the summoner only when its Team maps to TeamType.A; the ?. skips
            // summoners without a faint controller.
            GetSummoner(TeamType.A).SummonerFaintController?.SetFaintTurn(teamBlack.FaintTurn);
        }
        AddMonsters(teamBlack);

        // 次は白チームの処理
        if (teamWhite.Summoner != null) {
            AddMonster(teamWhite.Summoner, 0);
            GetSummoner(TeamType.B).SummonerFaintController?.SetFaintTurn(teamWhite.FaintTurn);
        }
        AddMonsters(teamWhite);
	}

    /// <summary>
    /// モンスターを配列からまとめて除去
    /// </summary>
    private void RemoveAllActors() {
        // プレイヤーを除去
        RemoveSummonerAll();

        // モンスターを除去
        RemoveMonsterAll(_monsters[TeamType.A]);
        RemoveMonsterAll(_monsters[TeamType.B]);

        // その他のアクターを除去
        RemoveAliveAll(_allActors[TeamType.A]);
        RemoveAliveAll(_allActors[TeamType.B]);
    }

    /// <summary>
    /// Empties the registries but keeps the dictionaries, then rebuilds both teams in the same
    /// order and with the same index scheme as Init.
    /// </summary>
    public void ResetAllActor(ArenaInfo.Types.TeamContext teamBlack, ArenaInfo.Types.TeamContext teamWhite) {
        RemoveAllActors();

        // まずは黒チームの処理
        if (teamBlack.Summoner != null) {
            AddMonster(teamBlack.Summoner, 0);
            GetSummoner(TeamType.A).SummonerFaintController?.SetFaintTurn(teamBlack.FaintTurn);
        }
        AddMonsters(teamBlack);

        // 次は白チームの処理
        if (teamWhite.Summoner != null) {
            AddMonster(teamWhite.Summoner, 0);
            GetSummoner(TeamType.B).SummonerFaintController?.SetFaintTurn(teamWhite.FaintTurn);
        }
        AddMonsters(teamWhite);
    }

	/// <summary>
	/// The index is the actor's position index: 0 for a summoner and i + 1 for entry i of a team's
	/// monster list.
	/// </summary>
	public void AddMonster(ArenaInfo.Types.Monster monster, int index)
    {
	    _onInitActorParam = new OnInitActorParam();

        var teamType = (TeamType)monster.Team;
        if (!_monsters.ContainsKey(teamType))
        {
            _monsters.Add(teamType, new List<Actor>(5));
        }
        if (!_allActors.ContainsKey(teamType)) {
            _allActors.Add(teamType, new List<ActorBase>());
        }
        var actorObject = UnityEngine.Object.Instantiate(_actorRes);
        actorObject.transform.parent = _actorParent.transform;
        // The protocol position is 2D; X goes to local x, Y goes to local z, and height is 0.
        actorObject.transform.localPosition = new Vector3(monster.Position.X, 0, monster.Position.Y);
        actorObject.transform.rotation = Quaternion.identity;
        // For example, team A, Id 3 and MonsterUid 42 give the name "A_3(42)".
        actorObject.name = teamType + "_" + monster.Id + "(" + monster.MonsterUid + ")";
        var actor = actorObject.GetComponent<Actor>();
        actor.PId = monster.MonsterUid;
        actor.Init(this,_statusController, monster.MonsterUid, monster.Id, monster.Level, teamType, (int)monster.Hp, (int)monster.Shield, index);
        // Summoners get a collide-range effect chosen by whether they are on the local player's
        // team; other actors get the arrow sharer and join _monsters. Both kinds are added to
        // _allActors below.
        if (actor.IsSummoner)
        {
            _summoners.Add(teamType, actor);
            var effectInfo = Common.StaticInfo.StaticInfoManager.Instance.EffectInfo;
            var effect = MyInfo.Instance.IsOurTeam(actor)
                ? effectInfo.OurTeamCollideRangeEffectPath?.GetValue()
                : effectInfo.EnemyCollideRangeEffectPath?.GetValue();

            EffectManager.Instance.Attach(actor.gameObject, effect);
        }
        else
        {
            actor.SetArrowSharer(_arrowSharer);
            _monsters[teamType].Add(actor);
        }

        _allActors[teamType].Add(actor);

        // Team B is turned 180 degrees around the vertical axis, and team A keeps the identity
        // rotation.
        var rotation = Quaternion.identity;
        if (teamType == TeamType.B) {
            rotation = Quaternion.AngleAxis(180, Vector3.up);
        }
        actor.Rotate(rotation);
        // Read after actor.Init so the message carries the initialized info.
        _onInitActorParam.Info = actor.Info;
        if (OnActorAdded != null) {
            OnActorAdded(actor);
        }
        // This is sent after the OnActorAdded subscribers have run.
        EventSystem.Instance.SendMessage(EventAttributeType.OnInitActor, _onInitActorParam);
	}

    public void AddMonsters(ArenaInfo.Types.TeamContext teamContext)
    {
        for (var i = 0; i < teamContext.Monsters.Count; i++)
        {
            var monster = teamContext.Monsters[i];
            // Offset by one because index 0 is reserved for the summoner, so three monsters get 1,
            // 2 and 3.
            AddMonster(monster, i + 1);
        }
    }

    /// <summary>
    /// Uses a world position, and passes shield 0 and position index 0. Requires the team to
    /// already have an _allActors entry from AddMonster. Minions are not rotated and raise no
    /// OnActorAdded.
    /// </summary>
    public Minion AddMinion(int serial, int id, int level, TeamType team, int hp, Vector3 position, Vector3 direction)
    {
        var minionObject = UnityEngine.Object.Instantiate(_minionRes);
        minionObject.transform.parent = _actorParent.transform;
        minionObject.transform.position = position;
        minionObject.name = team + "_Minion_" + id + "(" + serial + ")";
        var minion = minionObject.GetComponent<Minion>();
        minion.Init(this, _statusController, serial, id, level, team, hp, 0, 0);
        minion.LoadModel(direction);

        _allActors[team].Add(minion);

        return minion;
    }

    /// <summary>
    /// Unregisters, clears, notifies and then destroys the summoner, so listeners still get a live
    /// component.
    /// </summary>
    private void RemoveSummoner(Actor summoner) {
        _allActors[summoner.Team].Remove(summoner);
        _summoners.Remove(summoner.Team);
        
        summoner.Clear();
        if (OnActorRemoved != null) {
            OnActorRemoved(summoner);
        }
        UnityEngine.Object.Destroy(summoner.gameObject);
    }

    private void RemoveMonster(Actor monster) {
        // Clears the backing field directly, so OnCurrentTurnActorChange is not raised for this
        // removal.
        if (_currentTurnActor?.Serial == monster.Serial) {
            _currentTurnActor = null;
        }

        _allActors[monster.Team].Remove(monster);
        _monsters[monster.Team].Remove(monster);
        
        monster.Clear();
        if (OnActorRemoved != null) {
            OnActorRemoved(monster);
        }
        UnityEngine.Object.Destroy(monster.gameObject);

        // The message carries only the serial, read from the component after Destroy was
        // requested.
        EventSystem.Instance.SendMessage(EventAttributeType.OnMonsterRemoved, new OnMonsterRemovedParam(monster.Serial));

    }
        
    /// <summary>
    /// Only _allActors is touched, and neither Clear nor OnActorRemoved is called.
    /// </summary>
    private void RemoveAlive(ActorBase actorBase) {
        _allActors[actorBase.Team].Remove(actorBase);

        UnityEngine.Object.Destroy(actorBase.gameObject);
    }

    /// <summary>
	/// 指定したチーム内のSerialに対応する生存アクターを削除する
	/// </summary>
    public void RemoveAlive(TeamType team, int serial) {
        // Removes just the first match. Calling Remove inside the loop is harmless because break
        // follows at once. _monsters and _summoners are not touched.
        var list = _allActors[team];
        for (var i = 0; i < list.Count; i++) {
            var actor = list[i];
            if (actor.Serial == serial) {
                list.Remove(actor);
                UnityEngine.Object.Destroy(actor.gameObject);
                break;
            }
        }
    }

    public void RemoveSummoner(int summonerSerial) {
        // Looks the serial up across _allActors; returns with no change when no Actor has that
        // serial.
        if (!(GetActor(summonerSerial) is Actor summoner)) {
            return;
        }
        RemoveSummoner(summoner);
    }
    public void RemoveMonster(int monsterSerial) {
        // Searches _monsters only. Unknown serials and summoners are logged and ignored.
        var monster = GetMonster(monsterSerial);
        if (monster == null || monster.IsSummoner) {
            Debug.Log("Can't remove summoner or invalid monster");
            return;
        }
        RemoveMonster(monster);
    }

    public void RemoveSummonerAll() {
        // Indexes both teams directly, so both summoners must be registered.
        RemoveSummoner(_summoners[TeamType.A]);
        RemoveSummoner(_summoners[TeamType.B]);
    }
    public void RemoveMonsterAll(List<Actor> monsters) {
        // Iterates a copy because RemoveMonster removes from this same list. With [m1, m2],
        // removing m1 at i = 0 would shift m2 to 0, and the loop would end at i = 1 without
        // removing it.
        var monsterList = new List<Actor>();
        monsterList.AddRange(monsters);
        for (int i = 0; i < monsterList.Count; i++) {
            RemoveMonster(monsterList[i]);
        }
    }
    public void RemoveAliveAll(List<ActorBase> list) {
        // Copied for the same reason as RemoveMonsterAll: RemoveAlive shrinks the list passed in.
        var actorList = new List<ActorBase>();
        actorList.AddRange(list);
        for (int i = 0; i < actorList.Count; i++) {
            RemoveAlive(actorList[i]);
        }
    }

	public void TestInit()
    {
		// Sets up the summoner and monster registries, with empty lists for both teams.
		_summoners = new Dictionary<TeamType, Actor>();
		_monsters = new Dictionary<TeamType, List<Actor>>();
		_monsters.Add(TeamType.A, new List<Actor>());
		_monsters.Add(TeamType.B, new List<Actor>());
    }

    /// <summary>
    /// Places by world position with PId 0, rotates before registering, and adds only to _summoners
    /// or _monsters. It raises no OnActorAdded and sends no init message.
    /// </summary>
    public void AddTestMonster(int serial, Vector3 position, int id, int level, TeamType teamType, int hp, int shield, int positionIndex)
    {
        var actorObject = UnityEngine.Object.Instantiate(_actorRes);
        actorObject.transform.parent = _actorParent.transform;
        actorObject.transform.position = position;
        actorObject.transform.rotation = Quaternion.identity;
        actorObject.name = teamType + "_" + id + "(" + serial + ")";
        var actor = actorObject.GetComponent<Actor>();
        actor.PId = 0;
        actor.Init(this,_statusController, serial, id, level, teamType, hp, shield, positionIndex);
        var rotation = Quaternion.identity;
        if (teamType == TeamType.B) {
            rotation = Quaternion.AngleAxis(180, Vector3.up);
        }
        actor.Rotate(rotation);

        if (actor.IsSummoner)
        {
            _summoners.Add(teamType, actor);
        }
        else
        {
            actor.SetArrowSharer(_arrowSharer);
            _monsters[teamType].Add(actor);
        }
    }

	public Actor GetMonster(int serial) {
		// Linear search across both teams; returns the first match or null, and never returns a
		// summoner or minion.
		foreach (var list in _monsters)
		{
			for (int i = 0; i < list.Value.Count; i++)
			{
				if(list.Value[i].Serial == serial)
                    return list.Value[i];
			}
		}
		return null;
	}

    public ActorBase GetActor(int serial) {
        // Same search over _allActors, so summoners and minions can be returned.
        foreach (var list in _allActors) {
            for (var i = 0; i < list.Value.Count; i++) {
                if (list.Value[i].Serial == serial) {
                    return list.Value[i];
                }
            }
        }

        return null;
    }

    public List<Actor> GetMonsters(TeamType team)
	{
		// Returns the live list, so changes made by the caller affect the container. Throws for a
		// team with no entry.
		return _monsters[team];
	}

    public List<ActorBase> GetActors(TeamType team)
    {
        return _allActors[team];
    }

    public bool IsAllEnd()
    {
        // Returns true only when every monster and summoner has finished all actions; with no
        // actors it returns true. Minions are not checked.
        foreach (var list in _monsters)
        {
            for (int i = 0; i < list.Value.Count; i++)
            {
                if (!list.Value[i].IsAllActionEnd())
                    return false;
            }
        }

        foreach (var summoner in _summoners)
        {
            if (!summoner.Value.IsAllActionEnd())
                return false;
        }

        return true;
    }

    /// <summary>
    /// アクションがまだ終わっていないActorを取得する
    /// </summary>
    public List<Actor> GetActionDoingActors()
    {
        // Uses the same checks as IsAllEnd but collects the unfinished actors, monsters first and
        // then summoners.
        List<Actor> monsters = new List<Actor>();
        foreach (var list in _monsters)
        {
            for (int i = 0; i < list.Value.Count; i++)
            {
                if (!list.Value[i].IsAllActionEnd())
                    monsters.Add(list.Value[i]);
            }
        }

        foreach (var summoner in _summoners)
        {
            if (!summoner.Value.IsAllActionEnd())
                monsters.Add(summoner.Value);
        }

        return monsters;
    }

    public bool IsSyncPositionEnd()
    {
        // Includes minions, so a minion still syncing keeps this false.
        foreach (var list in _allActors)
        {
            for (var i = 0; i < list.Value.Count; i++)
            {
                if (!list.Value[i].IsSyncPositionDone)
                {
                    return false;
                }
            }
        }

        return true;
    }

    public Actor GetSummoner(TeamType team)
    {
        // Returns null before Init and for a team without a summoner.
        if (_summoners == null || !_summoners.ContainsKey(team))
        {
            return null;
        }
        return _summoners[team];
    }

    /// <summary>
    /// 倒れているモンスターの数を取得する
    /// </summary>
    public int DeadActorCount(TeamType team)
    {
        // Counts only non-summoner monsters of the team.
        int count = 0;
        var monsters = _monsters[team];
        for (int i = 0; i < monsters.Count; i++)
        {
            if(monsters[i].IsDead) count++;
        }

        return count;
    }

    /// <summary>
    /// Each monster's mode depends on whether its team has the turn and whether its serial matches.
    /// For team A and serial 7, A's actor 7 becomes CurrentTurnActor with (true, true, true), the
    /// other A actors get (true, false, false), and B actors get (false, false, false). If no actor
    /// matches, CurrentTurnActor is left unchanged.
    /// </summary>
    public void SetCurrentTurnActor(TeamType team, int serial) {
        // Fetched once and handed to every monster.
        var orderByyShotDraggablePosition = ArenaHelper.GetOrderByyShotDraggablePosition();
        var isCurrentTurnActor = false;
        foreach (var actors in _monsters) {
            var isActorHasTurn = team == actors.Key;
			for (int i = 0; i < actors.Value.Count; i++) {
				isCurrentTurnActor = actors.Value[i].Serial == serial;
                if (isActorHasTurn && isCurrentTurnActor) {
                    CurrentTurnActor = actors.Value[i];

                    actors.Value[i].ChangeMode(isActorHasTurn, isCurrentTurnActor, true);
                }
                else {
                    actors.Value[i].ChangeMode(isActorHasTurn, isCurrentTurnActor, false);
                }
                actors.Value[i].SetShotDraggablePosition(orderByyShotDraggablePosition);
			}
        }
    }

    /// <summary>
    /// Monsters are notified before summoners; BeginNextTurn uses the reverse order.
    /// </summary>
    public void TurnEnd(TeamType currentTurn) {
        foreach (var monsters in _monsters) {
            for (int i = 0; i < monsters.Value.Count; i++) {
                monsters.Value[i].TurnEnd(currentTurn);
            }
        }

        foreach (var summoner in _summoners) {
            summoner.Value.TurnEnd(currentTurn);
        }
    }

    /// <summary>
    /// Returns the first dead summoner in dictionary order, or null.
    /// </summary>
    public Actor GetDeadSummoner() {
        foreach (var summoner in _summoners) {
            if (summoner.Value.IsDead) {
                return summoner.Value;
            }
        }
        return null;
    }

    /// <summary>
    /// Actors of the team with no matching MonsterUid entry keep their position. The entry's X and
    /// Y map to x and z at height 0.
    /// </summary>
    public void Snapping(TeamType teamType, List<SnappingResult.Types.Position> infos)
    {
        var list = _allActors[teamType];

        for (int i = 0; i < list.Count; i++)
        {
            var actor = list[i];
            var index = infos.FindIndex(c => c.MonsterUid == actor.Serial);
            if(index == -1)
                continue;

            actor.SyncPosition(new Vector3(infos[index].Position_.X, 0.0f, infos[index].Position_.Y));
        }
    }

    /// <summary>
    /// Summoners go first, then monsters, then collider sizes are updated, and shot effects are
    /// shown last.
    /// </summary>
    public void BeginNextTurn(TeamType currentTurnTeam) {
        foreach (var summoner in _summoners) {
            summoner.Value.BeginNextTurn(currentTurnTeam);
        }

        foreach (var monsters in _monsters) {
            for (int i = 0; i < monsters.Value.Count; i++) {
                monsters.Value[i].BeginNextTurn(currentTurnTeam);
            }
        }
            
        ChangeComboSize(currentTurnTeam);

        ShowShotableEffectAll(true);
    }

    /// <summary>
    /// Actors of the team whose turn it is get a radius equal to their ComboSize; the other team
    /// falls back to DefenseSize.
    /// </summary>
    private void ChangeComboSize(TeamType team) {
        foreach (var monsters in _monsters) {
            for (int i = 0; i < monsters.Value.Count; i++) {
                var monster = monsters.Value[i];
                monster.DefenseCollider.radius = monster.Team == team ? monster.Info.ActorInfo.ComboSize : monster.DefenseSize;
            }
        }
    }

    /// <summary>
    /// アクターのポップ演出を再生
    /// </summary>
    /// <returns>第2ターンが開始されるまでの待機時間</returns>
    public float ShowAppearEffects() {
        // 2ターン目アクターの出現開始までの時間は、サマナー演出をベースにする
        var turnStartDelaySecond = 0.0f;
        // Team A's summoner and monsters appear at once. Team B waits for the configured delay,
        // except in single missions where the delay stays 0 and everyone appears together.
        _summoners.TryGetValue(TeamType.A, out var actorA);

        if (actorA != null) {
            actorA.Appear(0f);
        }

		_summoners.TryGetValue(TeamType.B, out var actorB);

        if (!MyInfo.Instance.IsSingleMission)
        {
            turnStartDelaySecond = Common.StaticInfo.StaticInfoManager.Instance.DirectingInfo.SecondTurnTeamAppearDelayTime;
        }

        if (actorB != null) {
            actorB.Appear(turnStartDelaySecond);
        }
        
        var actorsOne = _monsters[TeamType.A];
        foreach (var actor in actorsOne) {
            actor.Appear(0f);
        }

        var actorsTwo = _monsters[TeamType.B];
        foreach (var actor in actorsTwo) {
            actor.Appear(turnStartDelaySecond);
        }

        // The caller gets the same delay that was given to team B.
        return turnStartDelaySecond;
    }

    /// <summary>
    /// The coroutine ends without reviving when the team has no summoner. Otherwise the summoner
    /// plays its summon animation at the monster's position index and waits for it to finish before
    /// Revive runs.
    /// </summary>
    public IEnumerator ReviveMonster(TeamType team, Actor monster) {
        var summoner = GetSummoner(team);
        if (summoner == null) {
            yield break;
        }

        summoner.AnimationController.Summon(monster.PositionIndex);
        // The wait runs on the summoner's own coroutine runner.
        yield return summoner.StartCoroutine(summoner.AnimationController.WaitUntilAnimationFinish());

        monster.Revive(false, 1f);
    }

    public void ShowShotableEffectAll(bool value) {
        // When the current-turn actor is not on the local team, the call does nothing, including
        // calls that would hide the effects.
        if(! MyInfo.Instance.IsOurTeam(CurrentTurnActor))
        {
            return;
        }

        foreach (var monster in _monsters[TeamType.A]) {
            monster.ShowShotableEffect(value);
        }

        foreach (var monster in _monsters[TeamType.B]) {
            monster.ShowShotableEffect(value);
        }
    }
    
    public void ActorRenderQueue()
    {
        var actorList = new List<Actor>();
        actorList.AddRange(_monsters[TeamType.A]);
        actorList.AddRange(_monsters[TeamType.B]);
        // Indexes both teams directly, so both summoners must be registered.
        actorList.Add(_summoners[TeamType.A]);
        actorList.Add(_summoners[TeamType.B]);
        
        // Sorts by z, with the direction flipped depending on which team the local player is on.
        // Equal z values compare as equal, so their order among themselves is left to the sort.
        actorList.Sort((lhs, rhs) =>
        {
            if (lhs.transform.position.z == rhs.transform.position.z)
            {
                return 0;
            }
            if (lhs.transform.position.z > rhs.transform.position.z)
            {
                return MyInfo.Instance.IsOurTeam(TeamType.A) ? -1 : 1;
            }
            return MyInfo.Instance.IsOurTeam(TeamType.A) ? 1 : -1;
        });

        // Actors get queue values in sorted order. With the local player on team A, an actor at z
        // = 5 sorts before one at z = 2, so it gets 0 and the other gets 1; on team B the values
        // are reversed.
        for (var i = 0; i < actorList.Count; i++)
        {
            actorList[i].SetRenderQueue(i);
        }
    }
}
