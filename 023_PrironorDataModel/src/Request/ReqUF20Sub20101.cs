/*
 * Subscription request whose constructor sets the inherited IssueType to 20101.
 */
namespace Prironor.DataModel.Request
{
    public class ReqUF20Sub20101 : ReqUF20Subscribe
    {
        public ReqUF20Sub20101()
        {
            IssueType = 20101;
        }
    }
}
