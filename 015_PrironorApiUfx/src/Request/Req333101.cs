/*
 * Packs an order query for function 333101. It filters by exchange, stock account and stock code,
 * and carries sort, locate, paging and order-id columns. InitParams declares twenty-three columns
 * on the IT2Packer and then adds twenty-three values in the same order. The password column gets
 * the bytes Pwd derives from Password at packing time. Unlike the trading requests, no
 * password_type column is declared.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 委托查询
    /// </summary>
    public class Req333101: IApiReq
    {
        /// <summary>
        /// 密码
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                // Recomputed on each read by passing Password through Tool.PwdString2Byte and then
                // Crypto.EncodeExCSharp.
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }

        #region IApiReq 成员

        public int RequestID { get; set; }

        public int OpBranchNo { get; set; }

        public char OpEntrustWay { get; set; }

        public string OpStation { get; set; }

        public string Password { get; set; }

        public string UserToken { get; set; }

        public string PtinvestAccount { get; set; }

        public int BranchNo { get; set; }

        public string TradeUnit { get; set; }

        public string ExchangeType { get; set; }

        public string StockCode { get; set; }

        /// <summary>
        /// A char for the TYPE_CHAR sort_direction column. If it is never set, '\0' is added.
        /// </summary>
        public char SortDirection { get; set; }

        public int ActionIn { get; set; }

        public int LocateEntrustNo { get; set; }

        public char QueryType { get; set; }

        public char QueryMode { get; set; }

        public char EtfFlag { get; set; }

        public string PositionStr { get; set; }

        /// <summary>
        /// An int for request_num. It is added as is, and a value that was never set sends 0.
        /// </summary>
        public int RequestNum { get; set; }

        public int ReportNo { get; set; }

        public string OrderId { get; set; }

        public string OrigOrderId { get; set; }

        public string  EnExchangeType { get; set; }

        public string EnEntrustProp { get; set; }

        public int FunctionID
        {
            // A constant. The request's function never varies with its properties.
            get { return 333101; }
        }

        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // The column positions are set here, and the value list below must follow them
            // exactly.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            // This column is filled from TradeUnit, the fifth value added.
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("stock_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("stock_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("sort_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // report_no comes before action_in here, although the class declares ActionIn first.
            // The values below follow this column order.
            packer.AddField("report_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("action_in", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("locate_entrust_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("query_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("query_mode", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // position_str and request_num sit between query_mode and etf_flag, so PositionStr and
            // RequestNum must be added in exactly that place.
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("etf_flag", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("order_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("orig_order_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("en_exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("en_entrust_prop", T2PackerFieldType.TYPE_STRING, 16000000, 4);


            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation );
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.TradeUnit);
            // The Pwd bytes go into the TYPE_RAW password column, which is the sixth column.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.ExchangeType);
            // The ninth value, PtinvestAccount, fills stock_account.
            packer.AddValue(this.PtinvestAccount);
            packer.AddValue(this.StockCode);
            packer.AddValue(this.SortDirection);
            // ReportNo is added before ActionIn to match the declared order.
            packer.AddValue(this.ReportNo);
            packer.AddValue(this.ActionIn);
            packer.AddValue(this.LocateEntrustNo);
            packer.AddValue(this.QueryType);
            packer.AddValue(this.QueryMode);
            packer.AddValue(this.PositionStr);
            packer.AddValue(this.RequestNum);
            packer.AddValue(this.EtfFlag);
            packer.AddValue(this.OrderId);
            packer.AddValue(this.OrigOrderId);
            packer.AddValue(this.EnExchangeType);
            // The last of the twenty-three values. The count must equal the AddField calls above.
            packer.AddValue(this.EnEntrustProp);
        }

        #endregion
    }
}
