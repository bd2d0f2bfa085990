/*
 * Holds the parameters of a trading unit funds query and packs them into a T2 packer. InitParams
 * declares 10 typed fields and then appends the values in the same order. In this request
 * operator_kind is the last field, not the fifth as in Req8106001. Pwd encodes Password,
 * FunctionID returns 8106010, and RequestID is not packed.
 */
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Request
{
    /// <summary>
    /// 交易单元资金查询
    /// </summary>
	public class Req8106010 : IApiReq
	{

		#region 请求参数

		/// <summary>
		/// InitParams does not read this property.
		/// </summary>
		public int RequestID { get; set; }

		public int OpBranchNo { get; set; }

		public char OpEntrustWay { get; set; }

		public string OpStation { get; set; }

		public string OperatorNo { get; set; }

		public string Password { get; set; }

		public string UserToken { get; set; }

		public int BranchNo { get; set; }

		public string TraderAccount { get; set; }

		/// <summary>
		/// Packed as a string field, money_type.
		/// </summary>
		public string MoneyType { get; set; }

		public char OperatorKind { get; set; }

		#endregion

        #region Property

        /// <summary>
        /// Re-encodes Password on every read through Tool.PwdString2Byte and Crypto.EncodeExCSharp.
        /// </summary>
        public byte[] Pwd {
			get {
				return Crypto.EncodeExCSharp (Tool.PwdString2Byte (this.Password));
			}
		}

		/// <summary>
		/// Fixed request number, equal to the number in the class name.
		/// </summary>
		public int FunctionID {
			get {
				return 8106010;
			}
		}

        #endregion

		// 约束性调用
		public void InitParams (IT2Packer packer, IT2DataHandler t2 = null)
		{
			// 初始化打包字段
			packer.AddField ("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField ("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField ("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField ("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// TYPE_RAW because its value is the byte array from Pwd.
			packer.AddField ("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField ("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField ("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField ("trader_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField ("money_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField ("operator_kind", T2PackerFieldType.TYPE_CHAR, 16000000, 4);

			// 设置打包字段
			packer.AddValue (this.OpBranchNo);
			// Values bind by position, so OperatorKind has to come last here to match the last
			// declared field, operator_kind.
			packer.AddValue (this.OpEntrustWay);
			packer.AddValue (this.OpStation);
			packer.AddValue (this.OperatorNo);
			packer.AddValue (this.Pwd);
			packer.AddValue (this.UserToken);
			packer.AddValue (this.BranchNo);
			packer.AddValue (this.TraderAccount);
			packer.AddValue (this.MoneyType);
			packer.AddValue (this.OperatorKind);
		}
	}
}
