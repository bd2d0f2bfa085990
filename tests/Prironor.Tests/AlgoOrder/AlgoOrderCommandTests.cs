using System;
using System.Diagnostics;
using System.Linq;
using Google.Protobuf;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Cmd.Services.Proto;
using Prironor.Business.Core.Services;
using Prironor.Common.Extend;
using Prironor.DataModel.TradeCmd;
using Prironor.Plugin.TradeCmd.Commands;
using Prironor.Plugin.TradeCmd.ViewModel;
using Xunit;
using static Prironor.Tests.Cmd.CmdServiceTests;

namespace Prironor.Tests.AlgoOrder
{
    /// <summary>
    /// The algorithmic orders of 045 as the local command engine works them. 045's order classes
    /// (TwapOrder, IcebergOrder, SnipeOrder) implement 023's IAlgoOrder, whose Config member is a
    /// WPF UserControl, so they do not load on this test host: each test sends the command their
    /// Entrust step builds (the same TradeCmdParam, protobuf ExtraParam and frame type) through
    /// CMDService.CreateTradeCmd, after the program's start (CmdServiceTests.Start).
    /// </summary>
    [Collection("SqlQueueService")]
    public class AlgoOrderCommandTests
    {
        public AlgoOrderCommandTests()
        {
            Start();
        }

        private static byte[] Bytes(IMessage m)
        {
            var b = new byte[m.CalculateSize()];
            m.WriteTo(new CodedOutputStream(b));
            return b;
        }

        private static TradeCmdParam WithExtra(TradeCmdParam p, IMessage extra)
        {
            p.ExtraParam = Bytes(extra);
            p.ExtraParamLen = p.ExtraParam.Length;
            return p;
        }

        [Fact]
        public void TwapOf300InSlicesOf100SendsThreeOrdersOverItsInterval()
        {
            // As TwapOrder.Entrust sends it (no price: the slices go at the market), with a
            // one-second interval.
            var param = WithExtra(new TradeCmdParam
            {
                AccountID = Account, StrategyKey = "TwapOrder", ExecuteID = "", TriggerID = "", EntrustCode = "600000", ExchangeType = "1",
                EntrustBs = '1', EntrustKp = '1', HedgeType = '0', EntrustAmount = 300
            }, new TwapOrderModelProto
            {
                Mode = OrderMode.Count, OrderAmount = 100, OrderInterval = 1, RetryInterval = 12,
                StartTime = Util.TimeToLong(DateTime.Now), EndTime = Util.TimeToLong(DateTime.Now.Date.AddDays(1))
            });
            var clock = Stopwatch.StartNew();
            TradeCmd cmd = Create(TradeCmdFrameType.TwapOrder, ClientService.GetInstance().CurOperatorNo, param, true, 201);

            Assert.True(WaitUntil(() => Held(cmd.CmdId)?.TradeAmount == 300), "the TWAP did not trade its volume");
            Assert.True(clock.Elapsed >= TimeSpan.FromSeconds(1.9), "the slices did not wait for the interval");
            var orders = Orders(cmd.CmdId);
            Assert.Equal(3, orders.Count);
            Assert.All(orders, o => Assert.Equal(100, o.EntrustAmount));
            Assert.Equal((char)enSTCmdRunStatus.TERMINATE, Held(cmd.CmdId).RunStatus);
        }

        [Fact]
        public void IcebergOf500Showing100RefillsUntilDone()
        {
            // As IcebergOrder.Entrust sends it (its StrategyKey comes from 045's hidden string
            // table; the engine goes by the execute id).
            var param = WithExtra(new TradeCmdParam
            {
                UserID = Account, AccountID = Account, TriggerID = "SimpleEntrust", ExecuteID = "FIXEDLIMIT", EntrustCode = "600000",
                ExchangeType = "1", EntrustBs = '1', EntrustAmount = 500, EntrustPrice = 10.01
            }, new UserIcebergOrderModelproto
            {
                ExchangeType = "1", OperatorNo = Account, FundAccount = Account, Contract = "600000", HedgeFlag = "0", OCFlag = "1",
                EntrustPrice = 10.01, EntrustAmount = 500, EntrustBs = "1", MinAmount = 100, MaxAmount = 100, SwapOrderFlag = "Normal"
            });
            TradeCmd cmd = Create(TradeCmdFrameType.MTOAlgoOrderEntrust, "SimpleEntrust", param, true, 202);
            // The command lists (056) show it as an iceberg, with its shown amounts as the tip.
            Assert.Equal("IcebergCmd", CmdTypeNames.Of(cmd));
            var listed = new IcebergCmd(cmd);
            Assert.Equal("冰山指令", listed.StrategyName);
            Assert.Equal("最大量:100;最小量:100", listed.Tip);

            Assert.True(WaitUntil(() => Held(cmd.CmdId)?.TradeAmount == 500), "the iceberg did not trade its volume");
            var orders = Orders(cmd.CmdId);
            Assert.Equal(5, orders.Count);
            Assert.All(orders, o => Assert.Equal(100, o.EntrustAmount));
            Assert.Equal((char)enSTCmdRunStatus.TERMINATE, Held(cmd.CmdId).RunStatus);
        }

        private static TradeCmd Snipe(double price, int requestId) => Create(TradeCmdFrameType.GenerateSnipeOrder, ClientService.GetInstance().CurOperatorNo,
            WithExtra(new TradeCmdParam
            {
                AccountID = Account, StrategyKey = "", ExecuteID = "", TriggerID = "TOP", EntrustCode = "000001", ExchangeType = "2",
                EntrustBs = '1', EntrustKp = '1', HedgeType = '0', EntrustAmount = 100, EntrustPrice = price
            }, new SnipeOrderModelProto { OrderPercent = 50 }), true, requestId);

        /// <summary>
        /// As SnipeOrder.Entrust sends it: a buy waits until the latest price (000001 at 12.50,
        /// quoted 12.49 / 12.51) is at or below its price.
        /// </summary>
        [Fact]
        public void SnipeIsSentOnlyWhenItsTriggerPriceIsMet()
        {
            TradeCmd waiting = Snipe(12.40, 203), met = Snipe(12.50, 204);
            try
            {
                Assert.True(WaitUntil(() => Orders(met.CmdId).Any(o => o.EntrustNo != 0)), "the snipe whose price is met was not sent");
                var order = Assert.Single(Orders(met.CmdId));
                Assert.Equal(100, order.EntrustAmount);
                Assert.Equal(12.50, order.EntrustPrice, 6);
                Assert.Empty(Orders(waiting.CmdId));
            }
            finally
            {
                CMDService.GetInstance().Stop(TradeCmdFrameType.Local, Account, waiting.CmdId, 205);
                CMDService.GetInstance().Stop(TradeCmdFrameType.Local, Account, met.CmdId, 206);
            }
        }
    }
}
