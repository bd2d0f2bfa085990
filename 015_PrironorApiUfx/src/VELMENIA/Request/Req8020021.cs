/*
 * Describes one request of function 8020021 and packs it into a T2 packer. InitParams declares ten
 * fields, then appends the ten property values in the same order, so position alone ties each
 * value to its field. Unlike 8020020, password_type comes before password here.
 */
namespace Prironor.Api.Ufx.VELMENIA.Request
{
    using Prironor.Api.Ufx.Comm;
    using Prironor.Api.Ufx.T2Conn;
    using Prironor.Api.Ufx.Extend;
    using Prironor.Api.Ufx.Impl;

    public class Req8020021 : IApiReq
    {
        /// <summary>
        /// Not packed; InitParams ignores it.
        /// </summary>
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
        /// Encodes Password afresh on each read via Tool.PwdString2Byte and Crypto.EncodeExCSharp;
        /// InitParams reads it once while packing.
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
                // Fixed at 8020021 for every instance.
                return 8020021;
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
            // Here password_type is declared ahead of password, and the AddValue calls below
            // follow that same order.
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

            // Ten values for the ten fields above, in declaration order. BranchNo sits fourth,
            // after OpStation, matching the branch_no field.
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
