using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    #region 40005批量订阅
    /// <summary>
    /// 普通streambox业务推送
    /// </summary>
    public class Sub40005 : ISubscriber
    {
        /// <summary>
        /// 操作分支机构
        /// </summary>
        public int OpBranchNo { get; set; }
        /// <summary>
        /// 委托方式
        /// </summary>
        public char OpEntrustWay { get; set; }
        /// <summary>
        /// 委托站点
        /// </summary>
        public string OpStation { get; set; }
        /// <summary>
        /// 分支机构
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        /// 交易密码加密串
        /// </summary>
        public string Password { get; set; }
        
        /// <summary>
        /// MD5校验字串
        /// </summary>
        public string UserToken { get; set; }

        /// <summary>
        /// IssueType can be set here, but InitFilter does not send it.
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

        #region ISubscriber 成员

        /// <summary>
        /// This topic carries the batch business push.
        /// </summary>
        public string TopicName()
        {
            return "secu.pboxbusinpush";
        }

        /// <summary>
        /// Only the operator and the trade unit are used as filters. The branch, password and token
        /// properties are not sent.
        /// </summary>
        public void InitFilter(IMC2SubscribeParameter param)
        {
            param.SetFilter("operator_no", OperatorNo);
            param.SetFilter("trade_unit", TradeUnit);
        }

        #endregion
    }
    #endregion

    #region 40006 交易返回
    /// <summary>
    /// streambox交易返回
    /// </summary>
    public class Sub40006 : ISubscriber
    {
        /// <summary>
        /// 操作分支机构
        /// </summary>
        public int OpBranchNo { get; set; }
        /// <summary>
        /// 委托方式
        /// </summary>
        public char OpEntrustWay { get; set; }
        /// <summary>
        /// 委托站点
        /// </summary>
        public string OpStation { get; set; }
        /// <summary>
        /// 分支机构
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        /// 交易密码加密串
        /// </summary>
        public string Password { get; set; }
        
        /// <summary>
        /// MD5校验字串
        /// </summary>
        public string UserToken { get; set; }

        public int IssueType { get; set; }
        /// <summary>
        /// 操作员
        /// </summary>
        public string OperatorNo { get; set; }

        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit { get; set; }

        #region ISubscriber 成员

        /// <summary>
        /// This topic carries the deal returns.
        /// </summary>
        public string TopicName()
        {
            return "secu.pboxdeal_return";
        }

        /// <summary>
        /// This uses the same two filters as Sub40005. Null values are passed on unchanged.
        /// </summary>
        public void InitFilter(IMC2SubscribeParameter param)
        {
            param.SetFilter("operator_no", OperatorNo);
            param.SetFilter("trade_unit", TradeUnit);
        }

        #endregion
    }
    #endregion

    #region 40007 委托返回
    /// <summary>
    /// past委托返回
    /// </summary>
    public class Sub40007 : ISubscriber
    {
        /// <summary>
        /// 操作分支机构
        /// </summary>
        public int OpBranchNo { get; set; }
        /// <summary>
        /// 委托方式
        /// </summary>
        public char OpEntrustWay { get; set; }
        /// <summary>
        /// 委托站点
        /// </summary>
        public string OpStation { get; set; }
        /// <summary>
        /// 分支机构
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        /// 交易密码加密串
        /// </summary>
        public string Password { get; set; }
        
        /// <summary>
        /// MD5校验字串
        /// </summary>
        public string UserToken { get; set; }

        public int IssueType { get; set; }
        /// <summary>
        /// 操作员
        /// </summary>
        public string OperatorNo { get; set; }

        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit { get; set; }

        #region ISubscriber 成员

        public string TopicName()
        {
            // Unlike the two classes above, this topic is under the "futu." prefix.
            return "futu.pboxentrustpush";
        }

        /// <summary>
        /// Only operator_no and trade_unit are set as filters.
        /// </summary>
        public void InitFilter(IMC2SubscribeParameter param)
        {
            param.SetFilter("operator_no", OperatorNo);
            param.SetFilter("trade_unit", TradeUnit);
        }

        #endregion
    }
    #endregion
}
