/*
 * Holds request 6500001, a combination order withdrawal. InitParams declares eight top-level
 * fields and appends their eight values in the same order. Here Pwd is a plain settable property,
 * so the caller assigns the bytes that get packed, and setting Password alone does not change
 * them.
 */
using System.Collections.Generic;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>  
    /// 组合委托撤单 
    /// </summary>  
    public class Req6500001: IApiReq
    {
        public int RequestID { get; set; }
        //操作员信息model
        public int OpBranchNo { get; set; }
        public char OpEntrustWay { get; set; }
        public string OpStation { get; set; }
        public string OperatorNo { get; set; }
        public char PasswordType { get; set; }
        /// <summary>
        /// Packed into the raw password field exactly as assigned; nothing in this class derives it
        /// from Password.
        /// </summary>
        public byte[] Pwd { get; set; }
        public string Password { get; set; }
        public string UserToken { get; set; }
        //发送信息

        public string BatchNo { get; set; }

        public int FunctionID { get { return  6500001; } }
        /// <summary>
        /// A public field rather than a property, set to an empty list by the constructor.
        /// </summary>
        public List<UfxComboWithdrawClob> ComClob;

        public Req6500001()
        {
            ComClob = new List<UfxComboWithdrawClob>();
        }

        /// <summary>
        /// Eight field declarations, then eight values in the same order, ending with batch_no.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("batch_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // 务必保证packer添加字段的顺序与打包发送的顺序一致
            
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(OperatorNo);
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            packer.AddValue(BatchNo);
        }
    }
}
