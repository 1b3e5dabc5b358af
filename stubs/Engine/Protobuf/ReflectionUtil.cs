// Stands in for Google.Protobuf's internal ReflectionUtil, which generated ForceAot methods name.
namespace Google.Protobuf.Reflection
{
    public static class ReflectionUtil
    {
        public sealed class ReflectionHelper<T1, T2>
        {
        }
    }
}
