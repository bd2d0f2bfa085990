/*
 * Holds one record of the reply to UFX function 8106003. Its fields cover account identifiers,
 * exchange and contract, direction, hedge flag, holding and available quantities, prices, margins
 * and profit figures. Parser fills thirty-four properties from the supplied unpacker, looking each
 * one up by its wire name and passing a fallback of 0, an empty string or a space. Parser does not
 * touch the IApiRsp members RequestID, ErrorNo and ErrorInfo, or the fields BrokerId and
 * AccessPlatType, so they keep whatever other code assigns.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Log;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// Ufx MTRM服务 响应
    /// </summary>
    public class Rsp8106003 : IApiRsp
    {
		#region IApiRsp 成员
		/// <summary>
		/// 请求ID
		/// </summary>
		public int RequestID { get; set; }
		/// <summary>
		/// 错误码
		/// </summary>
		public int ErrorNo { get; set; }
		/// <summary>
		/// 错误原因
		/// </summary>
		public string ErrorInfo { get; set; }
		#endregion

        /// <summary>
        /// 法人ID
        /// </summary>
        public string BrokerId = string.Empty;

        /// <summary>
        /// Public field with no summary. Parser does not set it, so it holds the default null
        /// character unless a caller assigns it.
        /// </summary>
        public char AccessPlatType;

        /// <summary>
        /// 机构代码
        /// </summary>
        public int BranchNo { get; set; }
        /// <summary>
        /// 资金账户
        /// </summary>
        public string TraderAccount { get; set; }
        /// <summary>
        /// 交易用户
        /// </summary>
        public string TraderId { get; set; }
        /// <summary>
        /// 产品账户
        /// </summary>
        public string ProdAccount { get; set; }
        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 期货代码
        /// </summary>
        public string FutuCode { get; set; }
        /// <summary>
        /// 货币类别
        /// </summary>
        public string MoneyType { get; set; }
        /// <summary>
        /// 买卖方向
        /// </summary>
        public char EntrustBs { get; set; }
        /// <summary>
        /// 期初持仓量
        /// </summary>
        public int BeginAmount { get; set; }
        /// <summary>
        /// 可用数量
        /// </summary>
        public int EnableAmount { get; set; }
        /// <summary>
        /// 实际可用数量
        /// </summary>
        public int RealEnableAmount { get; set; }
        /// <summary>
        /// 浮动盈亏
        /// </summary>
        public double HoldIncomeFloat { get; set; }
        /// <summary>
        /// 持仓盈亏
        /// </summary>
        public double HoldIncome { get; set; }
        /// <summary>
        /// 持仓保证金
        /// </summary>
        public double HoldMargin { get; set; }
        /// <summary>
        /// 均价
        /// </summary>
        public double AveragePrice { get; set; }
        /// <summary>
        /// 持仓均价
        /// </summary>
        public double AverageHoldPrice { get; set; }
        /// <summary>
        /// 合约最新价
        /// </summary>
        public double FutuLastPrice { get; set; }
        /// <summary>
        /// 投保标志
        /// </summary>
        public char HedgeType { get; set; }
        /// <summary>
        /// 总成交数量
        /// </summary>
        public int RealAmount { get; set; }
        /// <summary>
        /// 总成交金额
        /// </summary>
        public double RealOpenBalance { get; set; }
        /// <summary>
        /// 旧成交金额
        /// </summary>
        public double OldOpenBalance { get; set; }
        /// <summary>
        /// 远期成交数量
        /// </summary>
        public double RealCurrentAmount { get; set; }
        /// <summary>
        /// 近期成交数量
        /// </summary>
        public int OldCurrentAmount { get; set; }
        /// <summary>
        /// 当日投保成交数量
        /// </summary>
        public double TodayArbitCurrentAmount { get; set; }
        /// <summary>
        /// 往日投保成交数量
        /// </summary>
        public double OldArbitCurrentAmount { get; set; }
        /// <summary>
        /// 当日投保可用数量
        /// </summary>
        public double TodayArbitEnableAmount { get; set; }
        /// <summary>
        /// 往日投保可用数量
        /// </summary>
        public double OldArbitEnableAmount { get; set; }
        /// <summary>
        /// 往日可用数量
        /// </summary>
        public double OldEnableAmount { get; set; }
        /// <summary>
        /// 维持保证金(参考，支持整数手)
        /// </summary>
        public double MaintainMargin { get; set; }
        /// <summary>
        /// 当日投保解冻收益
        /// </summary>
        public double DropUncomeIncome { get; set; }
        /// <summary>
        /// 回补型T+1套利均价
        /// </summary>
        public double TasAverageHoldPrice { get; set; }
        /// <summary>
        /// 回补型T+1委托套利成交数量
        /// </summary>
        public double TasCurrentAmount { get; set; }
        /// <summary>
        /// 查询可用持仓情况标志
        /// </summary>
        public string PositionStr { get; set; }
        /// <summary>
        /// 期货账户
        /// </summary>
        public string FuturesAccount { get; set; }
        /// <summary>
        /// Looks up each value by field name, not by position, so every name string must match the
        /// wire name exactly. The second argument of each call is the fallback handed to the
        /// unpacker.
        /// </summary>
        public void Parser(IT2UnPacker unPacker,IT2DataHandler t2 =null)
        {
            // Integer quantities and identifiers use GetInt with fallback 0, and strings use
            // GetStr with an empty-string fallback.
            BranchNo = unPacker.GetInt("branch_no", 0);
            TraderAccount = unPacker.GetStr("trader_account", "");
            TraderId = unPacker.GetStr("trader_id", "");
            ProdAccount = unPacker.GetStr("prod_account", "");
            ExchangeType = unPacker.GetStr("exchange_type", "");
            FutuCode = unPacker.GetStr("futu_code", "");
            MoneyType = unPacker.GetStr("money_type", "");
            // Single-character codes such as EntrustBs and HedgeType are read with GetChar and
            // fall back to a space, not to the null character.
            EntrustBs = unPacker.GetChar("entrust_bs", ' ');
            BeginAmount = unPacker.GetInt("begin_amount", 0);
            EnableAmount = unPacker.GetInt("enable_amount", 0);
            RealEnableAmount = unPacker.GetInt("real_enable_amount", 0);
            // Money, price and profit values are read as doubles with fallback 0.
            HoldIncomeFloat = unPacker.GetDouble("hold_income_float", 0);
            HoldIncome = unPacker.GetDouble("hold_income", 0);
            HoldMargin = unPacker.GetDouble("hold_margin", 0);
            AveragePrice = unPacker.GetDouble("average_price", 0);
            AverageHoldPrice = unPacker.GetDouble("average_hold_price", 0);
            FutuLastPrice = unPacker.GetDouble("futu_last_price", 0);
            HedgeType = unPacker.GetChar("hedge_type", ' ');
            RealAmount = unPacker.GetInt("real_amount", 0);
            RealOpenBalance = unPacker.GetDouble("real_open_balance", 0);
            OldOpenBalance = unPacker.GetDouble("old_open_balance", 0);
            // RealCurrentAmount is read with GetDouble, while OldCurrentAmount below uses GetInt.
            // Each getter follows its property's declared type, so changing a property's type
            // means changing its getter call as well.
            RealCurrentAmount = unPacker.GetDouble("real_current_amount", 0);
            OldCurrentAmount = unPacker.GetInt("old_current_amount", 0);
            // The four arbitrage-related quantities and OldEnableAmount are all doubles and are
            // read with GetDouble.
            TodayArbitCurrentAmount = unPacker.GetDouble("today_arbit_current_amount", 0);
            OldArbitCurrentAmount = unPacker.GetDouble("old_arbit_current_amount", 0);
            TodayArbitEnableAmount = unPacker.GetDouble("today_arbit_enable_amount", 0);
            OldArbitEnableAmount = unPacker.GetDouble("old_arbit_enable_amount", 0);
            OldEnableAmount = unPacker.GetDouble("old_enable_amount", 0);
            MaintainMargin = unPacker.GetDouble("maintain_margin", 0);
            DropUncomeIncome = unPacker.GetDouble("drop_uncome_income", 0);
            TasAverageHoldPrice = unPacker.GetDouble("tas_average_hold_price", 0);
            TasCurrentAmount = unPacker.GetDouble("tas_current_amount", 0);
            // PositionStr and FuturesAccount are strings and close the record. PositionStr uses
            // the same wire name as the field sent by the request classes.
            PositionStr = unPacker.GetStr("position_str", "");
            FuturesAccount = unPacker.GetStr("futures_account", "");
        }
    }
}
