/*
 * A plain fund-journal row of public get/set properties with no logic. Values stay at their type
 * defaults until set, so an unset char such as EntrustBs or AssetProp reads '\0' and an unset
 * string reads null.
 */
namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// One fund-journal row, from the fund-journal query.
    /// </summary>
    public class RspjourQry
    {
        public char AssetProp { get; set; }
        public string BankNo { get; set; }
        public double BeforBalance { get; set; }
        /// <summary>
        /// The date and the time are held in separate int fields.
        /// </summary>
        public int BusinessDate { get; set; }
        public int BusinessFlag { get; set; }
        public string BusinessName { get; set; }
        public double BusinessPrice { get; set; }
        public int BusinessTime { get; set; }
        public char EntrustBs { get; set; }
        public string ErrorInfo { get; set; }
        public int ErrorNo { get; set; }
        public string ExchangeType { get; set; }
        public string MoneyType { get; set; }
        /// <summary>
        /// OccurAmount is an int, while the balance and price fields are doubles.
        /// </summary>
        public int OccurAmount { get; set; }
        public double OccurBalance { get; set; }
        public string PositionStr { get; set; }
        public double PostBalance { get; set; }
        public string Remark { get; set; }
        public int RequestID { get; set; }
        public int SerialNo { get; set; }
        public string StockAccount { get; set; }
        public string StockCode { get; set; }
        public string StockName { get; set; }
    }
}
