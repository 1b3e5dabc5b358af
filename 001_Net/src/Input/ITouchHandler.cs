/*
 * Callbacks that touch input invokes for shot release, shot-input state changes, switching or
 * selecting actors, and toggling instant skills.
 */
using UnityEngine;

namespace Input {
  public interface ITouchHandler {
    bool OnShotReleased(Vector3 dir, float speedRate, Vector3 position);
    bool OnShotInputChanged(
      int monsterSerial,
      Common.Types.SyncArrowState state,
      Vector3 worldPosition
    );
    bool OnChangeShotActor(int monsterSerial);
    bool OnSelectActor(int serial);
    bool OnActiveToggledInstantSkill(int monsterSerial);
  }
}
