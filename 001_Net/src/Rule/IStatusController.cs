/*
 * Computes maximum hit points, with separate overloads for an Actor and for a Minion.
 */
namespace Rule {
  public interface IStatusController {
    float GetMaxHp(Actor actor);
    float GetMaxHp(Minion minion);
  }
}
