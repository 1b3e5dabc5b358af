/*
 * Loading contract for tables, with the same parameters as IStaticInfo.
 */
namespace Common.StaticInfo {
    public interface IStaticTableInfo {
        void Init(string resourcePath, bool isBinary, bool truncate, bool isReload);
    }
}
