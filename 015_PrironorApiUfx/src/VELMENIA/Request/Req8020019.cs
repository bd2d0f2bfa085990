/*
 * Describes request 8020019 and packs it into a T2 packer as one record of twelve fields.
 * InitParams declares names and types and then adds values in the same order. The layout carries
 * no branch_no, trader_account, trader_id or operator_kind. In their place it has password_type, a
 * char packed straight after the encoded password, followed by user_token and the query fields
 * exchange_type, futu_code, futu_product_type, request_num and position_str.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Request
{
	public class Req8020019 : IApiReq
	{
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 账单-资产查询（动态库重构之前）
        /// </summary>
        public int OpBranchNo { get; set; } 

        /// <summary>
        /// 委托方式 
        /// </summary>
        public char OpEntrustWay { get; set; } 

        /// <summary>
        /// 站点地址 
        /// </summary>
        public string OpStation { get; set; } 

        /// <summary>
        /// 操作员 
        /// </summary>
        public string OperatorNo { get; set; } 

        /// <summary>
        /// 交易密码
        /// </summary>
        public string Password { get; set; } 

        /// <summary>
        /// 密码类别 
        /// </summary>
        public char PasswordType { get; set; } 

        /// <summary>
        /// 会话号 
        /// </summary>
        public string UserToken { get; set; } 

        /// <summary>
        /// 交易所类型 
        /// </summary>
        public string ExchangeType { get; set; } 

        /// <summary>
        /// 合约代码 
        /// </summary>
        public string FutuCode { get; set; } 

        /// <summary>
        /// 期货品种类别
        /// </summary>
        public char FutuProductType { get; set; } 

        /// <summary>
        /// 请求行数
        /// </summary>
        public int RequestNum { get; set; } 

        /// <summary>
        /// 请求位置 
        /// </summary>
        public string PositionStr { get; set; } 

        /// <summary>
        /// 交易密码
        /// </summary>
        public byte[] Pwd
        {
            // Derived on each read from Password via Tool.PwdString2Byte and
            // Crypto.EncodeExCSharp. The packer receives these bytes, never the plain string.
            get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); }
        }

		public int FunctionID {
			get {
                // Function number bound to the twelve-field layout below.
                return 8020019;
			}
		}

		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Twelve declarations, each with the same two trailing arguments. The int fields are
            // op_branch_no and request_num.
            packer.AddField("op_branch_no",T2PackerFieldType.TYPE_INT, 16000000,4);
            packer.AddField("op_entrust_way",T2PackerFieldType.TYPE_CHAR, 16000000,4);
            packer.AddField("op_station",T2PackerFieldType.TYPE_STRING, 16000000,4);
            packer.AddField("operator_no",T2PackerFieldType.TYPE_STRING, 16000000,4);
            packer.AddField("password",T2PackerFieldType.TYPE_RAW, 16000000,4);
            // password_type sits between password and user_token. Its value must be added at the
            // same sixth position, right after Pwd.
            packer.AddField("password_type",T2PackerFieldType.TYPE_CHAR, 16000000,4);
            packer.AddField("user_token",T2PackerFieldType.TYPE_STRING, 16000000,4);
            packer.AddField("exchange_type",T2PackerFieldType.TYPE_STRING, 16000000,4);
            packer.AddField("futu_code",T2PackerFieldType.TYPE_STRING, 16000000,4);
            // futu_product_type is a char field and appears in this request only.
            packer.AddField("futu_product_type",T2PackerFieldType.TYPE_CHAR, 16000000,4);
            packer.AddField("request_num",T2PackerFieldType.TYPE_INT, 16000000,4);
            packer.AddField("position_str",T2PackerFieldType.TYPE_STRING, 16000000,4);
            // Values follow the declaration order one for one. Inserting a field in only one list
            // would shift every later value under the wrong name.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(OperatorNo);
            packer.AddValue(Pwd);
            // Sixth value, paired with password_type. An unset value is sent as '\0'.
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            packer.AddValue(ExchangeType);
            packer.AddValue(FutuCode);
            packer.AddValue(FutuProductType);
            packer.AddValue(RequestNum);
            // position_str closes both lists.
            packer.AddValue(PositionStr);
        }
	}
}
