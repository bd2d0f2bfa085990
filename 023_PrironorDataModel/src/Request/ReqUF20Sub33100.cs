/*
 * Subscription request whose constructor sets the inherited IssueType to 33100.
 */
using Prironor.DataModel.TradeCmd;

namespace Prironor.DataModel.Request
{
    public class ReqUF20Sub33100 : ReqUF20Subscribe
    {
        public ReqUF20Sub33100()
        {
            IssueType = 33100;
        }
    }
}
