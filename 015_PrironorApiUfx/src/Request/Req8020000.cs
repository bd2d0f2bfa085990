/*
 * Holds the parameters of operator login request 8020000 and writes them into a T2 packer: eleven
 * typed fields first, then their eleven values in the same order. The password is sent as raw
 * bytes that Pwd computes from Password each time it is read. Unlike the trading requests, no
 * user_token or operator_no field is packed here.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    ///<summary>操作员登录</summary>
    public class Req8020000 : IApiReq
    {
        public int RequestID { get; set; }
        //操作员信息model
        public int OpBranchNo { get; set; }
        public char OpEntrustWay { get; set; }
        public string OpStation { get; set; }
        //发送信息
        public int BranchNo { get; set; }
        public char InputContent { get; set; }
        public string AccountContent { get; set; }
        public char PasswordType { get; set; }
        /// <summary>
        /// Reached through the Impl namespace prefix. It is recomputed from Password on every read,
        /// so Password must be set before packing.
        /// </summary>
        public byte[] Pwd { get { return Impl.Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); } }
        public string Password { get; set; }
        public string AuthKey { get; set; }
        public string AuthBindStation { get; set; }
        public char AuthProductType { get; set; }
        /// <summary>
        /// A fixed function number with no setter.
        /// </summary>
        public int FunctionID { get { return 8020000; } }
        /// <summary>
        /// password_type is declared before password, so the PasswordType value must be appended
        /// before Pwd. The order of the value calls must follow the AddField list exactly.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("input_content", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("account_content", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("auth_key", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("auth_bind_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("auth_product_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);

            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(InputContent);
            packer.AddValue(AccountContent);
            packer.AddValue(PasswordType);
            // The raw password bytes are produced here by reading Pwd.
            packer.AddValue(Pwd);
            packer.AddValue(AuthKey);
            packer.AddValue(AuthBindStation);
            // auth_product_type is the last declared field, so its value is appended last.
            packer.AddValue(AuthProductType);
        }
    }
}
