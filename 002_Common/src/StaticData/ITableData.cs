/*
 * A table row's key, kept separate from IStaticData though shaped the same.
 */
namespace Common.StaticData {
    public interface ITableData<T> {
        T Key { get; }
    }
}
