using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response {
	/// <summary>
	///组合保证金查询
	///</summary>
	public class Rsp8106006 : IApiRsp {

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
        ///资金账号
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
        ///开平标识
        ///</summary>
        public char EntrustBs { get; set; }
        /// <summary>
        ///套保标志
        ///</summary>
        public char HedgeType { get; set; }
        /// <summary>
        ///开仓保证金比率
        ///</summary>
        public double OpenRatio { get; set; }
        /// <summary>
        ///开仓保证金
        ///</summary>
        public double OpenMargin { get; set; }
        /// <summary>
        ///解锁开仓保证金比率
        ///</summary>
        public double LockOpenRatio { get; set; }
        /// <summary>
        ///解锁开仓保证金
        ///</summary>
        public double LockOpenMargin { get; set; }
        /// <summary>
        ///维持开仓保证金比率
        ///</summary>
        public double MaintainOpenRatio { get; set; }
        /// <summary>
        ///维持开仓保证金
        ///</summary>
        public double MaintainOpenMargin { get; set; }
        /// <summary>
        /// The counter's position string for this margin row. Store it as sent.
        /// </summary>
        public string PositionStr { get; set; }

        /// <summary>
        /// Reads one margin-rate row per contract, side and hedge type, with the header fields left
        /// to the caller.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null) {
			TradeUnit = unPacker.GetStr("trade_unit", "");
			TraderId = unPacker.GetStr("trader_id", "");
			ProdAccount = unPacker.GetStr("prod_account", "");
			BrokerId = unPacker.GetStr("broker_id", "");
			AccessPlatType = unPacker.GetChar("access_plat_type", ' ');
			FundAccount = unPacker.GetStr("fund_account", "");
			ExchangeType = unPacker.GetStr("exchange_type", "");
			FutuCode = unPacker.GetStr("futu_code", "");
			// EntrustBs marks open or close, and HedgeType is the hedge flag. Both are one-char
			// codes and a space when absent.
			EntrustBs = unPacker.GetChar("entrust_bs", ' ');
			HedgeType = unPacker.GetChar("hedge_type", ' ');
			// Each margin kind comes as a ratio plus a fixed amount, both stored as sent. The
			// OpenRatio here is a margin ratio. In the fee reply it is a fee ratio.
			OpenRatio = unPacker.GetDouble("open_ratio", 0);
			OpenMargin = unPacker.GetDouble("open_margin", 0);
			// The lock values are used when opening against an opposite position. They read 0 if
			// the counter leaves them out.
			LockOpenRatio = unPacker.GetDouble("lock_open_ratio", 0);
			LockOpenMargin = unPacker.GetDouble("lock_open_margin", 0);
			// The maintenance ratio and margin are read on their own. This code does not check
			// them against the open margin.
			MaintainOpenRatio = unPacker.GetDouble("maintain_open_ratio", 0);
			MaintainOpenMargin = unPacker.GetDouble("maintain_open_margin", 0);
			PositionStr = unPacker.GetStr("position_str", "");

		}
	}
}
