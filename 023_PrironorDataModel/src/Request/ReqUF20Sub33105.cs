using System.Collections.Generic;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// Stands alone rather than deriving from ReqUF20Subscribe. It has no PositionStr, no
    /// NoReportFlag and no GetSelfKey. It adds TradeUnit handling where an empty trade account
    /// falls back to a fund-account query, and BranchNo is left out when it is zero.
    /// </summary>
    public class ReqUF20Sub33105
    {
        /// <summary>
        /// 客户端请求编号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 正在操作的站点所在对应的机构下的机构号
        /// </summary>
        public int OpBranchNo { get; set; }
        /// <summary>
        /// 委托方式
        /// </summary>
        public char OpEntrustWay { get; set; }
        /// <summary>
        /// 操作站点（MAC地址 后64位）
        /// </summary>
        public string OpStation { get; set; }
        /// <summary>
        /// 客户机构代码
        /// 为0时不填此字段
        /// </summary>
        public int BranchNo { get; set; }
        /// <summary>
        /// 交易账户 。 客户端可传交易账户或资金账户信息。
        /// 交易账户为空的时候 用资金账户查询
        /// </summary>
        public string TradeUnit { get; set; }
        /// <summary>
        /// 资金密码
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// 登陆类型
        /// </summary>
        public string UserToken { get; set; }
        /// <summary>
        /// 请求类型
        /// </summary>
        public int IssueType { get; set; }

        public List<string> list { get; set; }

        public ReqUF20Sub33105()
        {
            // Fixed issue type for this request. The list is created here so callers can add to it
            // directly.
            IssueType = 33105;
            list=new List<string>();
        }

    }
}
