using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Prironor.Business.Calc.Services;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.TradeCalc;
using Prironor.DataModel.TradeCmd;
using Prironor.Plugin.Trade.Model;
using Prironor.Plugin.Trade.ViewModel;
using Prironor.Tests.Cmd;
using Prironor.Tests.OptionLogin;
using Xunit;
using static Prironor.Tests.BusinessCore.ClientServiceTests;

namespace Prironor.Tests.PluginTrade
{
    /// <summary>
    /// What the file trace (20150), quote query (20160) and hedging setting (20120) screens call for
    /// the option account 90001 on the shipped "opt" server (their view models and the tracer's
    /// position rows hold WPF types, so their steps are made here through the program's classes).
    /// HSInsGateway.json: the call 10008015 (ask 0.0683), which 90001 does not hold and no other
    /// test trades; 90001's market-maker quote "Q1" on 10008014; the futures option m2701-C-3000
    /// on the Dalian exchange (local "F2"). The command engine runs at any hour (CmdServiceTests.Start).
    /// </summary>
    [Collection("SqlQueueService")]
    public class OptionTradeScreensTests
    {
        private const string Account = "90001";

        public OptionTradeScreensTests()
        {
            CmdServiceTests.Start();
            new OptionLoginTests();
        }

        private static UserBase User => ClientService.GetInstance().GetUserBaseByStrAcount(Account);

        [Fact]
        public void A_file_target_is_traded_to_by_the_accounts_sync_command()
        {
            // The database of the shipped DefaultDB connection, which the stock trade interface (060) writes each command's answer to.
            DBAccess.ClientStrategyCRUDTests.UseFreshDatabase();
            var user = User;
            // Tracer.InitPositons: the net (long less short) the trade calculation holds for the operator and account.
            int Net()
            {
                var held = new List<CalcInvestorPosition>();
                TradeCalcService.GetInstance().GetCalcInvestorPosition(user.OperatorNo, user.AccountID, held);
                return held.Where(p => p.InstrumentID == "10008015").Sum(p => p.Direction == '1' ? p.Position : -p.Position);
            }
            int net = Net();
            var pushed = new ConcurrentQueue<CalcInvestorPosition>();
            // The tracer's push filter: its account and operator.
            Action<CalcInvestorPosition> onPosition = p => { if (p.FundAccount == user.AccountID && p.OperatorNo == user.OperatorNo && p.InstrumentID == "10008015") pushed.Enqueue(p); };
            var done = new ConcurrentQueue<TradeCmd>();
            Action<TradeCmd, int, string> onStatus = (c, err, msg) => { if (err == 10000 && c.EntrustCode == "10008015") done.Enqueue(c); };
            string file = Path.Combine(Path.GetTempPath(), "filetrace-" + Guid.NewGuid().ToString("N") + ".txt");
            TradeCalcService.GetInstance().OnRtnCalcInvestorPositionNotify += onPosition;
            CMDService.GetInstance().RspCmdRunStautsNotify += onStatus;
            try
            {
                // The followed file: two more lots than the account holds.
                File.WriteAllLines(file, new[] { "10008015,10," + (net + 2) });
                var contract = FileTraceVM.ReadPositions(file).Single(p => p.Key.Code == "10008015");

                // StartSync: the tracer gets the account's sync command (created empty).
                var tracer = new Tracer { User = user, Multiple = 1, ExchangeFilters = new ObservableCollection<ExchangeFilter>(), ProductFilters = new ObservableCollection<ProductFilter>(), ContractFilters = new ObservableCollection<ContractFilter>() };
                SyncCmdManager.GetInstance().RegisterTracer(tracer);
                // Refresh → PositionDriver.Sync: the target (file volume × multiples) and the net, sent as the command's modify.
                var driver = new PositionDriver(tracer, contract.Key, contract.Value) { NetVolume = net, Volume = contract.Value };
                Assert.True(WaitUntil(() => SyncCmdManager.GetInstance().Sync(tracer, contract.Key, driver)), "the sync command was not created");

                Assert.True(WaitUntil(() => Net() == net + 2), "net " + Net() + ", target " + (net + 2));
                Assert.True(WaitUntil(() => pushed.Any(p => p.Position == net + 2)), "no position push passed the tracer's filter");
                // The round is reported done (the caller's next sync); the command keeps running for it.
                Assert.True(WaitUntil(() => done.Any()), "the sync round was not reported done");
                Assert.Equal((char)enSTCmdRunStatus.RUN, done.Last().RunStatus);
            }
            finally
            {
                TradeCalcService.GetInstance().OnRtnCalcInvestorPositionNotify -= onPosition;
                CMDService.GetInstance().RspCmdRunStautsNotify -= onStatus;
                File.Delete(file);
            }
        }

        [Fact]
        public void The_accounts_quotes_are_listed_and_one_is_cancelled()
        {
            var client = ClientService.GetInstance();
            var rows = new ConcurrentQueue<RspQryQuoteField>();
            var inserted = new ConcurrentQueue<RspQuoteInsert>();
            var actions = new ConcurrentQueue<RspQuoteAction>();
            // QryQuoteVm keeps the rows that name an instrument and a broker quote number.
            Action<RspQryQuoteField> onRow = r => { if (!string.IsNullOrWhiteSpace(r.InstrumentID) && !string.IsNullOrWhiteSpace(r.QuoteBrokerID)) rows.Enqueue(r); };
            Action<RspQuoteInsert> onInsert = inserted.Enqueue;
            Action<RspQuoteAction> onAction = actions.Enqueue;
            client.RspQryQuoteFieldNotify += onRow;
            client.RspQuoteInsertNotify += onInsert;
            client.RspQuoteActionNotify += onAction;
            try
            {
                client.ReqQuoteInsert(new ReqQuoteInsert
                {
                    ExchangeID = "1", Code = "10008014", BidOffsetFlag = '1', BidHedgeType = '0', BidOrderPrice = 0.1040, BidOrderVolume = 3,
                    AskOffsetFlag = '1', AskHedgeType = '0', AskOrderPrice = 0.1060, AskOrderVolume = 3,
                }, User);
                Assert.True(WaitUntil(() => inserted.Any()), "no answer to the quote");
                Assert.True(inserted.Single().ErrorNo == 0, inserted.Single().ErrorInfo);

                // QryQuoteHelper.ReqQryQuoteInfo (the grid's load and refresh).
                new QryQuoteHelper().ReqQryQuoteInfo(User);
                Assert.True(WaitUntil(() => rows.Any(r => r.QuoteSysID == inserted.Single().QuoteSysID)), "the inserted quote is not listed");
                Assert.Contains(rows, r => r.QuoteRef == "Q1" && r.InstrumentID == "10008014" && r.BidOrderPrice == 0.1045 && r.AskOrderVolume == 5 && !r.IsFinalState());
                var mine = rows.Single(r => r.QuoteSysID == inserted.Single().QuoteSysID);

                // The grid's double click (CancelAction): instrument, exchange and reference of the row.
                client.ReqQuoteAction(new ReqQuoteAction { InstrumentID = mine.InstrumentID, ExchangeID = mine.ExchangeID, QuoteRef = mine.QuoteRef }, User);
                Assert.True(WaitUntil(() => actions.Any()), "no answer to the cancel");
                Assert.True(actions.Single().ErrorNo == 0, actions.Single().ErrorInfo);
                rows.Clear();
                new QryQuoteHelper().ReqQryQuoteInfo(User);
                Assert.True(WaitUntil(() => rows.Any(r => r.QuoteSysID == mine.QuoteSysID && r.IsFinalState())), "the cancelled quote is not listed as cancelled");
                Assert.Contains(rows, r => r.QuoteRef == "Q1" && !r.IsFinalState());

                // A quote the gateway does not hold is refused.
                client.ReqQuoteAction(new ReqQuoteAction { InstrumentID = "10008014", ExchangeID = "1", QuoteRef = "no such quote" }, User);
                Assert.True(WaitUntil(() => actions.Count == 2), "no answer to the second cancel");
                Assert.NotEqual(0, actions.Last().ErrorNo);
            }
            finally
            {
                client.RspQryQuoteFieldNotify -= onRow;
                client.RspQuoteInsertNotify -= onInsert;
                client.RspQuoteActionNotify -= onAction;
            }
        }

        [Fact]
        public void A_hedging_setting_is_kept_and_listed()
        {
            var client = ClientService.GetInstance();
            // HedgingsettingVM.SetCode: the futures options (product type '2') of the chosen exchange, here the Dalian one.
            var option = PublicDataService.GetInstance().GetAllMarketCode().Single(c => c != null && c.ProductType == '2' && c.ExchangeType == "F2");
            var answers = new ConcurrentQueue<RspOptOffsetSet>();
            var listed = new ConcurrentQueue<RspOptOffsetSerialQry>();
            Action<RspOptOffsetSet> onSet = answers.Enqueue;
            Action<RspOptOffsetSerialQry> onRow = listed.Enqueue;
            client.RspOptOffsetSetNotify += onSet;
            client.RspOptOffsetSerialQryNotify += onRow;
            try
            {
                // BtnokCommand: Type1 ('0') with an amount; then a code the exchange does not list.
                client.ReqOptOffsetSet(new ReqOptOffsetSet { FutuExchType = "F2", FutuCode = option.Code, EntrustAmount = 3, OffsetType = '0' }, User);
                Assert.True(WaitUntil(() => answers.Count == 1), "no answer to the setting");
                Assert.True(answers.Single().ErrorNo == 0, answers.Single().ErrorInfo);
                client.ReqOptOffsetSet(new ReqOptOffsetSet { FutuExchType = "F2", FutuCode = "m2701-C-9999", EntrustAmount = 3, OffsetType = '0' }, User);
                Assert.True(WaitUntil(() => answers.Count == 2), "no answer to the second setting");
                Assert.NotEqual(0, answers.Last().ErrorNo);

                // HedgingInfoVM's query of the settings.
                client.ReqOptOffsetSerialQry(new ReqOptOffsetSerialQry(), User);
                Assert.True(WaitUntil(() => listed.Any(r => r.FutuCode == option.Code)), "the setting is not listed");
                var row = listed.Single(r => r.FutuCode == option.Code);
                Assert.Equal(("F2", 3, '0', Account), (row.FutuExchType, row.EntrustAmount, row.OffsetType, row.FundAccount));
                Assert.DoesNotContain(listed, r => r.FutuCode == "m2701-C-9999");
            }
            finally
            {
                client.RspOptOffsetSetNotify -= onSet;
                client.RspOptOffsetSerialQryNotify -= onRow;
            }
        }
    }
}
