/*
 * Describes one request of function 8020020 and writes it into a T2 packer. A caller fills the
 * public properties and then calls InitParams. InitParams first declares thirteen fields, then
 * appends thirteen values in the same order, so each value lands in the field declared at the same
 * position. The password travels as the encoded bytes from Pwd, not as the plain Password string.
 */
namespace Prironor.Api.Ufx.VELMENIA.Request
{
    using Prironor.Api.Ufx.Comm;
    using Prironor.Api.Ufx.T2Conn;
    using Prironor.Api.Ufx.Extend;
    using Prironor.Api.Ufx.Impl;

    public class Req8020020 : IApiReq
    {
        /// <summary>
        /// RequestID is not among the packed fields; InitParams never reads it.
        /// </summary>
        public int RequestID { get; set; }
        public int OpBranchNo { get; set; }
        public char OpEntrustWay { get; set; }
        public string OpStation { get; set; }
        public string OperatorNo { get; set; }
        public string Password { get; set; }
        public char PasswordType { get; set; }
        public string UserToken { get; set; }
        public string ExchangeType { get; set; }
        public string FutuCode { get; set; }
        public string SecondCode { get; set; }
        public string ArbitCode { get; set; }
        public int RequestNum { get; set; }
        public string PositionStr { get; set; }
        /// <summary>
        /// Rebuilt on every read: Tool.PwdString2Byte turns Password into bytes and
        /// Crypto.EncodeExCSharp encodes them. Nothing is cached, so a change to Password shows up
        /// on the next read.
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
                return 8020020;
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
            // Declared as raw because the value appended for it is the byte array from Pwd.
            packer.AddField(
            "password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField(
            "password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(
            "user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(
            "exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(
            "futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(
            "second_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(
            "arbit_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(
            "request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField(
            "position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // Values follow field order exactly. Adding, removing or moving a field means moving
            // its AddValue call to the same position; otherwise later values shift into the wrong
            // fields.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.OperatorNo);
            packer.AddValue(this.Pwd);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.ExchangeType);
            packer.AddValue(this.FutuCode);
            packer.AddValue(this.SecondCode);
            packer.AddValue(this.ArbitCode);
            packer.AddValue(this.RequestNum);
            packer.AddValue(this.PositionStr);
        }
    }
}
