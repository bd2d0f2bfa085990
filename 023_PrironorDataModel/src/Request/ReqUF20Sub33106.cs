/*
 * Subscription request whose constructor sets the inherited IssueType to 33106.
 */
using Prironor.DataModel.TradeCmd;

namespace Prironor.DataModel.Request
{
    public class ReqUF20Sub33106 : ReqUF20Subscribe
    {
        public ReqUF20Sub33106()
        {
            IssueType = 33106;
        }
    }
}
