using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.TradeCmd;
using Prironor.Plugin.TradeCmd.Model;
using Prironor.Tests.DBAccess;
using Prironor.Tests.OptionLogin;
using Xunit;
using static Prironor.Tests.Cmd.CmdServiceTests;

namespace Prironor.Tests.Cmd
{
    /// <summary>
    /// The order summary (056 TradeSummaryViewModel, opened by 汇总 of the command list 20310) of a
    /// local command filled at once: on 90001 / 111111 of the shipped "opt" a buy of 1 put 10008009
    /// at its ask 0.1076 (HSInsGateway.json), on 70001 of "secu" a buy of 100 of 600000 at its ask
    /// 10.01 (T2Server.json). The command list hands the summary each command as its CombCmd
    /// (CMDClientService.TradeCmdToCombCmd), whose fills are those carrying its command id.
    /// </summary>
    [Collection("SqlQueueService")]
    public class CmdFillSummaryTests
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        private static object Get(object o, string name) => o.GetType().GetProperty(name).GetValue(o);

        [Fact]
        public void A_filled_command_s_fill_carries_its_id_and_the_strategy_summary_lists_it_under_the_account()
        {
            new OptionLoginTests();
            Start();
            // The client database 060's command answers look up (010's DefaultDB of the app's config).
            ClientStrategyCRUDTests.UseFreshDatabase();
            var option = new TradeCmdParam
            {
                AccountID = "90001", ExchangeType = "10", EntrustCode = "10008009", EntrustBs = '1', EntrustKp = '1',
                HedgeType = '0', EntrustAmount = 1, EntrustPrice = 0.1076
            };
            foreach (var (param, requestId) in new[] { (option, 7901), (BuyParam(100, 10.01), 7902) })
            {
                TradeCmd cmd = Create(TradeCmdFrameType.Local, param.AccountID, param, true, requestId);
                Assert.True(WaitUntil(() => Held(cmd.CmdId)?.TradeAmount == param.EntrustAmount), "the command on " + param.AccountID + " was not filled");
                CmdEntrustInfo leg = Orders(cmd.CmdId).Single();
                int entrustNo = leg.EntrustNo;
                Func<List<(string CmdId, int SessionNo, string EntrustReference)>> fills = () => ClientService.GetInstance().GetAllTrades("")
                    .Where(b => b.FundAccount == param.AccountID && b.EntrustNo == entrustNo).Select(b => (b.CmdId, b.SessionNo, b.EntrustReference)).ToList();
                Assert.True(WaitUntil(() => fills().Count == 1 && fills()[0].CmdId == cmd.CmdId),
                    "the fill on " + param.AccountID + " does not carry the command's id: " + string.Join(", ", fills()));
                // The order the details window (056 OrderMonitorViewModel) lists: the command's id and the leg's reference.
                Func<List<(string CmdId, string EntrustReference)>> orders = () => ClientService.GetInstance().GetAllOrders("")
                    .Where(o => o.FundAccount == param.AccountID && o.EntrustNo == entrustNo).Select(o => (o.CmdId, o.EntrustReference)).ToList();
                Assert.False(string.IsNullOrEmpty(leg.EntrustReference));
                Assert.True(WaitUntil(() => orders().Count > 0 && orders().All(o => o == (cmd.CmdId, leg.EntrustReference))),
                    "the order on " + param.AccountID + " does not carry the command's id " + cmd.CmdId + " and reference " + leg.EntrustReference + " of " + entrustNo + ": " + string.Join(", ", orders()));

                // 汇总 of the command list: the command as a strategy row, summed by the view model.
                CombCmd comb = CMDClientService.GetInstance().TradeCmdToCombCmd(Held(cmd.CmdId));
                var info = new OrderInfo(comb.GetBusinesses, comb.GetStatusName)
                {
                    OrderKind = OrderKind.Strategy, OrderNo = comb.EntrustHandle, ContractCode = comb.Code, BuySell = comb.EntrustBs,
                    BusinessAmount = comb.TradeAmount, BusinessPrice = comb.TradePrice, UpdateTime = comb.UpdateTime, Remark = comb.Remark
                };
                Type type = typeof(OrderInfo).Assembly.GetType("TradeSummary.TradeSummaryViewModel");
                object vm = Activator.CreateInstance(type, new ObservableCollection<OrderInfo> { info });
                type.GetMethod("RefreshSummary", Private).Invoke(vm, new object[] { new List<OrderInfo> { info } });
                object row = Assert.Single(((IEnumerable)Get(vm, "SummaryStrategyColl")).Cast<object>());
                object sub = Assert.Single(((IEnumerable)Get(row, "SubInfos")).Cast<object>());
                Assert.Equal(new object[] { param.AccountID, param.EntrustCode, param.EntrustAmount },
                    new[] { Get(sub, "FundAccount"), Get(sub, "ContractCode"), Get(sub, "BusinessAmount") });

                // The export: the header on a line of its own, then the command's row and its account's.
                string[] lines = ((string)type.GetMethod("GenerateCsvContent", Private).Invoke(vm, null)).Split("\r\n");
                Assert.Equal("SI_PG_CMD_STRATEGY_SUMMARY", lines[0]);
                Assert.StartsWith(cmd.CmdId + ", ", lines[1]);
                Assert.StartsWith(param.EntrustCode + ", ", lines[3]);
            }
        }

        /// <summary>
        /// The export of two strategy rows with an account row each: the second starts a line of its own.
        /// </summary>
        [Fact]
        public void The_export_starts_each_strategy_row_on_a_new_line()
        {
            Type type = typeof(OrderInfo).Assembly.GetType("TradeSummary.TradeSummaryViewModel");
            object vm = Activator.CreateInstance(type, new ObservableCollection<OrderInfo>());
            var strategies = (IList)Get(vm, "SummaryStrategyColl");
            foreach (string id in new[] { "C1", "C2" })
            {
                object row = Activator.CreateInstance(typeof(OrderInfo).Assembly.GetType("Prironor.Plugin.TradeCmd.Model.CombinedOrder"), true);
                row.GetType().GetProperty("CmdId").SetValue(row, id);
                ((IList)Get(row, "SubInfos")).Add(Activator.CreateInstance(typeof(OrderInfo).Assembly.GetType("Prironor.Plugin.TradeCmd.Model.AccountSummary"), true));
                strategies.Add(row);
            }

            string[] lines = ((string)type.GetMethod("GenerateCsvContent", Private).Invoke(vm, null)).Split("\r\n");

            Assert.StartsWith("C2, ", lines[4]);
        }

        /// <summary>
        /// 组合持仓 of the summary: a pushed Dalian quote (exchange type "F2", as the quote fronts give
        /// it) prices the command position on its contract, long 3 at 100 with the last at 105.
        /// </summary>
        [Fact]
        public void A_dalian_quote_prices_the_command_position_on_its_contract()
        {
            Type type = typeof(OrderInfo).Assembly.GetType("TradeSummary.TradeSummaryViewModel");
            object vm = Activator.CreateInstance(type, new ObservableCollection<OrderInfo>());
            var positions = (ObservableCollection<CmdPosition>)Get(vm, "CmdPositionColl");
            positions.Add(new CmdPosition { StrategyID = "S1", InstrumentID = "a2609", Direction = '1', PositionVolume = 3, PositionPrice = 100, CloseProfit = 2 });

            type.GetMethod("OnQuoteSnapshot").Invoke(vm, new object[] { new RspQryHQSnapshot { Code = "a2609", ExchangeType = "F2", LastPx = 105 }, true });

            Assert.Equal(15, positions[0].PositionProfit);
            Assert.Equal(17, positions[0].Profit);
        }

        /// <summary>
        /// Two command positions on one contract (another strategy, short 2 at 104): the quote prices
        /// both, not only the first.
        /// </summary>
        [Fact]
        public void A_quote_prices_every_command_position_on_its_contract()
        {
            Type type = typeof(OrderInfo).Assembly.GetType("TradeSummary.TradeSummaryViewModel");
            object vm = Activator.CreateInstance(type, new ObservableCollection<OrderInfo>());
            var positions = (ObservableCollection<CmdPosition>)Get(vm, "CmdPositionColl");
            positions.Add(new CmdPosition { StrategyID = "S1", InstrumentID = "a2609", Direction = '1', PositionVolume = 3, PositionPrice = 100 });
            positions.Add(new CmdPosition { StrategyID = "S2", InstrumentID = "a2609", Direction = '2', PositionVolume = 2, PositionPrice = 104, CloseProfit = 1 });

            type.GetMethod("OnQuoteSnapshot").Invoke(vm, new object[] { new RspQryHQSnapshot { Code = "a2609", ExchangeType = "F2", LastPx = 105 }, true });

            Assert.Equal(new[] { 15.0, -2.0 }, positions.Select(p => p.PositionProfit));
            Assert.Equal(new[] { 15.0, -1.0 }, positions.Select(p => p.Profit));
        }
    }
}
