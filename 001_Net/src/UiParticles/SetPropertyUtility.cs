/*
 * Change-detecting setters: each compares the stored value with the new one, assigns only when
 * they differ, and returns true only when it assigned.
 */
using UnityEngine;

namespace UiParticles
{
    /// <summary>
    /// Utility functions used to set modified properties in a standard way
    /// </summary>
    internal static class SetPropertyUtility
    {
        public static bool SetColor(ref Color currentValue, Color newValue)
        {
            // Exact per-channel float comparison, so even a tiny difference in one channel counts
            // as a change.
            if (currentValue.r == newValue.r && currentValue.g == newValue.g && currentValue.b == newValue.b && currentValue.a == newValue.a)
                return false;

            currentValue = newValue;
            return true;
        }

        public static bool SetStruct<T>(ref T currentValue, T newValue) where T : struct
        {
            if (currentValue.Equals(newValue))
                return false;

            currentValue = newValue;
            return true;
        }

        public static bool SetClass<T>(ref T currentValue, T newValue) where T : class
        {
            // Two nulls count as unchanged; a null current value with a non-null new one, or
            // unequal non-null values, count as a change.
            if ((currentValue == null && newValue == null) || (currentValue != null && currentValue.Equals(newValue)))
                return false;

            currentValue = newValue;
            return true;
        }
    }
}
