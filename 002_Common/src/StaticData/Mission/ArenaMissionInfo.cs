using Common.Locale;
using Common.Logic;
using Common.StaticData.Condition;
using Common.Types;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Common.StaticData.Mission
{
	/// <summary>
	/// 전투 미션 정보
	/// </summary>
	[Serializable]
	public class ArenaMissionInfo : MissionInfo
	{
		/// <summary>
		/// 전투 종류
		/// </summary>
		public ArenaMissionType MissionType;
		public LocaleType Header;
		public LocaleType Title;
		/// <summary>
		/// 선공 진영
		/// </summary>
		public TeamType FirstTurnTeam;
		/// <summary>
		/// 몬스터 AI Id
		/// </summary>
		public string AIId;
		/// <summary>
		/// 소환사 턴 변경 시 얻는 마력량
		/// </summary>
		public int TurnChangeMp;
		/// <summary>
		/// 토너먼트에서 숨김 여부
		/// </summary>
		public bool IsHide;
		/// <summary>
		/// XmlElement without a wrapper lets repeated Skill, StepInfo and SteplessCondition
		/// elements appear directly under the mission.
		/// </summary>
		[XmlElement("Skill")]
		public List<SkillPair> Skills;
		[XmlElement("StepInfo")]
		public List<StepInfo> StepInfos;
		[XmlElement("SteplessCondition")]
		public List<ConditionInfo> SteplessConditions;
		public bool RageModeEnable;
		/// <summary>
		/// 흑색 진영이 사용할 카드. 카드가 적어도 한장 이상 존재해야 함
		/// </summary>
		public bool BlackUseOwnDeck;
		/// <summary>
		/// 백색 진영이 사용할 카드. 카드가 적어도 한장 이상 존재해야 함
		/// </summary>
		public bool WhiteUseOwnDeck;

		/// <summary>
		/// Lists and locale texts start non-null so a mission with none of these elements still
		/// deserializes to empty collections.
		/// </summary>
		public ArenaMissionInfo()
		{
			Header = new LocaleType();
			Title = new LocaleType();
			Skills = new List<SkillPair>();
			StepInfos = new List<StepInfo>();
			SteplessConditions = new List<ConditionInfo>();
		}
	}

	[Serializable]
	public class AIMatchMissionInfo : ArenaMissionInfo, RangeRewardable
	{
		/// <summary>
		/// 첫 승점 보상 아이디
		/// 첫 승리 점수 보상은 별도 테이블에서 관리 없이 아이디가 연속되도록 부여하는 방식으로 관리.
		/// </summary>
		public int StartRewardId;
		/// <summary>
		/// 호전적 모드 마지막 승리 보상 아이디
		/// </summary>
		public int EndRewardId;

		/// <summary>
		/// 적 스테이터스 상승 수치 
		/// 1 이하의 값은 존재하지 않는다고 가정. Protolibrary의 Vector2의 emul연산 배열에 0값이 들어가는데 이를 방지하기 위하여 1이하는 제로값과 동일하게 취급함
		/// </summary>
		public float EnemyStatusModifier;

		/// <summary>
		/// Returns the inclusive start and end reward ids. First-win rewards are assigned as
		/// consecutive ids between them.
		/// </summary>
		public Tuple<int, int> GetRewardIdRange()
		{
			return new Tuple<int, int>(StartRewardId, EndRewardId);
		}
	}

	[Serializable]
	public class SkillPair
	{
		/// <summary>
		/// Skill entries default to level 1 when the Level attribute is absent.
		/// </summary>
		[XmlAttribute]
		public int Id;
		[XmlAttribute]
		public int Level = 1;
	}

	/// <summary>
	/// Places a unit at a mission step; Level defaults to 1.
	/// </summary>
	[Serializable]
	public class SummonInfo
	{
		public TeamType Team;
		public int Id;
		public int Level = 1;
		public int Hp;
		public int PickShotTurn;
		public int FaintTurn;
		public Vector2 Position;
		public Vector2 Direction;
	}

	[Serializable]
	public class StepInfo
	{
		/// <summary>
		/// StartMp -1 is the default when a step gives no starting mana. Skill cooldowns reset by
		/// default.
		/// </summary>
		public int StartMp = -1;
		public bool SkillCoolTimeReset = true;
		[XmlElement("SummonInfo")]
		public List<SummonInfo> SummonInfos = new List<SummonInfo>();
		[XmlElement("Condition")]
		public List<ConditionInfo> Conditions = new List<ConditionInfo>();
	}
	/// <summary>
	/// Id names the condition; its parameters are typed key/value string attributes.
	/// </summary>
	[Serializable]
	public class ConditionInfo
	{
		[XmlAttribute]
		public string Id;
		[XmlElement("Param")]
		public List<ConditionParam> Params = new List<ConditionParam>();
	}
	[Serializable]
	public class ConditionParam
	{
		[XmlAttribute]
		public ConditionParamType Type;
		[XmlAttribute]
		public string Value;
	}
}
