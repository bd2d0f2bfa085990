using System;
using System.Collections.Concurrent;
using System.Linq;
using Prironor.Business.Cmd.Services;
using Prironor.DataModel.TradeCmd;
using Xunit;
using static Prironor.Tests.Cmd.CmdServiceTests;

namespace Prironor.Tests.Cmd
{
    /// <summary>
    /// The price edit of a working local command, as the command management screen (056
    /// CmdManagementViewModel) sends it: ModifyTradeCmd with the new price and the current amount,
    /// on 70001 of the shipped "secu" server (CmdServiceTests: 600000 asked at 10.01, limits
    /// 8.91–10.89). A refused edit answers the command's own values, the replaced order's cancel
    /// is not the command's, and an amount edit cuts the working order.
    /// </summary>
    [Collection("SqlQueueService")]
    public class CmdPriceEditTests
    {
        public CmdPriceEditTests()
        {
            Start();
        }

        [Fact]
        public void A_price_edit_replaces_the_working_order_and_a_price_beyond_the_limits_is_refused()
        {
            // 9.50 is below the ask: the order waits at the server.
            TradeCmd cmd = Create(TradeCmdFrameType.Local, Account, BuyParam(100, 9.50), true, 121);
            Assert.True(WaitUntil(() => Orders(cmd.CmdId).Any(o => o.EntrustNo != 0)), "the command's order did not reach the server");
            var notified = new ConcurrentQueue<TradeCmd>();
            Action<TradeCmd, int, string> onCmd = (c, err, msg) => { if (c.CmdId == cmd.CmdId) notified.Enqueue(c); };
            var refused = new ConcurrentQueue<RspActionTradeCmdFeild>();
            Action<RspActionTradeCmdFeild> onAction = r => { if (r.CmdID == cmd.CmdId && r.ErrorNo != 0) refused.Enqueue(r); };
            CMDService.GetInstance().RspCmdRunStautsNotify += onCmd;
            CMDService.GetInstance().RspActionTradeCmdNotify += onAction;
            try
            {
                Assert.Equal(0, CMDService.GetInstance().ModifyTradeCmd(TradeCmdFrameType.local, "", cmd.CmdId, new TradeCmdParam { EntrustPrice = 9.60, EntrustAmount = 100 }));

                Assert.True(WaitUntil(() => Orders(cmd.CmdId).Any(o => o.EntrustPrice == 9.50 && o.EntrustStatus == '6')), "the order at 9.50 was not cancelled");
                Assert.True(WaitUntil(() => Orders(cmd.CmdId).Any(o => o.EntrustPrice == 9.60 && o.EntrustAmount == 100 && o.EntrustNo != 0)), "no order at 9.60");
                Assert.Contains(notified, c => c.EntrustPrice == 9.60 && c.EntrustAmount == 100);

                // 12.00 is above the day's upper limit: refused, and the order at 9.60 keeps working.
                Assert.NotEqual(0, CMDService.GetInstance().ModifyTradeCmd(TradeCmdFrameType.local, "", cmd.CmdId, new TradeCmdParam { EntrustPrice = 12.00, EntrustAmount = 100 }));
                Assert.DoesNotContain(notified, c => c.EntrustPrice == 12.00);
                Assert.True(WaitUntil(() => refused.Count > 0), "no answer to the refused edit");
                Assert.All(refused, r => Assert.Equal((9.60, 100.0), (r.OrderPrice, r.OrderVolume)));
                Assert.Equal(new[] { 9.50, 9.60 }, Orders(cmd.CmdId).Select(o => o.EntrustPrice));

                // The amount edit to 50 replaces the order of 100 with one of 50.
                Assert.Equal(0, CMDService.GetInstance().ModifyTradeCmd(TradeCmdFrameType.local, "", cmd.CmdId, new TradeCmdParam { EntrustPrice = 9.60, EntrustAmount = 50 }));
                Assert.True(WaitUntil(() => Orders(cmd.CmdId).Any(o => o.EntrustAmount == 50 && o.EntrustNo != 0)), "no order of 50");
                Assert.True(WaitUntil(() => Orders(cmd.CmdId).Any(o => o.EntrustAmount == 100 && o.EntrustPrice == 9.60 && o.EntrustStatus == '6')), "the order of 100 was not cancelled");
                Assert.Equal(new[] { 50.0 }, Orders(cmd.CmdId).Where(o => !"5689".Contains(o.EntrustStatus)).Select(o => o.EntrustAmount));
                Assert.Equal(0, Held(cmd.CmdId).CancelAmount);
            }
            finally
            {
                CMDService.GetInstance().RspCmdRunStautsNotify -= onCmd;
                CMDService.GetInstance().RspActionTradeCmdNotify -= onAction;
                CMDService.GetInstance().Stop(TradeCmdFrameType.Local, Account, cmd.CmdId, 122);
            }
        }
    }
}
