/*
 * Builds the eighteen-field packet for function 338324. InitParams declares the operator, account
 * and login fields, then futu_exch_type, arbit_code, entrust_bs, combdirection, en_entrust_status,
 * entrust_no, request_num, sort_direction and position_str. It then adds the matching property
 * values in exactly that order. sort_direction comes after request_num here, and the password slot
 * is filled with the bytes Pwd encodes from Password at read time.
 */
namespace Prironor.Api.Ufx.Request
{
    using Prironor.Api.Ufx.Comm;
    using Prironor.Api.Ufx.Extend;
    using Prironor.Api.Ufx.Impl;
    using Prironor.Api.Ufx.T2Conn;

    public class Req338324 : IApiReq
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

        public string ArbitCode
        {
            get;
            set;
        }

        public char EntrustBs
        {
            get;
            set;
        }

        public char Combdirection
        {
            get;
            set;
        }

        public string EnEntrustStatus
        {
            get;
            set;
        }

        /// <summary>
        /// Packed as a TYPE_INT field; if it is left unset, it is sent as 0.
        /// </summary>
        public int EntrustNo
        {
            get;
            set;
        }

        public int RequestNum
        {
            get;
            set;
        }

        public char SortDirection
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
                // Fixed code 338324, read-only.
                return 338324;
            }
        }

        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // All eighteen fields are declared before any value and share the same trailing pair
            // of arguments. The AddValue list below must keep the same order and the same count.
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
            packer.AddField("arbit_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_bs", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("combdirection", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("en_entrust_status", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("sort_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.ClientId);
            packer.AddValue(this.FundAccount);
            // Reading Pwd triggers the encoding, and PasswordType follows in the separate
            // password_type field.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.FutuExchType);
            packer.AddValue(this.ArbitCode);
            packer.AddValue(this.EntrustBs);
            // Combdirection is a char field, so an unset value is sent as '\0'.
            packer.AddValue(this.Combdirection);
            packer.AddValue(this.EnEntrustStatus);//委托状态
            packer.AddValue(this.EntrustNo);
            // RequestNum comes before SortDirection to match this request's declaration order, in
            // which request_num is declared ahead of sort_direction.
            packer.AddValue(this.RequestNum);
            packer.AddValue(this.SortDirection);
            packer.AddValue(this.PositionStr);
        }
    }
}
