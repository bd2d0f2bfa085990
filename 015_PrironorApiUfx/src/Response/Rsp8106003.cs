/*
 * Copies one row of a position summary reply (持仓综合查询) from a T2 unpacker onto the properties of an
 * IApiRsp object. Parser fetches each field by its wire name, using GetInt, GetStr, GetChar or
 * GetDouble to match the property type, and gives 0, an empty string or a space as the fallback
 * value. Parser sets only the body fields, so RequestID, ErrorNo and ErrorInfo keep whatever
 * values are assigned to the object outside this method. Calling Parser again on the same instance
 * overwrites every body property with the new row.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response {
	/// <summary>
	///持仓综合查询
	///</summary>
	public class Rsp8106003 : IApiRsp {

        /// <summary>
        ///请求ID
        ///</summary>
        public int RequestID { get; set; }
        /// <summary>
        ///错误码
        ///</summary>
        public int ErrorNo { get; set; }
        /// <summary>
        ///错误信息
        ///</summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        ///站点编号
        ///</summary>
        public int BranchNo { get; set; }
        /// <summary>
        ///交易单元
        ///</summary>
        public string TradeUnit { get; set; }
        /// <summary>
        ///交易员代码
        ///</summary>
        public string TraderId { get; set; }
        /// <summary>
        ///产品账户
        ///</summary>
        public string ProdAccount { get; set; }
        /// <summary>
        ///经纪代码
        ///</summary>
        public string BrokerId { get; set; }
        /// <summary>
        ///接入平台类型
        ///</summary>
        public char AccessPlatType { get; set; }
        /// <summary>
        ///资金账户
        ///</summary>
        public string FundAccount { get; set; }
        /// <summary>
        ///交易所代码
        ///</summary>
        public string ExchangeType { get; set; }
        /// <summary>
        ///期货合约代码
        ///</summary>
        public string FutuCode { get; set; }
        /// <summary>
        ///货币代码
        ///</summary>
        public string MoneyType { get; set; }
        /// <summary>
        ///持仓方向
        ///</summary>
        public char EntrustBs { get; set; }
        /// <summary>
        ///期初持仓
        ///</summary>
        public int BeginAmount { get; set; }
        /// <summary>
        ///可用持仓
        ///</summary>
        public int EnableAmount { get; set; }
        /// <summary>
        ///可用合约数
        ///</summary>
        public int RealEnableAmount { get; set; }
        /// <summary>
        ///浮动盈亏
        ///</summary>
        public double HoldIncomeFloat { get; set; }
        /// <summary>
        ///持仓盈亏
        ///</summary>
        public double HoldIncome { get; set; }
        /// <summary>
        ///历史持仓保证金
        ///</summary>
        public double HoldMargin { get; set; }
        /// <summary>
        ///开仓均价
        ///</summary>
        public double AveragePrice { get; set; }
        /// <summary>
        ///最新价
        ///</summary>
        public double FutuLastPrice { get; set; }
        /// <summary>
        ///套保标志
        ///</summary>
        public char HedgeType { get; set; }
        /// <summary>
        ///当日开仓持仓
        ///</summary>
        public int RealAmount { get; set; }
        /// <summary>
        ///当日开仓金额
        ///</summary>
        public double RealOpenBalance { get; set; }
        /// <summary>
        ///历史开仓金额
        ///</summary>
        public double OldOpenBalance { get; set; }
        /// <summary>
        ///当日持仓数量
        ///</summary>
        public double RealCurrentAmount { get; set; }
        /// <summary>
        ///历史持仓数量
        ///</summary>
        public int OldCurrentAmount { get; set; }
        /// <summary>
        ///套利当日持仓
        ///</summary>
        public double TodayArbitCurrentAmount { get; set; }
        /// <summary>
        ///套利历史持仓
        ///</summary>
        public double OldArbitCurrentAmount { get; set; }
        /// <summary>
        ///套利当日可用
        ///</summary>
        public double TodayArbitEnableAmount { get; set; }
        /// <summary>
        ///套利历史可用
        ///</summary>
        public double OldArbitEnableAmount { get; set; }
        /// <summary>
        ///历史可用持仓【老接口字段】
        ///</summary>
        public double OldEnableAmount { get; set; }
        /// <summary>
        ///维持保证金
        ///</summary>
        public double MaintainMargin { get; set; }
        /// <summary>
        ///平仓盈亏【老接口字段】单独查询接口
        ///</summary>
        public double DropUncomeIncome { get; set; }
        /// <summary>
        /// Text from the position_str field, with an empty string as fallback. Unlike its
        /// neighbours it has no summary, and nothing in this class interprets its content.
        /// </summary>
        public string PositionStr { get; set; }
        /// <summary>
        ///新期货帐号
        ///</summary>
        public string FuturesAccount { get; set; }

        /// <summary>
        /// Makes 34 getter calls, one for each body property, each with a literal key and a literal
        /// fallback. Renaming a property does not change the key it is read from, and a key that
        /// differs from the server's spelling silently yields the fallback value, if that is what
        /// the unpacker returns for an unknown name.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null) {
			BranchNo = unPacker.GetInt("branch_no", 0);
			TradeUnit = unPacker.GetStr("trade_unit", "");
			TraderId = unPacker.GetStr("trader_id", "");
			ProdAccount = unPacker.GetStr("prod_account", "");
			BrokerId = unPacker.GetStr("broker_id", "");
			AccessPlatType = unPacker.GetChar("access_plat_type", ' ');
			FundAccount = unPacker.GetStr("fund_account", "");
			ExchangeType = unPacker.GetStr("exchange_type", "");
			FutuCode = unPacker.GetStr("futu_code", "");
			MoneyType = unPacker.GetStr("money_type", "");
			// EntrustBs holds the position direction (持仓方向) as a single char. Its fallback is a
			// space, not '\0'.
			EntrustBs = unPacker.GetChar("entrust_bs", ' ');
			BeginAmount = unPacker.GetInt("begin_amount", 0);
			EnableAmount = unPacker.GetInt("enable_amount", 0);
			// RealEnableAmount and EnableAmount are both read as int, unlike several other amount
			// fields further down.
			RealEnableAmount = unPacker.GetInt("real_enable_amount", 0);
			HoldIncomeFloat = unPacker.GetDouble("hold_income_float", 0);
			HoldIncome = unPacker.GetDouble("hold_income", 0);
			HoldMargin = unPacker.GetDouble("hold_margin", 0);
			AveragePrice = unPacker.GetDouble("average_price", 0);
			FutuLastPrice = unPacker.GetDouble("futu_last_price", 0);
			HedgeType = unPacker.GetChar("hedge_type", ' ');
			RealAmount = unPacker.GetInt("real_amount", 0);
			RealOpenBalance = unPacker.GetDouble("real_open_balance", 0);
			OldOpenBalance = unPacker.GetDouble("old_open_balance", 0);
			// RealCurrentAmount is read with GetDouble, but OldCurrentAmount on the next line is
			// read with GetInt. The today and historical counts therefore arrive as different
			// numeric types, and adding them gives a double.
			RealCurrentAmount = unPacker.GetDouble("real_current_amount", 0);
			OldCurrentAmount = unPacker.GetInt("old_current_amount", 0);
			// All four arbitrage amounts, today and historical, current and available, are read
			// with GetDouble, whatever form the server sends them in.
			TodayArbitCurrentAmount = unPacker.GetDouble("today_arbit_current_amount", 0);
			OldArbitCurrentAmount = unPacker.GetDouble("old_arbit_current_amount", 0);
			TodayArbitEnableAmount = unPacker.GetDouble("today_arbit_enable_amount", 0);
			OldArbitEnableAmount = unPacker.GetDouble("old_arbit_enable_amount", 0);
			// OldEnableAmount is marked in its summary as an old interface field and is read as a
			// double.
			OldEnableAmount = unPacker.GetDouble("old_enable_amount", 0);
			MaintainMargin = unPacker.GetDouble("maintain_margin", 0);
			// The key drop_uncome_income is used exactly as spelled. DropUncomeIncome gets 0
			// whenever the unpacker gives back the fallback.
			DropUncomeIncome = unPacker.GetDouble("drop_uncome_income", 0);
			PositionStr = unPacker.GetStr("position_str", "");
			FuturesAccount = unPacker.GetStr("futures_account", "");

		}
	}
}
