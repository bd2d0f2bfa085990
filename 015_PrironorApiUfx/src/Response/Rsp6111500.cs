/*
 * Holds one fund record for an account: identifiers, currency, and asset and balance amounts as
 * doubles, filled by Parser from an IT2UnPacker. Parser reads sixteen fields, nine of them as
 * doubles. No value is derived here. FetchBalance, RealBuyBalance and RequestID keep their
 * defaults unless other code sets them.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp6111500 : IApiRsp
    {
        public Rsp6111500()
        {
        }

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
        /// 币种
        /// </summary>
        public string MoneyType { get; set; }
        /// <summary>
        /// 总资产
        /// </summary>
        public double TotalAsset { get; set; }
        /// <summary>
        /// 累计盈亏
        /// </summary>
        public double SumIncome { get; set; }
        /// <summary>
        /// 股票市值
        /// </summary>
        public double MarketValue { get; set; }
        /// <summary>
        /// 账户余额
        /// </summary>
        public double CurrentBalance { get; set; }
        /// <summary>
        /// 可用余额
        /// </summary>
        public double EnableBalance { get; set; }
        /// <summary>
        /// 冻结金额
        /// </summary>
        public double FrozenBalance { get; set; }
        /// <summary>
        /// 解冻金额
        /// </summary>
        public double UnfrozenBalance { get; set; }
        /// <summary>
        /// 可取金额
        /// </summary>
        public double FundBalance { get; set; }
        /// <summary>
        /// PositionStr is an opaque string copied from position_str. This class does not interpret
        /// it.
        /// </summary>
        public string PositionStr { get; set; }
        /// <summary>
        /// 委托买入冻结
        /// </summary>
        public double EntrustBuyBalance { get; set; }
        /// <summary>
        /// 可取金额
        /// </summary>
        public double FetchBalance { get; set; }
        /// <summary>
        /// 购买结果已知总额
        /// </summary>
        public double RealBuyBalance { get; set; }

        #region IApiRsp 成员

        /// <summary>
        /// Values are stored exactly as sent. TotalAsset is not computed from MarketValue and
        /// CurrentBalance, and EnableBalance is not checked against FrozenBalance.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ErrorNo = unPacker.GetInt("error_no");
            ErrorInfo = unPacker.GetStr("error_info");
            BranchNo = unPacker.GetInt("branch_no");
            PtinvestAccount = unPacker.GetStr("ptinvest_account");
            TradeUnit = unPacker.GetStr("trade_unit");
            // MoneyType is a string. The amounts below are in that currency as sent, and no
            // conversion is done.
            MoneyType = unPacker.GetStr("money_type");
            TotalAsset = unPacker.GetDouble("total_asset");
            SumIncome = unPacker.GetDouble("sum_income");
            MarketValue = unPacker.GetDouble("market_value");
            CurrentBalance = unPacker.GetDouble("current_balance");
            EnableBalance = unPacker.GetDouble("enable_balance");
            FrozenBalance = unPacker.GetDouble("frozen_balance");
            UnfrozenBalance = unPacker.GetDouble("unfrozen_balance");
            // FundBalance is filled from fund_balance. FetchBalance has the same summary text but
            // is not assigned here, so it stays 0.
            FundBalance = unPacker.GetDouble("fund_balance");
            PositionStr = unPacker.GetStr("position_str");
            // EntrustBuyBalance is the last read. RealBuyBalance is not assigned and stays 0.
            EntrustBuyBalance = unPacker.GetDouble("entrust_buy_balance");
        }

        #endregion
    }
}
