/*
 * Holds the parameters of one order query and writes them into a T2 packer. A caller fills the
 * properties and then calls InitParams, which first declares 25 named, typed fields and then
 * appends one value for each field in the same order. The password is packed as the byte array
 * from Pwd, not as the Password string. FunctionID returns the fixed number 8106001 that
 * identifies this request type, and RequestID is kept on the object but is not packed.
 */
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Request
{
    /// <summary>
    /// 委托单查询
    /// </summary>
	public class Req8106001 : IApiReq
	{

		#region 请求参数

		/// <summary>
		/// InitParams never reads this value, so it does not reach the packer.
		/// </summary>
		public int RequestID { get; set; }

		public int OpBranchNo { get; set; }

		public char OpEntrustWay { get; set; }

		public string OpStation { get; set; }

		public string OperatorNo { get; set; }

		public char OperatorKind { get; set; }

		/// <summary>
		/// Kept as plain text on the object; InitParams packs the encoded bytes from Pwd instead of
		/// this string.
		/// </summary>
		public string Password { get; set; }

		public string UserToken { get; set; }

		public int BranchNo { get; set; }

		public string TraderAccount { get; set; }

		public string TraderId { get; set; }

		public string ExchangeType { get; set; }

		public string FutuCode { get; set; }

		public string EnEntrustStatus { get; set; }

		public char SortDirection { get; set; }

		public int EntrustNo { get; set; }

		public char EntrustType { get; set; }

		public int RequestNum { get; set; }

		public string PositionStr { get; set; }

		public int DirectNo { get; set; }

		public string ArbitCode { get; set; }

		public char WeaveType { get; set; }

		public char RetransType { get; set; }

		public int EntrustSerialNo { get; set; }

		public string PtcombiNo { get; set; }

		public int InitDate { get; set; }

		#endregion

		#region Property

		/// <summary>
		/// Recomputed on every read: Tool.PwdString2Byte turns Password into bytes, and
		/// Crypto.EncodeExCSharp encodes them. Nothing is cached, so a later change to Password
		/// shows up at the next read.
		/// </summary>
		public byte[] Pwd {
			get {
				return Crypto.EncodeExCSharp (Tool.PwdString2Byte (this.Password));
			}
		}

		/// <summary>
		/// A constant that matches the number in the class name; changing it changes which request
		/// type this object identifies as.
		/// </summary>
		public int FunctionID {
			get {
				return 8106001;
			}
		}

        #endregion

		// 约束性调用
		public void InitParams (IT2Packer packer, IT2DataHandler t2 = null)
		{
			// 初始化打包字段
			packer.AddField ("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			// All fields are declared before any value is added. The C# type of each property
			// decides its field type: char maps to TYPE_CHAR, int to TYPE_INT and string to
			// TYPE_STRING. If a property's type changes, its declared field type must change with
			// it.
			packer.AddField ("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField ("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField ("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField ("operator_kind", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			// Declared TYPE_RAW because its value is the byte array from Pwd, not a string.
			packer.AddField ("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField ("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField ("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField ("trader_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField ("trader_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField ("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField ("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField ("en_entrust_status", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField ("sort_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField ("entrust_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField ("entrust_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField ("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField ("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField ("direct_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField ("arbit_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField ("weave_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField ("retrans_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField ("entrust_serial_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField ("ptcombi_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField ("init_date", T2PackerFieldType.TYPE_INT, 16000000, 4);

			// 设置打包字段
			packer.AddValue (this.OpBranchNo);
			// AddValue takes no field name, so values can only pair with fields by position. This
			// list follows the AddField list one for one. Any field that is added, removed or
			// moved above needs the same change here, or every later value lands under the wrong
			// field.
			packer.AddValue (this.OpEntrustWay);
			packer.AddValue (this.OpStation);
			packer.AddValue (this.OperatorNo);
			packer.AddValue (this.OperatorKind);
			// Reads Pwd, which runs the encoding once for this call and packs the bytes rather
			// than Password.
			packer.AddValue (this.Pwd);
			packer.AddValue (this.UserToken);
			packer.AddValue (this.BranchNo);
			packer.AddValue (this.TraderAccount);
			packer.AddValue (this.TraderId);
			packer.AddValue (this.ExchangeType);
			packer.AddValue (this.FutuCode);
			packer.AddValue (this.EnEntrustStatus);
			packer.AddValue (this.SortDirection);
			packer.AddValue (this.EntrustNo);
			packer.AddValue (this.EntrustType);
			packer.AddValue (this.RequestNum);
			packer.AddValue (this.PositionStr);
			packer.AddValue (this.DirectNo);
			packer.AddValue (this.ArbitCode);
			packer.AddValue (this.WeaveType);
			packer.AddValue (this.RetransType);
			packer.AddValue (this.EntrustSerialNo);
			packer.AddValue (this.PtcombiNo);
			packer.AddValue (this.InitDate);
		}
	}
}
