/*
 * Summarizes trade records per order, with one row for each FundAccount, ExchangeType, EntrustCode
 * and EntrustNo. Each row sums amounts, fares and close profits and keeps a volume-weighted price.
 * ResetBusinessDatas rebuilds all rows from a batch and swaps in a new BussinessColl. AddBusiness
 * merges each later record into its order's row, or appends a row through the WPF dispatcher.
 * localBussinessColl holds the same row objects as BussinessColl, so merges update the displayed
 * rows directly.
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
    /// 委托汇总
    /// </summary>
    public class EntrustCollectProcessor : ViewModelBase,IBusinessProcessor
    {
        /// <summary>
        /// Lookup list for AddBusiness. Rows reach it synchronously, while BussinessColl receives
        /// new rows later on the UI thread.
        /// </summary>
        private List<RspQryBusiness> localBussinessColl;

        public EntrustCollectProcessor()
        {
            this.BussinessColl = new ObservableCollection<RspQryBusiness>();
            this.localBussinessColl = new List<RspQryBusiness>();
        }


        public void ResetBusinessDatas(List<RspQryBusiness> businesses)
        {
            // The key includes EntrustNo, so fills of one order collapse into one row, while
            // separate orders on the same code stay apart.
            var g = businesses.GroupBy(x => new { x.FundAccount, x.ExchangeType, x.EntrustCode, x.EntrustNo });
            // Fields outside the key come from the group's first record, so if one order's fills
            // differ in EntrustKp, EntrustBs or HedgeType, only the first value is kept. For
            // example, fills of 2 at 50 and 3 at 60 give amount 5 and price (100 + 180) / 5 = 56.
            var ggg = g.Select(x => new
            {
                x.Key.FundAccount,
                x.Key.ExchangeType,
                x.Key.EntrustCode,
                x.Key.EntrustNo,
                EntrustKp = x.FirstOrDefault().EntrustKp,
                EntrustBs = x.FirstOrDefault().EntrustBs,
                HedgeType = x.FirstOrDefault().HedgeType,
                CodeName = x.FirstOrDefault()?.CodeName,
                BusinessPrice = x.Sum(y => (y.BusinessPrice * y.BusinessAmount)) / x.Sum(y => y.BusinessAmount),
                BusinessAmount = x.Sum(y => y.BusinessAmount),
                BusinessFare = x.Sum(y => y.BusinessFare),
                CloseProfit = x.Sum(y => y.CloseProfit),
                CloseProfitByDate = x.Sum(y => y.CloseProfitByDate),
                OperatorNo =x.FirstOrDefault()?.OperatorNo
            });
            // Emptied before the rebuild, so rows from earlier AddBusiness calls are discarded
            // along with the old batch.
            localBussinessColl.Clear();
            foreach (var y in ggg)
            {
                var rspQryBusiness = new RspQryBusiness()
                {
                    FundAccount = y.FundAccount,
                    CodeName = y.CodeName,
                    BusinessAmount = y.BusinessAmount,
                    BusinessPrice = y.BusinessPrice,
                    BusinessFare = y.BusinessFare,
                    EntrustBs = y.EntrustBs,
                    ExchangeType = y.ExchangeType,
                    EntrustCode = y.EntrustCode,
                    EntrustKp = y.EntrustKp,
                    EntrustNo = y.EntrustNo,
                    HedgeType = y.HedgeType,
                    CloseProfit = y.CloseProfit,
                    CloseProfitByDate = y.CloseProfitByDate,
                    OperatorNo =y.OperatorNo
                };

                // When no record carried a name, the last quote snapshot for the code and exchange
                // supplies one if its name is not blank.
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
            // The whole collection is replaced rather than edited, and it shares its row objects
            // with localBussinessColl.
            this.BussinessColl = new ObservableCollection<RspQryBusiness>(localBussinessColl);
        }

        public void AddBusiness(RspQryBusiness business)
        {
            // Matches on the same four fields as the grouping above, so a later fill joins the row
            // built from the batch. The fill's EntrustKp, EntrustBs, HedgeType and CodeName are
            // not used when merging.
            var item = localBussinessColl.FirstOrDefault(x => x.EntrustNo == business.EntrustNo && x.ExchangeType == business.ExchangeType && x.EntrustCode == business.EntrustCode&&x.FundAccount==business.FundAccount);
            if (item == null)
            {
                var collBusiness = new RspQryBusiness()
                {
                    FundAccount = business.FundAccount,
                    EntrustNo = business.EntrustNo,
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
                    OperatorNo=business.OperatorNo
                };
                this.localBussinessColl.Add(collBusiness);

                // BeginInvoke queues the insert on the UI thread and returns without waiting for
                // it to run.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    this.BussinessColl.Add(collBusiness);
                }));

            }
            else
            {
                // The price is re-weighted with the amount before that amount is increased, so
                // this line must stay ahead of the amount update.
                item.BusinessPrice = (item.BusinessPrice * item.BusinessAmount + business.BusinessPrice * business.BusinessAmount) / (item.BusinessAmount + business.BusinessAmount);
                item.BusinessFare += business.BusinessFare;
                item.BusinessAmount += business.BusinessAmount;
                item.CloseProfit += business.CloseProfit;
                item.CloseProfitByDate += business.CloseProfitByDate;
            }
        }

        public ObservableCollection<RspQryBusiness> BussinessColl
        {
            get { return GetValue(() => BussinessColl); }
            set { SetValue(() => BussinessColl, value); }
        }
    }
}
