/*
 * Unknown is 0, so a default value reads as Unknown; Bronze 1, Silver 2.
 */
namespace Common.Types {
    public enum ConsumeGrade {
        Unknown,
        Bronze,
        Silver
    }
}
