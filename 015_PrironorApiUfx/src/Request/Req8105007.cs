/*
 * Builds request 8105007, the shortest of these layouts at thirteen fields. It keeps the operator
 * and password fields but drops branch_no, trade_unit and the trader, product, broker, platform
 * and fund fields. It then adds exchange type, three codes, a request count and a position string.
 * InitParams declares every field first and then appends the values in the same order.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    public class Req8105007 : T2Conn.IApiReq
    {
        /// <summary>
        /// Not packed; only the thirteen properties given to AddValue are sent.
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
        /// <summary>
        /// An int under request_num, which is declared TYPE_INT, packed as the twelfth value.
        /// </summary>
        public int RequestNum { get; set; }
        /// <summary>
        /// The last value, a string under position_str.
        /// </summary>
        public string PositionStr { get; set; }

        /// <summary>
        /// Recomputed on every read from Password via Tool.PwdString2Byte and
        /// Crypto.EncodeExCSharp.
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }

        /// <summary>
        /// A constant 8105007, the same for every instance.
        /// </summary>
        public int FunctionID
        {
            get
            {
                return 8105007;
            }
        }

        /// <summary>
        /// All thirteen declarations precede the values, and the order of AddValue calls must
        /// mirror them.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Here the password is the fifth field, because branch_no and trade_unit are absent,
            // and it is declared TYPE_RAW for Pwd's bytes.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("second_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("arbit_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Pairing is positional: the fifth value, Pwd, fills the fifth field, password, and
            // ArbitCode comes after SecondCode here because arbit_code is declared after
            // second_code.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(OperatorNo);
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            packer.AddValue(ExchangeType);
            packer.AddValue(FutuCode);
            packer.AddValue(SecondCode);
            packer.AddValue(ArbitCode);
            packer.AddValue(RequestNum);
            packer.AddValue(PositionStr);
        }
    }
}
