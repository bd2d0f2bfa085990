/*
 * Describes one request of function 8020023 and packs it into a T2 packer. Its ten fields and
 * their order match the 8020021 request exactly; only FunctionID differs. InitParams declares the
 * fields, then appends values in that same order.
 */
namespace Prironor.Api.Ufx.VELMENIA.Request
{
    using Prironor.Api.Ufx.Comm;
    using Prironor.Api.Ufx.T2Conn;
    using Prironor.Api.Ufx.Extend;
    using Prironor.Api.Ufx.Impl;

    public class Req8020023 : IApiReq
    {
        public int RequestID { get; set; }
        public int OpBranchNo { get; set; }
        public char OpEntrustWay { get; set; }
        public string OpStation { get; set; }
        public int BranchNo { get; set; }
        public string OperatorNo { get; set; }
        public string Password { get; set; }
        public char PasswordType { get; set; }
        public string UserToken { get; set; }
        public int RequestNum { get; set; }
        public string PositionStr { get; set; }
        /// <summary>
        /// Encoded bytes of Password, rebuilt on every read by Tool.PwdString2Byte and then
        /// Crypto.EncodeExCSharp.
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password));
            }
        }

        /// <summary>
        /// The only member whose value differs from the 8020021 request; the packed fields are the
        /// same.
        /// </summary>
        public int FunctionID
        {
            get
            {
                return 8020023;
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
            // password_type precedes password in this request, and the value list below keeps that
            // order.
            packer.AddField(
            "password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(
            "password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField(
            "user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(
            "request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(
            "position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // Ten values, one per declared field, in the same order; a mismatch in count or order
            // would put values under the wrong field names.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.OperatorNo);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.Pwd);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.RequestNum);
            packer.AddValue(this.PositionStr);
        }
    }
}
