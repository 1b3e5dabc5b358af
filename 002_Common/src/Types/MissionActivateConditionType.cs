/*
 * Single member MysticOrb, value 0, so a default value reads as MysticOrb.
 */
namespace Common.Types {
    public enum MissionActivateConditionType {
        MysticOrb
    }
}
