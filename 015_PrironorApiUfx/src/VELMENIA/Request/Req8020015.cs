/*
 * Describes request 8020015 and packs it into a T2 packer as one record of 14 fields. InitParams
 * declares the names and types, then adds the values in matching order. It is the only request
 * here that has branch_no and trader_account but no trader_id, so operator_kind follows
 * trader_account directly. The query part is exchange_type, futu_code, entrust_bs, request_num and
 * position_str.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Request
{
	public class Req8020015 : IApiReq
	{
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 查询委托(可撤)周边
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
        /// 操作类型--UF2
        /// 查询附加功能不使用
        /// </summary>
        public char OperatorKind { get; set; } 

        /// <summary>
        /// 交易所类型 
        /// </summary>
        public string ExchangeType { get; set; } 

        /// <summary>
        /// 合约代码 
        /// </summary>
        public string FutuCode { get; set; } 

        /// <summary>
        /// 买卖方向
        /// 查询不使用
        /// </summary>
        public char EntrustBs { get; set; } 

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
            // Each read converts the current Password to bytes with Tool.PwdString2Byte and
            // encodes them with Crypto.EncodeExCSharp. The result goes into the TYPE_RAW password
            // field.
            get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); }
        }

		public int FunctionID {
			get {
                // Function number tied to the 14-field layout below. Reusing this class for
                // another number would send this layout under that number.
                return 8020015;
			}
		}

		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Fourteen declarations with the same two trailing arguments each. The only int fields
            // are op_branch_no, branch_no and request_num.
            packer.AddField("op_branch_no",T2PackerFieldType.TYPE_INT, 16000000,4);
            packer.AddField("op_entrust_way",T2PackerFieldType.TYPE_CHAR, 16000000,4);
            packer.AddField("op_station",T2PackerFieldType.TYPE_STRING, 16000000,4);
            packer.AddField("operator_no",T2PackerFieldType.TYPE_STRING, 16000000,4);
            packer.AddField("password",T2PackerFieldType.TYPE_RAW, 16000000,4);
            packer.AddField("user_token",T2PackerFieldType.TYPE_STRING, 16000000,4);
            packer.AddField("branch_no",T2PackerFieldType.TYPE_INT, 16000000,4);
            packer.AddField("trader_account",T2PackerFieldType.TYPE_STRING, 16000000,4);
            // operator_kind is ninth here because there is no trader_id field. Copying the layout
            // from Req8020014 would need trader_id added in both lists.
            packer.AddField("operator_kind",T2PackerFieldType.TYPE_CHAR, 16000000,4);
            packer.AddField("exchange_type",T2PackerFieldType.TYPE_STRING, 16000000,4);
            packer.AddField("futu_code",T2PackerFieldType.TYPE_STRING, 16000000,4);
            packer.AddField("entrust_bs",T2PackerFieldType.TYPE_CHAR, 16000000,4);
            packer.AddField("request_num",T2PackerFieldType.TYPE_INT, 16000000,4);
            packer.AddField("position_str",T2PackerFieldType.TYPE_STRING, 16000000,4);
            // Values are listed in declaration order. Each one pairs with the name at the same
            // position and nothing else links them.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(OperatorNo);
            packer.AddValue(Pwd);
            packer.AddValue(UserToken);
            packer.AddValue(BranchNo);
            packer.AddValue(TraderAccount);
            // Ninth value, pairing with operator_kind. It is sent even when left as '\0'.
            packer.AddValue(OperatorKind);
            packer.AddValue(ExchangeType);
            packer.AddValue(FutuCode);
            packer.AddValue(EntrustBs);
            packer.AddValue(RequestNum);
            // Last value, matching position_str, the last declared field.
            packer.AddValue(PositionStr);
        }
	}
}
