namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Operator of an order, from the order-operator query.
    /// </summary>
    public class RspOrderOperatorQry
    {
        public string ErrorInfo { get; set; }
        public int ErrorNo { get; set; }
        public string OrderOperatorNo { get; set; }
        public int RequestID { get; set; }
    }
}
