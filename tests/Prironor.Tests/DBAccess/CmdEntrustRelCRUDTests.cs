/*
 * Tests the table that links a client's order request to its command, each time on a new database
 * from ClientStrategyCRUDTests.UseFreshDatabase. A row saved by request id is found again by
 * request id and client, then by command id once one is set, and it drops out of the undealt list
 * once it is marked dealt. Rel builds undealt rows for client c1 that differ only in request id
 * and source page.
 */
using GALRONOR.DBAccess;
using Xunit;

namespace Prironor.Tests.DBAccess
{
    [Collection("SqlQueueService")]
    public class CmdEntrustRelCRUDTests
    {
        private static CmdEntrustRel Rel(int requestId, string pageId)
        {
            return new CmdEntrustRel { request_id = requestId, client_id = "c1", entrust_reference = "tok_apart1", entrust_code = "10000001", entrust_kp = '1', entrust_bs = '2', entrust_amount = 3, src_page_id = pageId, request_status = (int)RequestStatusEnum.REQUEST_STATUS_UNDEAL, create_time = "20260101090000" };
        }

        [Fact]
        public void RelationFollowsRequestThenCommandToDeal()
        {
            ClientStrategyCRUDTests.UseFreshDatabase();
            CmdEntrustRelCRUD.saveCmdEntrustRel(Rel(7, "page_12"));

            CmdEntrustRel rel = CmdEntrustRelCRUD.SelectCmdEntrustRelByRequestId(7, "c1");
            Assert.Equal('2', rel.entrust_bs);
            // Lookups match on the client id as well, so the same request id under another client
            // finds nothing.
            Assert.Null(CmdEntrustRelCRUD.SelectCmdEntrustRelByRequestId(7, "other"));

            rel.cmd_id = "CMD9";
            CmdEntrustRelCRUD.updateCmdEntrustRel(rel);
            CmdEntrustRel byCmd = CmdEntrustRelCRUD.SelectCmdEntrustRelByCmdId("CMD9", "c1");
            Assert.Equal(7, byCmd.request_id);

            byCmd.request_status = (int)RequestStatusEnum.REQUEST_STATUS_DEAL;
            CmdEntrustRelCRUD.updateCmdEntrustRelByCmdId(byCmd);
            // After the status change through the command id, the page's undealt list no longer
            // holds the row.
            Assert.Empty(CmdEntrustRelCRUD.SelectUnDealCmdEntrustRelListByPageId("page_12", (int)RequestStatusEnum.REQUEST_STATUS_UNDEAL, "c1"));
        }

        [Fact]
        public void ErrorPageIdSelectsAllUndealtRowsOfTheClient()
        {
            ClientStrategyCRUDTests.UseFreshDatabase();
            CmdEntrustRelCRUD.saveCmdEntrustRel(Rel(1, "pageA_1"));
            CmdEntrustRelCRUD.saveCmdEntrustRel(Rel(2, "pageB_2"));

            Assert.Single(CmdEntrustRelCRUD.SelectUnDealCmdEntrustRelListByPageId("pageA_1", (int)RequestStatusEnum.REQUEST_STATUS_UNDEAL, "c1"));
            // The page id "error" ignores the page and returns every undealt row of the client, so
            // both rows count here.
            Assert.Equal(2, CmdEntrustRelCRUD.SelectUnDealCmdEntrustRelListByPageId("error", (int)RequestStatusEnum.REQUEST_STATUS_UNDEAL, "c1").Count);
        }
    }
}
