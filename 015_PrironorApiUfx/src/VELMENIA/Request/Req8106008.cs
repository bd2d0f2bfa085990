/*
 * Holds the parameters of a subnet client funds query and packs them into a T2 packer. InitParams
 * declares 12 typed fields and then adds one value for each, in the same order. Unlike the trading
 * unit requests, it sends password_type and carries no branch_no or trader_account. FunctionID
 * returns 8106008, and RequestID is not packed.
 */
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Request
{
    /// <summary>
    /// 子网客户资金查询
    /// </summary>
	public class Req8106008 : IApiReq
	{

		#region 请求参数

		/// <summary>
		/// InitParams never reads this value.
		/// </summary>
		public int RequestID { get; set; }

		public int OpBranchNo { get; set; }

		public char OpEntrustWay { get; set; }

		public string OpStation { get; set; }

		public string OperatorNo { get; set; }

		public string Password { get; set; }

		/// <summary>
		/// Packed right after the encoded password bytes as the TYPE_CHAR field password_type.
		/// </summary>
		public char PasswordType { get; set; }

		public string UserToken { get; set; }

		public string ExchangeType { get; set; }

		public string FutuCode { get; set; }

		public char FutuProductType { get; set; }

		public int RequestNum { get; set; }

		public string PositionStr { get; set; }
        
		#endregion

		#region Property

		/// <summary>
		/// Encodes Password afresh at each read through Tool.PwdString2Byte and then
		/// Crypto.EncodeExCSharp.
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
				return 8106008;
			}
		}

		#endregion

		// 约束性调用
		public void InitParams (IT2Packer packer, IT2DataHandler t2 = null)
		{
			// Every field is declared before any value is added. The value list below must keep
			// this exact order.
			packer.AddField ("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField ("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField ("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField ("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// TYPE_RAW because the value added for it is the byte array from Pwd.
			packer.AddField ("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField ("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField ("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField ("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField ("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField ("futu_product_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField ("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField ("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);

			// 设置打包字段
			packer.AddValue (this.OpBranchNo);
			// Values bind to fields by position. Pwd and PasswordType fill the fifth and sixth
			// slots, which match password and password_type.
			packer.AddValue (this.OpEntrustWay);
			packer.AddValue (this.OpStation);
			packer.AddValue (this.OperatorNo);
			packer.AddValue (this.Pwd);
			packer.AddValue (this.PasswordType);
			packer.AddValue (this.UserToken);
			packer.AddValue (this.ExchangeType);
			packer.AddValue (this.FutuCode);
			packer.AddValue (this.FutuProductType);
			packer.AddValue (this.RequestNum);
			packer.AddValue (this.PositionStr);
		}
	}
}
