/*
 * Holds the parameters of request 339852 and packs them into an IT2Packer as twenty-two fields.
 * Besides the token, operator and client identity, it carries a product type, futures account and
 * code, a date range, a status string, query and sort directions, batch and entrust numbers, an
 * entrust type, a row count, a position string and a futures product type. InitParams declares the
 * fields and then adds values in the same order. That order differs from the order in which the
 * properties are declared.
 */
using System;

using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 委托查询
    /// </summary>
    public class Req339852 : IApiReq
    {
        /// <summary>
        /// Not packed by InitParams. Every other settable property is packed, Password through Pwd.
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 安全校验码
        /// </summary>
        public string UserToken { get; set; }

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
        /// 客户账号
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
        /// 起始日期
        /// </summary>
        public int BeginDate { get; set; }
        /// <summary>
        /// 结束日期
        /// </summary>
        public int EndDate { get; set; }

        /// <summary>
        /// 委托状态
        /// </summary>
        public string EnEntrustStatus { get; set; }
        /// <summary>
        /// 查询方向
        /// </summary>
        public char QueryDirection { get; set; }
        /// <summary>
        /// 排序方向
        /// </summary>
        public char SortDirection { get; set; }
        /// <summary>
        /// 批次号
        /// </summary>
        public int BatchNo { get; set; }
        /// <summary>
        /// 委托号
        /// </summary>
        public int EntrustNo { get; set; }

        /// <summary>
        /// 定位串
        /// </summary>
        public string  PositionStr { get; set; }
        /// <summary>
        /// 期货产品类型
        /// </summary>
        public char FutuProductType { get; set; }
        /// <summary>
        /// 请求行数
        /// </summary>
        public int RequestNum { get; set; }
        /// <summary>
        /// 委托类别
        /// </summary>
        public char EntrustType { get; set; }

        /// <summary>
        /// 密码加密
        /// </summary>
        public byte[] Pwd
        {
            // Recomputed on every access: Password is converted by Tool.PwdString2Byte and encoded
            // by Crypto.EncodeExCSharp.
            get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password)); }
        }



        #region IApiReq 成员

        /// <summary>
        /// Leaves every property at its C# default until the caller sets it.
        /// </summary>
        public Req339852()
        {
        }
        
        public Int32 FunctionID
        {
            get
            {
                // A constant matching the digits in the class name.
                return 339852;
            }
        }

        /// <summary>
        /// Two passes on the same packer, paired by position. The order that counts is the order of
        /// these calls, not the order of the property declarations. For example, EntrustType is
        /// declared last among the properties but is the nineteenth field and the nineteenth value.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            //AddItem
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("client_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // TYPE_RAW, because the eighth value is the byte array from Pwd.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("futu_exch_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futures_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("begin_date", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("end_date", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("en_entrust_status", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("query_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("sort_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // BatchNo and EntrustNo are ints, so both fields are TYPE_INT.
            packer.AddField("batch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("entrust_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            // entrust_type is declared before request_num and position_str. The value list below
            // follows the same sequence.
            packer.AddField("entrust_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_product_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);


            //AddValue
            packer.AddValue(this.UserToken);
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.ClientId);
            packer.AddValue(this.FundAccount);
            // Pwd is evaluated here, so Password must be set before InitParams runs.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.FutuExchType);
            packer.AddValue(this.FuturesAccount);
            packer.AddValue(this.FutuCode);
            packer.AddValue(this.BeginDate);
            packer.AddValue(this.EndDate);
            packer.AddValue(this.EnEntrustStatus);
            packer.AddValue(this.QueryDirection);
            packer.AddValue(this.SortDirection);
            packer.AddValue(this.BatchNo);
            packer.AddValue(this.EntrustNo);
            // The nineteenth value, matching entrust_type. It is not the last property declared,
            // yet it must stay in this position.
            packer.AddValue(this.EntrustType);
            packer.AddValue(this.RequestNum);
            packer.AddValue(this.PositionStr);
            // Pairs with futu_product_type, the twenty-second and last declared field.
            packer.AddValue(this.FutuProductType);
        }

        #endregion
    }
}
