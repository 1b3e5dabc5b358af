/*
 * Phases of a shake effect: fading in, fading out, sustained, or inactive.
 */
using UnityEngine;

namespace Shake {
	public enum ShakeState {
		FadingIn,
		FadingOut,
		Sustained,
		Inactive
	}
}
