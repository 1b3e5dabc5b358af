using System.Reflection;

namespace Common.Utility {
    public static class ReplaceExtension {
        /// <summary>
        /// Copies every field of a newly read row into the stored row, so references to the stored
        /// row see the new values.
        /// </summary>
        public static void Replace<T>(this T source, T target) {
            for (var type = source.GetType(); type != null; type = type.BaseType) {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public |
                                                     BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    field.SetValue(target, field.GetValue(source));
                }
            }
        }
    }
}
