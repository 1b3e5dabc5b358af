/*
 * Single member Amazing, value 0, so a default value reads as Amazing.
 */
namespace Common.Types {
    public enum ShotGradeType {
        Amazing
    }
}
