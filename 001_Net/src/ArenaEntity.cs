using System;
using System.Collections;
using System.Collections.Generic;
using AI;
using Dratavex.Network.Protocol;
using Google.Protobuf.Collections;
using Input;
using Mission;
using UnityEngine;
using ChangeMpReason = Common.Types.ChangeMpReason;
using ToggleSkillResult = Common.Types.ToggleSkillResult;

/// <summary>
/// The arena of one match: its actors, turns and shots, as the game server decides them. The arena
/// context creates one per (re)load of its scenes.
/// </summary>
public class ArenaEntity : MonoBehaviour
{
    public event Action OnArenaInit;

    public string StageSceneId { get; set; }
    public int RoomId { get; set; }

    public bool IsGameStartReady { get; private set; }
    public bool IsTurnProcessing { get; private set; }
    public bool IsChangeTurnProcessing { get; set; }
    public bool IsAllActionEnd { get; private set; }
    public bool ShotAllowable { get; private set; }
    public bool MissionResetDone { get; private set; }

    public Actor CurrentTurnActor { get; private set; }
    public int TurnCount { get; private set; }
    public float TurnElapsedTime { get; private set; }

    public static ArenaEntity CreateArena()
    {
        return new GameObject("ArenaEntity").AddComponent<ArenaEntity>();
    }

    public void Init(ArenaInfo info)
    {
        throw new NotImplementedException();
    }

    public void AddTouchHandler(ITouchHandler handler)
    {
        throw new NotImplementedException();
    }

    public void AddMissionHandler(IMissionHandler handler)
    {
        throw new NotImplementedException();
    }

    public void AddAIHandler(IAIHandler handler)
    {
        throw new NotImplementedException();
    }

    public void CountDownFinish()
    {
        throw new NotImplementedException();
    }

    public void DisableInput()
    {
        throw new NotImplementedException();
    }

    public IEnumerator StageEnd(TeamType won)
    {
        throw new NotImplementedException();
    }

    public void Snapping(SnappingResult result)
    {
        throw new NotImplementedException();
    }

    public void Speech(SpeechInfo speechInfo)
    {
        throw new NotImplementedException();
    }

    public IEnumerable<int> GetReservedSkillId()
    {
        throw new NotImplementedException();
    }

    public ActiveInstanceSkill CreateActiveInstantSkillInfo(int monsterSerial)
    {
        throw new NotImplementedException();
    }

    public void SetMonsterHeader(GameObject header, int serial)
    {
        throw new NotImplementedException();
    }

    public void SetSummonerDamageUI(GameObject summonerDamageUI, bool isMyTeam)
    {
        throw new NotImplementedException();
    }

    public ToggleSkillResult ToggleSkill(int skillId)
    {
        throw new NotImplementedException();
    }

    public void SetReservedActiveSkillId(int skillId, ToggleSkillResult result)
    {
        throw new NotImplementedException();
    }

    public void SetShotTimer(GameObject timer)
    {
        throw new NotImplementedException();
    }

    public void OnRetryMission()
    {
        throw new NotImplementedException();
    }

    public void Sync(PlayerSyncInfo playerSyncInfo)
    {
        throw new NotImplementedException();
    }

    public bool CanDoShotResult(ShotResult shotResult)
    {
        throw new NotImplementedException();
    }

    public void ChangeShotActor(int serial)
    {
        throw new NotImplementedException();
    }

    public void OnChangeShotActor(int serial)
    {
        throw new NotImplementedException();
    }

    public void ChangeMp(int mp, ChangeMpReason reason)
    {
        throw new NotImplementedException();
    }

    public void ApplyChangeTurn(TeamType turn, DateTime turnStartTime)
    {
        throw new NotImplementedException();
    }

    public IEnumerator ReviveAndPickCapsuledMonsters(TeamType turn, List<int> dropCapsuleGettableMonsterSerials)
    {
        throw new NotImplementedException();
    }

    public IEnumerator NextTurn(TeamType turn, int currentTurnSerial, int nextTurnChangeMpAmount, Dictionary<int, int> blackTeamRemainShots,
        Dictionary<int, int> whiteTeamRemainShots, bool turnSkipped, int specialItemMp)
    {
        throw new NotImplementedException();
    }

    public IEnumerator SkipTurnProcess(ShotResult skipTurnResult)
    {
        throw new NotImplementedException();
    }

    public IEnumerator AddBuffs(List<BuffInfo> buffInfos, Coroutine nextTurnCoroutine)
    {
        throw new NotImplementedException();
    }

    public IEnumerator ShotCoroutine(ShotResult shotResult)
    {
        throw new NotImplementedException();
    }

    public void TimeOver(int deltaHp)
    {
        throw new NotImplementedException();
    }

    public void ActiveSkill(int ownerSerial, int skillId, int skillSerial, RepeatedField<SkillResultInfo> results)
    {
        throw new NotImplementedException();
    }

    public void RemoveAlive(int serial)
    {
        throw new NotImplementedException();
    }

    public void AddMonster(ArenaInfo.Types.Monster monster, int positionIndex)
    {
        throw new NotImplementedException();
    }

    public void SyncAlive(ShotResult.Types.MonsterSyncInfo syncInfo)
    {
        throw new NotImplementedException();
    }

    public void SetShotableMonsters(Common.Types.TeamType team, Dictionary<int, int> blackTeamRemainTurns, Dictionary<int, int> whiteTeamRemainTurns)
    {
        throw new NotImplementedException();
    }

    public void OnResetMission(int stepIndex)
    {
        throw new NotImplementedException();
    }
}
