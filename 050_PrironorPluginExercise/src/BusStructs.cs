/*
 * Holds one trade fill's fields as a mutable record: dates and times as integers, prices as
 * doubles, quantities as integers and codes as strings. Every property only reads or writes its
 * backing field, so callers fill and read it freely with no checks and no derived values.
 */
namespace Prironor.Plugin.Exercise
{
    public class BusStructs
    {
        /// <summary>
        /// 成交日期
        /// </summary>
        private int tradeDate = 0;
        /// <summary>
        /// Defaults to 0 when never set, and the setter stores any int unchecked, so a 0 here can
        /// mean the date was never filled.
        /// </summary>
        public int TradeDate
        {
            get{return tradeDate;}
            set{tradeDate = value;}
        }
        /// <summary>
        /// 成交时间
        /// </summary>
        private int tradeTime = 0;
        public int TradeTime
        {
            get{return tradeTime;}
            set{tradeTime = value;}
        }
        /// <summary>
        /// 委托编号
        /// </summary>
        private int entrustNo = 0;
        public int EntrustNo
        {
            get{return entrustNo;}
            set{entrustNo = value;}
        }
        /// <summary>
        /// 合约代码
        /// </summary>
        private string contractCode;
        /// <summary>
        /// String fields have no initializer, so they stay null until set and readers must handle
        /// null.
        /// </summary>
        public string ContractCode
        {
            get{return contractCode;}
            set{contractCode = value;}
        }
        /// <summary>
        /// 委托方向
        /// </summary>
        private string entrustType;
        /// <summary>
        /// Kept apart from OrderDirection below, which carries the same description; setting one
        /// never updates the other.
        /// </summary>
        public string EntrustType
        {
            get{return entrustType;}
            set{entrustType = value;}
        }
        /// <summary>
        /// 委托价格
        /// </summary>
        private double entrustPrice = 0;
        public double EntrustPrice
        {
            get{return entrustPrice;}
            set{entrustPrice = value;}
        }
        /// <summary>
        /// 委托数量
        /// </summary>
        private int entrustAmount = 0;
        public int EntrustAmount
        {
            get{return entrustAmount;}
            set{entrustAmount = value;}
        }
        /// <summary>
        /// 成交价格
        /// </summary>
        private double busPrice = 0;
        /// <summary>
        /// Fill price and quantity are stored apart from EntrustPrice and EntrustAmount, and
        /// nothing ties them together, so BusAmount may differ from EntrustAmount.
        /// </summary>
        public double BusPrice
        {
            get{return busPrice;}
            set{busPrice = value;}
        }
        /// <summary>
        /// 成交数量
        /// </summary>
        private int busAmount = 0;
        public int BusAmount
        {
            get{return busAmount;}
            set{busAmount = value;}
        }
        /// <summary>
        /// 委托状态
        /// </summary>
        private string entrustStatu;
        public string EntrustStatu
        {
            get{return entrustStatu;}
            set{entrustStatu = value;}
        }
        /// <summary>
        /// 合约代码持仓类型
        /// </summary>
        private string contractCodeHoldType;
        /// <summary>
        /// Typed as string here, while HoldStruct holds the same-named value as a char, so moving
        /// it between the two needs an explicit conversion.
        /// </summary>
        public string ContractCodeHoldType
        {
            get{return contractCodeHoldType;}
            set{contractCodeHoldType = value;}
        }
        /// <summary>
        /// 委托方向
        /// </summary>
        private string orderDirection;
        public string OrderDirection
        {
            get{return orderDirection;}
            set{orderDirection = value;}
        }
        /// <summary>
        /// 持仓方向
        /// </summary>
        private string positionDirection;
        public string PositionDirection
        {
            get{return positionDirection;}
            set{positionDirection = value;}
        }
        /// <summary>
        /// Has no description, defaults to 0 and is set independently of TradeTime.
        /// </summary>
        private int businessTime = 0;
        public int BusinessTime
        {
            get{return businessTime;}
            set{businessTime = value;}
        }
        /// <summary>
        /// 备兑标志
        /// </summary>
        private string coveredFlag;
        public string CoveredFlag
        {
            get{return coveredFlag;}
            set{coveredFlag = value;}
        }
    } // class BusStructs
} // namespace Prironor.Plugin.Exercise
