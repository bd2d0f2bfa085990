/*
 * Describes one request for function 8106007, which carries only operator identity: branch,
 * entrust way, station, operator number, password type, password, token and trader ID. InitParams
 * declares these nine fields and then appends their values in the same order. The password is
 * packed as raw encoded bytes from the Pwd getter. No instrument, account or position fields are
 * sent.
 */
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;



namespace Prironor.Api.Ufx.Request
{
	public class Req8106007 : IApiReq
	{

		/// <summary>
		/// Left for the caller; InitParams does not pack it.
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
		/// 密码类别
		/// </summary>
		public char PasswordType { get; set; }
		/// <summary>
		/// 原始密码
		/// </summary>
		public string Password { get; set; }
		/// <summary>
		/// Built on every read by passing Password through Tool.PwdString2Byte and then
		/// Crypto.EncodeExCSharp.
		/// </summary>
		public byte[] Pwd { get { return Impl.Crypto.EncodeExCSharp(Extend.Tool.PwdString2Byte(Password)); } }
		/// <summary>
		/// 操作员令牌
		/// </summary>
		public string UserToken { get; set; }
		/// <summary>
		/// 交易员代码
		/// </summary>
		public string TraderId { get; set; }

		#region 接口函数
        public int FunctionID
        {
            get
            {
                // Constant for every instance of this class.
                return 8106007;
            }
        }

        /// <summary>
        /// The nine AddField calls fix the layout, and the nine AddValue calls fill it by position,
        /// so a value written out of order ends up under another field's name.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            {
                packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
                packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
                packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
                packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                // password_type comes before password here, whereas 8106008 and 8106009 put it
                // after.
                packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
                packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
                packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("trader_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);

                packer.AddValue(this.OpBranchNo);
                packer.AddValue(this.OpEntrustWay);
                packer.AddValue(this.OpStation);
                packer.AddValue(this.BranchNo);
                packer.AddValue(this.OperatorNo);
                // The value order mirrors the declarations, so PasswordType precedes Pwd here as
                // well.
                packer.AddValue(this.PasswordType);
                packer.AddValue(this.Pwd);
                packer.AddValue(this.UserToken);
                packer.AddValue(this.TraderId);
            }
        }
		#endregion
	}
}
