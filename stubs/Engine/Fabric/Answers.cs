// Stands in for Fabric Answers (Fabric.Answers): the analytics calls are only recorded, for tests to read.
using System.Collections.Generic;

namespace Fabric.Answers
{
    public static class Answers
    {
        /// <summary>Each call: the method name, then its arguments.</summary>
        public static readonly List<object[]> Calls = new List<object[]>();

        public static void LogStartCheckout(decimal totalPrice, string currency, int itemCount, Dictionary<string, object> customAttributes)
        {
            Calls.Add(new object[] { "LogStartCheckout", totalPrice, currency, itemCount, customAttributes });
        }

        public static void LogPurchase(decimal price, string currency, bool success, string itemName, string itemType, string itemId)
        {
            Calls.Add(new object[] { "LogPurchase", price, currency, success, itemName, itemType, itemId });
        }
    }
}
