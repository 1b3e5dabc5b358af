/*
 * Client-side presentation settings for a combo action: message text, shake ids, effect headers
 * with strong variants, and animation timing flags. ComboActionInfo creates one inline for every
 * action.
 */
using System;

namespace Common.StaticData.ComboAction
{
	/// <summary>
	/// 엑션 관련 Client 데이타
	/// </summary>
	[Serializable]
	public class ComboActionClientInfo
	{
		public string ActionMessage;
		public string HitActorShakeId;
		public string HitCameraShakeId;
		public string NoHitCameraShakeId;
		public VAHeader ReadyEffectPath;
		public VAHeader BodyEffectPath;
		public VAHeader StrongBodyEffectPath;
		public VAHeader ActivateEffectPath;
		public VAHeader StrongActivateEffectPath;
		public VAHeader HitEffectPath;
		public VAHeader StrongHitEffectPath;

		public float AnimationStartTime;
		public bool AnimationPlayingWhenHit;
		public bool IsLoopAnimation;
	}
}
