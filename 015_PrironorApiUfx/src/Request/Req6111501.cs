/*
 * Builds the order query for function 6111501 by writing twenty-six fields and their values into
 * one T2 packer; the t2 argument is not used. The packer pairs values with fields by position, so
 * the AddValue sequence mirrors the AddField sequence line for line. Several wire names differ
 * from property names. The wire order, not the property order, decides where each value goes.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 融资融券委托查询(6111501)
    /// </summary>
    public class Req6111501 : IApiReq
    {
        public int RequestID { get; set; }
        public int OpBranchNo { get; set; }
        public char OpEntrustWay { get; set; }
        public string OpStation { get; set; }
        public string OperatorNo { get; set; }
        public char RoleType { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Recomputed from Password on every read through Tool.PwdString2Byte and
        /// Crypto.EncodeExCSharp, and the result is what the raw password field carries.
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
        public char SortDirection { get; set; }
        public int ActionIn { get; set; }
        public int LocateEntrustNo { get; set; }
        public char QueryType { get; set; }
        public char QueryMode { get; set; }
        public char EtfFlag { get; set; }
        public int DirectNo { get; set; }
        public string PositionStr { get; set; }
        public int RequestNum { get; set; }
        public string EnPtEntrustProp { get; set; }
        public char OfFlag { get; set; }
        public char QueryKind { get; set; }
        /// <summary>
        /// Sent under the wire name entrust_serial_no as the twenty-fifth value, not under a field
        /// named after the property.
        /// </summary>
        public int SerialNo { get; set; }
        /// <summary>
        /// Sent as ptcombi_no, the twenty-sixth and last value of the row.
        /// </summary>
        public string CombiNo { get; set; }
        public int ReportNo { get; set; }
        public string OrderId { get; set; }
        public string OrigOrderId { get; set; }
        public string EnExchangeType { get; set; }
        public string EnEntrustProp { get; set; }
        public int FunctionID
        {
            get { return 6111501; }
        }

        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Twenty-six fields are declared here, and twenty-six values follow in the same
            // sequence. Adding or moving a field on only one side shifts every later value into
            // the wrong column.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("role_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("ptinvest_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("stock_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("sort_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("action_in", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("locate_entrust_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("query_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("query_mode", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("etf_flag", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("direct_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("en_pt_entrust_prop", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("of_flag", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("query_kind", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("entrust_serial_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("ptcombi_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Char properties left unset go out as '\0' and int properties as 0, so every declared
            // field always receives a value whether or not the caller set it.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.OperatorNo);
            packer.AddValue(this.RoleType);
            packer.AddValue(this.Pwd);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.PtinvestAccount);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.TradeUnit);
            packer.AddValue(this.ExchangeType);
            packer.AddValue(this.StockCode);
            // SortDirection, ActionIn and LocateEntrustNo fill positions thirteen to fifteen,
            // directly after StockCode, matching the declarations above.
            packer.AddValue(this.SortDirection);
            packer.AddValue(this.ActionIn);
            packer.AddValue(this.LocateEntrustNo);
            packer.AddValue(this.QueryType);
            packer.AddValue(this.QueryMode);
            packer.AddValue(this.EtfFlag);
            packer.AddValue(this.DirectNo);
            // PositionStr comes before RequestNum here because position_str is declared before
            // request_num in this request.
            packer.AddValue(this.PositionStr);
            packer.AddValue(this.RequestNum);
            packer.AddValue(this.EnPtEntrustProp);
            packer.AddValue(this.OfFlag);
            packer.AddValue(this.QueryKind);
            // SerialNo is appended here, after QueryKind and before CombiNo, matching
            // entrust_serial_no in the declarations.
            packer.AddValue(this.SerialNo);
            packer.AddValue(this.CombiNo);
        }
    }
}
