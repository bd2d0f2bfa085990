/*
 * Drives an option quote board. LoadUnderlyings fills the underlyings and selects the first one.
 * That selection's setter lists its expiries and selects the earliest, and the expiry setter
 * rebuilds the rows in LoadTModels. Each rebuild fills rows from the current market snapshot and
 * then subscribes to pushed quotes under TradeHandleId. The same id subscribes this model to
 * OperResult messages, which untick the matching leg's price on the board, so the board has to be
 * loaded before those messages have any effect.
 */
using CommonDataInterfaceCenter;
using HSUCF.WPF.Core;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace StrategicPortfolioTrading
{
    public class StrategyBuildViewModel:ViewModelBase, IHandle<OperResult>
    {
        /// <summary>
        /// The quote board's handle id: the build sends it each leg it cancels (OperResult), its
        /// quotes are subscribed under it.
        /// </summary>
        public static readonly string TradeHandleId = "Trade";

        public ObservableCollection<StrategicBuildModelVO> checkedETFDataColletcion
        {
            get { return GetValue<ObservableCollection<StrategicBuildModelVO>>(() => checkedETFDataColletcion); }
            set { SetValue<ObservableCollection<StrategicBuildModelVO>>(() =>checkedETFDataColletcion,value); }
        }

        /// <summary>
        /// Subscribing under TradeHandleId is what routes OperResult messages to MsgHandle; the
        /// order count starts at 1.
        /// </summary>
        public StrategyBuildViewModel()
        { 
          orderNumModel=new OrderNumModel();
          orderNumModel.OrderNum = 1;
          UcfContext.EventAggregator.Subscribe(this, TradeHandleId);
        }

        public ObservableCollection<string> Underlyings
        {
            get { return GetValue(() => Underlyings); }
            set { SetValue(() => Underlyings, value); }
        }

        /// <summary>
        /// The board's underlying: its expiries are listed and the live chart shows it.
        /// </summary>
        public string SelectedUnderlying
        {
            get { return GetValue(() => SelectedUnderlying); }
            set
            {
                SetValue(() => SelectedUnderlying, value);
                // Expiries come from a map keyed by underlying. A null or unknown underlying gives
                // an empty list, so SelectedMonth becomes null and LoadTModels builds an empty
                // board.
                Dictionary<string, List<string>> months = TradeUtility.getInstance().GetOptionDateDic();
                Months = new ObservableCollection<string>(value != null && months.ContainsKey(value) ? months[value].OrderBy(m => m) : Enumerable.Empty<string>());
                // Setting SelectedMonth runs LoadTModels, so every change of underlying rebuilds
                // the board for its first expiry.
                SelectedMonth = Months.FirstOrDefault();
                // The underlying, null included, is published to the "LiveChart" handle so the
                // chart follows the board.
                UcfContext.EventAggregator.Publish(value, true, null, "LiveChart");
            }
        }

        public ObservableCollection<string> Months
        {
            get { return GetValue(() => Months); }
            set { SetValue(() => Months, value); }
        }

        /// <summary>
        /// The board's expiry (yyyyMMdd): its rows are loaded.
        /// </summary>
        public string SelectedMonth
        {
            get { return GetValue(() => SelectedMonth); }
            set
            {
                SetValue(() => SelectedMonth, value);
                // LoadTModels comes after SetValue in the setter, so it runs on every assignment,
                // even one that repeats the current value.
                LoadTModels();
            }
        }

        /// <summary>
        /// The quote board: a row (TModel) per strike of the underlying and expiry, its call and put.
        /// </summary>
        public ObservableCollection<TModel> TModels
        {
            get { return GetValue(() => TModels); }
            set { SetValue(() => TModels, value); }
        }

        /// <summary>
        /// The underlyings with listed options; the first is shown.
        /// </summary>
        public void LoadUnderlyings()
        {
            Underlyings = new ObservableCollection<string>(TradeUtility.getInstance().GetOptionType());
            SelectedUnderlying = Underlyings.FirstOrDefault();
        }

        /// <summary>
        /// The rows of the chosen expiry, paired by strike, with the quotes at hand; the quotes pushed
        /// later update them.
        /// </summary>
        private void LoadTModels()
        {
            var rows = new ObservableCollection<TModel>();
            string underlying = SelectedUnderlying;
            string month = SelectedMonth;
            // With no underlying or expiry, options stays null and no rows are built, although the
            // quote subscription below still runs with an empty code list.
            Dictionary<string, List<CommonOptionInfo>> options = underlying == null || month == null ? null : TradeUtility.getInstance().GetOption(underlying);
            Dictionary<string, CommonSecMarketInfo> sec = TradeUtility.getInstance().GetMarketSecData();
            if (options != null && options.ContainsKey(month))
            {
                // Options are grouped by their strike parsed to a double and sorted ascending.
                // Strikes 2.9, 3.0 and 3.1 therefore give three rows, each holding whichever call
                // and put share that strike.
                foreach (var strike in options[month].GroupBy(o => ObvaVelUtils.StringToDouble(o.exercise_price)).OrderBy(g => g.Key))
                {
                    CommonOptionInfo call = strike.FirstOrDefault(o => "C".Equals(o.option_type));
                    CommonOptionInfo put = strike.FirstOrDefault(o => "P".Equals(o.option_type));
                    // The row's name and price step are taken from the call when there is one,
                    // otherwise from the put.
                    CommonOptionInfo any = call ?? put;
                    // Index is the count before the add, so rows are numbered from "0". A strike
                    // of 3 is shown as "3.0000". The underlying's own name is used when the stock
                    // market data has it.
                    rows.Add(new TModel
                    {
                        Index = rows.Count.ToString(),
                        StrikePrice = strike.Key.ToString("0.0000"),
                        CategoryCode = underlying,
                        CategoryName = sec.ContainsKey(underlying) ? sec[underlying].stock_name : any.stock_name,
                        OptPriceStep = any.opt_price_step,
                        CallOptionCode = call?.option_code,
                        CallOptionName = call?.option_name,
                        CallOptionMonth = month,
                        CallOptionType = "C",
                        CallAmountPerHand = call?.amount_per_hand,
                        PutOptionCode = put?.option_code,
                        PutOptionName = put?.option_name,
                        PutOptionMonth = month,
                        PutOptionType = "P",
                        PutAmountPerHand = put?.amount_per_hand
                    });
                }
            }
            Dictionary<string, CommonMarketInfo> market = TradeUtility.getInstance().GetMarketData();
            // The codes are collected here, before the subscription, and codes for missing call or
            // put sides are dropped.
            List<string> codes = rows.SelectMany(r => new[] { r.CallOptionCode, r.PutOptionCode }).Where(c => c != null).ToList();
            foreach (TModel row in rows)
            {
                // Rows start from the snapshot only for codes that the market data already holds;
                // the others wait for a pushed quote.
                foreach (string code in new[] { row.CallOptionCode, row.PutOptionCode }.Where(c => c != null && market.ContainsKey(c)))
                {
                    row.Fill(market[code]);
                }
            }
            // The board is assigned before the subscription so that the bound collection is the
            // one the callback updates.
            TModels = rows;
            var filter = new CommonOptionMarketFilter
            {
                Id = TradeHandleId,
                Optionlist = codes
            };
            // Each pushed quote goes to every row of this load, and Fill decides which row it
            // changes. The closure holds this load's rows even after a later load replaces
            // TModels.
            filter.EventName += value =>
            {
                foreach (TModel row in rows)
                {
                    row.Fill(value);
                }
            };
            TradeUtility.getInstance().GetAllOptionMarketByFilter(filter);
        }

        /// <summary>
        /// A leg cancelled in the build (one, or all of them): its price is unticked on the board.
        /// </summary>
        public void MsgHandle(OperResult value, string srcHandleID = null)
        {
            // Messages that arrive before any board is loaded are ignored.
            if (value == null || TModels == null)
            {
                return;
            }
            foreach (TModel row in TModels)
            {
                // A matching call code unticks the buy price when DirectionType is 2 and the sale
                // price for any other value; the put side below follows the same rule.
                if (value.OptionCode == row.CallOptionCode)
                {
                    if (value.DirectionType == 2)
                    {
                        row.CallBuyIsChecked = false;
                    }
                    else
                    {
                        row.CallSaleIsChecked = false;
                    }
                }
                if (value.OptionCode == row.PutOptionCode)
                {
                    if (value.DirectionType == 2)
                    {
                        row.PutBuyIsChecked = false;
                    }
                    else
                    {
                        row.PutSaleIsChecked = false;
                    }
                }
            }
        }

        public OrderNumModel orderNumModel
        {
            get { return GetValue<OrderNumModel>(()=>orderNumModel); }
            set { SetValue<OrderNumModel>(()=>orderNumModel,value); }
        }

        public class OrderNumModel : ViewModelBase
        {
            public int OrderNum
            {
                get { return GetValue<int>(() => OrderNum); }
                set { SetValue<int>(() => OrderNum, value); }
            }
        }

        public System.Windows.Visibility StockVisibility
        {
            get { return GetValue<System.Windows.Visibility>(() => StockVisibility); }
            set { SetValue<System.Windows.Visibility>(() => StockVisibility, value); }
        }

        /// <summary>
        /// Each read returns a new command. A "SurportStock" setting equal to "FALSE" in any letter
        /// case hides the stock part, and any other value shows it.
        /// </summary>
        public System.Windows.Input.ICommand LoadedCommand
        {
            get
            {
                return new HSUCF.WPF.Core.RelayCommand(() =>
                {
                    //支持股票对绑定期权进行交易
                    if (CommonDataInterfaceCenter.CommonFields.ReadConfig("SurportStock").ToUpper() == "FALSE")
                    {
                        StockVisibility = System.Windows.Visibility.Collapsed;
                    }
                    else
                    {
                        StockVisibility = System.Windows.Visibility.Visible;
                    }
                });
            }
        }
    }
}
