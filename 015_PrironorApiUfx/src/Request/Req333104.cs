/*
 * Packs the same-day trade query for function 333104. It filters by exchange, stock account and
 * stock code and pages with query_mode, position_str and request_num. InitParams declares fourteen
 * columns on the IT2Packer and then adds fourteen values in the same order. The password column
 * receives the bytes Pwd derives from Password when it is read.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 当日成交查询
    /// </summary>
    public class Req333104: IApiReq
    {
        /// <summary>
        /// 密码
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                // Evaluated on every read: Password goes through Tool.PwdString2Byte and then
                // Crypto.EncodeExCSharp.
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }
        #region IApiReq 成员

        public int RequestID { get; set; }

        public int OpBranchNo { get; set; }

        public char OpEntrustWay { get; set; }

        public string OpStation { get; set; }

        public string OperatorNo { get; set; }

        public string Password { get; set; }

        public string UserToken { get; set; }

        public string PtinvestAccount { get; set; }

        public int BranchNo { get; set; }

        public string TradeUnit { get; set; }

        public string ExchangeType { get; set; }

        public string StockCode { get; set; }

        public char QueryMode { get; set; }

        public string PositionStr { get; set; }

        /// <summary>
        /// An int for the TYPE_INT request_num column. If it is never set, 0 is added.
        /// </summary>
        public int RequestNum { get; set; }

        public string EnExchangeType { get; set; }

        public int FunctionID
        {
            // A constant, so the function never depends on the property values.
            get { return 333104; }
        }

        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Declaration order fixes the positions, and the AddValue calls below must match them
            // one for one.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("stock_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("stock_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // query_mode, position_str and request_num follow stock_code, and en_exchange_type
            // closes the list.
            packer.AddField("query_mode", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("en_exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation );
            packer.AddValue(this.BranchNo);
            // TradeUnit fills fund_account, the fifth column.
            packer.AddValue(this.TradeUnit);
            // The sixth value is the Pwd byte array for the TYPE_RAW password column.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.ExchangeType);
            // PtinvestAccount fills stock_account.
            packer.AddValue(this.PtinvestAccount);
            packer.AddValue(this.StockCode);
            packer.AddValue(this.QueryMode);
            packer.AddValue(this.PositionStr);
            packer.AddValue(this.RequestNum);
            // The fourteenth value, which completes one value per declared column.
            packer.AddValue(this.EnExchangeType);
        }

        #endregion
    }
}
