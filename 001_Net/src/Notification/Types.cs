/*
 * Names the notification kinds, covering battery, refill and cube-making events and an EnticeUser
 * prompt.
 */
namespace Notification {
  public enum Types {
    BatteryIsFull,
    OnBatteryCharged,
    WhyNotMakeCube,
    OnWinELOMatchRefilled,
    OnMakeCubeRefilled,
    EnticeUser,
  }
}
