using Prironor.DataModel.BusinessFrame;
using System;
using Prironor.DataModel.Request;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 成交回报订阅请求字段
    /// </summary>
    public class SubscribeParameter
    {
        /// <summary>
        /// 操作分支机构
        /// </summary>
        public Int32 OpBranchNo { get; set; }

        /// <summary>
        /// 操作员代理方式
        /// </summary>
        public char OpEntrustWay { get; set; }

        /// <summary>
        /// 站点地址
        /// </summary>
        public string OpStation { get; set; }

        /// <summary>
        /// 在线交易机构
        /// </summary>
        public Int32 BranchNo { get; set; }

        /// <summary>
        /// 在线密码(非必传)
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 请求令牌
        /// </summary>
        public string UserToken { get; set; }

        /// <summary>
        /// 发布类型
        /// </summary>
        public int IssueType { get; set; }

        /// <summary>
        /// 操作员
        /// </summary>
        public string OperatorNo { get; set; }

        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit { get; set; }

    }
}
