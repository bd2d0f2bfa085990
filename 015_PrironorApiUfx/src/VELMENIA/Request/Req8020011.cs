/*
 * Describes request 8020011 and writes it into a T2 packer as one record of eleven named fields.
 * The caller sets the properties and then calls InitParams. InitParams declares every field name
 * and type first, then adds the values in the same sequence, so the Nth value sits under the Nth
 * name. The password never goes out as the Password text. InitParams reads Pwd, which turns
 * Password into bytes and encodes them.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Request
{
	public class Req8020011 : IApiReq
	{
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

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
        /// 会话号 
        /// </summary>
        public string UserToken { get; set; } 

        /// <summary>
        /// 营业部代码 
        /// </summary>
        public int BranchNo { get; set; } 

        /// <summary>
        /// 客户号 
        /// </summary>
        public string TraderAccount { get; set; } 

        /// <summary>
        /// 币种
        /// </summary>
        public string MoneyType { get; set; } 

        /// <summary>
        /// 操作员类型-UF1
        /// </summary>
        public char OperatorKind { get; set; } 

        /// <summary>
        /// 资金帐号 
        /// </summary>
        public string TraderId { get; set; } 

        /// <summary>
        /// 交易密码
        /// </summary>
        public byte[] Pwd
        {
            // Recomputed from the current Password on every read, with nothing cached. Changing
            // Password after InitParams has run does not alter bytes already handed to the packer.
            get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); }
        }

		public int FunctionID {
			get {
                // This constant is all that separates this request from Req8020018, whose packed
                // names, types and order are identical.
                return 8020011;
			}
		}

		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Each declared type matches the C# type of the property added at the same position:
            // TYPE_INT for int, TYPE_CHAR for char, TYPE_STRING for string, and TYPE_RAW for the
            // Pwd byte array. RequestID is not among the packed fields.
            packer.AddField("op_branch_no",T2PackerFieldType.TYPE_INT, 16000000,4);
            packer.AddField("op_entrust_way",T2PackerFieldType.TYPE_CHAR, 16000000,4);
            packer.AddField("op_station",T2PackerFieldType.TYPE_STRING, 16000000,4);
            packer.AddField("operator_no",T2PackerFieldType.TYPE_STRING, 16000000,4);
            packer.AddField("password",T2PackerFieldType.TYPE_RAW, 16000000,4);
            packer.AddField("user_token",T2PackerFieldType.TYPE_STRING, 16000000,4);
            packer.AddField("branch_no",T2PackerFieldType.TYPE_INT, 16000000,4);
            packer.AddField("trader_account",T2PackerFieldType.TYPE_STRING, 16000000,4);
            packer.AddField("money_type",T2PackerFieldType.TYPE_STRING, 16000000,4);
            packer.AddField("operator_kind",T2PackerFieldType.TYPE_CHAR, 16000000,4);
            packer.AddField("trader_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Values must follow the AddField order exactly. Adding, removing or moving a field
            // means making the same change in both lists, or values land under the wrong names.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(OperatorNo);
            packer.AddValue(Pwd);
            packer.AddValue(UserToken);
            packer.AddValue(BranchNo);
            packer.AddValue(TraderAccount);
            packer.AddValue(MoneyType);
            packer.AddValue(OperatorKind);
            packer.AddValue(TraderId);
        }
	}
}
