using Prironor.DataModel.BusinessFrame;
using System;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 期权对冲操作
    /// </summary>
    public class ReqOptOffsetAction
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public Int32 RequestID { get; set; }
        /// <summary>
        /// 交易市场
        /// </summary>
        public string FutuExchType { get; set; }
        /// <summary>
        /// 期货合约编码
        /// </summary>
        public string FutuCode { get; set; }
        /// <summary>
        /// 操作类型
        /// </summary>
        public char OffsetType { get; set; }
    }

    /// <summary>
    /// 请求期权对冲结果查询
    /// 1查询期货对冲结果 2查询手续费对冲结果 3查询所有对冲结果
    /// </summary>
    public class ReqOptOffsetResultQry
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public Int32 RequestID { get; set; }
        /// <summary>
        /// 交易市场
        /// </summary>
        public string FutuExchType { get; set; }
        /// <summary>
        /// 期货合约编码
        /// </summary>
        public string FutuCode { get; set; }
        /// <summary>
        /// 对冲仓位串
        /// </summary>
        public string PositionStr { get; set; }

        /// <summary>
        /// 查询类型
        /// </summary>
        public Int32 RequestNum;
    }

    /// <summary>
    /// 请求期权对冲委托流水查询
    /// </summary>
    public class ReqOptOffsetSerialQry
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public Int32 RequestID { get; set; }
        /// <summary>
        /// 交易市场
        /// </summary>
        public string FutuExchType { get; set; }
        /// <summary>
        /// 期货合约编码
        /// </summary>
        public string FutuCode { get; set; }
        /// <summary>
        /// 请求条数
        /// </summary>
        public Int32 RequestNum { get; set; }
        /// <summary>
        /// 委托序号
        /// </summary>
        public Int32 EntrustNo { get; set; }
        /// <summary>
        /// 对冲持仓串
        /// </summary>
        public string PositionStr { get; set; }
    }

    /// <summary>
    /// 期权对冲设置
    /// </summary>
    public class ReqOptOffsetSet
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public Int32 RequestID { get; set; }
        /// <summary>
        /// 交易市场
        /// </summary>
        public string FutuExchType { get; set; }
        /// <summary>
        /// 期货合约编码
        /// </summary>
        public string FutuCode { get; set; }
        /// <summary>
        /// 期权交易账号托管平台预设委托数量
        /// </summary>
        public Int32 EntrustAmount { get; set; }
        /// <summary>
        /// 持仓方向
        /// </summary>
        public char OffsetType { get; set; }
    }
}
