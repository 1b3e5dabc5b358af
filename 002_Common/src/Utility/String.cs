/*
 * An empty static class; inside Common.Utility the bare name String refers to it rather than
 * System.String.
 */
namespace Common.Utility {
    public static class String {
    }
}
