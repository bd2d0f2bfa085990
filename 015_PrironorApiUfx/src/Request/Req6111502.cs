/*
 * Builds the trade query for function 6111502 by declaring twenty-five fields on one T2 packer and
 * appending one value per field in the same order; the t2 argument is not used. Because values are
 * paired with fields by position, the AddValue calls must track the AddField calls exactly. The
 * wire order differs from the property order, most notably for the serial numbers and the
 * direction flag, which come last.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 融资融券成交查询(6111502)
    /// </summary>
    public class Req6111502 : IApiReq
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
        /// <summary>
        /// Sent as serial_no, the twenty-first value, directly before CombiNo.
        /// </summary>
        public int SerialNo { get; set; }
        /// <summary>
        /// Declared as query_direction, the last field, so it is appended last even though the
        /// property sits among the query flags.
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
        /// <summary>
        /// Sent under the wire name bussiness_serial_no, spelled as the declaration gives it. It is
        /// paired with its value only through their shared twenty-third position.
        /// </summary>
        public int BusinessSerialNo { get; set; }
        public int ReportNo { get; set; }
        public string OrderId { get; set; }
        public string OrigOrderId { get; set; }
        public string EnExchangeType { get; set; }
        public int FunctionID
        {
            get { return 6111502; }
        }

        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Each AddField fixes a column. The value list below must contain the same count,
            // twenty-five, in the same sequence.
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
            packer.AddField("query_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("query_mode", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("etf_flag", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("direct_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("en_pt_entrust_prop", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("of_flag", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("serial_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("ptcombi_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("bussiness_serial_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("retrans_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("query_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // Value-type properties left unset still produce values: ints as 0 and chars as '\0'.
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
            // QueryType comes before QueryMode here, matching query_type then query_mode, the
            // reverse of their property order.
            packer.AddValue(this.QueryType);
            packer.AddValue(this.QueryMode);
            packer.AddValue(this.EtfFlag);
            packer.AddValue(this.DirectNo);
            packer.AddValue(this.PositionStr);
            packer.AddValue(this.RequestNum);
            packer.AddValue(this.EnPtEntrustProp);
            packer.AddValue(this.OfFlag);
            packer.AddValue(this.SerialNo);
            packer.AddValue(this.CombiNo);
            // BusinessSerialNo, RetransType and QueryDirection close the row in that order,
            // matching the last three declarations.
            packer.AddValue(this.BusinessSerialNo);
            packer.AddValue(this.RetransType);
            packer.AddValue(this.QueryDirection);
        }
    }
}
