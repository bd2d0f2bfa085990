/*
 * Describes one request of function 8105001 and packs it into a T2 packer. Alongside the operator,
 * branch and password fields, it carries a trader account and id, an exchange type and futures
 * code, three one-character codes and a price. InitParams declares sixteen fields, then appends
 * sixteen values in the same order, so each value's position ties it to a field. It is the only
 * request here with a double field.
 */
namespace Prironor.Api.Ufx.VELMENIA.Request
{
    using Prironor.Api.Ufx.Comm;
    using Prironor.Api.Ufx.T2Conn;
    using Prironor.Api.Ufx.Extend;
    using Prironor.Api.Ufx.Impl;

    public class Req8105001 : IApiReq
    {
        public int RequestID { get; set; }
        public int OpBranchNo { get; set; }
        public char OpEntrustWay { get; set; }
        public string OpStation { get; set; }
        public int BranchNo { get; set; }
        public string TraderAccount { get; set; }
        public string OperatorNo { get; set; }
        public string Password { get; set; }
        public char PasswordType { get; set; }
        public string UserToken { get; set; }
        public string TraderId { get; set; }
        public string ExchangeType { get; set; }
        public string FutuCode { get; set; }
        public char EntrustBs { get; set; }
        public char FuturesDirection { get; set; }
        public char HedgeType { get; set; }
        /// <summary>
        /// Packed as a double into futu_entrust_price; InitParams passes the value through as is,
        /// with no rounding.
        /// </summary>
        public double FutuEntrustPrice { get; set; }
        /// <summary>
        /// Rebuilt from Password on every read via Tool.PwdString2Byte and Crypto.EncodeExCSharp.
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
                return 8105001;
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
            "branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            // trader_account is declared right after branch_no and before operator_no, and its
            // value is appended at that same position.
            packer.AddField(
            "trader_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(
            "operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(
            "password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField(
            "password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(
            "user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(
            "trader_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(
            "exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(
            "futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // The three one-character codes are declared as char fields and fed from the char
            // properties EntrustBs, FuturesDirection and HedgeType.
            packer.AddField(
            "entrust_bs", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(
            "futures_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(
            "hedge_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField(
            "futu_entrust_price", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);

            // Sixteen values in field order; a count or order mismatch with the AddField list
            // would put values under the wrong names.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.TraderAccount);
            packer.AddValue(this.OperatorNo);
            packer.AddValue(this.Pwd);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.TraderId);
            packer.AddValue(this.ExchangeType);
            packer.AddValue(this.FutuCode);
            packer.AddValue(this.EntrustBs);
            packer.AddValue(this.FuturesDirection);
            packer.AddValue(this.HedgeType);
            packer.AddValue(this.FutuEntrustPrice);
        }
    }
}
