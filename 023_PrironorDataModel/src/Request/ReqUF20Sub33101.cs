/*
 * Subscription request whose constructor sets the inherited IssueType to 33101.
 */
namespace Prironor.DataModel.Request
{
    public class ReqUF20Sub33101 : ReqUF20Subscribe
    {
        public ReqUF20Sub33101()
        {
            IssueType = 33101;
        }
    }
}
