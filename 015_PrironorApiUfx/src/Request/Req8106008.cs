/*
 * Describes one request for function 8106008 and writes it into a T2 packer. InitParams declares
 * eleven fields and then appends matching values positionally. The password goes out as raw
 * encoded bytes from Pwd, followed by the password type and token. The request then names the
 * exchange, the instrument code, a count and a position detail string; it sends no branch, trade
 * unit, trader, product, broker, platform or fund account fields.
 */
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;



namespace Prironor.Api.Ufx.Request
{
	public class Req8106008 : IApiReq
	{
		/// <summary>
		/// 交易市场
		/// </summary>
		public string ExchangeType { get; set; }
		/// <summary>
		/// 标的编码
		/// </summary>
		public string FutuCode { get; set; }
		/// <summary>
		/// 申报数量
		/// </summary>
		public int RequestNum { get; set; }
		/// <summary>
		/// 持仓明细串
		/// </summary>
		public string PositionStr { get; set; }

		/// <summary>
		/// Not among the packed fields; it stays on the object.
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
		/// 操作员号
		/// </summary>
		public string OperatorNo { get; set; }
		/// <summary>
		/// 原始密码
		/// </summary>
		public string Password { get; set; }
		/// <summary>
		/// Each read re-encodes Password through Tool.PwdString2Byte and Crypto.EncodeExCSharp, so
		/// the value reflects Password as it is at packing time.
		/// </summary>
		public byte[] Pwd { get { return Impl.Crypto.EncodeExCSharp(Extend.Tool.PwdString2Byte(Password)); } }
		/// <summary>
		/// 密码类别
		/// </summary>
		public char PasswordType { get; set; }
		/// <summary>
		/// 操作员令牌
		/// </summary>
		public string UserToken { get; set; }

		#region 接口函数
        public int FunctionID
        {
            get
            {
                // Constant for every instance of this class.
                return 8106008;
            }
        }

        /// <summary>
        /// The field declarations come first and the values second; because the values are matched
        /// by position, their order must mirror the eleven declarations exactly.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            {
                packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
                packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
                packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
                // Unlike 8106007, password_type follows password in this layout.
                packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
                packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                // Here exchange_type comes before futu_code, and the values below follow the same
                // order.
                packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
                packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);

                // Values start here; the fifth value, Pwd, fills the fifth field, password.
                packer.AddValue(this.OpBranchNo);
                packer.AddValue(this.OpEntrustWay);
                packer.AddValue(this.OpStation);
                packer.AddValue(this.OperatorNo);
                packer.AddValue(this.Pwd);
                packer.AddValue(this.PasswordType);
                packer.AddValue(this.UserToken);
                packer.AddValue(this.ExchangeType);
                packer.AddValue(this.FutuCode);
                packer.AddValue(this.RequestNum);
                packer.AddValue(this.PositionStr);
            }
        }
		#endregion
	}
}
