/*
 * Subscription request whose constructor sets the inherited IssueType to 33102.
 */
namespace Prironor.DataModel.Request
{
    public class ReqUF20Sub33102 : ReqUF20Subscribe
    {
        public ReqUF20Sub33102()
        {
            IssueType = 33102;
        }
    }
}
