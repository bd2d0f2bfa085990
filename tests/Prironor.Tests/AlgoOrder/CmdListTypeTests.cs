using System;
using System.Threading;
using Google.Protobuf;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Cmd.Services.Proto;
using Prironor.Common.Extend;
using Prironor.DataModel.TradeCmd;
using Prironor.Plugin.TradeCmd.Commands;
using Prironor.Plugin.TradeCmd.ViewModel;
using Prironor.Tests.Cmd;
using Xunit;

namespace Prironor.Tests.AlgoOrder
{
    /// <summary>
    /// The command lists (056) show a command as the class its strategy key stands for. 045's
    /// algorithmic orders send keys of their own (TWAP "TwapOrder"; snipe none, with trigger "TOP");
    /// the commands are created through CMDService on the local engine and read back as the list
    /// receives them.
    /// </summary>
    [Collection("SqlQueueService")]
    public class CmdListTypeTests
    {
        private const string Account = "70001";

        public CmdListTypeTests()
        {
            // The login on the shipped "secu" server and the local command engine, started once
            // for the command tests.
            new CmdServiceTests();
        }

        private static TradeCmd Create(string strategyKey, string triggerId, IMessage extra, int requestId)
        {
            var param = new TradeCmdParam
            {
                AccountID = Account, ExchangeType = "1", EntrustCode = "600000", EntrustBs = '1', EntrustKp = '1',
                HedgeType = '0', EntrustAmount = 300, EntrustPrice = 9.00, StrategyKey = strategyKey, ExecuteID = "",
                TriggerID = triggerId, ExtraParam = extra.ToByteArray(), ExtraParamLen = extra.CalculateSize(),
            };
            TradeCmd created = null;
            Action<TradeCmd, int, bool> onCreate = (cmd, id, last) => { if (id == requestId) created = cmd; };
            CMDService.GetInstance().RspCreateTradeCmdNotify += onCreate;
            try
            {
                CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.Local, Account, param, false, requestId);
                for (int i = 0; i < 400 && created == null; i++) Thread.Sleep(25);
            }
            finally
            {
                CMDService.GetInstance().RspCreateTradeCmdNotify -= onCreate;
            }
            Assert.NotNull(created);
            Assert.Equal(0, created.ErrorNo);
            return created;
        }

        [Fact]
        public void Twap_and_snipe_commands_are_listed_as_their_classes_with_their_settings()
        {
            TradeCmd twap = Create("TwapOrder", "", new TwapOrderModelProto
            {
                Mode = OrderMode.Count, OrderAmount = 100, OrderInterval = 5, RetryInterval = 2,
                StartTime = Util.TimeToLong(DateTime.Today.AddHours(9.5)), EndTime = Util.TimeToLong(DateTime.Today.AddHours(15)),
            }, 3701);
            Assert.Equal("TWAPCmd", CmdTypeNames.Of(twap));
            Assert.Contains(":100", new TWAPCmd(twap).Tip);

            TradeCmd snipe = Create("", "TOP", new SnipeOrderModelProto { OrderPercent = 0.5 }, 3702);
            Assert.Equal("SnipeCmd", CmdTypeNames.Of(snipe));
            Assert.Contains("0.5", new SnipeCmd(snipe).Tip);

            // 017's own commands carry their class name; a command without key or known trigger is
            // listed under the list's default.
            Assert.Equal("IcebergCmd", CmdTypeNames.Of(new TradeCmd { StrategyKey = "IcebergCmd" }));
            Assert.Equal("DefaultStrategyKey", CmdTypeNames.Of(new TradeCmd { StrategyKey = "", TriggerID = "501" }));
        }

        [Fact]
        public void A_take_profit_only_or_stop_loss_only_condition_tip_shows_its_own_price()
        {
            // The stop of a condition command's tip: take-profit only '2', stop-loss only '3' (ConditionComm.LimitProfit, LimitLoss).
            var condition = new CommContidionModel { StopLossPrice = 8.5, StopProfitPrice = 10.5, StopEntrustFlag = ByteString.CopyFromUtf8("2") };
            Assert.EndsWith("\n10.5", ConditionComm.GetLossProfitInfo(condition, "600000", '1'));
            condition.StopEntrustFlag = ByteString.CopyFromUtf8("3");
            Assert.EndsWith("\n8.5", ConditionComm.GetLossProfitInfo(condition, "600000", '1'));
        }
    }
}
