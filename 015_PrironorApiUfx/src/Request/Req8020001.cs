/*
 * Holds request 8020001, which changes a password, and writes nine typed fields into a T2 packer
 * followed by their nine values in the same order. The current password is sent as raw encoded
 * bytes through Pwd, and the new password is sent as a string field.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;
namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 修改密码
    /// </summary>
    public class Req8020001:IApiReq
    {

        public int RequestID { get; set; }
        //操作员信息model 
        public int OpBranchNo { get; set; }
        public char OpEntrustWay { get; set; }
        public string OpStation { get; set; }
        //发送信息
        //营业部代码
        public int BranchNo { get; set; }
        public string OperatorNo { get; set; }
        //密码类别
        public char PasswordType { get; set; }
        //校验使用的用户密码
        public string Password { get; set; }
        /// <summary>
        /// Encodes the current Password on each read, using the same Tool and Crypto chain as the
        /// other requests.
        /// </summary>
        public byte[] Pwd { get { return Impl.Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); } }
        //交易标识
        public string UserToken { get; set; }
        //设置的新交易密码
        public string NewPassword { get; set; }
        public int FunctionID { get { return 8020001; } }
        /// <summary>
        /// Nine declarations, then nine values in matching order: operator fields, branch and
        /// operator number, password type, encoded password, token, new password.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("new_password", T2PackerFieldType.TYPE_STRING, 16000000, 4);


            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(OperatorNo);
            packer.AddValue(PasswordType);
            // Pwd is read here, so Password must already be set.
            packer.AddValue(Pwd);
            packer.AddValue(UserToken);
            // new_password is declared last, so its value is appended last.
            packer.AddValue(NewPassword);
        }
    }
}
