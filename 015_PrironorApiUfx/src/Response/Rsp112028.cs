using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 证券代码查询应答
    /// </summary>
    public class Rsp112028:IApiRsp
    {
        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 证券代码
        /// </summary>
        public string StockCode { get; set; }
        /// <summary>
        /// 证券类别
        /// </summary>
        public string StockType  { get; set; }
        /// <summary>
        /// 内部代码
        /// </summary>
        public string InternalCode  { get; set; }
        /// <summary>
        /// 冻结代码
        /// </summary>
        public string FrozenCode { get; set; }
       /// <summary>
       /// 币种
       /// </summary>
        public string MoneyType { get; set; }
        /// <summary>
        /// 证券名称
        /// </summary>
        public string StockName { get; set; }
        /// <summary>
        /// 拼音缩写
        /// </summary>
        public string SpellCode { get; set; }
        /// <summary>
        /// 相关证券代码
        /// </summary>
        public string RelativeCode  { get; set; }
        /// <summary>
        /// 证券状态
        /// </summary>
        public char StkcodeStatus { get; set; }
        /// <summary>
        /// 债券期限
        /// </summary>
        public int BondTerm  { get; set; }
        /// <summary>
        ///默认撮合价格 
        /// </summary>
        public double DefaultPrice { get; set; }
        /// <summary>
        /// 基准价格
        /// </summary>
        public double BasePrice { get; set; }
        /// <summary>
        /// 最新价格
        /// </summary>
        public double LastPrice { get; set; }
        /// <summary>
        /// 收盘价
        /// </summary>
        public double ClosePrice { get; set; }
        /// <summary>
        /// 净值
        /// </summary>
        public double NetValue { get; set; }
        /// <summary>
        /// 上限价
        /// </summary>
        public double UpPrice { get; set; }
        /// <summary>
        /// 下限价
        /// </summary>
        public double DownPrice { get; set; }
        /// <summary>
        /// 最大委托数量
        /// </summary>
        public double HighAmount { get; set; }
        /// <summary>
        /// 最小委托数量
        /// </summary>
        public double LowAmount { get; set; }
        /// <summary>
        /// 报盘标识
        /// </summary>
        public char Trustee { get; set; }
        /// <summary>
        /// 资金账户可透支标志
        /// </summary>
        public char Overdraw { get; set; }
        /// <summary>
        /// 估值系统专用
        /// </summary>
        public char AssetFlag { get; set; }
        /// <summary>
        /// 数量基数
        /// </summary>
        public double AmountPerHand { get; set; }
        /// <summary>
        /// 证券单位
        /// </summary>
        public int StoreUnit { get; set; }
        /// <summary>
        /// 申报单位
        /// </summary>
        public int ReportUnit { get; set; }
        /// <summary>
        /// 买入单位
        /// </summary>
        public int BuyUnit { get; set; }
        /// <summary>
        /// 卖出单位
        /// </summary>
        public int SellUnit { get; set; }
        /// <summary>
        /// 最小价格变动单位
        /// </summary>
        public double PriceStep { get; set; }
        /// <summary>
        /// 价格进位
        /// </summary>
        public int PriceGrade { get; set; }
        /// <summary>
        /// 申报方向
        /// </summary>
        public char ReportDirection { get; set; }
        /// <summary>
        /// 证券方向
        /// </summary>
        public char StockDirection { get; set; }
        /// <summary>
        /// 费用算法
        /// </summary>
        public double FundFrozen { get; set; }
        /// <summary>
        /// 资金实时回转
        /// </summary>
        public char FundRealBack { get; set; }
        /// <summary>
        /// 证券实时回转
        /// </summary>
        public char StockRealBack { get; set; }
        /// <summary>
        /// 最大撮合方向
        /// </summary>
        public char MatchType { get; set; }
        /// <summary>
        /// 国债入场类型
        /// </summary>
        public char TnType { get; set; }
        /// <summary>
        ///　资金回转天数
        /// </summary>
        public int FundBackN { get; set; }
        /// <summary>
        /// 证券回转天数
        /// </summary>
        public int StockBackN { get; set; }
        /// <summary>
        /// 证券面值
        /// </summary>
        public double ParValue { get; set; }
        /// <summary>
        /// 占总股本量比例
        /// </summary>
        public double HoldAmount { get; set; }
        /// <summary>
        /// 上市日期
        /// </summary>
        public int MarketDate { get; set; }
        /// <summary>
        /// 无成交价取值
        /// </summary>
        public char DefaultpriceType { get; set; }
        /// <summary>
        /// 涨跌限价取值
        /// </summary>
        public char LimitpriceType { get; set; }
        /// <summary>
        /// 基准价格取值
        /// </summary>
        public char BasepriceType { get; set; }
        /// <summary>
        /// 普通限价上限值
        /// </summary>
        public int LimitValueUp { get; set; }
        /// <summary>
        /// 普通限价下限值
        /// </summary>
        public int LimitValueLow { get; set; }
        /// <summary>
        /// 买操作户
        /// </summary>
        public string BuyClient { get; set; }
        /// <summary>
        /// 卖操作户
        /// </summary>
        public string SellClient { get; set; }
        /// <summary>
        /// 买证券持有人账户拆分转移规则
        /// </summary>
        public string BuyHolder { get; set; }
        /// <summary>
        /// 保证避免接受限价申报
        /// </summary>
        public char EnEntrustWay { get; set; }
        /// <summary>
        /// 证券风险等级
        /// </summary>
        public int EligRiskLevel { get; set; }
        /// <summary>
        /// 最小资金额度
        /// </summary>
        public double LowBalance { get; set; }
        /// <summary>
        /// 最大资金额度
        /// </summary>
        public double HighBalance { get; set; }
        /// <summary>
        /// 撤单最小资金额度 
        /// </summary>
        public double CancelLowBalance { get; set; }
        /// <summary>
        /// 撤单最大资金额度
        /// </summary>
        public double CancelHighBalance { get; set; }
        /// <summary>
        /// 发行日期
        /// </summary>
        public int IssueDate { get; set; }
        /// <summary>
        /// 修改日期
        /// </summary>
        public int ModifyDate { get; set; }
        /// <summary>
        /// 质押式债券申报标识
        /// </summary>
        public char BondinvFlag { get; set; }
        /// <summary>
        /// 终止上市标志
        /// </summary>
        public char DelistFlag { get; set; }
        /// <summary>
        /// 终止上市日期
        /// </summary>
        public int DelistDate { get; set; }
        /// <summary>
        /// 股票转托管转换标志 
        /// </summary>
        public char StbtransType { get; set; }
        /// <summary>
        /// 字证券类别
        /// </summary>
        public string SubStockType { get; set; }
        /// <summary>
        /// 证券代码业务控制标志
        /// </summary>
        public string StkcodeCtrlstr { get; set; }
        /// <summary>
        /// 除权除息标志
        /// </summary>
        public char ExdividendFlag { get; set; }
        /// <summary>
        /// 做市商委托数量
        /// </summary>
        public double MarketmakerAmount { get; set; }
        /// <summary>
        /// 错误消息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 错误代码
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 客户端请求号
        /// </summary>
        public int RequestID { get; set; }

        public char TradePlat { get; set; }

        public char StbtransStatus { get; set; }

        public string PositionStr { get; set; }

        /// <summary>
        /// 解析报文
        /// </summary>
        /// <param name="unPacker"></param>
        /// <param name="t2"></param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Error fields are read first, but the other fields are still read and take their
            // defaults if the reply carries only an error.
            ErrorNo = unPacker.GetInt("error_no", 0);
            ErrorInfo = unPacker.GetStr("error_info", "");
            ExchangeType = unPacker.GetStr("exchange_type","");
            StockCode = unPacker.GetStr("stock_code", "");
            StockType = unPacker.GetStr("stock_type", "");
            InternalCode = unPacker.GetStr("internal_code", "");
            FrozenCode = unPacker.GetStr("frozen_code", "");
            MoneyType = unPacker.GetStr("money_type", "");
            StockName = unPacker.GetStr("stock_name", "");
            SpellCode = unPacker.GetStr("spell_code", "");
            RelativeCode = unPacker.GetStr("relative_code", "");
            StkcodeStatus = unPacker.GetChar("stkcode_status", ' ');
            BondTerm = unPacker.GetInt("bond_term", 0);
            DefaultPrice = unPacker.GetDouble("default_price", 0);
            BasePrice = unPacker.GetDouble("base_price", 0);
            LastPrice = unPacker.GetDouble("last_price", 0);
            ClosePrice = unPacker.GetDouble("close_price", 0);
            NetValue = unPacker.GetDouble("net_value", 0);
            UpPrice = unPacker.GetDouble("up_price", 0);
            DownPrice = unPacker.GetDouble("down_price", 0);
            HighAmount = unPacker.GetDouble("high_amount", 0);
            LowAmount = unPacker.GetDouble("low_amount", 0);
            Trustee = unPacker.GetChar("trustee", ' ');
            Overdraw = unPacker.GetChar("overdraw", ' ');
            AssetFlag = unPacker.GetChar("asset_flag", ' ');
            AmountPerHand = unPacker.GetDouble("amount_per_hand", 0);
            StoreUnit = unPacker.GetInt("store_unit", 0);
            ReportUnit = unPacker.GetInt("report_unit", 0);
            BuyUnit = unPacker.GetInt("buy_unit", 0);
            SellUnit = unPacker.GetInt("sell_unit", 0);
            // PriceStep is a double and is read with GetDouble, so a fractional step such as
            // 0.01 is kept.
            PriceStep = unPacker.GetDouble("price_step", 0);
            PriceGrade = unPacker.GetInt("price_grade", 0);
            ReportDirection = unPacker.GetChar("report_direction", ' ');
            StockDirection = unPacker.GetChar("stock_direction", ' ');
            // FundFrozen sits between StockDirection and FundRealBack in the properties but is
            // never read, so it stays 0.
            FundRealBack = unPacker.GetChar("fund_real_back", ' ');
            StockRealBack = unPacker.GetChar("stock_real_back", ' ');
            // MatchType, TnType and the other char flags default to a space, not '\0', when
            // absent.
            MatchType = unPacker.GetChar("match_type", ' ');
            TnType = unPacker.GetChar("tn_type", ' ');
            FundBackN = unPacker.GetInt("fund_back_n", 0);
            StockBackN = unPacker.GetInt("stock_back_n", 0);
            ParValue = unPacker.GetDouble("par_value", 0);
            HoldAmount = unPacker.GetDouble("hold_amount", 0);
            // Dates such as MarketDate, IssueDate, ModifyDate and DelistDate are plain ints; 0
            // means absent, with no format check.
            MarketDate = unPacker.GetInt("market_date", 0);
            DefaultpriceType = unPacker.GetChar("defaultprice_type", ' ');
            LimitpriceType = unPacker.GetChar("limitprice_type", ' ');
            BasepriceType = unPacker.GetChar("baseprice_type", ' ');
            // The limit values are ints, unlike UpPrice and DownPrice which are doubles.
            LimitValueUp = unPacker.GetInt("limit_value_up", 0);
            LimitValueLow = unPacker.GetInt("limit_value_low", 0);
            BuyClient = unPacker.GetStr("buy_client", "");
            SellClient = unPacker.GetStr("sell_client", "");
            BuyHolder = unPacker.GetStr("buy_holder", "");
            EnEntrustWay = unPacker.GetChar("en_entrust_way", ' ');
            EligRiskLevel = unPacker.GetInt("elig_risk_level", 0);
            LowBalance = unPacker.GetDouble("low_balance", 0);
            HighBalance = unPacker.GetDouble("high_balance", 0);
            CancelLowBalance = unPacker.GetDouble("cancel_low_balance", 0);
            CancelHighBalance = unPacker.GetDouble("cancel_high_balance", 0);
            IssueDate = unPacker.GetInt("issue_date", 0);
            ModifyDate = unPacker.GetInt("modify_date", 0);
            BondinvFlag = unPacker.GetChar("bondinv_flag", ' ');
            DelistFlag = unPacker.GetChar("delist_flag", ' ');
            DelistDate = unPacker.GetInt("delist_date", 0);
            StbtransType = unPacker.GetChar("stbtrans_type", ' ');
            SubStockType = unPacker.GetStr("sub_stock_type", "");
            StkcodeCtrlstr = unPacker.GetStr("stkcode_ctrlstr", "");
            ExdividendFlag = unPacker.GetChar("exdividend_flag", ' ');
            // TradePlat, StbtransStatus, PositionStr and RequestID are never set by this method
            // and keep their defaults.
            MarketmakerAmount = unPacker.GetDouble("marketmaker_amount", 0);
        }


    }
}
