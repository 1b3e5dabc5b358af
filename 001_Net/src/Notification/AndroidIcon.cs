/*
 * Lists the icon choices for Android notifications: bell, clock, event, heart, message and star.
 */
namespace Notification {
  public enum AndroidIcon {
    Bell,
    Clock,
    Event,
    Heart,
    Message,
    Star
  }
}
