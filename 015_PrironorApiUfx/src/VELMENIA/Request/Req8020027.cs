/*
 * Describes one request of function 8020027 and packs it into a T2 packer. Besides the operator,
 * branch and password fields, it carries trader_account. InitParams declares nine fields and then
 * appends nine values in the same order, with password_type ahead of password.
 */
namespace Prironor.Api.Ufx.VELMENIA.Request
{
    using Prironor.Api.Ufx.Comm;
    using Prironor.Api.Ufx.T2Conn;
    using Prironor.Api.Ufx.Extend;
    using Prironor.Api.Ufx.Impl;

    public class Req8020027 : IApiReq
    {
        /// <summary>
        /// Not part of the packed body.
        /// </summary>
        public int RequestID { get; set; }
        public int OpBranchNo { get; set; }
        public char OpEntrustWay { get; set; }
        public string OpStation { get; set; }
        public int BranchNo { get; set; }
        public string OperatorNo { get; set; }
        public char PasswordType { get; set; }
        public string Password { get; set; }
        public string UserToken { get; set; }
        public string TraderAccount { get; set; }
        /// <summary>
        /// Encoded on every read from Password through Tool.PwdString2Byte and
        /// Crypto.EncodeExCSharp.
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password));
            }
        }

        public int FunctionID
        {
            get
            {
                return 8020027;
            }
        }

        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            packer.AddField(
            "op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(
            "op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(
            "op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(
            "branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(
            "operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // password_type is declared before password here. This matches the order of the
            // property declarations above and of the AddValue calls below.
            packer.AddField(
            "password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(
            "password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField(
            "user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(
            "trader_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // Positional values for the nine fields; TraderAccount comes last, matching
            // trader_account, the last field declared.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.OperatorNo);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.Pwd);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.TraderAccount);
        }
    }
}
