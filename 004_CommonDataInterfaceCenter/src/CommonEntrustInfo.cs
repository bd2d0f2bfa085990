namespace CommonDataInterfaceCenter
{
    /// <summary>
    /// 权利方普通委托对象
    /// </summary>
    public class CommonEntrustInfo
    {
        /// <summary>
        /// 合约编码
        /// </summary>
        public string OptionCode
        {
            get;
            set;
        }

        /// <summary>
        /// 委托数量
        /// </summary>
        public int EntrustAmount
        {
            get;
            set;
        }

        /// <summary>
        /// 委托价格
        /// </summary>
        public double EntrustPrice
        {
            get;
            set;
        }

        /// <summary>
        /// 委托方向
        /// 0买入 1卖出
        /// </summary>
        public char EntrustBs
        {
            // Stored as a char code, so '0' and 0 differ; the summary lists '0' buy and '1' sell.
            get;
            set;
        }

        /// <summary>
        /// 买卖标志
        /// 0:买卖 1:开仓 2:平仓
        /// </summary>
        public char EntrustOc
        {
            get;
            set;
        }

        /// <summary>
        /// 委托属性
        /// </summary>
        public string EntrustProp
        {
            get;
            set;
        }

        /// <summary>
        /// 备兑标志
        /// 0:备兑 1:非备兑
        /// </summary>
        public char CoveredFlag
        {
            get;
            set;
        }

        /// <summary>
        /// FOK标识
        /// </summary>
        public bool Fok
        {
            get;
            set;
        }

        /// <summary>
        /// 委托参考
        /// </summary>
        public string EntrustReference
        {
            get;
            set;
        }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeType
        {
            get;
            set;
        }

        /// <summary>
        /// 帐号
        /// </summary>
        public string AccountID
        {
            get;
            set;
        }

        /// <summary>
        /// 委托实例无参构造函数
        /// </summary>
        public CommonEntrustInfo()
        {

        }


        /// <summary>
        /// 委托实例构造函数
        /// </summary>
        /// <param name="optionCode">合约编码</param>
        /// <param name="entrustAmount">委托数量</param>
        /// <param name="entrustPrice">委托价格</param>
        /// <param name="entrustBs">委托方向</param>
        /// <param name="entrustOc">买卖标志</param>
        public CommonEntrustInfo(string accountID, string optionCode, int entrustAmount, double entrustPrice, char entrustBs, char entrustOc, string exchangeType, string entrustRefernece, bool fok = false, char coveredFlag = ' ', string entrustProp = "0")
        {
            // Defaults when omitted: Fok false, CoveredFlag a space, EntrustProp "0". A space in
            // CoveredFlag matches neither listed value, '0' or '1'.
            this.AccountID = accountID;
            this.OptionCode = optionCode;
            this.EntrustAmount = entrustAmount;
            this.EntrustPrice = entrustPrice;
            this.EntrustBs = entrustBs;
            this.EntrustOc = entrustOc;
            this.Fok = fok;
            this.CoveredFlag = coveredFlag;
            this.ExchangeType = exchangeType;
            this.EntrustReference = entrustRefernece;
            this.EntrustProp = entrustProp;
        }

    }
}
