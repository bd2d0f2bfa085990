using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Business.Core.Services.Detail;
using Prironor.Common.Extend;
using Prironor.Common.Public;
using Prironor.DataModel.Combine;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Plugin.HQ.Model;
using Prironor.Plugin.HQ.View;

namespace Prironor.Plugin.HQ.ViewModel
{
    /// <summary>
    /// Market quote board: one tab per exchange of the quote tables and a last tab of the
    /// self-selected quotes, the rows of the chosen tab and its quote categories. Rows follow live
    /// quotes only while the grid shows them.
    /// </summary>
    public class MtHQVM : ViewModelBase
    {
        /// <summary>Exchange key of the self-selected quotes tab.</summary>
        public const string SelfExchange = "Self";

        private readonly QuoteSubscriber subscriber = new QuoteSubscriber() { Subscriber = "MtHQVM" };
        private HqExchangeOpr selected;

        /// <summary>Rows of the chosen exchange.</summary>
        public ObservableCollection<DisplayHqCode> AllCode
        {
            get { return GetValue(() => AllCode); }
            set { SetValue(() => AllCode, value); }
        }

        /// <summary>Exchange tabs, in the exchanges' display order.</summary>
        public ObservableCollection<HqExchangeOpr> Exchanges
        {
            get { return GetValue(() => Exchanges); }
            set { SetValue(() => Exchanges, value); }
        }

        /// <summary>Quote categories of the chosen exchange, in row order.</summary>
        public ObservableCollection<HqTypeInfo> HqTypes
        {
            get { return GetValue(() => HqTypes); }
            set { SetValue(() => HqTypes, value); }
        }

        /// <summary>
        /// Builds the exchange tabs from the quote tables and shows the first exchange.
        /// </summary>
        public void Loading()
        {
            var exchanges = new ObservableCollection<HqExchangeOpr>();
            foreach (string exchange in PublicDataService.GetInstance().Market.Keys
                .OrderBy(e => e.GetExchangeTypeSortIndex()).ThenBy(e => e))
            {
                exchanges.Add(new HqExchangeOpr()
                {
                    Exchange = exchange,
                    ExchangeName = exchange.GetExchangeTypeAbbrName(),
                    SortIndex = exchanges.Count,
                    ExchangeCmd = new RelayCommand<object>(o => SelectExchange(o as HqExchangeOpr))
                });
            }
            HqExchangeOpr first = exchanges.FirstOrDefault();
            exchanges.Add(new HqExchangeOpr()
            {
                Exchange = SelfExchange,
                ExchangeName = "自选",
                SortIndex = exchanges.Count,
                ExchangeCmd = new RelayCommand<object>(o => SelectExchange(o as HqExchangeOpr))
            });
            Exchanges = exchanges;

            if (first != null)
            {
                first.IsChecked = true;
                SelectExchange(first);
            }
        }

        /// <summary>
        /// Shows the rows of one exchange; the rows of the former exchange stop following quotes.
        /// </summary>
        public void SelectExchange(HqExchangeOpr exchange)
        {
            if (exchange == null)
            {
                return;
            }

            if (AllCode != null)
            {
                foreach (DisplayHqCode row in AllCode)
                {
                    if (row.IsLoaded)
                    {
                        ClientService.GetInstance().ReqCancelSubHq(subscriber, row.GetHQSnapshot());
                        row.IsLoaded = false;
                    }
                    row.RemoveSubscribe();
                }
            }

            selected = exchange;
            var service = PublicDataService.GetInstance();
            IEnumerable<RspQryHQSnapshot> market = exchange.Exchange == SelfExchange ? SelfMarkets()
                : service.GetMarket(exchange.Exchange) ?? new ObservableCollection<RspQryHQSnapshot>();
            List<RspQryHQSnapshot> codes = market.ToList();

            AllCode = new ObservableCollection<DisplayHqCode>(codes.Select(c => new DisplayHqCode(c)));

            // Exchange combination codes are grouped by the exchange they come from.
            var types = new ObservableCollection<HqTypeInfo>();
            foreach (RspQryHQSnapshot code in codes)
            {
                string type = service.IsExchCombCode(code.Code, "") ? code.OriginalExchangeType : code.HqTypeCode;
                if (string.IsNullOrEmpty(type) || types.Any(t => t.HqType == type))
                {
                    continue;
                }
                string name = code.ExchangeType.GetHqTypeName(type);
                types.Add(new HqTypeInfo() { HqType = type, NameZhCn = name, NameEng = name });
            }
            HqTypes = types;
        }

        /// <summary>Opens the self-selected quotes settings; what is confirmed becomes the list.</summary>
        public ICommand SelfHQSettingsCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    var view = new SelfHQSettingsView(new ObservableCollection<RspQryHQSnapshot>(SelfMarkets()),
                        Exchanges.Where(e => e.Exchange != SelfExchange).ToList());
                    view.Owner = PBoxContext.MainWindow;
                    if (view.ShowDialog() == true)
                    {
                        SetSelfMarkets(view.GetSelfMarket());
                    }
                    view.Dispose();
                });
            }
        }

        /// <summary>Opens the price monitoring settings, with a new alert for the row given.</summary>
        public ICommand PriceMonitorCommand
        {
            get
            {
                return new RelayCommand<object>(o =>
                {
                    var row = o as DisplayHqCode;
                    var view = new PriceMonitorSettingView(row == null ? null : row.GetHQSnapshot());
                    view.Owner = PBoxContext.MainWindow;
                    view.ShowDialog();
                });
            }
        }

        /// <summary>
        /// Stores the self-selected quotes in this order (in the first self-selected page, made
        /// when there is none) and shows them again when their tab is open.
        /// </summary>
        public void SetSelfMarkets(IEnumerable<RspQryHQSnapshot> codes)
        {
            UserCombPageModel page = SelfPage();
            if (page == null)
            {
                page = new UserCombPageModel() { PageName = "自选", AccountID = UserLoginMgr.GetInstance().MainAccountID, Source = "" };
                ClientService.GetInstance().CreateNewUserPage(page);
            }
            page.UserCustomHqInfos = codes.Select((c, i) => new SelfHqInfo() { Code = c.Code, ExchangeType = c.ExchangeType, DisplayIndex = i }).ToList();
            ClientService.GetInstance().UpdateUserPageHQ(page);

            if (selected != null && selected.Exchange == SelfExchange)
            {
                SelectExchange(selected);
            }
        }

        private static UserCombPageModel SelfPage()
        {
            ObservableCollection<UserCombPageModel> pages = ClientService.GetInstance().GetSelfHQPageList();
            return pages == null ? null : pages.FirstOrDefault();
        }

        /// <summary>Snapshots of the self-selected codes, in display order.</summary>
        private static List<RspQryHQSnapshot> SelfMarkets()
        {
            UserCombPageModel page = SelfPage();
            if (page == null)
            {
                return new List<RspQryHQSnapshot>();
            }
            return page.UserCustomHqInfos.OrderBy(i => i.DisplayIndex)
                .Select(i => PublicDataService.GetInstance().GetLastHQ(i.Code, i.ExchangeType))
                .Where(c => c != null).ToList();
        }

        /// <summary>
        /// A row the grid shows: it follows its snapshot and the quote is subscribed.
        /// </summary>
        public void DataGridRowRequestSubHq(DataGridRow row)
        {
            var code = row.Item as DisplayHqCode;
            if (code == null || code.IsLoaded)
            {
                return;
            }
            code.IsLoaded = true;
            ClientService.GetInstance().ReqSubHq(subscriber, code.GetHQSnapshot());
        }

        /// <summary>
        /// A row the grid no longer shows: it stops following quotes and the subscription ends.
        /// </summary>
        public void DataGridRowRequestUnSubHq(DataGridRow row)
        {
            var code = row.Item as DisplayHqCode;
            if (code == null || !code.IsLoaded)
            {
                return;
            }
            code.IsLoaded = false;
            ClientService.GetInstance().ReqCancelSubHq(subscriber, code.GetHQSnapshot());
        }
    }
}
