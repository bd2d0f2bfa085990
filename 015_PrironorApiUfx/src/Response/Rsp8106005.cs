using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response {
	/// <summary>
	///组合手续费/保证金查询
	///</summary>
	public class Rsp8106005 : IApiRsp {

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
        ///开仓费率
        ///</summary>
        public double OpenRatio { get; set; }
        /// <summary>
        ///平仓费率
        ///</summary>
        public double DropRatio { get; set; }
        /// <summary>
        ///平今费率
        ///</summary>
        public double DropTodayRatio { get; set; }
        /// <summary>
        ///开仓手续费
        ///</summary>
        public double OpenFare { get; set; }
        /// <summary>
        ///平仓手续费
        ///</summary>
        public double DropFare { get; set; }
        /// <summary>
        ///平今手续费
        ///</summary>
        public double DropTodayFare { get; set; }
        /// <summary>
        /// The counter's position string for this rate row. Pass it back as is.
        /// </summary>
        public string PositionStr { get; set; }
        /// <summary>
        ///开平标志
        ///</summary>
        public char EntrustBs { get; set; }

        /// <summary>
        /// Reads one fee-rate row, with the header fields left to the caller. Missing rates and
        /// fixed fees read 0, which looks the same as a true free fee.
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
			// Each action has both a ratio and a fixed fee, which the counter keeps apart. This
			// code does not combine them.
			OpenRatio = unPacker.GetDouble("open_ratio", 0);
			DropRatio = unPacker.GetDouble("drop_ratio", 0);
			// DropTodayRatio and DropTodayFare are used for closing today's positions. They are
			// read separately from the ordinary close values.
			DropTodayRatio = unPacker.GetDouble("drop_today_ratio", 0);
			OpenFare = unPacker.GetDouble("open_fare", 0);
			DropFare = unPacker.GetDouble("drop_fare", 0);
			DropTodayFare = unPacker.GetDouble("drop_today_fare", 0);
			PositionStr = unPacker.GetStr("position_str", "");
			// EntrustBs here marks open or close. It is read last, but it is looked up by name, so
			// the order makes no difference.
			EntrustBs = unPacker.GetChar("entrust_bs", ' ');

		}
	}
}
