/*
 * Result codes for lobby requests; Success is zero, so a default-initialized value reads as
 * success rather than as an error.
 */
namespace Types {
  public enum LobbyErrors {
    Success,
    InvalidBounds,
    NotEnoughGold,
    StaticDataNotFound,
    InternalError,
    DbError,
    NoRecord,
    NotEnoughElixir,
    NotEnoughJewel,
    NotEnoughMonster,
    NotEnoughBattery,
    InvalidNickname,
    InvalidRequest,
    NotEnoughLevel,
    ReachedMaxCount,
    InvalidSession,
    ExceededMaxLimit,
    LinkedAlready,
    DuplicatedValue,
    NotEnoughEmptyCube,
    CheckingServer,
  }  
}
