/*
 * Subscription request whose constructor sets the inherited IssueType to 33110.
 */
using Prironor.DataModel.TradeCmd;

namespace Prironor.DataModel.Request
{
    public class ReqUF20Sub33110 : ReqUF20Subscribe
    {
        public ReqUF20Sub33110()
        {
            IssueType = 33110;
        }
    }
}
