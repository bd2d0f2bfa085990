/*
 * Packs an order request for function 333002. Besides the usual operator, branch, account and
 * password columns, it carries exchange type, stock code, amount, price, buy/sell flag and entrust
 * property. InitParams declares seventeen columns on the IT2Packer and then adds seventeen values
 * in matching order. The password column receives the bytes Pwd derives from Password at that
 * moment. Unlike the 333000 and 333001 requests, it declares no stock_account column and has no
 * PtinvestAccount property.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// Unset properties reach the packer as their defaults: 0 for EntrustAmount, BatchNo and the
    /// other ints, 0.0 for EntrustPrice, '\0' for the chars and null for the strings.
    /// </summary>
    public class Req333002: IApiReq
    {
        /// <summary>
        /// 密码
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                // Recomputed on every read from the current Password through Tool.PwdString2Byte
                // and Crypto.EncodeExCSharp. What gets packed depends on Password at InitParams
                // time.
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }

        #region IApiReq 成员

        public int RequestID { get; set; }

        public int OpBranchNo { get; set; }

        public char OpEntrustWay { get; set; }

        public string OpStation { get; set; } 

        public int BranchNo { get; set; }

        public string TradeUnit { get; set; }

        public string OperatorNo { get; set; }

        public string Password { get; set; } 

        public char PasswordType { get; set; }

        public string UserToken { get; set; }

        public string ExchangeType { get; set; }

        public string StockCode { get; set; }

        /// <summary>
        /// An int, matching the TYPE_INT entrust_amount column, so an amount must fit within int
        /// range.
        /// </summary>
        public int EntrustAmount { get; set; }

        public double EntrustPrice { get; set; }

        public char EntrustBs { get; set; }

        public string EntrustProp { get; set; }

        public int DirectNo { get; set; }

        public int BatchNo { get; set; }

        public string EntrustReference { get; set; }

        public string MeetingSeq { get; set; }

        public int FunctionID
        {
            // A constant that identifies this request as 333002.
            get { return 333002; }
        }

        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // These declarations fix the column positions. The AddValue sequence below must
            // reproduce them exactly, one value per column.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("stock_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // The order columns run amount, price, buy/sell and property, then entrust_reference,
            // batch_no and meeting_seq. The class declares these properties in a different order,
            // so the packing order comes only from this list.
            packer.AddField("entrust_amount", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("entrust_price", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
            packer.AddField("entrust_bs", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("entrust_prop", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_reference", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("batch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("meeting_seq", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // Each value lines up with its field by position. DirectNo and OperatorNo are set on
            // this class but never packed.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            // TradeUnit fills fund_account, the fifth column.
            packer.AddValue(this.TradeUnit);
            // The byte[] from Pwd fills the TYPE_RAW password column.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.ExchangeType);
            packer.AddValue(this.StockCode);
            packer.AddValue(this.EntrustAmount);
            packer.AddValue(this.EntrustPrice);
            packer.AddValue(this.EntrustBs);
            packer.AddValue(this.EntrustProp);
            // EntrustReference comes before BatchNo here, following the column order rather than
            // the order of the properties on the class.
            packer.AddValue(this.EntrustReference);
            packer.AddValue(this.BatchNo);
            packer.AddValue(this.MeetingSeq);
        }

        #endregion
    }
}
