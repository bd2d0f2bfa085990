/*
 * Describes one request for function 8106006 and writes it into a T2 packer. It extends the
 * 8106005 layout with a single char field, hedge_type, placed between exchange_type and
 * request_num, for eighteen fields in all. InitParams declares every field first and then supplies
 * values positionally in the same order. As in the other requests, the password is packed as the
 * raw bytes returned by the Pwd getter, not as the Password string.
 */
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;



namespace Prironor.Api.Ufx.Request
{
	/// <summary>
	/// Besides the shared operator and account fields, it carries the instrument code, exchange,
	/// hedge type, a count and a position detail string.
	/// </summary>
	public class Req8106006 : IApiReq
	{
		/// <summary>
		/// 标的编码
		/// </summary>
		public string FutuCode { get; set; }
		/// <summary>
		/// 交易市场
		/// </summary>
		public string ExchangeType { get; set; }
		/// <summary>
		/// 套保类型
		/// </summary>
		public char HedgeType { get; set; }
		/// <summary>
		/// 申报数量
		/// </summary>
		public int RequestNum { get; set; }
		/// <summary>
		/// 持仓明细串
		/// </summary>
		public string PositionStr { get; set; }

		/// <summary>
		/// Not written by InitParams; it stays on the object for the caller.
		/// </summary>
		public int RequestID { get; set; }
		/// <summary>
		/// 操作分支机构
		/// </summary>
		public int OpBranchNo { get; set; }
		/// <summary>
		/// 操作员委托方式
		/// </summary>
		public char OpEntrustWay { get; set; }
		/// <summary>
		/// 操作站点
		/// </summary>
		public string OpStation { get; set; }
		/// <summary>
		/// 分支机构
		/// </summary>
		public int BranchNo { get; set; }
		/// <summary>
		/// 操作员号
		/// </summary>
		public string OperatorNo { get; set; }
		/// <summary>
		/// 原始密码
		/// </summary>
		public string Password { get; set; }
		/// <summary>
		/// Each read converts Password with Tool.PwdString2Byte and encodes the result with
		/// Crypto.EncodeExCSharp; the bytes are not stored.
		/// </summary>
		public byte[] Pwd { get { return Impl.Crypto.EncodeExCSharp(Extend.Tool.PwdString2Byte(Password)); } }
		/// <summary>
		/// 操作员令牌
		/// </summary>
		public string UserToken { get; set; }
		/// <summary>
		/// 交易单元
		/// </summary>
		public string TradeUnit { get; set; }
		/// <summary>
		/// 交易员代码
		/// </summary>
		public string TraderId { get; set; }
		/// <summary>
		/// 产品账户
		/// </summary>
		public string ProdAccount { get; set; }
		/// <summary>
		/// 券商代码
		/// </summary>
		public string BrokerId { get; set; }
		/// <summary>
		/// 接入平台类型
		/// </summary>
		public char AccessPlatType { get; set; }
		/// <summary>
		/// 资金账户
		/// </summary>
		public string FundAccount { get; set; }

		#region 接口函数
        public int FunctionID
        {
            get
            {
                // Constant for every instance of this class.
                return 8106006;
            }
        }

        /// <summary>
        /// Declares all eighteen fields, then appends eighteen values; the packer matches them by
        /// position, so the two sequences must stay aligned.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            {
                packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
                packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
                packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
                packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                // TYPE_RAW matches the byte array that Pwd supplies later in the value list.
                packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
                packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("trader_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("prod_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("broker_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("access_plat_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
                packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                // This is the only field that 8106006 adds to the 8106005 layout; its value,
                // HedgeType, must sit at the same position, sixteenth, in the value list.
                packer.AddField("hedge_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
                packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
                packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);

                // Values begin here in the same order as the declarations above.
                packer.AddValue(this.OpBranchNo);
                packer.AddValue(this.OpEntrustWay);
                packer.AddValue(this.OpStation);
                packer.AddValue(this.BranchNo);
                packer.AddValue(this.OperatorNo);
                // Reading Pwd encodes Password now, at packing time.
                packer.AddValue(this.Pwd);
                packer.AddValue(this.UserToken);
                packer.AddValue(this.TradeUnit);
                packer.AddValue(this.TraderId);
                packer.AddValue(this.ProdAccount);
                packer.AddValue(this.BrokerId);
                packer.AddValue(this.AccessPlatType);
                packer.AddValue(this.FundAccount);
                packer.AddValue(this.FutuCode);
                packer.AddValue(this.ExchangeType);
                // HedgeType defaults to '\0' when the caller never sets it, and that value is
                // still packed.
                packer.AddValue(this.HedgeType);
                packer.AddValue(this.RequestNum);
                packer.AddValue(this.PositionStr);
            }
        }
		#endregion
	}
}
