/*
 * Subscription request whose constructor sets the inherited IssueType to 33301.
 */
using Prironor.DataModel.TradeCmd;

namespace Prironor.DataModel.Request
{
    public class ReqUF20Sub33301 : ReqUF20Subscribe
    {
        public ReqUF20Sub33301()
        {
            IssueType = 33301;
        }
    }
}
