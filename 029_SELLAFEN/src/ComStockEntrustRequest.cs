/*
 * Holds one order of a batch submission as a plain data bag. Market, stock code and name, amount,
 * price, buy/sell flag, order property and shareholder account are kept as strings, while time,
 * date, batch number and order number are ints. Every property is a plain get/set pair over a
 * private field with no validation or conversion, so strings stay null and ints stay 0 until
 * assigned. Any required format or order of assignment is left to the caller. Unlike
 * StockEntrustRequest, it does not derive from Request.
 */
namespace SELLAFEN
{
    // 批量提交用
    public class ComStockEntrustRequest
    {
        /// <summary>
        /// ExchangeType and ExchangeTypeStr use separate fields, so setting one leaves the other
        /// unchanged, and a caller reading one must have set that same one.
        /// </summary>
        private string exchangeType; //交易市场（0深市,1沪市)

        /// <summary>
        /// 交易市场（0深市,1沪市)
        /// </summary>
        public string ExchangeType
        {
            get { return exchangeType; }
            set { exchangeType = value; }
        }

        /// <summary>
        /// Several property names differ from their fields, such as StockCodeStr over stockCode and
        /// EntrustAmountStr over entrustAmount, so rename both together.
        /// </summary>
        private string stockCode; //委托股票代码

        /// <summary>
        /// 委托股票代码
        /// </summary>
        public string StockCodeStr
        {
            get { return stockCode; }
            set { stockCode = value; }
        }

        private string exchangeTypeStr; //交易市场（0深市,1沪市)

        /// <summary>
        /// 交易市场（0深市,1沪市)
        /// </summary>
        public string ExchangeTypeStr
        {
            get { return exchangeTypeStr; }
            set { exchangeTypeStr = value; }
        }

        private string stockName; //委托股票名称

        /// <summary>
        /// 委托股票名称
        /// </summary>
        public string StockName
        {
            get { return stockName; }
            set { stockName = value; }
        }

        /// <summary>
        /// Amount is kept as text with no parsing, so a value such as "1x" is stored exactly as
        /// given.
        /// </summary>
        private string entrustAmount; //委托数量

        /// <summary>
        /// 委托数量
        /// </summary>
        public string EntrustAmountStr
        {
            get { return entrustAmount; }
            set { entrustAmount = value; }
        }

        private string entrustPrice; //委托价格
        /// <summary>
        /// 委托价格
        /// </summary>
        public string EntrustPriceStr
        {
            get { return entrustPrice; }
            set { entrustPrice = value; }
        }

        /// <summary>
        /// This is held as a string rather than the EntrustBS type that StockEntrustRequest uses,
        /// and no check limits it to the two values its comment lists.
        /// </summary>
        private string entrustBS; //0买入1卖出

        /// <summary>
        /// 0买入,1卖出
        /// </summary>
        public string EntrustBsStr
        {
            get { return entrustBS; }
            set { entrustBS = value; }
        }

        private string entrustProp; //0申报

        /// <summary>
        /// 0申报
        /// </summary>
        public string EntrustPropStr
        {
            get { return entrustProp; }
            set { entrustProp = value; }
        }

        private int entrustTime;

        /// <summary>
        /// 委托时间
        /// </summary>
        public int EntrustTime
        {
            get { return entrustTime; }
            set { entrustTime = value; }
        }

        private int entrustDate;

        /// <summary>
        /// 委托日期
        /// </summary>
        public int EntrustDate
        {
            get { return entrustDate; }
            set { entrustDate = value; }
        }

        private int batchNo; //批次号

        /// <summary>
        /// 批次号
        /// </summary>
        public int BatchNo
        {
            get { return batchNo; }
            set { batchNo = value; }
        }

        private int entrustNum; //委托编号

        /// <summary>
        /// 委托编号
        /// </summary>
        public int EntrustNum
        {
            get { return entrustNum; }
            set { entrustNum = value; }
        }


        private string stockAccount; //股东账户

        /// <summary>
        /// 股东账户
        /// </summary>
        public string StockAccountStr
        {
            get { return stockAccount; }
            set { stockAccount = value; }
        }
    }
}
