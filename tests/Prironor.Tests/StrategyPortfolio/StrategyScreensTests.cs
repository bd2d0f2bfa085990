using System.Collections.ObjectModel;
using System.Linq;
using CommonDataInterfaceCenter;
using HSUCF.WPF.Core;
using Prironor.Tests.OptionLogin;
using StrategicPortfolioManagement;
using StrategicPortfolioTrading;
using Xunit;
using static Prironor.Tests.BusinessCore.ClientServiceTests;

namespace Prironor.Tests.StrategyPortfolio
{
    /// <summary>
    /// The strategy screens' view models where they load without WPF: the management screen's
    /// selection (058, 40140) and the quote board of the strategy build (059, 40130) whose ticked
    /// prices become the build's legs, after the option login on the shipped "opt" server
    /// (OptionLoginTests: 50ETF 510050, options 10008001-10008020).
    /// </summary>
    [Collection("SqlQueueService")]
    public class StrategyScreensTests
    {
        private class Analysis : IHandle<StrategicModel>
        {
            public StrategicModel Shown;
            public void MsgHandle(StrategicModel value, string srcHandleID = null) { Shown = value; }
        }

        private static StrategicModel Strategy(int no, bool blank = false) => new StrategicModel
        {
            StrategicNo = no, IsBlankRow = blank, IsEffective = !blank,
            OpenInterests = new ObservableCollection<OpenInterestModel> { new OpenInterestModel { IsBlankRow = blank }, new OpenInterestModel { IsBlankRow = blank } }
        };

        [Fact]
        public void Shipped_settings_make_the_supplements_open_the_order_windows()
        {
            Assert.True(CommonFields.IsDefalutSystem);
            Assert.True(TModel.IsDefalutSystem);
        }

        [Fact]
        public void A_deleted_replace_row_frees_its_option_code_for_another_pick()
        {
            // The strategy replace window's row delete (058 StrategiesReplace.Delete_click) on a
            // code the option dropdown recorded for the window's handle.
            string handle = nameof(A_deleted_replace_row_frees_its_option_code_for_another_pick);
            CommonFields.addCurrentStrategyList("10008003", handle);
            CommonFields.deleteCurrentStrategyList("10008003", handle);
            Assert.DoesNotContain("10008003", CommonFields.currentStrategyList(handle));
        }

        [Fact]
        public void A_selected_strategy_is_the_supplements_row_and_reaches_the_situation_analysis()
        {
            var vm = new StrategicManagementViewModel();
            // In place of the situation analysis below the list, whose view model needs WPF's timer.
            var analysis = new Analysis();
            UcfContext.EventAggregator.Subscribe(analysis, StrategicPortfolioManagement.SituationAnalysisViewModel.currentHandleId);
            try
            {
                // The list as InitStrategics lays it out: strategies with a blank row between them.
                vm.Strategics = new ObservableCollection<StrategicModel> { Strategy(1), Strategy(0, true), Strategy(2) };
                vm.StrategicListSelectionChanged.Execute(2);
                Assert.Equal(2, vm.selectedIndex);
                Assert.True(vm.OperateButtonIsEnabled);
                Assert.Same(vm.Strategics[2], analysis.Shown);
                Assert.All(vm.Strategics[2].OpenInterests, r => Assert.True(r.SelectedRow));

                // The blank row keeps the selection.
                vm.StrategicListSelectionChanged.Execute(1);
                Assert.Equal(2, vm.selectedIndex);
                Assert.Same(vm.Strategics[2], analysis.Shown);
            }
            finally
            {
                UcfContext.EventAggregator.Unsubscribe(analysis);
            }
        }

        [Fact]
        public void Quote_board_pairs_the_series_by_strike_and_its_ticked_prices_are_the_builds_legs()
        {
            new OptionLoginTests();
            var vm = new StrategyBuildViewModel();
            vm.LoadUnderlyings();

            Assert.Equal("510050", vm.SelectedUnderlying);
            Assert.Equal(TradeUtility.getInstance().GetOptionDateDic()["510050"].Min(), vm.SelectedMonth);
            Assert.Equal(new[] { "2.8000", "2.9000", "3.0000", "3.1000", "3.2000" }, vm.TModels.Select(r => r.StrikePrice));
            TModel row = vm.TModels[1];
            Assert.Equal("10008002", row.CallOptionCode);
            Assert.Equal("C", TradeUtility.getInstance().GetOptionData()[row.CallOptionCode].option_type);
            Assert.Equal("P", TradeUtility.getInstance().GetOptionData()[row.PutOptionCode].option_type);
            // The gateway quotes 10008002 at 0.1844 / 0.1854.
            Assert.True(WaitUntil(() => row.CallSellOnePrice == "0.1854" && row.CallBuyOnePrice == "0.1844"), "no quote on the board: " + row.CallBuyOnePrice + " / " + row.CallSellOnePrice);

            // The ask ticked is a buy of one lot at the ask, the bid a sell at the bid.
            StrategicBuildModel buy = row.Leg("CallSale");
            Assert.Equal(new object[] { "10008002", 1, 1, "0.1854", "510050", "50ETF", vm.SelectedMonth, "C", "2.9000", "10000" },
                new object[] { buy.OptionCode, buy.DirectionType, buy.OrderAmount, buy.CompetitorsOnePrice, buy.CategoryCode, buy.CategoryName, buy.OptionMonth, buy.OptionType, buy.StrikePrice, buy.AmountPerHand });
            StrategicBuildModel sell = row.Leg("CallBuy");
            Assert.Equal(new object[] { 2, "0.1844" }, new object[] { sell.DirectionType, sell.CompetitorsOnePrice });
            Assert.Equal(row.PutOptionCode, row.Leg("PutSale").OptionCode);

            // A leg the build cancels (its 撤销 or 撤销所有 publish it to the board) is unticked there.
            row.CallSaleIsChecked = row.CallBuyIsChecked = true;
            UcfContext.EventAggregator.Publish(new OperResult { OptionCode = "10008002", DirectionType = 1, CategoryCode = "510050" }, true, null, StrategyBuildViewModel.TradeHandleId);
            Assert.False(row.CallSaleIsChecked);
            Assert.True(row.CallBuyIsChecked);
        }
    }
}
