/*
 * Carries the shop's item list, set by object initializer.
 */
using System.Collections.Generic;
using Net.WWW.Model;

namespace Events
{
    public class OnShopInfoParam : EventParamType
    {
        public List<ShopListItem> List;
    }
}
