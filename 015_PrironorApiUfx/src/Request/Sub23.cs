using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 委托更新推送
    /// </summary>
    public class Sub23 : ISubscriber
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
        /// 交易类型
        /// </summary>
        public int IssueType { get; set; }
        /// <summary>
        /// 操作员
        /// </summary>
        public string OperatorNo { get; set; }
        /// <summary>
        /// 资金账号
        /// </summary>
        public string FundAccount { get; set; }

        #region ISubscriber 成员

        /// <summary>
        /// The filter is the same as Sub12's: branch_no and fund_account only.
        /// </summary>
        public void InitFilter(IMC2SubscribeParameter param)
        {
            param.SetFilter("branch_no", BranchNo.ToString());
            param.SetFilter("fund_account", FundAccount);
        }

        public string TopicName()
        {
            // This topic carries order update notices.
            return "secu.entrust_update_notice";
        }

        #endregion
    }
}
