/*
 * Request for function 8022004 that packs one row of login fields plus operator_no and
 * instr_no_str. InitParams declares nine fields, then appends nine values in the same order. The
 * password goes out as encoded raw bytes from Pwd rather than as the Password string.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;
namespace Prironor.Api.Ufx.Request.VELMENIA
{
    public class Req8022004 : IApiReq
    {
        public int RequestID
        {
            get;
            set;
        }
        public int OpBranchNo
        {
            get;
            set;
        }
        public char OpEntrustWay
        {
            get;
            set;
        }
        public string OpStation
        {
            get;
            set;
        }
        public int BranchNo
        {
            get;
            set;
        }
        public string OperatorNo
        {
            get;
            set;
        }
        public string Password
        {
            get;
            set;
        }
        public char PasswordType
        {
            get;
            set;
        }
        public string UserToken
        {
            get;
            set;
        }
        /// <summary>
        /// Sent unchanged as one string field; this class neither splits nor checks it.
        /// </summary>
        public string InstrNoStr
        {
            get;
            set;
        }
        /// <summary>
        /// Each read converts Password with Tool.PwdString2Byte and then Crypto.EncodeExCSharp,
        /// with nothing cached between reads.
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password));
            }
        }
        /// <summary>
        /// Fixed function number with no setter.
        /// </summary>
        public int FunctionID
        {
            get
            {
                return 8022004;
            }
        }
        /// <summary>
        /// Fields and values pair up by position, nine of each, so a change to one list needs the
        /// same change at the same index in the other. The t2 argument is not read.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Declared TYPE_RAW because the matching sixth value is the byte array from Pwd.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("instr_no_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.OperatorNo);
            packer.AddValue(this.Pwd);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.InstrNoStr);
        }
    }
}
