/*
 * Describes a single order with typed values: an int amount, a double price, an EntrustBS buy/sell
 * value and a string order property. It also holds market, stock code and name, batch number,
 * customer account and model code. It derives from the empty Request class, so instances can be
 * passed where a Request is expected. The only logic is the field initializer for the order
 * property, which calls EnumHelper from SELLAFEN.Common on each construction. All other members
 * are plain get/set pairs with no validation.
 */
using SELLAFEN.Common;
namespace SELLAFEN
{
    /// <summary>
    /// 股票委托请求
    /// </summary>
    public class StockEntrustRequest : Request
    {
        private string exchangeType; //交易市场（0深市,1沪市)
        /// <summary>
        /// 交易市场（0深市,1沪市)
        /// </summary>
        public string ExchangeType
        {
            get
            {
                return exchangeType;
            }
            set
            {
                exchangeType = value;
            }
        }

        private string stockCode; //委托股票代码
        /// <summary>
        /// 委托股票代码
        /// </summary>
        public string StockCode
        {
            get
            {
                return stockCode;
            }
            set
            {
                stockCode = value;
            }
        }

        private string stockName; //委托股票名称
        /// <summary>
        /// 委托股票名称
        /// </summary>
        public string StockName
        {
            get
            {
                return stockName;
            }
            set
            {
                stockName = value;
            }
        }

        /// <summary>
        /// Any int is accepted here, including zero or negative amounts, because no range check is
        /// made.
        /// </summary>
        private int entrustAmount; //委托数量
        /// <summary>
        /// 委托数量
        /// </summary>
        public int EntrustAmount
        {
            get
            {
                return entrustAmount;
            }
            set
            {
                entrustAmount = value;
            }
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

        /// <summary>
        /// A double cannot hold most decimal prices exactly, so a value like 10.01 is stored as the
        /// nearest binary value; compare or format it with that in mind.
        /// </summary>
        private double entrustPrice; //委托价格
        /// <summary>
        /// 委托价格
        /// </summary>
        public double EntrustPrice
        {
            get { return entrustPrice; }
            set { entrustPrice = value; }
        }

        private EntrustBS entrustBS; //0买入1卖出
        /// <summary>
        /// 0买入,1卖出
        /// </summary>
        public EntrustBS EntrustBS
        {
            get { return entrustBS; }
            set { entrustBS = value; }
        }

        /// <summary>
        /// 3986申报
        /// </summary>
        private string entrustProp = EnumHelper.GetKeyHelper(3986);
        /// <summary>
        /// 3986申报
        /// </summary>
        public string EntrustProp
        {
            // Returns the value that EnumHelper.GetKeyHelper gave at construction until a caller
            // assigns another one through the setter.
            get { return entrustProp; }
            set { entrustProp = value; }
        }

        private string account;
        /// <summary>
        /// 客户号
        /// </summary>
        public string Account
        {
            get { return account; }
            set { account = value; }
        }

        private string modelID;
        /// <summary>
        /// 模型编码
        /// </summary>
        public string ModelID
        {
            get { return modelID; }
            set { modelID = value; }
        }
    }
}
