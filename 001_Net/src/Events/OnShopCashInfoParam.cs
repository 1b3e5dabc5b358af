using System.Collections.Generic;

namespace Events
{
    public class OnShopCashInfoParam : EventParamType
    {
        /// <summary>
        /// The store's localized price by shop item Id.
        /// </summary>
        public Dictionary<int, string> IdPrice;

        public OnShopCashInfoParam(Dictionary<int, string> idPrice)
        {
            IdPrice = idPrice;
        }
    }
}
