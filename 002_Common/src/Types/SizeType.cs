/*
 * The upper-case names are aliases, so SMALL equals Small (0), MEDIUM Medium (1) and LARGE Large
 * (2).
 */
namespace Common.Types {
    public enum SizeType {
        Small,
        Medium,
        Large,
        SMALL = Small,
        MEDIUM = Medium,
        LARGE = Large
    }
}
