using System.Linq;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.Plugin.HQ.Model;
using Prironor.Plugin.HQ.ViewModel;
using Prironor.Tests.OptionLogin;
using Xunit;
using static Prironor.Tests.BusinessCore.ClientServiceTests;

namespace Prironor.Tests.PluginHQ
{
    /// <summary>
    /// The quote screens' view models over PublicDataService, on the quotes of the option login
    /// (OptionLoginTests: 90001 on the shipped "opt"; HSInsGateway.json: 510050 last 3.050, bid
    /// 3.049; the 50ETF options 10008001-10008020, categorised by their underlying).
    /// </summary>
    [Collection("SqlQueueService")]
    public class QuoteScreensTests
    {
        public QuoteScreensTests()
        {
            new OptionLoginTests();
        }

        [Fact]
        public void QuoteBoardShowsTheRowsAndCategoriesOfTheChosenExchange()
        {
            var vm = new MtHQVM();
            vm.Loading();

            HqExchangeOpr shanghai = vm.Exchanges.Single(e => e.Exchange == "1");
            shanghai.ExchangeCmd.Execute(shanghai);

            Assert.Equal(PublicDataService.GetInstance().GetMarket("1").Select(c => c.Code), vm.AllCode.Select(r => r.Code));
            DisplayHqCode row = vm.AllCode.Single(r => r.Code == "510050");
            Assert.Equal(3.05, row.LastPx, 3);
            Assert.Equal(3.049, row.BuyPx, 3);
            // The board locates a code through its snapshot: the row now shown answers.
            Assert.Same(row, PublicDataService.GetInstance().GetLastHQ("510050", "1").GetDisplayHQCode());

            // One entry per quote category: the options of the option exchange, by underlying.
            HqExchangeOpr options = vm.Exchanges.Single(e => e.Exchange == "10");
            options.ExchangeCmd.Execute(options);
            Assert.Equal(new[] { "510050" }, vm.HqTypes.Select(t => t.HqType));
        }

        [Fact]
        public void RowShownAgainKeepsOneSetOfDepthLevels()
        {
            var vm = new MtHQVM();
            vm.Loading();
            HqExchangeOpr shanghai = vm.Exchanges.Single(e => e.Exchange == "1");
            shanghai.ExchangeCmd.Execute(shanghai);
            DisplayHqCode row = vm.AllCode.Single(r => r.Code == "510050");
            int bids = row.GetHQSnapshot().BidGrd.Count;
            Assert.NotEqual(0, bids);

            // The grid scrolls the row in, out and in again.
            row.IsLoaded = true;
            row.IsLoaded = false;
            row.IsLoaded = true;
            Assert.Equal(bids, row.BidGrd.Count);
            Assert.Equal(row.GetHQSnapshot().OfferGrp.Count, row.OfferGrp.Count);
        }

        [Fact]
        public void SelfSelectedTabShowsTheStoredList()
        {
            var service = PublicDataService.GetInstance();
            var vm = new MtHQVM();
            vm.Loading();
            HqExchangeOpr self = vm.Exchanges.Single(e => e.Exchange == MtHQVM.SelfExchange);
            self.ExchangeCmd.Execute(self);

            vm.SetSelfMarkets(new[] { service.GetLastHQ("10008001", "10"), service.GetLastHQ("510050", "1") });

            Assert.Equal(new[] { "10008001", "510050" }, vm.AllCode.Select(r => r.Code));
            // The list is the first self-selected page's, in this order.
            UserCombPageModel page = ClientService.GetInstance().GetSelfHQPageList().First();
            Assert.Equal(new[] { "10008001", "510050" }, page.UserCustomHqInfos.OrderBy(i => i.DisplayIndex).Select(i => i.Code));
        }

        [Fact]
        public void CodeSearchListsEveryCode()
        {
            var vm = new CodeSearchVm();
            vm.GetAllCode();
            Assert.Contains(vm.AllCode, c => c.Code == "510050" && c.ExchangeType == "1");
            Assert.Contains(vm.AllCode, c => c.Code == "10008001" && c.ExchangeType == "10");
        }

        private static UserCombPageModel Page()
        {
            var page = new UserCombPageModel { PageID = 7, PageName = "p" };
            page.UserCustomHqInfos.Add(new SelfHqInfo { Code = "10008001", ExchangeType = "10", DisplayIndex = 1 });
            page.UserCustomHqInfos.Add(new SelfHqInfo { Code = "510050", ExchangeType = "1", DisplayIndex = 0 });
            page.UserCustomHqInfos.Add(new SelfHqInfo { Code = "999999", ExchangeType = "1", DisplayIndex = 2 });
            return page;
        }

        [Fact]
        public void CustomPageShowsItsCodesInDisplayOrder()
        {
            var vm = new UserCustomHQViewModel(1);
            vm.CurrentUserCombPage = Page();
            // A code the quote tables do not hold is left out.
            Assert.Equal(new[] { "510050", "10008001" }, vm.CombHqList.Select(r => r.Code));
            Assert.Equal(3.05, vm.CombHqList[0].LastPx, 3);
        }

        [Fact]
        public void CustomPageMovesAndRemovesRows()
        {
            var vm = new UserCustomHQViewModel(2);
            UserCombPageModel page = Page();
            vm.CurrentUserCombPage = page;

            vm.ISelfQuotaMoveDown.Execute(vm.CombHqList[0]);
            Assert.Equal(new[] { "10008001", "510050" }, vm.CombHqList.Select(r => r.Code));
            Assert.Equal(0, page.UserCustomHqInfos.Single(i => i.Code == "10008001").DisplayIndex);
            Assert.Equal(1, page.UserCustomHqInfos.Single(i => i.Code == "510050").DisplayIndex);
            // The last row cannot move further down.
            vm.ISelfQuotaMoveDown.Execute(vm.CombHqList[1]);
            Assert.Equal("510050", vm.CombHqList[1].Code);

            vm.RemoveSelfHQCommand.Execute(vm.CombHqList[0]);
            Assert.Equal(new[] { "510050" }, vm.CombHqList.Select(r => r.Code));
            Assert.DoesNotContain(page.UserCustomHqInfos, i => i.Code == "10008001");
        }

        [Fact]
        public void ThreeGridBoardShowsEachStrikesQuotes()
        {
            var vm = new TQuotesVm();
            // The underlying's first month is shown.
            vm.SelectedUnderlying = vm.Underlyings.Single(u => u.SubjectCode == "510050");

            Assert.Equal(new[] { "2.8000", "2.9000", "3.0000", "3.1000", "3.2000" }, vm.Rows.Select(r => r.CPTxt));
            // The board subscribes its options: the strike 2.80 call's and put's bids (10008001, 10008006).
            Assert.True(WaitUntil(() => vm.Rows[0].C4Txt == "0.2677" && vm.Rows[0].P4Txt == "0.0093"), vm.Rows[0].C4Txt + " / " + vm.Rows[0].P4Txt);

            // A fill of the put at its ask is pushed to the board, which shows it as the put's last price.
            OptionLoginTests.Order("10008006", '1', '1', 0.0103);
            Assert.True(WaitUntil(() => vm.Rows[0].P1Txt == "0.0103"), vm.Rows[0].P1Txt);
            Assert.Equal("0.2677", vm.Rows[0].C4Txt);
        }
    }
}
