/*
 * Grades rise with their values, from Common 0 up to Legendary 3.
 */
namespace Common.Types {
    public enum MonsterGrade {
        Common,
        Rare,
        Epic,
        Legendary
    }
}
