/*
 * Holds the parameters of a trading unit exercise-freeze query and packs them into a T2 packer.
 * InitParams declares 14 typed fields and then appends the matching values in the same order.
 * Password reaches the packer only through the encoded bytes from Pwd. FunctionID returns 8106004,
 * and RequestID is not packed.
 */
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Request
{
    /// <summary>
    /// 交易单元行权冻结查询
    /// </summary>
	public class Req8106004 : IApiReq
	{


		#region 请求参数

		/// <summary>
		/// Not among the packed fields; InitParams ignores it.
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

		public string TraderId { get; set; }

		public string ExchangeType { get; set; }

		public string FutuCode { get; set; }

		public char EntrustBs { get; set; }

		public int RequestNum { get; set; }

		public string PositionStr { get; set; }
        
		#endregion

		#region Property

		/// <summary>
		/// Re-encodes Password on every read with Tool.PwdString2Byte followed by
		/// Crypto.EncodeExCSharp.
		/// </summary>
		public byte[] Pwd {
			get {
				return Crypto.EncodeExCSharp (Tool.PwdString2Byte (this.Password));
			}
		}

		/// <summary>
		/// Constant request number, matching the number in the class name.
		/// </summary>
		public int FunctionID {
			get {
				return 8106004;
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
			packer.AddField ("trader_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField ("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField ("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField ("entrust_bs", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField ("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField ("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);

			// 设置打包字段
			packer.AddValue (this.OpBranchNo);
			// Each value pairs with a field by position. This list mirrors the 14 declarations
			// above, so the two lists must change together.
			packer.AddValue (this.OpEntrustWay);
			packer.AddValue (this.OpStation);
			packer.AddValue (this.OperatorNo);
			packer.AddValue (this.Pwd);
			packer.AddValue (this.UserToken);
			packer.AddValue (this.BranchNo);
			packer.AddValue (this.TraderAccount);
			packer.AddValue (this.TraderId);
			packer.AddValue (this.ExchangeType);
			packer.AddValue (this.FutuCode);
			packer.AddValue (this.EntrustBs);
			packer.AddValue (this.RequestNum);
			packer.AddValue (this.PositionStr);
		}
	}
}
