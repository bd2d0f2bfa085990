/*
 * Describes one request for function 8106009 and writes it into a T2 packer. It follows the
 * 8106008 layout and adds second_code and arbit_code between futu_code and request_num, for
 * thirteen fields. InitParams declares all fields and then appends one value per field in the same
 * order. The password is packed as raw encoded bytes taken from the Pwd getter.
 */
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;



namespace Prironor.Api.Ufx.Request
{
	public class Req8106009 : IApiReq
	{
		/// <summary>
		/// 交易市场
		/// </summary>
		public string ExchangeType { get; set; }
		/// <summary>
		/// 标的代码
		/// </summary>
		public string FutuCode { get; set; }
		/// <summary>
		/// 第二标的
		/// </summary>
		public string SecondCode { get; set; }
		/// <summary>
		/// 套利代码
		/// </summary>
		public string ArbitCode { get; set; }
		/// <summary>
		/// 申报数量
		/// </summary>
		public int RequestNum { get; set; }
		/// <summary>
		/// 持仓明细串
		/// </summary>
		public string PositionStr { get; set; }

		/// <summary>
		/// Kept on the object; InitParams does not pack it.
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
		/// Each read converts Password with Tool.PwdString2Byte and encodes it with
		/// Crypto.EncodeExCSharp; the bytes are never cached.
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
                return 8106009;
            }
        }

        /// <summary>
        /// Thirteen declarations followed by thirteen positional values; any change must touch both
        /// lists at the same index.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            {
                packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
                packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
                packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
                packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
                packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                // second_code and arbit_code are the two fields 8106009 adds to the 8106008
                // layout; their values, SecondCode and ArbitCode, fill the matching positions
                // below.
                packer.AddField("second_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("arbit_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
                packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);

                // Values follow the declaration order exactly.
                packer.AddValue(this.OpBranchNo);
                packer.AddValue(this.OpEntrustWay);
                packer.AddValue(this.OpStation);
                packer.AddValue(this.OperatorNo);
                packer.AddValue(this.Pwd);
                packer.AddValue(this.PasswordType);
                packer.AddValue(this.UserToken);
                packer.AddValue(this.ExchangeType);
                packer.AddValue(this.FutuCode);
                // SecondCode is the tenth value and fills second_code, the tenth declared field.
                packer.AddValue(this.SecondCode);
                packer.AddValue(this.ArbitCode);
                packer.AddValue(this.RequestNum);
                packer.AddValue(this.PositionStr);
            }
        }
		#endregion
	}
}
