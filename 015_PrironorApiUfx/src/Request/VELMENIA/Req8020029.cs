/*
 * Request for function 8020029 that packs one row of operator login fields plus request_num and
 * position_str. The caller fills the properties, then InitParams declares ten fields and appends
 * ten values in matching order. The password goes out as raw bytes from the Pwd property, not as
 * the Password string.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;


namespace Prironor.Api.Ufx.Request.VELMENIA
{
    public class Req8020029 : IApiReq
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
        public string InstrDirectoperId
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
        public int RequestNum
        {
            get;
            set;
        }
        public string PositionStr
        {
            get;
            set;
        }
        /// <summary>
        /// Each read converts Password with Tool.PwdString2Byte and passes the bytes through
        /// Crypto.EncodeExCSharp. Nothing is cached, so a changed Password shows in the next read.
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
                return 8020029;
            }
        }
        /// <summary>
        /// Field declarations and values pair up by position, so a new field needs its AddValue at
        /// the same index among the values. The t2 argument is not read.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("instr_directoper_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Declared TYPE_RAW because the matching value is the byte array from Pwd, sixth in
            // both lists.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Values run in the same order as the declarations, from op_branch_no to position_str.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.InstrDirectoperId);
            packer.AddValue(this.Pwd);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.RequestNum);
            packer.AddValue(this.PositionStr);
        }
    }
}
