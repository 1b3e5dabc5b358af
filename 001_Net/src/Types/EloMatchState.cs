/*
 * Outcome of an Elo match request: success, pending, already in queue, or internal error.
 */
namespace Types {
  public enum EloMatchState {
    Success,
    Pending,
    AlreadyInQueue,
    InternalError,
  }
}
