using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response {
	/// <summary>
	///期货公司PB业务专用--境外查询交易限额
	///</summary>
	public class Rsp8106007 : IApiRsp {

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
        ///交易限额
        ///</summary>
        public double TradeLimit { get; set; }
        /// <summary>
        ///可交易额度
        ///</summary>
        public double EnableLimit { get; set; }

        /// <summary>
        /// Reads one trading-limit row, with the header fields left to the caller. Both amounts
        /// default to 0 when absent, so a 0 EnableLimit may mean either no room left or a missing
        /// field.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null) {
			TraderId = unPacker.GetStr("trader_id", "");
			// TradeLimit is the overall limit, and EnableLimit is what is left of it. This code
			// does not compare the two.
			TradeLimit = unPacker.GetDouble("trade_limit", 0);
			EnableLimit = unPacker.GetDouble("enable_limit", 0);

		}
	}
}
