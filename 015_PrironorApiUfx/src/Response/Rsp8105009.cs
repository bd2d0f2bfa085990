using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response {
	/// <summary>
	///设置汇率
	///</summary>
	public class Rsp8105009 : IApiRsp {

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
        ///汇率类型
        ///</summary>
        public char ExchrateType { get; set; }
        /// <summary>
        ///原始货币代码
        ///</summary>
        public string MoneyTypeSrc { get; set; }
        /// <summary>
        ///转化货币代码
        ///</summary>
        public string MoneyTypeDest { get; set; }
        /// <summary>
        ///汇率
        ///</summary>
        public double ExchangeRate { get; set; }

        /// <summary>
        /// Reads the rate setting echoed back by the counter. The header fields are left for the
        /// caller to fill.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null) {
			ExchrateType = unPacker.GetChar("exchrate_type", ' ');
			MoneyTypeSrc = unPacker.GetStr("money_type_src", "");
			MoneyTypeDest = unPacker.GetStr("money_type_dest", "");
			// An absent rate reads as 0. A converted amount would then silently become 0, so check
			// for it before multiplying by ExchangeRate.
			ExchangeRate = unPacker.GetDouble("exchange_rate", 0);

		}
	}
}
