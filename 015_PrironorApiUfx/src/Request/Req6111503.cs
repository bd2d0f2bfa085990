/*
 * Builds the collateral query for function 6111503 by writing fourteen fields and their values
 * into a single T2 packer; the t2 argument is not used. Values are appended in exactly the
 * declared field order because the packer pairs them by position. That order differs from the
 * property order.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 融资融券担保品查询(6111503)
    /// </summary>
    public class Req6111503 : IApiReq
    {  
        public int RequestID { get; set; }
        public int OpBranchNo { get; set; }
        public char OpEntrustWay { get; set; }
        public string OpStation { get; set; }
        public string OperatorNo { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Recomputed from Password on every read through Tool.PwdString2Byte and
        /// Crypto.EncodeExCSharp, and the result fills the raw password field.
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password));
            }
        }
        public string UserToken { get; set; }
        public string PtinvestAccount { get; set; }
        public int BranchNo { get; set; }
        public string TradeUnit { get; set; }
        public string ExchangeType { get; set; }
        public string StockCode { get; set; }
        public char QueryMode { get; set; }
        public string PositionStr { get; set; }
        public int RequestNum { get; set; }
        public string EnExchangeType { get; set; }
        public int FunctionID
        {
            get { return 6111503; }
        }

        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // stock_code is declared between password and user_token, and exchange_type after
            // query_mode. StockCode and ExchangeType are therefore appended at those positions
            // rather than in property order.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("ptinvest_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("stock_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("query_mode", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Int properties left unset go out as 0 and char properties as '\0', so all fourteen
            // fields always receive a value.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.PtinvestAccount);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.TradeUnit);
            packer.AddValue(this.OperatorNo);
            packer.AddValue(this.Pwd);
            packer.AddValue(this.StockCode);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.QueryMode);
            packer.AddValue(this.ExchangeType);
            // RequestNum comes before PositionStr, matching request_num then position_str in the
            // declarations.
            packer.AddValue(this.RequestNum);
            packer.AddValue(this.PositionStr);
        }
    }
}
