/*
 * Shop catalog models. ShopListResponseModel returns the list items together with purchase
 * histories, and both items and histories carry a product id. Each ShopListItem also has an order,
 * permanent and hidden flags, a tab, event ids, a start/end window, a renew flag and a
 * description. PeriodicShopItem keeps only the id, the window and the renew flag.
 */
using Common;
using System;
using System.Collections.Generic;

namespace Net.WWW.Model
{
    [Serializable]
    public class ShopHistoryItem
    {
        public int numProductId;
        public int numBuyCount;
    }

    [Serializable]
    public class ShopListItem
    {
        public int Id;
        public int ProductId;
        public int Order;
        public bool Permanent;
        public bool IsHide;
        public global::Common.Types.ShopTabType TabType;
        public List<int> Events;
        public System.DateTime StartTime;
        public System.DateTime EndTime;
        public bool IsRenew;
        public string Description;
    }

    [Serializable]
    public class PeriodicShopItem
    {
        public int Id;
        public System.DateTime StartTime;
        public System.DateTime EndTime;
        public bool IsRenew;
    }

    [Serializable]
    public class ShopListResponseModel : DefaultResponseModel
    {
        public List<ShopListItem> List;
        public List<ShopHistoryItem> Histories;
    }
}
