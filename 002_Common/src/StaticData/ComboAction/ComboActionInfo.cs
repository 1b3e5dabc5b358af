/*
 * Abstract base for every combo action record. Each subclass must be listed twice: in XmlInclude,
 * so XmlSerializer can read it where the base type is declared, and in MessagePack Union with a
 * distinct integer tag, so binary data can name which subclass follows. The tags are written into
 * serialized data, so renumbering or reusing one makes existing data decode as the wrong type.
 * RotateInfo and ClientInfo are created with each instance, while FreezeInfo starts null.
 */
using System;
using System.Xml.Serialization;
using Common.StaticData.Action;
using Common.Types;
using MessagePack;

namespace Common.StaticData.ComboAction
{
	/// <summary>
	/// 연계액션 데이터
	/// </summary>
	[Serializable]
	[XmlType("ComboActionInfo")]
	[XmlInclude(typeof(Bomb))]
	[XmlInclude(typeof(Laser))]
	[XmlInclude(typeof(LockOnLaser))]
	[XmlInclude(typeof(NearLaser))]
	[XmlInclude(typeof(Missile))]
	[XmlInclude(typeof(LockOnMissile))]
	[XmlInclude(typeof(HomingMissile))]
	[XmlInclude(typeof(NearMissile))]
	[XmlInclude(typeof(ChainSlash))]
	[XmlInclude(typeof(Slash))]
	[XmlInclude(typeof(Rush))]
	[XmlInclude(typeof(LockOnRush))]
	[XmlInclude(typeof(NearRush))]
	[XmlInclude(typeof(SlingMissile))]
	[XmlInclude(typeof(Grab))]
	[XmlInclude(typeof(LockOnSummonMinion))]
	[XmlInclude(typeof(Acceleration))]
	[XmlInclude(typeof(MultiLockOnMissile))]
	[XmlInclude(typeof(PushArea))]
	[XmlInclude(typeof(AddBuff))]
	[MessagePack.Union(0, typeof(Slash))]
	[MessagePack.Union(1, typeof(Bomb))]
	[MessagePack.Union(2, typeof(Laser))]
	[MessagePack.Union(3, typeof(LockOnLaser))]
	[MessagePack.Union(4, typeof(NearLaser))]
	[MessagePack.Union(5, typeof(Missile))]
	[MessagePack.Union(6, typeof(LockOnMissile))]
	[MessagePack.Union(7, typeof(NearMissile))]
	[MessagePack.Union(8, typeof(HomingMissile))]
	[MessagePack.Union(9, typeof(ChainSlash))]
	[MessagePack.Union(10, typeof(Grab))]
	[MessagePack.Union(11, typeof(SlingMissile))]
	[MessagePack.Union(12, typeof(Rush))]
	[MessagePack.Union(13, typeof(LockOnRush))]
	[MessagePack.Union(14, typeof(NearRush))]
	[MessagePack.Union(15, typeof(LockOnSummonMinion))]
	[MessagePack.Union(16, typeof(Acceleration))]
	[MessagePack.Union(17, typeof(MultiLockOnMissile))]
	[MessagePack.Union(18, typeof(PushArea))]
	[MessagePack.Union(19, typeof(AddBuff))]
	public abstract class ComboActionInfo : IntegerKeyData
	{
		// Each subclass decides its own hit count; for example, AddBuff returns 0 and PushArea
		// returns its TooltipHitcount field. HitCountUsingTooltip passes this value through unless
		// a subclass overrides it, and CountUsingTooltip defaults to 0.
		public abstract int HitCount { get; }

		/// <summary>
		/// 툴팁 표시용 히트카운트 
		/// 길로틴카드는 레벨에 따라 히트카운트가 달라지지만, 툴팁은 고정으로 보여줘야 하기 떄문에 만듦
		/// </summary>
		public virtual int HitCountUsingTooltip { get { return HitCount; } }
		/// <summary>
		/// 툴팁 표시용 카운트 
		/// 카운트가 따로 존재 하는 경우 사용
		/// </summary>
		public virtual int CountUsingTooltip { get { return 0; } }
		/// <summary>
		/// 타입
		/// </summary>
		public DamageType DamageType;
		/// <summary>
		/// 연출 정보
		/// </summary>
		public ActionRotateInfo RotateInfo = new ActionRotateInfo();
		/// <summary>
		/// 클라이언트 데이터
		/// </summary>
		public ComboActionClientInfo ClientInfo = new ComboActionClientInfo();
		/// <summary>
		/// 히트시 슬로우
		/// </summary>
		public HitFreezeInfo FreezeInfo;
	}
}
