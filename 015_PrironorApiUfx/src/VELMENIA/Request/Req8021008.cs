/*
 * Describes one request of function 8021008 and packs it into a T2 packer. Besides the shared
 * operator, branch and password fields, it carries trader_id, ptcombi_no and prod_account ahead of
 * request_num and position_str. Thirteen fields are declared and thirteen values appended in
 * matching order. Here user_token comes after ptcombi_no rather than directly after password_type.
 */
namespace Prironor.Api.Ufx.VELMENIA.Request
{
    using Prironor.Api.Ufx.Comm;
    using Prironor.Api.Ufx.T2Conn;
    using Prironor.Api.Ufx.Extend;
    using Prironor.Api.Ufx.Impl;

    public class Req8021008 : IApiReq
    {
        /// <summary>
        /// InitParams never packs this value.
        /// </summary>
        public int RequestID { get; set; }
        public int OpBranchNo { get; set; }
        public char OpEntrustWay { get; set; }
        public string OpStation { get; set; }
        public int BranchNo { get; set; }
        public string OperatorNo { get; set; }
        public string Password { get; set; }
        public char PasswordType { get; set; }
        public string TraderId { get; set; }
        public string PtcombiNo { get; set; }
        public string UserToken { get; set; }
        public string ProdAccount { get; set; }
        public int RequestNum { get; set; }
        public string PositionStr { get; set; }
        /// <summary>
        /// Computed on demand: each read converts Password with Tool.PwdString2Byte and encodes it
        /// with Crypto.EncodeExCSharp.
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
                return 8021008;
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
            // Raw field holding Pwd's bytes; password is declared before password_type in this
            // request.
            packer.AddField(
            "password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField(
            "password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(
            "trader_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(
            "ptcombi_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // user_token is declared after trader_id and ptcombi_no here, so its value is appended
            // after theirs too.
            packer.AddField(
            "user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(
            "prod_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(
            "request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(
            "position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // Thirteen values in field order: BranchNo is fourth, Pwd sixth as encoded bytes, and
            // RequestNum and PositionStr come last.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.OperatorNo);
            packer.AddValue(this.Pwd);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.TraderId);
            packer.AddValue(this.PtcombiNo);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.ProdAccount);
            packer.AddValue(this.RequestNum);
            packer.AddValue(this.PositionStr);
        }
    }
}
