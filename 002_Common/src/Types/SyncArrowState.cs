/*
 * Three states in declaration order: Down 0, Sliding 1, Up 2.
 */
namespace Common.Types {
    public enum SyncArrowState {
        Down,
        Sliding,
        Up
    }
}
