/*
 * Subscription request with IssueType 33115 that is keyed by trade unit alone.
 */
using Prironor.DataModel.TradeCmd;

namespace Prironor.DataModel.Request
{
    public class ReqUF20Sub33115 : ReqUF20Subscribe
    {
        public ReqUF20Sub33115()
        {
            IssueType = 33115;
        }
        /// <summary>
        /// 客户登录的交易单元
        /// </summary>
        /// <returns></returns>
        public override string GetSelfKey()
        {
            // The base key puts BranchNo before TradeUnit, for example 5 plus "T1" gives "5T1";
            // here it is only "T1".
            return TradeUnit;
        }
    }
}
