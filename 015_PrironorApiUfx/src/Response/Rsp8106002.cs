using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response {
	/// <summary>
	///交易成交查询
	///</summary>
	public class Rsp8106002 : IApiRsp {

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
        ///交易单元
        ///</summary>
        public string TradeUnit { get; set; }
        /// <summary>
        ///合同号
        ///</summary>
        public int EntrustNo { get; set; }
        /// <summary>
        ///柜台委托索引
        ///</summary>
        public string PtEntrustReference { get; set; }
        /// <summary>
        ///柜台连接号
        ///</summary>
        public int PtSessionNo { get; set; }
        /// <summary>
        ///本地成交序号，T2生成
        ///</summary>
        public int BusinessSerialNo { get; set; }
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
        ///期货方向
        ///</summary>
        public char FuturesDirection { get; set; }
        /// <summary>
        ///多空方向
        ///</summary>
        public char EntrustBs { get; set; }
        /// <summary>
        ///套保标志
        ///</summary>
        public char HedgeType { get; set; }
        /// <summary>
        ///成交价格
        ///</summary>
        public double FutuBusinessPrice { get; set; }
        /// <summary>
        ///委托类型
        ///</summary>
        public char EntrustType { get; set; }
        /// <summary>
        ///成交时间
        ///</summary>
        public int BusinessTime { get; set; }
        /// <summary>
        ///成交数量
        ///</summary>
        public int BusinessAmount { get; set; }
        /// <summary>
        ///成交手续费
        ///</summary>
        public double BusinessFare { get; set; }
        /// <summary>
        ///柜台成交编号
        ///</summary>
        public string BusinessId { get; set; }
        /// <summary>
        ///成交冻结保证金
        ///</summary>
        public double BusinessMargin { get; set; }
        /// <summary>
        ///成交金额
        ///</summary>
        public double BusinessBalance { get; set; }
        /// <summary>
        ///组合合约代码
        ///</summary>
        public string PtcombiNo { get; set; }
        /// <summary>
        ///原委托日期
        ///</summary>
        public int JoinInitDate { get; set; }
        /// <summary>
        ///成交日期
        ///</summary>
        public int BusinessDate { get; set; }
        /// <summary>
        ///委托日期
        ///</summary>
        public int InitDate { get; set; }
        /// <summary>
        /// The counter's position string for this record. Store it as is.
        /// </summary>
        public string PositionStr { get; set; }
        /// <summary>
        ///原委托日期
        ///</summary>
        public int CurrDate { get; set; }
        /// <summary>
        ///期货帐号
        ///</summary>
        public string FuturesAccount { get; set; }
        /// <summary>
        ///操作柜员代码
        ///</summary>
        public string OperatorNo { get; set; }

        /// <summary>
        /// Reads one trade record per call, with the header fields left to the caller. A missing
        /// field falls back to its default without any error.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null) {
			TraderId = unPacker.GetStr("trader_id", "");
			ProdAccount = unPacker.GetStr("prod_account", "");
			BrokerId = unPacker.GetStr("broker_id", "");
			AccessPlatType = unPacker.GetChar("access_plat_type", ' ');
			FundAccount = unPacker.GetStr("fund_account", "");
			TradeUnit = unPacker.GetStr("trade_unit", "");
			// EntrustNo, PtEntrustReference and PtSessionNo link this trade back to its order. Any
			// of them may be 0 or empty if the counter leaves it out.
			EntrustNo = unPacker.GetInt("entrust_no", 0);
			PtEntrustReference = unPacker.GetStr("pt_entrust_reference", "");
			PtSessionNo = unPacker.GetInt("pt_session_no", 0);
			// BusinessSerialNo is a local sequence number, per its doc. BusinessId below is the
			// counter's own trade id, and it is the one to use for de-duplicating trades.
			BusinessSerialNo = unPacker.GetInt("business_serial_no", 0);
			ExchangeType = unPacker.GetStr("exchange_type", "");
			FutuCode = unPacker.GetStr("futu_code", "");
			MoneyType = unPacker.GetStr("money_type", "");
			FuturesDirection = unPacker.GetChar("futures_direction", ' ');
			EntrustBs = unPacker.GetChar("entrust_bs", ' ');
			HedgeType = unPacker.GetChar("hedge_type", ' ');
			// FutuBusinessPrice is the fill price, not the order price. A missing value reads as
			// 0.
			FutuBusinessPrice = unPacker.GetDouble("futu_business_price", 0);
			EntrustType = unPacker.GetChar("entrust_type", ' ');
			BusinessTime = unPacker.GetInt("business_time", 0);
			BusinessAmount = unPacker.GetInt("business_amount", 0);
			// BusinessFare here is the fee for this one trade. The field with the same name in the
			// funds reply is the account-level figure.
			BusinessFare = unPacker.GetDouble("business_fare", 0);
			BusinessId = unPacker.GetStr("business_id", "");
			BusinessMargin = unPacker.GetDouble("business_margin", 0);
			// BusinessBalance is the counter's turnover figure, stored as sent. It is not
			// recomputed from price times amount.
			BusinessBalance = unPacker.GetDouble("business_balance", 0);
			PtcombiNo = unPacker.GetStr("ptcombi_no", "");
			// There are three int dates here: JoinInitDate, BusinessDate and InitDate. All three
			// default to 0, and CurrDate is a fourth. Pick the one the report needs and do not mix
			// them up.
			JoinInitDate = unPacker.GetInt("join_init_date", 0);
			BusinessDate = unPacker.GetInt("business_date", 0);
			InitDate = unPacker.GetInt("init_date", 0);
			PositionStr = unPacker.GetStr("position_str", "");
			CurrDate = unPacker.GetInt("curr_date", 0);
			// FuturesAccount is separate from FundAccount. Both are strings and default to empty.
			FuturesAccount = unPacker.GetStr("futures_account", "");
			OperatorNo = unPacker.GetStr("operator_no", "");

		}
	}
}
