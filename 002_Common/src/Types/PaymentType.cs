/*
 * Two payment kinds: RealMoney is 0, and so the default; JemCube is 1.
 */
namespace Common.Types {
    public enum PaymentType {
        RealMoney,
        JemCube
    }
}
