/*
 * Holds integer-keyed shop rows: event entries that pair a ShopEventType with int, float and list
 * value slots, and products that carry per-currency prices, granted amounts, cube contents and
 * purchase limits.
 */
using System.Collections.Generic;
using Common.Types;

namespace Common.StaticData.Shop
{
    public class EventInfo : IntegerKeyData
    {
        public ShopEventType Type;
        public int IntValue;
        public float FloatValue;
        public List<int> MultiValue;
    }

    [System.Serializable]
    public class ProductInfo : IntegerKeyData
    {
        public List<PaymentType> UsablePayTypes;
        public int GoldPrice;
        public int ElixirPrice;
        public int JewelPrice;

        public int GoldAmount;
        public int ElixirAmount;
        public int JewelAmount;

        public CubeType CubeType;
        public int CubeId;
        public ConsumeGrade CubeGrade;
        public int CubeCount;
        public int CubeDisplayId;

        public int EmptyCube;
        
        public int Battery;
        public BuyLimitType BuyLimitType;
        public int BuyLimitCount;

        public string Image;
    }

    /// <summary>
    /// Adds no fields beyond its integer key.
    /// </summary>
    [System.Serializable]
    public class CashProductInfo : IntegerKeyData
    {
    }
}
