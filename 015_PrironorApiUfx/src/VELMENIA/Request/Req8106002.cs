/*
 * Holds the parameters of a batch order query and packs them into a T2 packer in two passes.
 * InitParams first declares 18 typed fields and then adds one value per field in the same
 * sequence. Pwd supplies the encoded password bytes, and FunctionID returns the fixed number
 * 8106002. RequestID stays on the object and is not written to the packer.
 */
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Request
{
    /// <summary>
    /// 批量委托单查询
    /// </summary>
	public class Req8106002 : IApiReq
	{

		#region 请求参数

		/// <summary>
		/// Not read by InitParams, so it is not part of the packed request.
		/// </summary>
		public int RequestID { get; set; }

		public int OpBranchNo { get; set; }

		public char OpEntrustWay { get; set; }

		public string OpStation { get; set; }

		public string OperatorNo { get; set; }

		public char OperatorKind { get; set; }

		public string Password { get; set; }

		public string UserToken { get; set; }

		public int BranchNo { get; set; }

		public string TraderAccount { get; set; }

		public string TraderId { get; set; }

		public string ExchangeType { get; set; }

		public string FutuCode { get; set; }

		public char SortDirection { get; set; }

		public int RequestNum { get; set; }

		public string PositionStr { get; set; }

		public char RetransType { get; set; }

		/// <summary>
		/// Packed as business_serial_no; this request has no entrust_serial_no field, unlike
		/// Req8106001.
		/// </summary>
		public int BusinessSerialNo { get; set; }

		public string PtcombiNo { get; set; }

		#endregion
        
        #region Property

        /// <summary>
        /// Encodes the current Password through Tool.PwdString2Byte and then Crypto.EncodeExCSharp
        /// on every read, with no caching.
        /// </summary>
        public byte[] Pwd {
			get {
				return Crypto.EncodeExCSharp (Tool.PwdString2Byte (this.Password));
			}
		}

		/// <summary>
		/// Fixed request number; it matches the number in the class name.
		/// </summary>
		public int FunctionID {
			get {
				return 8106002;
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
			packer.AddField ("operator_kind", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			// TYPE_RAW because it carries the byte array from Pwd.
			packer.AddField ("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField ("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField ("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField ("trader_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField ("trader_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField ("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField ("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField ("sort_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField ("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField ("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField ("retrans_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField ("business_serial_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField ("ptcombi_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);

			// 设置打包字段
			packer.AddValue (this.OpBranchNo);
			// Values pair with the fields above by position, because AddValue carries no name.
			// Keep this sequence in the same order as the AddField list.
			packer.AddValue (this.OpEntrustWay);
			packer.AddValue (this.OpStation);
			packer.AddValue (this.OperatorNo);
			packer.AddValue (this.OperatorKind);
			// Packs the encoded bytes from Pwd; Password itself is never sent.
			packer.AddValue (this.Pwd);
			packer.AddValue (this.UserToken);
			packer.AddValue (this.BranchNo);
			packer.AddValue (this.TraderAccount);
			packer.AddValue (this.TraderId);
			packer.AddValue (this.ExchangeType);
			packer.AddValue (this.FutuCode);
			packer.AddValue (this.SortDirection);
			packer.AddValue (this.RequestNum);
			packer.AddValue (this.PositionStr);
			packer.AddValue (this.RetransType);
			packer.AddValue (this.BusinessSerialNo);
			packer.AddValue (this.PtcombiNo);
		}
	}
}
