/*
 * Describes request 8020018 and writes it into a T2 packer as one record of eleven fields. The
 * names, types and order are the same as Req8020011, and only the function number differs.
 * InitParams declares all eleven fields first, then adds the values in the same order. The
 * password field carries the encoded bytes from Pwd rather than the Password string.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Request
{
	public class Req8020018 : IApiReq
	{
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 查询可取/可用-主动接口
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
        /// 币种
        /// </summary>
        public string MoneyType { get; set; } 

        /// <summary>
        /// 操作类型
        /// </summary>
        public char OperatorKind { get; set; } 

        /// <summary>
        /// 交易帐户 
        /// </summary>
        public string TraderId { get; set; } 

        /// <summary>
        /// 交易密码
        /// </summary>
        public byte[] Pwd
        {
            // Computed on each read from Password through Tool.PwdString2Byte and
            // Crypto.EncodeExCSharp, so the packed bytes reflect Password as it stands when
            // InitParams runs.
            get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); }
        }

		public int FunctionID {
			get {
                // Distinguishes this request from Req8020011, since the packed record itself is
                // laid out the same way.
                return 8020018;
			}
		}

		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Declaration order: operator fields, password (raw bytes), token, branch, account,
            // money_type, operator_kind, trader_id. The value list below must keep this exact
            // sequence.
            packer.AddField("op_branch_no",T2PackerFieldType.TYPE_INT, 16000000,4);
            packer.AddField("op_entrust_way",T2PackerFieldType.TYPE_CHAR, 16000000,4);
            packer.AddField("op_station",T2PackerFieldType.TYPE_STRING, 16000000,4);
            packer.AddField("operator_no",T2PackerFieldType.TYPE_STRING, 16000000,4);
            packer.AddField("password",T2PackerFieldType.TYPE_RAW, 16000000,4);
            packer.AddField("user_token",T2PackerFieldType.TYPE_STRING, 16000000,4);
            packer.AddField("branch_no",T2PackerFieldType.TYPE_INT, 16000000,4);
            packer.AddField("trader_account",T2PackerFieldType.TYPE_STRING, 16000000,4);
            // money_type is a string field here, placed before operator_kind. In requests without
            // it, operator_kind sits elsewhere.
            packer.AddField("money_type",T2PackerFieldType.TYPE_STRING, 16000000,4);
            packer.AddField("operator_kind",T2PackerFieldType.TYPE_CHAR, 16000000,4);
            packer.AddField("trader_id",T2PackerFieldType.TYPE_STRING, 16000000,4);
            // Each value lines up by position with the declaration of the same index above, and
            // each AddValue overload follows the property's C# type.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(OperatorNo);
            // Fifth value, matching the fifth declared field, password (TYPE_RAW). Pwd is
            // evaluated here.
            packer.AddValue(Pwd);
            packer.AddValue(UserToken);
            packer.AddValue(BranchNo);
            packer.AddValue(TraderAccount);
            packer.AddValue(MoneyType);
            packer.AddValue(OperatorKind);
            // trader_id is the last declared field and the last value.
            packer.AddValue(TraderId);
        }
	}
}
