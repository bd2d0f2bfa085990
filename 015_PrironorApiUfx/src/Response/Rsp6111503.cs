/*
 * Holds one position record for a security in an account, filled by Parser from an IT2UnPacker.
 * Parser makes thirty-two reads, one per property, with GetInt, GetStr, GetDouble or GetChar
 * matching each property's type. The quantities, prices, market value and profit figures are
 * stored as the reply sent them, and nothing is recomputed. IncomeBalanceNofare and RequestID are
 * declared but not assigned by Parser.
 */
using Prironor.Api.Ufx.T2Conn; 
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp6111503 : IApiRsp
    {
        /// <summary>
        /// Leaves every property at its default. Parser supplies the values.
        /// </summary>
        public Rsp6111503()
        {
        }

        /// <summary>
        /// Parser does not assign RequestID.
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
        /// 客户账户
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
        /// 持仓数量
        /// </summary>
        public int HoldAmount { get; set; }
        /// <summary>
        /// 当前拥有
        /// </summary>
        public int CurrentAmount { get; set; }
        /// <summary>
        /// 可用数量
        /// </summary>
        public int EnableAmount { get; set; }
        /// <summary>
        /// 当日买入
        /// </summary>
        public int RealBuyAmount { get; set; }
        /// <summary>
        /// 当日卖出
        /// </summary>
        public int RealSellAmount { get; set; }
        /// <summary>
        /// 未到货买入
        /// </summary>
        public int UncomeBuyAmount { get; set; }
        /// <summary>
        /// 未到账卖出
        /// </summary>
        public int UncomeSellAmount { get; set; }
        /// <summary>
        /// 委托卖出
        /// </summary>
        public int EntrustSellAmount { get; set; }
        /// <summary>
        /// 最新价
        /// </summary>
        public double LastPrice { get; set; }
        /// <summary>
        /// 成本价
        /// </summary>
        public double CostPrice { get; set; }
        /// <summary>
        /// 保本价格
        /// </summary>
        public double KeepCostPrice { get; set; }
        /// <summary>
        /// 盈亏
        /// </summary>
        public double IncomeBalance { get; set; }
        /// <summary>
        /// 股份类别
        /// </summary>
        public char HandFlag { get; set; }
        /// <summary>
        /// 证券市值
        /// </summary>
        public double MarketValue { get; set; }
        /// <summary>
        /// 摊薄成本价
        /// </summary>
        public double AvBuyPrice { get; set; }
        /// <summary>
        /// 摊薄成本盈亏
        /// </summary>
        public double AvIncomeBalance { get; set; }
        /// <summary>
        /// 总成本
        /// </summary>
        public double CostBalance { get; set; }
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
        /// 冻结数量
        /// </summary>
        public int FrozenAmount { get; set; }
        /// <summary>
        /// 盈亏比
        /// </summary>
        public double ProfitRatio { get; set; }
        /// <summary>
        /// PositionStr is an opaque string copied from position_str and not interpreted here.
        /// </summary>
        public string PositionStr { get; set; }
        /// <summary>
        /// （不含佣金）
        /// </summary>
        public double IncomeBalanceNofare { get; set; }

        #region IApiRsp 成员

        /// <summary>
        /// Each read is independent, so their order does not affect the result. IncomeBalanceNofare
        /// is not read and stays 0.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ErrorNo = unPacker.GetInt("error_no");
            ErrorInfo = unPacker.GetStr("error_info");
            BranchNo = unPacker.GetInt("branch_no");
            PtinvestAccount = unPacker.GetStr("ptinvest_account");
            TradeUnit = unPacker.GetStr("trade_unit");
            ExchangeType = unPacker.GetStr("exchange_type");
            StockCode = unPacker.GetStr("stock_code");
            StockName = unPacker.GetStr("stock_name");
            StockType = unPacker.GetStr("stock_type");
            // HoldAmount, CurrentAmount and EnableAmount come from three separate fields. Parser
            // does not check that EnableAmount stays within CurrentAmount.
            HoldAmount = unPacker.GetInt("hold_amount");
            CurrentAmount = unPacker.GetInt("current_amount");
            EnableAmount = unPacker.GetInt("enable_amount");
            // The daily and pending buy and sell quantities are stored as received and are not
            // added into CurrentAmount here.
            RealBuyAmount = unPacker.GetInt("real_buy_amount");
            RealSellAmount = unPacker.GetInt("real_sell_amount");
            UncomeBuyAmount = unPacker.GetInt("uncome_buy_amount");
            UncomeSellAmount = unPacker.GetInt("uncome_sell_amount");
            EntrustSellAmount = unPacker.GetInt("entrust_sell_amount");
            // Prices and balances are not recomputed. With LastPrice 10 and CurrentAmount 500,
            // MarketValue holds whatever market_value the reply carried, not a computed 5000.
            LastPrice = unPacker.GetDouble("last_price");
            CostPrice = unPacker.GetDouble("cost_price");
            KeepCostPrice = unPacker.GetDouble("keep_cost_price");
            // IncomeBalance and AvIncomeBalance are read as sent and are not derived from
            // CostPrice or AvBuyPrice.
            IncomeBalance = unPacker.GetDouble("income_balance");
            // HandFlag and DelistFlag are single-character codes read with GetChar.
            HandFlag = unPacker.GetChar("hand_flag");
            MarketValue = unPacker.GetDouble("market_value");
            AvBuyPrice = unPacker.GetDouble("av_buy_price");
            AvIncomeBalance = unPacker.GetDouble("av_income_balance");
            CostBalance = unPacker.GetDouble("cost_balance");
            DelistFlag = unPacker.GetChar("delist_flag");
            // DelistDate is a raw integer with no date conversion.
            DelistDate = unPacker.GetInt("delist_date");
            ParValue = unPacker.GetDouble("par_value");
            FrozenAmount = unPacker.GetInt("frozen_amount");
            // ProfitRatio is taken as sent and is not computed from IncomeBalance and CostBalance,
            // so a zero cost never causes a division here.
            ProfitRatio = unPacker.GetDouble("profit_ratio");
            PositionStr = unPacker.GetStr("position_str");
        }

        #endregion
    }
}
