/*
 * Single member None, value 0, which is also the default.
 */
namespace Common.Types {
    public enum BuyLimitType {
        None
    }
}
