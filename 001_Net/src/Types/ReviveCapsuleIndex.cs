/*
 * Revive capsule slots numbered one to four, with None at zero as the default value.
 */
namespace Types {
  public enum ReviveCapsuleIndex {
    None = 0,
    Ball_LF = 1,
    Ball_RF = 2,
    Ball_LB = 3,
    Ball_RB = 4,
  }
}
