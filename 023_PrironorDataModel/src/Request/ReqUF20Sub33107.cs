/*
 * Subscription request whose constructor sets the inherited IssueType to 33107.
 */
using Prironor.DataModel.TradeCmd;

namespace Prironor.DataModel.Request
{
    public class ReqUF20Sub33107 : ReqUF20Subscribe
    {
        public ReqUF20Sub33107()
        {
            IssueType = 33107;
        }
    }
}
