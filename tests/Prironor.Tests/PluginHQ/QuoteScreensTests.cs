using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Prironor.Api.HQAPI.Api;
using Prironor.Api.HQAPI.Services;
using Prironor.Common.Config;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Persistence.Database.SqlLite;
using Prironor.Plugin.HQ.Model;
using Prironor.Plugin.HQ.ViewModel;
using Xunit;

namespace Prironor.Tests.PluginHQ
{
    /// <summary>
    /// The quote screens' view models over PublicDataService, fed with the snapshots of the shipped
    /// H5 server (the H5 quote stand-in's H5Quotes.json). An option's terms reach the code table
    /// from a login's code query, not from quote snapshots, so the T-quote boards get a small
    /// option series fed through the same PublicDataService.SetMarket.
    /// </summary>
    [Collection("SqlQueueService")]
    public class QuoteScreensTests
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
        private static readonly object gate = new object();
        private static bool fed;

        private static RspQryHQSnapshot Query(string exchangeType, string code)
        {
            var got = new BlockingCollection<RspQryHQSnapshot>();
            HQServiceMgr.GetInstance().QryCodeQuote(SystemType.H5.SystemType2BusiType(), exchangeType, code, got.Add);
            RspQryHQSnapshot rsp;
            Assert.True(got.TryTake(out rsp, Wait), "no snapshot for " + code);
            return rsp;
        }

        /// <summary>A December index option on the stand-in's IF2612 (call '1', put '2').</summary>
        private static RspQryHQSnapshot Option(string code, char side, double strike, double last)
        {
            return new RspQryHQSnapshot
            {
                ProductType = '2', Code = code, CodeName = code, ExchangeType = "F4", UnderlyingCode = "IF2612",
                HqTypeCode = "IO", OptionsType = side, ExePrice = strike, CurrMonth = "2612", ContractUnit = 100,
                ExeDate = 20261218, ExeBeginDate = 20261218, ExeEndDate = 20261218, Digits = 1, PriceStep = 0.2,
                LastPx = last, BusinessAmount = 10, BuyPx = last - 0.2, BuyAmount = 5, SalePx = last + 0.2, SaleAmount = 6,
            };
        }

        /// <summary>The stand-in's stocks and future, and an IO December option series.</summary>
        private static void Feed()
        {
            lock (gate)
            {
                if (fed)
                {
                    return;
                }
                // The shipped H5 server, started as a login starts it.
                ServerConfig cfg = ConfigManager.GetInstance().ServerXmlConfig.ExtQuoteServer.Single(s => s.ServerKey == "h5");
                HQServiceMgr.GetInstance().InitExtHqService(cfg);
                QuoteApi api = HQServiceMgr.GetInstance().GetQuoteApiNullrable(cfg.SysType.SystemType2BusiType());
                Assert.True(SpinWait.SpinUntil(() => api.Info.Status == ApiStatus.Connected, Wait), "quote API not connected");

                var service = PublicDataService.GetInstance();
                // A database another test class already made is used as it is (the page store writes there).
                if (SqlDef.DbFile == Path.Combine("Config", "PBoxClient.db"))
                {
                    string dir = Path.Combine(Path.GetTempPath(), "prironor-pluginhq-" + Guid.NewGuid().ToString("N"));
                    SqlDef.DbFile = Path.Combine(dir, "Config", "PBoxClient.db");
                    new CreateDBService().CreateDB();
                    AppDomain.CurrentDomain.ProcessExit += (sender, e) => Directory.Delete(dir, true);
                }

                foreach (var code in new[] { Tuple.Create("1", "600000"), Tuple.Create("2", "000001"), Tuple.Create("F4", "IF2612") })
                {
                    // The code table may already hold the code (a login's code query): the quote
                    // then updates it.
                    RspQryHQSnapshot rsp = Query(code.Item1, code.Item2);
                    service.SetMarket(rsp.ExchangeType, rsp);
                    service.SetLastHQ(rsp, false);
                }
                service.SetMarket("F4", Option("IO2612-C-4000", '1', 4000, 52.4));
                service.SetMarket("F4", Option("IO2612-C-3900", '1', 3900, 121.0));
                service.SetMarket("F4", Option("IO2612-P-3900", '2', 3900, 33.2));
                service.SetMarket("F4", Option("IO2612-P-4100", '2', 4100, 145.6));
                fed = true;
            }
        }

        private static OptionMonth December()
        {
            return PublicDataService.GetInstance().GetOptionMonth("IO").Single(m => m.ExeEndDate == 20261218);
        }

        [Fact]
        public void QuoteBoardShowsTheRowsOfTheChosenExchange()
        {
            Feed();
            var vm = new MtHQVM();
            vm.Loading();

            HqExchangeOpr shenzhen = vm.Exchanges.Single(e => e.Exchange == "2");
            shenzhen.ExchangeCmd.Execute(shenzhen);

            Assert.Equal(PublicDataService.GetInstance().GetMarket("2").Select(c => c.Code), vm.AllCode.Select(r => r.Code));
            DisplayHqCode row = vm.AllCode.Single(r => r.Code == "000001");
            Assert.Equal(12.50, row.LastPx, 3);
            Assert.Equal(12.49, row.BuyPx, 3);
            // The board locates a code through its snapshot: the row now shown answers.
            Assert.Same(row, PublicDataService.GetInstance().GetLastHQ("000001", "2").GetDisplayHQCode());
        }

        [Fact]
        public void QuoteBoardListsTheCategoriesOfTheExchange()
        {
            Feed();
            var vm = new MtHQVM();
            vm.Loading();
            HqExchangeOpr cffex = vm.Exchanges.Single(e => e.Exchange == "F4");
            cffex.ExchangeCmd.Execute(cffex);
            // One entry per quote category, in row order; rows without a category add none.
            Assert.Equal(PublicDataService.GetInstance().GetMarket("F4").Select(c => c.HqTypeCode).Where(t => !string.IsNullOrEmpty(t)).Distinct(),
                vm.HqTypes.Select(t => t.HqType));
            Assert.Contains(vm.HqTypes, t => t.HqType == "IO");
        }

        [Fact]
        public void SelfSelectedTabShowsTheStoredList()
        {
            Feed();
            var service = PublicDataService.GetInstance();
            var vm = new MtHQVM();
            vm.Loading();
            HqExchangeOpr self = vm.Exchanges.Single(e => e.Exchange == MtHQVM.SelfExchange);
            self.ExchangeCmd.Execute(self);

            vm.SetSelfMarkets(new[] { service.GetLastHQ("000001", "2"), service.GetLastHQ("600000", "1") });

            Assert.Equal(new[] { "000001", "600000" }, vm.AllCode.Select(r => r.Code));
            // The list is the first self-selected page's, in this order.
            UserCombPageModel page = ClientService.GetInstance().GetSelfHQPageList().First();
            Assert.Equal(new[] { "000001", "600000" }, page.UserCustomHqInfos.OrderBy(i => i.DisplayIndex).Select(i => i.Code));
        }

        [Fact]
        public void CodeSearchListsEveryCode()
        {
            Feed();
            var vm = new CodeSearchVm();
            vm.GetAllCode();
            Assert.Contains(vm.AllCode, c => c.Code == "600000" && c.ExchangeType == "1");
            Assert.Contains(vm.AllCode, c => c.Code == "000001" && c.ExchangeType == "2");
        }

        private static UserCombPageModel Page()
        {
            var page = new UserCombPageModel { PageID = 7, PageName = "p" };
            page.UserCustomHqInfos.Add(new SelfHqInfo { Code = "000001", ExchangeType = "2", DisplayIndex = 1 });
            page.UserCustomHqInfos.Add(new SelfHqInfo { Code = "600000", ExchangeType = "1", DisplayIndex = 0 });
            page.UserCustomHqInfos.Add(new SelfHqInfo { Code = "999999", ExchangeType = "1", DisplayIndex = 2 });
            return page;
        }

        [Fact]
        public void CustomPageShowsItsCodesInDisplayOrder()
        {
            Feed();
            var vm = new UserCustomHQViewModel(1);
            vm.CurrentUserCombPage = Page();
            // A code the quote tables do not hold is left out.
            Assert.Equal(new[] { "600000", "000001" }, vm.CombHqList.Select(r => r.Code));
            Assert.Equal(12.50, vm.CombHqList[1].LastPx, 3);
        }

        [Fact]
        public void CustomPageMovesAndRemovesRows()
        {
            Feed();
            var vm = new UserCustomHQViewModel(2);
            UserCombPageModel page = Page();
            vm.CurrentUserCombPage = page;

            vm.ISelfQuotaMoveDown.Execute(vm.CombHqList[0]);
            Assert.Equal(new[] { "000001", "600000" }, vm.CombHqList.Select(r => r.Code));
            Assert.Equal(0, page.UserCustomHqInfos.Single(i => i.Code == "000001").DisplayIndex);
            Assert.Equal(1, page.UserCustomHqInfos.Single(i => i.Code == "600000").DisplayIndex);
            // The last row cannot move further down.
            vm.ISelfQuotaMoveDown.Execute(vm.CombHqList[1]);
            Assert.Equal("600000", vm.CombHqList[1].Code);

            vm.RemoveSelfHQCommand.Execute(vm.CombHqList[0]);
            Assert.Equal(new[] { "600000" }, vm.CombHqList.Select(r => r.Code));
            Assert.DoesNotContain(page.UserCustomHqInfos, i => i.Code == "000001");
        }

        [Fact]
        public void TQuoteBoardPairsCallsAndPutsByStrike()
        {
            Feed();
            List<TQuoteStrikeRow> rows = NTQuotesVm.GetStrikeRows(December());
            Assert.Equal(new[] { 3900.0, 4000.0, 4100.0 }, rows.Select(r => r.ExePrice));
            Assert.Equal("IO2612-C-3900", rows[0].Call.Code);
            Assert.Equal("IO2612-P-3900", rows[0].Put.Code);
            Assert.Null(rows[1].Put);
            Assert.Null(rows[2].Call);
        }

        [Fact]
        public void ThreeGridBoardShowsEachStrikesQuotes()
        {
            Feed();
            var vm = new TQuotesVm();
            vm.SelectedUnderlying = vm.Underlyings.Single(u => u.SubjectCode == "IO");
            vm.SelectedMonth = December();

            Assert.Equal(new[] { "3900.0", "4000.0", "4100.0" }, vm.Rows.Select(r => r.CPTxt));
            Assert.Equal("121.0", vm.Rows[0].C1Txt);
            Assert.Equal("33.2", vm.Rows[0].P1Txt);
            Assert.Equal("120.8", vm.Rows[0].C4Txt);
            Assert.Equal("-", vm.Rows[1].P1Txt);

            // A pushed quote of a shown option refreshes its cells.
            RspQryHQSnapshot push = Option("IO2612-P-3900", '2', 3900, 35.0);
            push.BusinessAmount = 12;
            PublicDataService.GetInstance().SetLastHQ(push, true);
            Assert.Equal("35.0", vm.Rows[0].P1Txt);
            Assert.Equal("121.0", vm.Rows[0].C1Txt);
        }
    }
}
