/*
 * Builds the quote query request, function 330300. The caller sets the properties, then InitParams
 * reads them once and writes nine of them to the packer: the three operator fields, query_type,
 * exchange_type, stock_type, stock_code, position_str and request_num. InitParams fixes the packed
 * order, not the order in which the properties are declared, so query_type goes out ahead of
 * exchange_type.
 */
using System;
using Prironor.Api;
using Prironor.Api.Ufx;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;
using System.Windows;
namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// title:   行情查询
    /// </summary>
    public class Req330300:IApiReq
    {
        #region IApiReq 成员

        /// <summary>
        /// 请求ID，异步接口主要依靠函数ID和请求ID来处理响应
        /// </summary>
        public int RequestID { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeType { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 股票代码
        /// </summary>
        public string StockCode { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 股票类型
        /// </summary>
        public string StockType { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 是否英文输出
        /// </summary>
        public int ActionIn { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 操作分支机构
        /// </summary>
        public Int32 OpBranchNo { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 委托方式
        /// </summary>
        public char OpEntrustWay { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 站点地址
        /// </summary>
        public string OpStation { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 查询方式
        /// </summary>
        public char QueryType { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 请求数量
        /// </summary>
        public int RequestNum { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// Fixed at 330300 regardless of what the request contains.
        /// </summary>
        public int FunctionID
        {
            get { return 330300; }
        }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// Reads every packed property at call time, so set them all first. An unset string reaches
        /// AddValue as null, an unset char as '\0' and an unset int as 0.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Nine fields are declared here and nine values are added below. Adding or moving a
            // field means changing both lists at the same position.
            packer.AddField("op_branch_no",T2PackerFieldType.TYPE_INT,16000000,4);
            packer.AddField("op_entrust_way",T2PackerFieldType.TYPE_CHAR,16000000,4);
            packer.AddField("op_station",T2PackerFieldType.TYPE_STRING,16000000,4);
            packer.AddField("query_type",T2PackerFieldType.TYPE_CHAR,16000000,4);
            packer.AddField("exchange_type",T2PackerFieldType.TYPE_STRING,16000000,4);
            packer.AddField("stock_type",T2PackerFieldType.TYPE_STRING,16000000,4);
            packer.AddField("stock_code",T2PackerFieldType.TYPE_STRING,16000000,4);
            packer.AddField("position_str",T2PackerFieldType.TYPE_STRING,16000000,4);
            packer.AddField("request_num",T2PackerFieldType.TYPE_INT,16000000,4);
            // Values follow the field order above exactly, from OpBranchNo for op_branch_no
            // through RequestNum for request_num.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(QueryType);
            packer.AddValue(ExchangeType);
            packer.AddValue(StockType);
            packer.AddValue(StockCode);
            // PositionStr and RequestNum are passed as given; this class neither computes nor
            // checks them.
            packer.AddValue(PositionStr);
            packer.AddValue(RequestNum);
        }

        #endregion
    }
}
