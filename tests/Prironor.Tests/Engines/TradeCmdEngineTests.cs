using Prironor.Business.Cmd.Services;
using Prironor.DataModel.TradeCmd;
using Xunit;
using static Prironor.Tests.Cmd.CmdServiceTests;

namespace Prironor.Tests.Engines
{
    /// <summary>
    /// The command engine (020 over its stand-in) joined as the program joins it: CMDService's
    /// local side registers 017's adapters, which send the engine's orders through ClientService
    /// to the T2 stand-in's server and bring its answers back (after CmdServiceTests.Start).
    /// </summary>
    [Collection("SqlQueueService")]
    public class TradeCmdEngineTests
    {
        public TradeCmdEngineTests()
        {
            Start();
        }

        [Fact]
        public void OrderRefusedByTheServerLeavesItsReasonOnTheCommand()
        {
            // 11.50 is above 600000's upper limit (10.89).
            TradeCmd cmd = Create(TradeCmdFrameType.Local, Account, BuyParam(100, 11.50), true, 301);
            try
            {
                Assert.True(WaitUntil(() => Held(cmd.CmdId)?.Message?.Contains("outside the limits") == true), "the refusal did not reach the command");
                Assert.Equal(0, Held(cmd.CmdId).TradeAmount);
            }
            finally
            {
                CMDService.GetInstance().Stop(TradeCmdFrameType.Local, Account, cmd.CmdId, 302);
            }
        }
    }
}
