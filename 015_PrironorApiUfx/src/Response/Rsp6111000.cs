using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// Typed form of the security details reply. It holds prices, buy limits and fund or credit
    /// balances for one security.
    /// </summary>
    public class Rsp6111000 : IApiRsp
    {
        public Rsp6111000()
        {
        }

        /// <summary>
        /// Parser never sets this, so it stays 0 unless the caller assigns it.
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        ///错误代码
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 分支机构
        /// </summary>
        public int BranchNo { get; set; }
        /// <summary>
        /// 产品账户
        /// </summary>
        public string PtinvestAccount { get; set; }
        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit { get; set; }
        /// <summary>
        /// 交易市场
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 证券代码
        /// </summary>
        public string StockCode { get; set; }
        /// <summary>
        /// 证券名称
        /// </summary>
        public string StockName { get; set; }
        /// <summary>
        /// 证券类别
        /// </summary>
        public string StockType { get; set; }
        /// <summary>
        /// 币种
        /// </summary>
        public string MoneyType { get; set; }
        /// <summary>
        /// 最新价
        /// </summary>
        public double LastPrice { get; set; }
        /// <summary>
        /// 涨停价
        /// </summary>
        public double UpPrice { get; set; }
        /// <summary>
        /// 跌停价
        /// </summary>
        public double DownPrice { get; set; }
        /// <summary>
        /// 最大买入量
        /// </summary>
        public int HighAmount { get; set; }
        /// <summary>
        /// 最小买入量
        /// </summary>
        public int LowAmount { get; set; }
        /// <summary>
        /// 股份类别
        /// </summary>
        public char HandFlag { get; set; }
        /// <summary>
        /// 每百股分红
        /// </summary>
        public double StockInterest { get; set; }
        /// <summary>
        /// 通知编号
        /// </summary>
        public int NoticeNo { get; set; }
        /// <summary>
        /// 通知内容
        /// </summary>
        public string NoticeInfo { get; set; }
        /// <summary>
        /// 退市标志
        /// </summary>
        public char DelistFlag { get; set; }
        /// <summary>
        /// 退市日期
        /// </summary>
        public int DelistDate { get; set; }
        /// <summary>
        /// 券面总额
        /// </summary>
        public double ParValue { get; set; }
        /// <summary>
        /// 可用余额
        /// </summary>
        public double EnableBalance { get; set; }
        /// <summary>
        /// 可融资余额
        /// </summary>
        public double CreditBalance { get; set; }
        /// <summary>
        /// 已用融资额度
        /// </summary>
        public double FinUsedQuota { get; set; }
        /// <summary>
        /// 已用融券额度
        /// </summary>
        public double SloUsedQuota { get; set; }
        /// <summary>
        /// 可用余量
        /// </summary>
        public int EnableAmount { get; set; }
        /// <summary>
        /// 归还标志
        /// </summary>
        public char StbtransType { get; set; }
        /// <summary>
        /// 部门状态
        /// </summary>
        public char StbtransStatus { get; set; }
        /// <summary>
        /// 成本价
        /// </summary>
        public double CostPrice { get; set; }
        /// <summary>
        /// 可转托管管量
        /// </summary>
        public int TransmitAmount { get; set; }
        /// <summary>
        /// 网络投票标志
        /// </summary>
        public char WitType { get; set; }
        /// <summary>
        /// 是否除权
        /// </summary>
        public char ExdividendFlag { get; set; }
        /// <summary>
        /// 可买量
        /// </summary>
        public int MarketmakerAmount { get; set; }
        /// <summary>
        /// 代码禁用标志
        /// </summary>
        public char StkcodeStatus { get; set; }
        /// <summary>
        /// 使用天数
        /// </summary>
        public int FundUsedDays { get; set; }
        /// <summary>
        /// 债券待偿期
        /// </summary>
        public int BondTerm { get; set; }
        /// <summary>
        /// 风险等级符合标志
        /// </summary>
        public char EligRiskFlag { get; set; }
        /// <summary>
        /// 证券品种符合标志
        /// </summary>
        public char EligInvestkindFlag { get; set; }
        /// <summary>
        /// 产品期限符合标志
        /// </summary>
        public char EligTermFlag { get; set; }
        /// <summary>
        /// 交易许可标志
        /// </summary>
        public char EnableFlag { get; set; }
        /// <summary>
        /// 是否需要视频认证标志
        /// </summary>
        public char NeedVideoFlag { get; set; }
        /// <summary>
        /// 合格投资者URL
        /// </summary>
        public string UrlId { get; set; }
        /// <summary>
        /// 产品风险等级
        /// </summary>
        public char BusiRiskLevel { get; set; }
        /// <summary>
        /// 投资者风险等级
        /// </summary>
        public int CorpRiskLevel { get; set; }
        /// <summary>
        /// 是否需要问卷填写确认
        /// </summary>
        public char NeedRegisteFlag { get; set; }

        #region IApiRsp 成员

        /// <summary>
        /// Fields from CostPrice through NeedRegisteFlag are declared but never read here. They
        /// always stay at their defaults: 0 or 0.0 for numbers, '\0' for chars, null for strings. A
        /// '\0' flag therefore means "not read", not a gateway value.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // The error code and message are read before the data fields. On a failed reply the
            // data fields may hold whatever the unpacker returns for absent names.
            ErrorNo = unPacker.GetInt("error_no");
            ErrorInfo = unPacker.GetStr("error_info");
            BranchNo = unPacker.GetInt("branch_no");
            PtinvestAccount = unPacker.GetStr("ptinvest_account");
            TradeUnit = unPacker.GetStr("trade_unit");
            ExchangeType = unPacker.GetStr("exchange_type");
            StockCode = unPacker.GetStr("stock_code");
            StockName = unPacker.GetStr("stock_name");
            StockType = unPacker.GetStr("stock_type");
            MoneyType = unPacker.GetStr("money_type");
            // Prices and balances arrive as double. Exact comparisons such as price == UpPrice can
            // fail on rounding, so compare with a tolerance.
            LastPrice = unPacker.GetDouble("last_price");
            UpPrice = unPacker.GetDouble("up_price");
            DownPrice = unPacker.GetDouble("down_price");
            // HighAmount and LowAmount are int. A quantity above int.MaxValue cannot be held here.
            HighAmount = unPacker.GetInt("high_amount");
            LowAmount = unPacker.GetInt("low_amount");
            HandFlag = unPacker.GetChar("hand_flag");
            StockInterest = unPacker.GetDouble("stock_interest");
            NoticeNo = unPacker.GetInt("notice_no");
            NoticeInfo = unPacker.GetStr("notice_info");
            DelistFlag = unPacker.GetChar("delist_flag");
            DelistDate = unPacker.GetInt("delist_date");
            ParValue = unPacker.GetDouble("par_value");
            EnableBalance = unPacker.GetDouble("enable_balance");
            CreditBalance = unPacker.GetDouble("credit_balance");
            FinUsedQuota = unPacker.GetDouble("fin_used_quota");
            SloUsedQuota = unPacker.GetDouble("slo_used_quota");
            EnableAmount = unPacker.GetInt("enable_amount");
            StbtransType = unPacker.GetChar("stbtrans_type");
            StbtransStatus = unPacker.GetChar("stbtrans_status");
        }

        #endregion
    }
}
