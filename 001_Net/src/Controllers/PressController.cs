/*
 * Detects whether a press lands on the actor. OnPressed tests a world point against the actor's
 * collider bounds, scaled by a per-size multiplier from static directing info. On a hit it sets
 * IsPressed and, if a static flag is on, attaches a press effect. OnReleased clears the flag and
 * detaches any effect. The collider is fetched once, at construction.
 */
using Common.StaticInfo;
using Effect;
using UnityEngine;
using UnityEngine.Scripting;
using Utility;

namespace Controllers
{
	[Preserve]
    public class PressController
    {
        public bool IsPressed { get; private set; }

        public PressController(Actor actor)
        {
            this._actor = actor;
            this._collider = this._actor.GetComponent<Collider>();
        }

        public void OnPressed(Vector3 worldPosition)
        {
            var directingInfo = StaticInfoManager.Instance.DirectingInfo;
            // Unlisted size types keep the multiplier at 1, which leaves the raw bounds unchanged.
            float multifliterBoundingBox = 1;
            switch (this._actor.Info.ActorInfo.PusingInfo.SizeType) {
                case Common.Types.SizeType.Small:
                    multifliterBoundingBox = directingInfo.SmallSizePressBoundMultiflier;
                    break;
				case Common.Types.SizeType.Medium:
					multifliterBoundingBox = directingInfo.MediumSizePressBoundMultiflier;
					break;
				case Common.Types.SizeType.Large:
					multifliterBoundingBox = directingInfo.LargeSizePressBoundMultiflier;
                    break;
                default:
                    break;
            }
            // Scales around the same center: size (2, 2, 2) with multiplier 1.5 becomes (3, 3, 3).
            Bounds bounds = new Bounds(this._collider.bounds.center, this._collider.bounds.size * multifliterBoundingBox);

            // A miss leaves IsPressed as it was, so an earlier true stays true until OnReleased.
            if (!bounds.Contains(worldPosition)) {
                return;
            }
            this.IsPressed = true;
            
            if (StaticInfoManager.Instance.ArrowInfo.ForceMaxShotRate) {
                this._pressEffectSerial = EffectManager.Instance.Attach(
                    this._actor.gameObject,
                    this._actor.Info.ActorInfo.Effect.PressActiveMonsterEffectPath?.GetValue());
            }
        }

        public void OnReleased(Vector3 worldPosition)
        {
            this.IsPressed = false;
            // Zero means no press effect is attached.
            if (this._pressEffectSerial != 0) {
                EffectManager.Instance.Detach(this._pressEffectSerial);
                this._pressEffectSerial = 0;
            }
        }

        private Actor _actor;
        private Collider _collider;

        private int _pressEffectSerial;
    }
}
