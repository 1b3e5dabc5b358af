/*
 * Loading contract of SpecificInfo, a single object read from one file.
 */
namespace Common.StaticInfo {
    public interface ISpecificInfo {
        void Init(string resourcePath, bool isBinary, bool isReload);
    }
}
