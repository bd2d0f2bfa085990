/*
 * Builds the fifteen-field packet for function 338323. InitParams declares the operator, account
 * and login fields, then futu_exch_type, entrust_bs, query_direction, sort_direction, request_num
 * and position_str, and afterwards adds one value per field in that same order. The password field
 * is raw bytes from Pwd, which re-encodes Password on each read, and password_type follows it as
 * its own char field.
 */
namespace Prironor.Api.Ufx.Request
{
    using Prironor.Api.Ufx.Comm;
    using Prironor.Api.Ufx.Extend;
    using Prironor.Api.Ufx.Impl;
    using Prironor.Api.Ufx.T2Conn;

    public class Req338323 : IApiReq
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

        public string FutuExchType
        {
            get;
            set;
        }

        public char EntrustBs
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
        /// Crypto.EncodeExCSharp; nothing is stored.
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
                // Fixed code 338323, read-only.
                return 338323;
            }
        }

        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Fields and values are matched only by position. Moving a declaration without moving
            // its AddValue would shift every later value into the wrong column.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("client_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_exch_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_bs", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("query_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("sort_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.ClientId);
            packer.AddValue(this.FundAccount);
            // The encoding runs at this read of Pwd, once per InitParams call.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.FutuExchType);
            // EntrustBs, QueryDirection and SortDirection are chars, so any left unset go out as
            // '\0'.
            packer.AddValue(this.EntrustBs);
            packer.AddValue(this.QueryDirection);
            packer.AddValue(this.SortDirection);
            packer.AddValue(this.RequestNum);
            packer.AddValue(this.PositionStr);
        }
    }
}
