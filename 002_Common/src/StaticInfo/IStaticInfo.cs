/*
 * Loading contract of StaticInfo: root path, binary mode, truncation and reload flags.
 */
namespace Common.StaticInfo {
    public interface IStaticInfo {
        void Init(string resourcePath, bool isBinary, bool truncate, bool isReload);
    }
}
