using System.Collections.Generic;
using Prironor.DataModel.TradeCmd;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// Base for UF20 push subscriptions. Each subclass fixes IssueType in its constructor, which
    /// runs after this one. Per the field comment, a cancellation sends 10000 as the issue type.
    /// </summary>
    public class ReqUF20Subscribe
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
        /// 该字段由服务端取，客户端不填充此字段
        /// </summary>
        public int BranchNo { get; set; }
        /// <summary>
        /// 客户登录密码
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// 登录验证类型
        /// 暂时全传空，先使用密码验证
        /// </summary>
        public string UserToken { get; set; }
        /// <summary>
        /// 客户登录的交易单元
        /// </summary>
        public string TradeUnit { get; set; }
        /// <summary>
        /// 请求类型  如果是注销 此字段填 10000
        /// </summary>
        public int IssueType { get; set; }
        /// <summary>
        /// 定位串
        /// 如为空，则服务端返回第1笔记录（如果是委托动态则返回最先委托的委托）
        /// </summary>
        public string PositionStr { get; set; }
        /// <summary>
        /// 不发送实时信息
        /// </summary>
        public char NoReportFlag { get; set; }

        public List<string> list { get; set; }

        public ReqUF20Subscribe()
        {
            // The list is created up front so it is never null. NoReportFlag defaults to '1', so
            // no real-time information is sent unless a caller clears it.
            list=new List<string>();
            NoReportFlag = '1';
        }
        /// <summary>
        /// 获取筐架交易单元
        /// </summary>
        /// <returns></returns>
        public virtual string GetSelfKey()
        {
            // The key is the branch number followed directly by the trade unit, with no separator.
            // For example, branch 5 and unit "12" give "512", the same as branch 51 with unit "2".
            // A null TradeUnit adds nothing, so the key is just the branch number.
            return BranchNo.ToString() + TradeUnit;
        }

    }
}
