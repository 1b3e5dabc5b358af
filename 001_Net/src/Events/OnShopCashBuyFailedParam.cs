namespace Events
{
    public class OnShopCashBuyFailedParam : EventParamType
    {
        public enum ResultType
        {
            /// <summary>
            /// The store took no payment.
            /// </summary>
            BeforePurchase,
            /// <summary>
            /// The store took the payment but the lobby did not accept its receipt.
            /// </summary>
            AfterPurchase
        }

        public ResultType Type;
        public string Message;

        public OnShopCashBuyFailedParam(ResultType type, string message)
        {
            Type = type;
            Message = message;
        }
    }
}
