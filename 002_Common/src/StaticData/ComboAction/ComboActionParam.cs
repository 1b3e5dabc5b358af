using System.Xml.Serialization;

namespace Common.StaticData.ComboAction
{
	/// <summary>
	/// 연계액션이 몇 몇개 모여서 하나의 테이블을 이룸
	/// </summary>
	public class ComboActionParam : ComboActionParamKeyTable
	{
		/// <summary>
		/// Separate values are kept for summoner and monster targets.
		/// </summary>
		public float SummonerValue;
		public float MonsterValue;
	}
}
