using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response {
	/// <summary>
	///持仓明细查询
	///</summary>
	public class Rsp8106004 : IApiRsp {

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
        ///开仓日期
        ///</summary>
        public int OpenDate { get; set; }
        /// <summary>
        ///流水号
        ///</summary>
        public int SerialNo { get; set; }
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
        ///持仓方向
        ///</summary>
        public char EntrustBs { get; set; }
        /// <summary>
        ///套保标志
        ///</summary>
        public char HedgeType { get; set; }
        /// <summary>
        ///货币代码
        ///</summary>
        public string MoneyType { get; set; }
        /// <summary>
        ///期初持仓
        ///</summary>
        public int BeginAmount { get; set; }
        /// <summary>
        ///持仓
        ///</summary>
        public int CurrentAmount { get; set; }
        /// <summary>
        ///成交数量
        ///</summary>
        public int BusinessAmount { get; set; }
        /// <summary>
        ///开仓价格
        ///</summary>
        public double FutuOpenPrice { get; set; }
        /// <summary>
        ///平仓均价
        ///</summary>
        public double SquarePrice { get; set; }
        /// <summary>
        ///持仓保证金
        ///</summary>
        public double HoldMargin { get; set; }
        /// <summary>
        ///持仓盈亏
        ///</summary>
        public double HoldIncome { get; set; }
        /// <summary>
        ///浮动盈亏
        ///</summary>
        public double HoldIncomeFloat { get; set; }
        /// <summary>
        ///平仓数量
        ///</summary>
        public int DropAmount { get; set; }
        /// <summary>
        ///平仓金额
        ///</summary>
        public double DropBalance { get; set; }
        /// <summary>
        ///成交编号
        ///</summary>
        public string BusinessId { get; set; }
        /// <summary>
        ///每手数量
        ///</summary>
        public double AmountPerHand { get; set; }
        /// <summary>
        ///每手保证金
        ///</summary>
        public double MarginPerHand { get; set; }
        /// <summary>
        ///拆分序号
        ///</summary>
        public int SplitSerialNo { get; set; }
        /// <summary>
        ///套利类型
        ///</summary>
        public char ArbitrageType { get; set; }
        /// <summary>
        ///投保/组合类型
        ///</summary>
        public char FutuCombineType { get; set; }
        /// <summary>
        ///套利持仓编号
        ///</summary>
        public string ArbitholdId { get; set; }
        /// <summary>
        ///合约腿数
        ///</summary>
        public int FutulegNo { get; set; }
        /// <summary>
        ///维持保证金
        ///</summary>
        public double MaintainMargin { get; set; }
        /// <summary>
        ///每手维持保证金
        ///</summary>
        public double MaintainMarginPerHand { get; set; }
        /// <summary>
        ///结算日期
        ///</summary>
        public int SettleDate { get; set; }
        /// <summary>
        /// The counter's position string for this detail row. Store it as sent.
        /// </summary>
        public string PositionStr { get; set; }

        /// <summary>
        /// Reads one position detail row, one opening lot per row, with the header fields left to
        /// the caller. Each value is looked up by name with a default, so an absent field never
        /// throws here.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null) {
			// OpenDate and SettleDate are int dates. 0 means absent.
			OpenDate = unPacker.GetInt("open_date", 0);
			// SerialNo and SplitSerialNo together tell apart the rows of one lot that has been
			// split. Either one may be 0 when absent.
			SerialNo = unPacker.GetInt("serial_no", 0);
			BranchNo = unPacker.GetInt("branch_no", 0);
			TradeUnit = unPacker.GetStr("trade_unit", "");
			TraderId = unPacker.GetStr("trader_id", "");
			ProdAccount = unPacker.GetStr("prod_account", "");
			BrokerId = unPacker.GetStr("broker_id", "");
			AccessPlatType = unPacker.GetChar("access_plat_type", ' ');
			FundAccount = unPacker.GetStr("fund_account", "");
			ExchangeType = unPacker.GetStr("exchange_type", "");
			FutuCode = unPacker.GetStr("futu_code", "");
			EntrustBs = unPacker.GetChar("entrust_bs", ' ');
			HedgeType = unPacker.GetChar("hedge_type", ' ');
			MoneyType = unPacker.GetStr("money_type", "");
			BeginAmount = unPacker.GetInt("begin_amount", 0);
			// CurrentAmount is what is still held. BusinessAmount is the filled count and
			// DropAmount the closed count. No relation between them is checked here.
			CurrentAmount = unPacker.GetInt("current_amount", 0);
			BusinessAmount = unPacker.GetInt("business_amount", 0);
			// FutuOpenPrice is this lot's own open price. SquarePrice is the average close price
			// and reads 0 if nothing has been closed.
			FutuOpenPrice = unPacker.GetDouble("futu_open_price", 0);
			SquarePrice = unPacker.GetDouble("square_price", 0);
			HoldMargin = unPacker.GetDouble("hold_margin", 0);
			HoldIncome = unPacker.GetDouble("hold_income", 0);
			HoldIncomeFloat = unPacker.GetDouble("hold_income_float", 0);
			DropAmount = unPacker.GetInt("drop_amount", 0);
			DropBalance = unPacker.GetDouble("drop_balance", 0);
			BusinessId = unPacker.GetStr("business_id", "");
			// AmountPerHand and MarginPerHand are read as double. Example: 2 lots at 10 units each
			// with 5000 margin each give 20 units and 10000 margin. With a missing value, that
			// product is 0.
			AmountPerHand = unPacker.GetDouble("amount_per_hand", 0);
			MarginPerHand = unPacker.GetDouble("margin_per_hand", 0);
			SplitSerialNo = unPacker.GetInt("split_serial_no", 0);
			// ArbitrageType, FutuCombineType, ArbitholdId and FutulegNo stay at a space, empty or
			// 0 for plain positions.
			ArbitrageType = unPacker.GetChar("arbitrage_type", ' ');
			FutuCombineType = unPacker.GetChar("futu_combine_type", ' ');
			ArbitholdId = unPacker.GetStr("arbithold_id", "");
			FutulegNo = unPacker.GetInt("futuleg_no", 0);
			MaintainMargin = unPacker.GetDouble("maintain_margin", 0);
			// The maintenance margin is given both as a total and per lot. Both are stored as sent
			// and are not recomputed.
			MaintainMarginPerHand = unPacker.GetDouble("maintain_margin_per_hand", 0);
			SettleDate = unPacker.GetInt("settle_date", 0);
			PositionStr = unPacker.GetStr("position_str", "");

		}
	}
}
