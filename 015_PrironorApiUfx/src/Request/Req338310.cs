/*
 * Builds the eighteen-field packet for function 338310. InitParams first declares each field name
 * and type on the IT2Packer, and then adds one value per field in the same sequence, so position
 * alone ties a property to a field. Besides the operator, account and login fields, the packet
 * carries quote_no, futures_account, futu_exch_type, futu_code and en_quote_status, followed by
 * query_direction, sort_direction, request_num and position_str. The password slot holds raw bytes
 * taken from Pwd, which encodes Password each time it is read.
 */
namespace Prironor.Api.Ufx.Request
{
    using Prironor.Api.Ufx.Comm;
    using Prironor.Api.Ufx.Extend;
    using Prironor.Api.Ufx.Impl;
    using Prironor.Api.Ufx.T2Conn;

    public class Req338310 : IApiReq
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

        public char QueryDirection
        {
            get;
            set;
        }

        public char SortDirection
        {
            get;
            set;
        }

        /// <summary>
        /// Packed as a TYPE_INT field; if it is left unset, it goes out as 0.
        /// </summary>
        public int QuoteNo
        {
            get;
            set;
        }

        public string FuturesAccount
        {
            get;
            set;
        }

        public string FutuExchType
        {
            get;
            set;
        }

        public string FutuCode
        {
            get;
            set;
        }

        public string EnQuoteStatus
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
        /// Recomputed on every read from Password through Tool.PwdString2Byte and then
        /// Crypto.EncodeExCSharp; it has no backing field.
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
                // Fixed code 338310, read-only.
                return 338310;
            }
        }

        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Every field is declared before any value, and all of them share the same trailing
            // pair of arguments. A new field needs its AddValue inserted at the same index below.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("client_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("query_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("sort_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("quote_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("futures_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_exch_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("en_quote_status", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.ClientId);
            packer.AddValue(this.FundAccount);
            // Reading Pwd triggers the encoding. password_type follows it as a separate char
            // field, so PasswordType must come right after Pwd.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.UserToken);
            // QueryDirection and SortDirection are chars, so an unset one is sent as '\0'.
            packer.AddValue(this.QueryDirection);
            packer.AddValue(this.SortDirection);
            packer.AddValue(this.QuoteNo);
            packer.AddValue(this.FuturesAccount);
            packer.AddValue(this.FutuExchType);
            packer.AddValue(this.FutuCode);
            packer.AddValue(this.EnQuoteStatus);
            // RequestNum and PositionStr close the list, matching the last two declarations.
            packer.AddValue(this.RequestNum);
            packer.AddValue(this.PositionStr);
        }
    }
}
