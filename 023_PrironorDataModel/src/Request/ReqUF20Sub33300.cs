/*
 * Subscription request whose constructor sets the inherited IssueType to 33300.
 */
using Prironor.DataModel.TradeCmd;

namespace Prironor.DataModel.Request
{
    public class ReqUF20Sub33300 : ReqUF20Subscribe
    {
        public ReqUF20Sub33300()
        {
            IssueType = 33300;
        }

    }

   
}
