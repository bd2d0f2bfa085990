/*
 * Builds the parameter packet for service function 338305. A caller fills the public properties,
 * FunctionID names the call, and InitParams writes a field layout and then one value per field
 * into the supplied IT2Packer. The layout and the values are written in two separate passes in the
 * same order, so the nth AddValue lands in the nth declared field. The password is never packed as
 * text: the Pwd getter encodes Password on each read, and that byte array fills the raw password
 * field.
 */
namespace Prironor.Api.Ufx.Request
{
    using Prironor.Api.Ufx.Comm;
    using Prironor.Api.Ufx.Extend;
    using Prironor.Api.Ufx.Impl;
    using Prironor.Api.Ufx.T2Conn;

    public class Req338305 : IApiReq
    {
        /// <summary>
        /// InitParams does not write this value into the packet.
        /// </summary>
        public int RequestID
        {
            get;
            set;
        }

        public string UserToken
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

        public string Password
        {
            get;
            set;
        }

        public string OperatorNo
        {
            get;
            set;
        }

        public string PtinvestAccount
        {
            get;
            set;
        }

        public string TradeUnit
        {
            get;
            set;
        }

        public string ExchangeType
        {
            get;
            set;
        }

        public string FutuCode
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

        public char HedgeType
        {
            get;
            set;
        }

        public string FutucodeType
        {
            get;
            set;
        }

        public char EntrustBs
        {
            get;
            set;
        }

        public char FutuProductType
        {
            get;
            set;
        }

        /// <summary>
        /// Recomputed on every read. Password is turned into bytes by Tool.PwdString2Byte and then
        /// passed through Crypto.EncodeExCSharp, so a change to Password shows up in the next Pwd
        /// result and nothing is cached.
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password));
            }
        }

        /// <summary>
        /// Fixed code 338305, with no setter; it is what ties this parameter set to its service
        /// function.
        /// </summary>
        public int FunctionID
        {
            get 
            { 
                return 338305;
            }
        }

        /// <summary>
        /// All fields must be added before any value. The field list fixes the packet's columns,
        /// and the value calls then fill those columns left to right, so reordering either list
        /// without the other shifts every later value into the wrong column.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Declares fifteen fields that share the same two trailing arguments; only the name
            // and type vary. Properties left unset still reach AddValue, as 0 for ints, '\0' for
            // chars and null for strings.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("client_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("hedge_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("futucode_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_bs", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("futu_product_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.ClientId);
            // This value fills the sixth slot, which is declared as fund_account.
            packer.AddValue(this.FundAccount);
            // The encoding runs here, once per InitParams call, because this is where Pwd is read;
            // the encoded bytes fill the raw password field.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.HedgeType);
            packer.AddValue(this.FutucodeType);
            packer.AddValue(this.FutuCode);
            packer.AddValue(this.EntrustBs);
            packer.AddValue(this.FutuProductType);
            packer.AddValue(this.RequestNum);
            packer.AddValue(this.PositionStr);
        }
    }
}
