namespace Events
{
    /// <summary>
    /// Members without a value count up from the previous one, so inserting a member renumbers
    /// every later member up to the next explicit value.
    /// </summary>
    public enum EventAttributeType
    {
        /// <summary>
        /// None is 0, the default for an unset event type.
        /// </summary>
        None,

        /// <summary>
        /// In-game events count up from 1, far below the value pinned at 9999.
        /// </summary>
        OnArenaMatchResult,// 결과 내려옴.
        OnInitRoom, // 방정보 생성
        OnInitActor, // 소환수 생성
        OnDead,
        OnChangeSummonerHp,
        OnChangeEnemySummonerHp,
        OnChangeActorHp,
        OnChangeSummonerMp,
        OnChangeTurn,
        OnChangeActorPosition,
        OnRevive,
        OnReviveRemainTurn,
        OnInputPress,
        OnInputRelease,
        OnSpecialAttack,
        OnStageEnd,
        OnStageResult,
        OnWaitingArena,
        OnChangeTurnRemainTime,
        OnToggleSkillResult,
        OnChangeMp,
        OnChangeSkillOrder,
        OnSkillActive,
        OnInstantSkillActive,
        OnActiveMonsterPress,
        OnActiveMonsterRelease,
        OnLostConnection,
        OnShot,
        OnSetVisibleHp,
        OnEmotionSpeech, // 감정표현
        OnDeadlySkillAction, // 필살기 ACT
        OnSetShotable,
        OnSetCurrentActor,
        OnActorPressed,
        OnChangeTeamDamageRate,
        OnSummonerFaintChanged, // 기절 변경
        OnSummonerShieldEmerge,
        OnTurnTimeOver, // 턴 타임 오버
        OnSkillCoolTimeChange,
        OnFailPickMonster,
        OnCastingTrapSkill,
        OnTrapSkillActivate,
        OnShowSpeechBubble,
        OnShowSkillMarking,
        OnSkillAttack,
        OnMonsterLongPressed,
        OnMonsterRemoved,
        OnArenaEntityInited,
        OnFinishTurn,
        OnComboActionActivate,
        OnSlingActionActivate,
        OnSummonerActionActivate,
        OnTurnEndAvailable,
        OnGotMonsterDeadDamage,
        OnShowShotDragUI,
        OnHideShotDragUI,
        OnTutorialJoystick,
        OnRetryMissionStart,
        OnRetryMissionDone,
        OnRageMode,
        OnChangeShotDragUIAngle,
        OnMonsterAliveGainMp,
        OnMonsterAcceleration,
        OnEnemySurrender,
        OnHaveDoneAllDamage,
        OnTutorial2MonsterDeadEnd,
        OnSummonerSkillExplain,
        OnPickShotExplain,
        /// <summary>
        /// Add new in-game events after this one so that earlier numbers stay the same.
        /// </summary>
        OnMonsterDeadExplain,

        /// <summary>
        /// Pinned at 9999 so in-game additions never reach this number.
        /// </summary>
        OnRestartStageTest = 9999,

        /// <summary>
        /// Lobby
        /// </summary>
        OnInitPlayerInfo = 10000,
        /// <summary>
        /// Lobby events continue from 10000, so this one is 10001 and OnChangeDeckList is 10002.
        /// </summary>
        OnChangePlayerInfo,
        OnChangeDeckList, // 덱 변경
        OnChangeMonsterCapsuleInfo,
        OnChangeDeckOk,
        OnChangeDeckFail,
        OnChangeOrbList, // 오브 변경
        OnChangeUnlockOrb,// 오브 잠금 해제
        ResultOpenOrb, // 오브 뽑기 결과
        OnMonsterLevelUp, // 몬스터 레벨업 결과
        OnPublisherReset,       // 사용자 퍼블리셔 정보 리셋 결과
        OnEnterNickName,        // 닉네임 입력
        OnRefreshBattery,       // 배터리 정보
        OnMakeCube,             // 큐브 만들기 완료
        OnOpenCube,             // 큐브 오픈
        OnEloMatchSuccess,      // ELO 매칭 성공
        OnEloMatchPending,
        OnShopInfo,             // 상점 정보 받음
        OnShopBuy,              // 상점 아이템 구매했음
        OnShopCashInfo,         // 상점 잭팟 캐시(유료재화) 갯수
        OnShopCashBuyFailed,    // 유료재화 구매 실패
        OnChangeScene,          // 씬 변경시
        OnReqestStartGame,      // 싱글이벤트 스테이지 시작 요청
        OnCloseMonsterTooltip,  // 몬스터 도감 툴팁 닫기
        OnChangeNickName,       // 닉네임 변경 요청
        OnRewardCompletedMission, // 완료 미션 보상
        // 광고
        OnStatusAds,            // 광고 완료 상태
        /// <summary>
        /// Ad events sit in the middle of the lobby block, so inserting before them shifts their
        /// numbers.
        /// </summary>
        OnRewardAds,            // 광고 완료시 보상
        OnCloseAds,             // 광고닫기

        // 튜토리얼 끝나고 최종적으로 이동할 메뉴 이벤트
        OnMoveMenu,

        // 소셜 계정 연결 이벤트
        OnLinkSocial,

        // 플레이어 정보 변경까지 남음
        OnChangeNumericPlayerInfo,

        // 랭크 변경 시
        OnChangeArenaPoint,

        // 새 카드 획득
        OnGetNewCard,

        // 메뉴 화면 변경
        OnChangeMenu,

        // 레벨업 모션 끝남
        OnFinishLevelUpMotion,

        // 큐브 개수 변경
        OnUpdateCubeCount,

        // 주기미션 정보 수신 완료
        OnUpdatePeriodicMission,

        // 주기미션 보상 받기 요청
        OnRewardPeriodicMission,

        // 아레나 타입 용 -> 몬스터 체력 회복
        OnArenaRecovering,

        // 재접속 초기 데이터
        OnReconnectInit,

        // 소셜 초대 팝업
        OnPopupLinkSocial,

        // 아레나 정보 리스트
        OnListTierLeague,

        // 배터리 변경
        OnChangeBattery,

        // 큐브 버프 끝남
        OnChangeEmptyCube,

        // 티어 리그 완료
        OnCompletTierLeague,

        // 최고 업적 변경
        OnChangeAchievement,

        // 아레나 리프레시
        OnRefreshTierLeague,
    }
}
