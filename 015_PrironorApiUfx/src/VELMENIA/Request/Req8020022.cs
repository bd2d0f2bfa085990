/*
 * Describes one request of function 8020022, the smallest here, and packs it into a T2 packer:
 * eight fields are declared, then eight values are appended in the same order. Its only field
 * beyond the operator and password ones shared with the other requests is futu_code.
 */
namespace Prironor.Api.Ufx.VELMENIA.Request
{
    using Prironor.Api.Ufx.Comm;
    using Prironor.Api.Ufx.T2Conn;
    using Prironor.Api.Ufx.Extend;
    using Prironor.Api.Ufx.Impl;

    public class Req8020022 : IApiReq
    {
        /// <summary>
        /// Left out of the packed body.
        /// </summary>
        public int RequestID { get; set; }
        public int OpBranchNo { get; set; }
        public char OpEntrustWay { get; set; }
        public string OpStation { get; set; }
        public string OperatorNo { get; set; }
        public string Password { get; set; }
        public char PasswordType { get; set; }
        public string UserToken { get; set; }
        public string FutuCode { get; set; }
        /// <summary>
        /// Recomputed from Password on each read; this byte array is what fills the raw password
        /// field.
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
                return 8020022;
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
            "operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Raw field, filled by the encoded bytes of Pwd rather than by Password.
            packer.AddField(
            "password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField(
            "password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(
            "user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(
            "futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Value order mirrors the AddField order above, with password before password_type;
            // the two lists must be kept in step.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.OperatorNo);
            packer.AddValue(this.Pwd);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.FutuCode);
        }
    }
}
