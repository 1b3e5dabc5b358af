/*
 * A row's key; StaticInfo stores each row under it.
 */
namespace Common.StaticData {
    public interface IStaticData<T> {
        T Key { get; }
    }
}
