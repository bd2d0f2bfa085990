using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// Fill (trade) query: the fills of the chosen account, with three summaries (by contract, by
    /// order and by price) and a code filter. Fills pushed by ClientService.TradeNotify are added
    /// as they come.
    /// </summary>
    public class QryTradeVMBase : ViewModelBase
    {
        private readonly object _dataLock = new object();
        /// <summary>The thread the view model was made on (the screen's), where pushed fills are listed.</summary>
        private readonly System.Threading.SynchronizationContext _ui = System.Threading.SynchronizationContext.Current;
        private readonly Dictionary<string, RspQryBusiness> _fills = new Dictionary<string, RspQryBusiness>();
        private UserBase _user;
        private bool _loaded;

        public QryTradeVMBase()
        {
            Businesses = new ObservableCollection<RspQryBusiness>();
            ContractCollect = new ObservableCollection<RspQryBusiness>();
            EntrustCollect = new ObservableCollection<RspQryBusiness>();
            PriceCollect = new ObservableCollection<RspQryBusiness>();
        }

        public ObservableCollection<RspQryBusiness> Businesses { get; }
        public ObservableCollection<RspQryBusiness> ContractCollect { get; }
        public ObservableCollection<RspQryBusiness> EntrustCollect { get; }
        public ObservableCollection<RspQryBusiness> PriceCollect { get; }

        /// <summary>Code filter (upper case, contained in the code).</summary>
        public string FilterText { get => GetValue(() => FilterText); set => SetValue(() => FilterText, value); }

        public string StatisticsInfo { get => GetValue(() => StatisticsInfo); set => SetValue(() => StatisticsInfo, value); }

        public object GetDataLock() => _dataLock;

        /// <summary>Reads the fills and starts following fill pushes (once).</summary>
        public void Loading()
        {
            if (!_loaded)
            {
                _loaded = true;
                ClientService.GetInstance().TradeNotify += OnTrade;
            }
            Reload();
        }

        public void UnLoading()
        {
            _loaded = false;
            ClientService.GetInstance().TradeNotify -= OnTrade;
        }

        public void UserChanged(UserBase user)
        {
            _user = user;
            Reload();
        }

        public void FilterBusiness() => Rebuild();

        public void RefreshStatisticsInfo(int rows, double volume, string averagePrice)
        {
            StatisticsInfo = $"{rows} / {volume} / {averagePrice}";
        }

        /// <summary>Whether the fill belongs to this screen (market kind); all by default.</summary>
        protected virtual bool Accept(RspQryBusiness fill) => true;

        private bool IsUsers(RspQryBusiness fill) => _user == null || _user.AccountID == "all" || fill.FundAccount == _user.AccountID;

        private void Reload()
        {
            var fills = _user == null ? ClientService.GetInstance().GetAllTrades() : ClientService.GetInstance().GetBusByUserBase(_user);
            lock (_dataLock)
            {
                _fills.Clear();
                foreach (var fill in fills ?? new List<RspQryBusiness>())
                {
                    if (Accept(fill) && IsUsers(fill))
                    {
                        _fills[fill.MatchKey] = fill;
                    }
                }
            }
            Rebuild();
        }

        private void OnTrade(RspQryBusiness fill)
        {
            if (fill == null || !Accept(fill) || !IsUsers(fill))
            {
                return;
            }
            lock (_dataLock)
            {
                _fills[fill.MatchKey] = fill;
            }
            if (_ui != null)
            {
                _ui.Post(_ => Rebuild(), null);
            }
            else
            {
                Rebuild();
            }
        }

        private void Rebuild()
        {
            List<RspQryBusiness> rows;
            lock (_dataLock)
            {
                string filter = FilterText?.Trim().ToUpper();
                rows = _fills.Values
                    .Where(f => string.IsNullOrEmpty(filter) || (f.EntrustCode ?? "").ToUpper().Contains(filter))
                    .OrderByDescending(f => f.BusinessTime).ToList();
                Fill(Businesses, rows);
                Fill(ContractCollect, Summarize(rows, f => $"{f.FundAccount}|{f.ExchangeType}|{f.EntrustCode}|{f.EntrustBs}|{f.EntrustKp}"));
                Fill(EntrustCollect, Summarize(rows, f => f.GetOrderKey()));
                Fill(PriceCollect, Summarize(rows, f => $"{f.FundAccount}|{f.ExchangeType}|{f.EntrustCode}|{f.EntrustBs}|{f.BusinessPrice}"));
            }
        }

        /// <summary>One row per key: volumes and balances added, price the volume-weighted average.</summary>
        private static List<RspQryBusiness> Summarize(List<RspQryBusiness> rows, Func<RspQryBusiness, string> key)
        {
            var result = new List<RspQryBusiness>();
            foreach (var group in rows.GroupBy(key))
            {
                var sum = new RspQryBusiness(group.First());
                sum.BusinessAmount = group.Sum(f => f.BusinessAmount);
                sum.BusinessBalance = group.Sum(f => f.BusinessBalance);
                sum.BusinessFare = group.Sum(f => f.BusinessFare);
                sum.BusinessPrice = sum.BusinessAmount == 0 ? 0 : group.Sum(f => f.BusinessPrice * f.BusinessAmount) / sum.BusinessAmount;
                result.Add(sum);
            }
            return result;
        }

        private static void Fill(ObservableCollection<RspQryBusiness> target, List<RspQryBusiness> rows)
        {
            target.Clear();
            foreach (var row in rows)
            {
                target.Add(row);
            }
        }
    }

    /// <summary>Fill query of the option screen.</summary>
    public class OptionQryTradeVM : QryTradeVMBase
    {
    }

    /// <summary>Fill query of the stock screen: its view only hands it the account, so it loads and follows the fills from the start.</summary>
    public class SecuQryTradeVM : QryTradeVMBase
    {
        public SecuQryTradeVM()
        {
            Loading();
        }
    }
}

namespace Prironor.Plugin.Trade.ViewModel.QueryVM
{
    /// <summary>Fill query of the QryBusiness plugin: its view calls none of the loading members, so it loads and follows the fills from the start.</summary>
    public class QryTradeVM2 : Prironor.Plugin.Trade.ViewModel.QryTradeVMBase
    {
        public QryTradeVM2()
        {
            Loading();
        }
    }
}
