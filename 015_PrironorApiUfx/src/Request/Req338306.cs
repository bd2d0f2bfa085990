/*
 * Packs the parameters for function 338306 into an IT2Packer. Eleven fields are declared by name
 * and type, and then eleven values fill them in the same order. Most values are copied straight
 * from properties. The password slot instead gets the byte array that Pwd derives from Password at
 * the moment InitParams reads it.
 */
namespace Prironor.Api.Ufx.Request
{
    using Prironor.Api.Ufx.Comm;
    using Prironor.Api.Ufx.Extend;
    using Prironor.Api.Ufx.Impl;
    using Prironor.Api.Ufx.T2Conn;

    public class Req338306 : IApiReq
    {
        /// <summary>
        /// InitParams does not pack this value; it stays on the request object.
        /// </summary>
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

        public string ClientId
        {
            get;
            set;
        }

        public string FundAccount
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

        public string MoneyType
        {
            get;
            set;
        }

        public char QueryDirection
        {
            get;
            set;
        }

        public string PositionStr
        {
            get;
            set;
        }

        public int RequestNum
        {
            get;
            set;
        }

        /// <summary>
        /// Derived on each read from Password through Tool.PwdString2Byte and then
        /// Crypto.EncodeExCSharp; it holds no state of its own.
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password));
            }
        }

        /// <summary>
        /// Constant function code 338306, read-only.
        /// </summary>
        public int FunctionID
        {
            get 
            { 
                return 338306;
            }
        }

        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // These declarations and the AddValue calls below are matched only by position, so any
            // field added here needs its value inserted at the same index. money_type sits between
            // user_token and request_num, and the values follow that same order.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("client_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("money_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.ClientId);
            packer.AddValue(this.FundAccount);
            // Pwd is evaluated on this read, so the encoding happens here.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.MoneyType);
            packer.AddValue(this.RequestNum);
            packer.AddValue(this.PositionStr);
        }
    }
}
