using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response {
	/// <summary>
	///交易委托撤单
	///</summary>
	public class Rsp8105008 : IApiRsp {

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
        ///合同号
        ///</summary>
        public int EntrustNo { get; set; }
        /// <summary>
        ///交易所代码
        ///</summary>
        public string ExchangeType { get; set; }
        /// <summary>
        ///期货合约代码
        ///</summary>
        public string FutuCode { get; set; }
        /// <summary>
        ///委托状态
        ///</summary>
        public char EntrustStatus { get; set; }
        /// <summary>
        ///柜台委托索引
        ///</summary>
        public string PtEntrustReference { get; set; }
        /// <summary>
        ///柜台连接号
        ///</summary>
        public int PtSessionNo { get; set; }
        /// <summary>
        ///撤单委托索引
        ///</summary>
        public string WithdrawReference { get; set; }
        /// <summary>
        ///委托时间
        ///</summary>
        public int EntrustTime { get; set; }

        /// <summary>
        /// Fills only the fields carried in the reply body. RequestID, ErrorNo and ErrorInfo are
        /// never set here, so whoever calls this must set them. A field missing from the reply
        /// becomes 0, an empty string or a space. That looks the same as a real zero or blank, so a
        /// missing EntrustNo cannot be told apart from order number 0.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null) {
			EntrustNo = unPacker.GetInt("entrust_no", 0);
			ExchangeType = unPacker.GetStr("exchange_type", "");
			FutuCode = unPacker.GetStr("futu_code", "");
			// A missing status comes back as a space, not as a null char. Code that switches on
			// EntrustStatus should treat a space as "not supplied".
			EntrustStatus = unPacker.GetChar("entrust_status", ' ');
			PtEntrustReference = unPacker.GetStr("pt_entrust_reference", "");
			PtSessionNo = unPacker.GetInt("pt_session_no", 0);
			// WithdrawReference identifies the cancel request itself. PtEntrustReference above
			// identifies the order being cancelled. Keep the two apart when matching replies to
			// requests.
			WithdrawReference = unPacker.GetStr("withdraw_reference", "");
			// EntrustTime is kept as the raw int the counter sends, with no conversion to a time
			// type. 0 means the field was absent.
			EntrustTime = unPacker.GetInt("entrust_time", 0);

		}
	}
}
