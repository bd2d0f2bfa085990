/*
 * Aggregates trade records into summary rows, one per combination of ExchangeType, EntrustCode,
 * EntrustBs, EntrustKp and HedgeType, summing amounts, fares and close profits and keeping a
 * volume-weighted price. ResetBusinessDatas rebuilds every row from a full batch and replaces
 * BussinessColl. AddBusiness then folds each further record into a matching row or appends a new
 * one. Both methods share localBussinessColl, whose row objects are the same ones shown in
 * BussinessColl, so in-place updates reach the bound rows.
 */
using ASCENDER.Common.Data;
using HSUCF.Common.Interfaces;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Host.Building;
using Prironor.Host.Building.Managers;
using Prironor.Host.Building.Request;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;

namespace Prironor.Plugin.Trade.ViewModel.QueryVM
{
    /// <summary>
    /// 合约汇总
    /// </summary>
    public class ContractCollectProcessor : ViewModelBase, IBusinessProcessor
    {
        /// <summary>
        /// Lookup list of summary rows. It is changed directly, while BussinessColl gets new rows
        /// only through the dispatcher.
        /// </summary>
        private List<RspQryBusiness> localBussinessColl;

        public ContractCollectProcessor()
        {
            this.BussinessColl = new ObservableCollection<RspQryBusiness>();
            this.localBussinessColl = new List<RspQryBusiness>();
        }

        public void AddBusiness(RspQryBusiness business)
        {
            // Uses the same five-field key as the grouping in ResetBusinessDatas, so a record
            // added later lands in the row built from the batch.
            var item = localBussinessColl.FirstOrDefault(x => x.ExchangeType == business.ExchangeType && x.EntrustCode == business.EntrustCode && x.EntrustBs == business.EntrustBs
                                                                              && x.EntrustKp == business.EntrustKp && x.HedgeType == business.HedgeType);
            if (item == null)
            {
                // A copy is stored so that later accumulation never alters the caller's record.
                var collBusiness = new RspQryBusiness()
                {
                    CodeName = business.CodeName,
                    BusinessAmount = business.BusinessAmount,
                    BusinessPrice = business.BusinessPrice,
                    BusinessFare = business.BusinessFare,
                    EntrustBs = business.EntrustBs,
                    ExchangeType = business.ExchangeType,
                    EntrustCode = business.EntrustCode,
                    EntrustKp = business.EntrustKp,
                    HedgeType = business.HedgeType,
                    CloseProfit = business.CloseProfit,
                    CloseProfitByDate = business.CloseProfitByDate,
                    OperatorNo=business.OperatorNo,
                };
                // Added to the lookup list at once, so the next call finds this row even before
                // the queued UI insert has run.
                this.localBussinessColl.Add(collBusiness);

                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    this.BussinessColl.Add(collBusiness);
                }));
            }
            else
            {
                // The weighted price uses the old amount, so this must run before the amount is
                // increased. For example, 10 at 100 plus 30 at 120 gives (1000 + 3600) / 40 = 115.
                item.BusinessPrice = (item.BusinessPrice * item.BusinessAmount + business.BusinessPrice * business.BusinessAmount) / (item.BusinessAmount + business.BusinessAmount);
                item.BusinessFare += business.BusinessFare;
                item.BusinessAmount += business.BusinessAmount;
                item.CloseProfit += business.CloseProfit;
                item.CloseProfitByDate += business.CloseProfitByDate;
            }
        }


        public void ResetBusinessDatas(List<RspQryBusiness> businesses)
        {
            var g = businesses.GroupBy(x => new { x.ExchangeType, x.EntrustCode, x.EntrustKp, x.EntrustBs, x.HedgeType });
            // Each group's price is the sum of price times amount divided by the total amount, and
            // CodeName comes from the group's first record.
            var ggg = g.Select(x => new
            {
                x.Key.EntrustCode,
                x.Key.EntrustKp,
                x.Key.EntrustBs,
                x.Key.HedgeType,
                x.Key.ExchangeType,
                CodeName = x.FirstOrDefault()?.CodeName,
                BusinessPrice = x.Sum(y => (y.BusinessPrice * y.BusinessAmount)) / x.Sum(y => y.BusinessAmount),
                BusinessAmount = x.Sum(y => y.BusinessAmount),
                BusinessFare = x.Sum(y => y.BusinessFare),
                CloseProfit = x.Sum(y => y.CloseProfit),
                CloseProfitByDate = x.Sum(y => y.CloseProfitByDate)
            });
            // Cleared only at this point. The grouping reads the incoming list, so the query
            // evaluated in the loop is unaffected.
            localBussinessColl.Clear();
            foreach (var y in ggg)
            {
                var rspQryBusiness = new RspQryBusiness()
                {
                    CodeName = y.CodeName,
                    BusinessAmount = y.BusinessAmount,
                    BusinessPrice = y.BusinessPrice,
                    BusinessFare = y.BusinessFare,
                    EntrustBs = y.EntrustBs,
                    ExchangeType = y.ExchangeType,
                    EntrustCode = y.EntrustCode,
                    EntrustKp = y.EntrustKp,
                    HedgeType = y.HedgeType,
                    CloseProfit = y.CloseProfit,
                    CloseProfitByDate = y.CloseProfitByDate
                };

                // Falls back to the last quote snapshot's name for the code and exchange. The row
                // keeps its blank name if no snapshot name is found.
                if (string.IsNullOrWhiteSpace(rspQryBusiness.CodeName))
                {
                    var hqSnapshot = PublicDataService.GetInstance().GetLastHQ(y.EntrustCode, y.ExchangeType);
                    if (hqSnapshot != null && !string.IsNullOrWhiteSpace(hqSnapshot.CodeName))
                    {
                        rspQryBusiness.CodeName = hqSnapshot.CodeName;
                    }
                }
                localBussinessColl.Add(rspQryBusiness);

            }
            // A new collection is assigned instead of editing the old one, and it holds the same
            // row objects as localBussinessColl.
            this.BussinessColl = new ObservableCollection<RspQryBusiness>(localBussinessColl);
        }


        public ObservableCollection<RspQryBusiness> BussinessColl
        {
            get { return GetValue(() => BussinessColl); }
            set { SetValue(() => BussinessColl, value); }
        }

    }
}
