/*
 * Holds the parameters of request 339300 and packs them into an IT2Packer. Besides the operator
 * and client identity and a start and end date, it carries a delivery type, exchange type, stock
 * account, stock code, currency, a position string and a row count. InitParams declares eighteen
 * fields and then supplies eighteen values in the same order. The password travels as bytes that
 * Pwd derives from Password.
 */
using System;

using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 今日交割查询
    /// </summary>
    public class Req339300 : IApiReq
    {
        /// <summary>
        /// InitParams does not read this property, so it is not written into the packer. Every
        /// other settable property is, with Password sent only through Pwd.
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 操作机构
        /// </summary>
        public int OpBranchNo { get; set; }
        /// <summary>
        /// 委托方式
        /// </summary>
        public char OpEntrustWay { get; set; }
        /// <summary>
        /// 站点地址
        /// </summary>
        public string OpStation { get; set; }
        /// <summary>
        /// 客户机构
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        /// 客户账户
        /// </summary>
        public string ClientId { get; set; }
        /// <summary>
        /// 账户
        /// </summary>
        public string FundAccount { get; set; }
        /// <summary>
        /// 密码
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// 密码类别
        /// </summary>
        public char PasswordType { get; set; }
        /// <summary>
        /// 安全校验码
        /// </summary>
        public string UserToken { get; set; }
        /// <summary>
        /// 开始日期
        /// </summary>
        public int StartDate { get; set; }
        /// <summary>
        /// 结束日期
        /// </summary>
        public int EndDate { get; set; }
        /// <summary>
        /// 交收方式
        /// </summary>
        public char DeliverType { get; set; }
        /// <summary>
        /// 交易市场
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 股东账户
        /// </summary>
        public string StockAccount { get; set; }
        /// <summary>
        /// 证券代码
        /// </summary>
        public string StockCode { get; set; }
        /// <summary>
        /// 币种号
        /// </summary>
        public string MoneyType { get; set; }
        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }
        /// <summary>
        /// 请求行数
        /// </summary>
        public int RequestNum { get; set; }

        /// <summary>
        /// 密码加密
        /// </summary>
        public byte[] Pwd
        {
            // A fresh byte array is produced on each read: Tool.PwdString2Byte converts Password,
            // and Crypto.EncodeExCSharp encodes the result. Nothing is stored between reads.
            get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password)); }
        }

        #region IApiReq 成员


        public Int32 FunctionID
        {
            get
            {
                // A constant equal to the digits in the class name.
                return 339300;
            }
        }

        /// <summary>
        /// Declares every field first and then adds every value. Values are tied to fields only by
        /// their position in these two sequences, so an added, dropped or swapped line in one
        /// sequence must be mirrored in the other.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            //AddItem
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("client_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // The only TYPE_RAW field, because its value is the byte array from Pwd, not a string.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("start_date", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("end_date", T2PackerFieldType.TYPE_INT, 16000000, 4);
            // DeliverType is a char, so this field is TYPE_CHAR. ExchangeType, StockAccount and
            // StockCode, which follow, are strings and use TYPE_STRING.
            packer.AddField("deliver_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("stock_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("stock_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("money_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            //AddValue
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.ClientId);
            packer.AddValue(this.FundAccount);
            // The seventh value, for the seventh field, password. Pwd is computed at this point
            // from whatever Password holds.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.StartDate);
            packer.AddValue(this.EndDate);
            packer.AddValue(this.DeliverType);
            packer.AddValue(this.ExchangeType);
            packer.AddValue(this.StockAccount);
            packer.AddValue(this.StockCode);
            packer.AddValue(this.MoneyType);
            packer.AddValue(this.PositionStr);
            // Pairs with request_num, the last declared field. The count of values added equals
            // the eighteen fields declared above.
            packer.AddValue(this.RequestNum);
        }

        #endregion
    }
}
