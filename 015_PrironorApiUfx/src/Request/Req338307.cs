/*
 * Builds the packet for function 338307, with its fields in a different order from the
 * neighbouring requests: user_token is declared and added first, and request_num comes before
 * futu_product_type. InitParams writes fifteen field declarations and then fifteen values in
 * matching order, so each value lands by position. The ExchangeType property supplies the
 * futu_exch_type field. The password field is filled with the bytes that Pwd encodes from
 * Password.
 */
namespace Prironor.Api.Ufx.Request
{
    using Prironor.Api.Ufx.Comm;
    using Prironor.Api.Ufx.Extend;
    using Prironor.Api.Ufx.Impl;
    using Prironor.Api.Ufx.T2Conn;

    public class Req338307 : IApiReq
    {
        /// <summary>
        /// InitParams does not write this value into the packet.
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

        public string UserToken
        {
            get;
            set;
        }

        public string PtinvestAccount
        {
            get;
            set;
        }

        public int BranchNo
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

        public char EntrustBs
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

        public string FuturesAccount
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
        /// Recomputed on every read from Password through Tool.PwdString2Byte and then
        /// Crypto.EncodeExCSharp; nothing is cached.
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password));
            }
        }

        /// <summary>
        /// Fixed code 338307, read-only.
        /// </summary>
        public int FunctionID
        {
            get 
            { 
                return 338307;
            }
        }

        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // user_token is the first field declared, so the first AddValue must be UserToken.
            // Keep both lists aligned when either one is edited.
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("client_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("futu_exch_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futures_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_bs", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("futu_product_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // The values follow the same order as the declarations. For example, the ninth value,
            // ExchangeType, fills the ninth field, futu_exch_type, and the tenth, FuturesAccount,
            // fills futures_account.
            packer.AddValue(this.UserToken);
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.ClientId);
            packer.AddValue(this.FundAccount);
            // Reading Pwd here is what triggers the password encoding for this packet.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.ExchangeType);
            packer.AddValue(this.FuturesAccount);
            packer.AddValue(this.FutuCode);
            packer.AddValue(this.EntrustBs);
            // request_num is declared before futu_product_type in this request, so RequestNum has
            // to come before FutuProductType.
            packer.AddValue(this.RequestNum);
            packer.AddValue(this.FutuProductType);
            packer.AddValue(this.PositionStr);
        }
    }
}
