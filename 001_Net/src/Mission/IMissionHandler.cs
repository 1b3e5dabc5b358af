/*
 * Callbacks a mission uses to request a step reset, or an ending that is either cleared or not.
 */
namespace Mission {
  public interface IMissionHandler {
    void OnRequestReset(int stepIndex);
    void OnRequestEndMission(bool isCleared);
  }
}
