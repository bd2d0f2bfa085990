/*
 * Holds the parameters of request 339853 and packs them into an IT2Packer as nineteen fields. The
 * fields are the operator and client identity, the token, a date range, the product type, futures
 * account and code, a query mode and query and sort directions, a row count, a futures product
 * type and a position string. No password type is sent. InitParams declares every field and then
 * adds every value in the same order, with the password sent as bytes from Pwd.
 */
using System;

using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 委托明细查询
    /// </summary>
    public class Req339853 : IApiReq
    {
        /// <summary>
        /// InitParams does not pack this value. Every other settable property is packed, Password
        /// only through Pwd.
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
        /// 安全校验码
        /// </summary>
        public string UserToken { get; set; }
        /// <summary>
        /// 起始日期
        /// </summary>
        public int BeginDate { get; set; }
        /// <summary>
        /// 结束日期
        /// </summary>
        public int EndDate { get; set; }

        /// <summary>
        /// 产品类型
        /// </summary>
        public string FutuExchType { get; set; }
        /// <summary>
        /// 期货账户
        /// </summary>
        public string FuturesAccount { get; set; }
        /// <summary>
        /// 期货代码
        /// </summary>
        public string FutuCode { get; set; }

        /// <summary>
        /// 查询方式
        /// </summary>
        public char QueryMode { get; set; }
        /// <summary>
        /// 查询方向
        /// </summary>
        public char QueryDirection { get; set; }
        /// <summary>
        /// 排序方向
        /// </summary>
        public char SortDirection { get; set; }
        /// <summary>
        /// 请求行数
        /// </summary>
        public int RequestNum { get; set; }
        /// <summary>
        /// 期货产品类型
        /// </summary>
        public char FutuProductType { get; set; }
        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }

        /// <summary>
        /// 密码加密
        /// </summary>
        public byte[] Pwd
        {
            // Produces a new array on each read: Tool.PwdString2Byte converts Password, and
            // Crypto.EncodeExCSharp encodes the bytes.
            get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password)); }
        }


        #region IApiReq 成员

        /// <summary>
        /// Leaves every property at its C# default until the caller sets it.
        /// </summary>
        public Req339853()
        {
        }

        public Int32 FunctionID
        {
            get
            {
                // A constant equal to the digits in the class name.
                return 339853;
            }
        }

        /// <summary>
        /// Declares all nineteen fields and then adds nineteen values. Each value lands in the
        /// field at the same position, so both sequences must change together when a field is
        /// added, removed or moved.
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
            // TYPE_RAW, because the seventh value is the byte array from Pwd.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("begin_date", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("end_date", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("futu_exch_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futures_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // The three query settings are chars, so each is declared TYPE_CHAR. request_num,
            // which follows, is an int and uses TYPE_INT.
            packer.AddField("query_mode", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("query_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("sort_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("futu_product_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            //AddValue
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.ClientId);
            packer.AddValue(this.FundAccount);
            // Pwd is computed here from the current Password.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.BeginDate);
            packer.AddValue(this.EndDate);
            packer.AddValue(this.FutuExchType);
            packer.AddValue(this.FuturesAccount);
            packer.AddValue(this.FutuCode);
            packer.AddValue(this.QueryMode);
            packer.AddValue(this.QueryDirection);
            packer.AddValue(this.SortDirection);
            packer.AddValue(this.RequestNum);
            packer.AddValue(this.FutuProductType);
            // The last value, for position_str, the nineteenth declared field.
            packer.AddValue(this.PositionStr);
        }

        #endregion
    }
}
