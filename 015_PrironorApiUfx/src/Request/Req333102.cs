/*
 * Packs the same-day order query for function 333102. It covers account, exchange, stock code,
 * serial number, direction, report number, paging and order-id columns. InitParams declares
 * twenty-one columns on the IT2Packer, with user_token first, and then adds the values in that
 * order. The password column receives the bytes that Pwd builds from Password when InitParams
 * reads it.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 当日委托查询
    /// </summary>
    public class Req333102: IApiReq
    {
        /// <summary>
        /// Raw password bytes for the TYPE_RAW password column. They are recomputed from Password
        /// on each read through Tool.PwdString2Byte and Crypto.EncodeExCSharp.
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }

        #region IApiReq 成员

        public int RequestID { get; set; }

        public int OpBranchNo { get; set; }

        public char OpEntrustWay { get; set; }

        public string OpStation { get; set; }

        public string OperatorNo { get; set; }

        public char RoleType { get; set; }

        public string Password { get; set; }

        public string UserToken { get; set; }

        public string PtinvestAccount { get; set; }

        public int BranchNo { get; set; }

        public string TradeUnit { get; set; }

        public string ExchangeType { get; set; }

        public string StockCode { get; set; }

        public int SerialNo { get; set; }

        /// <summary>
        /// A char for the TYPE_CHAR query_direction column. If it is never set, '\0' is added.
        /// </summary>
        public char QueryDirection { get; set; }

        public char QueryMode { get; set; }

        public char QueryType { get; set; }

        public char EtfFlag { get; set; }

        public int DirectNo { get; set; }

        public string PositionStr { get; set; }

        public int RequestNum { get; set; }

        public string EnPtEntrustProp { get; set; }

        public char OfFlag { get; set; }

        public char RetransType { get; set; }

        public string CombiNo { get; set; }

        public int BusinessSerialNo { get; set; }

        public int ReportNo { get; set; }

        public string OrderId { get; set; }

        public string OrigOrderId { get; set; }

        public string EnExchangeType { get; set; }

        public int FunctionID
        {
            // A constant that fixes the target function at 333102.
            get { return 333102; }
        }

        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // user_token is declared first here, while the other request classes place it after
            // the password columns. The first AddValue call must therefore be UserToken.
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            // This column is filled from TradeUnit, which is the sixth value because user_token
            // leads.
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("stock_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("stock_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // serial_no, query_direction and report_no follow stock_code in this order. The class
            // declares these properties in a different order, so only this list decides packing.
            packer.AddField("serial_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("query_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("report_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("query_mode", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("query_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("etf_flag", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("order_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("orig_order_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("en_exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // Values follow the column list by position, beginning with UserToken.
            packer.AddValue(this.UserToken);
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation );
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.TradeUnit);
            // Pwd is the seventh value, in the raw password column.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.ExchangeType);
            // PtinvestAccount fills stock_account.
            packer.AddValue(this.PtinvestAccount);
            packer.AddValue(this.StockCode);
            // SerialNo, QueryDirection and ReportNo are added in the order their columns were
            // declared.
            packer.AddValue(this.SerialNo);
            packer.AddValue(this.QueryDirection);
            packer.AddValue(this.ReportNo);
            packer.AddValue(this.QueryMode);
            packer.AddValue(this.QueryType);
            packer.AddValue(this.PositionStr);
            packer.AddValue(this.RequestNum);
            packer.AddValue(this.EtfFlag);
            packer.AddValue(this.OrderId);
            packer.AddValue(this.OrigOrderId);
            // The twenty-first value, which completes one value for each declared column.
            packer.AddValue(this.EnExchangeType);
        }

        #endregion
    }
}
