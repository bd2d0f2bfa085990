/*
 * Holds a request ID, issue type, branch number, trade unit and a string list; the constructor
 * starts the list empty rather than null.
 */
using System.Collections.Generic;
using Prironor.DataModel.TradeCmd;

namespace Prironor.DataModel.Request
{
    public class ReqUF20Cancel
    {
        public int RequestID { get; set; }

        public int IssueType { get; set; }

        public int BranchNo { get; set; }

        public string TradeUnit { get; set; }

        public List<string> list { get; set; }

        public ReqUF20Cancel()
        {
            list = new List<string>();
        }
    }
}
