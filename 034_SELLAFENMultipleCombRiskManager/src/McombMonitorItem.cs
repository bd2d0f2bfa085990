/*
 * McombMonitorItem keeps a combination's option legs twice: as the bindable Details collection and
 * as per-leg MComDetailMonitorItem rows in HoldDetails. SetDetails rebuilds both lists and totals
 * leg market values by side, and UpdateDetials later rebuilds Details from HoldDetails.
 * MComDetailMonitorItem is the per-leg row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SELLAFEN.Common;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
namespace SELLAFEN.MultipleCombRiskManager
{
    public class McombMonitorItem:MonitorItemBase
    {
        /// <summary>
        /// Both lists start empty, so they are never null before SetDetails runs.
        /// </summary>
        public McombMonitorItem() : base()
        {
            this.Details = new ObservableCollection<MCombHoldSelectItem>();
            this.HoldDetails = new List<MComDetailMonitorItem>();
        }
        public ObservableCollection<MCombHoldSelectItem> Details { get => GetValue(() => Details); set => SetValue(() => Details, value); }
        public List<MComDetailMonitorItem> HoldDetails { get; set; }
        /// <summary>
        /// Replaces both detail lists. RightMarketValue and ObligationsMarketValue are reset,
        /// so each call recomputes the totals.
        /// </summary>
        public void SetDetails(IList<MCombHoldSelectItem> details)
        {
            this.Details = new ObservableCollection<MCombHoldSelectItem>(details);
            this.HoldDetails = new List<MComDetailMonitorItem>();
            RightMarketValue = 0;
            ObligationsMarketValue = 0;
            // Each leg adds last price × Position × Multiplier to one total: for example, a Bid
            // leg priced 0.5 with position 2 and multiplier 10000 adds 10000 to RightMarketValue,
            // and an Ask leg adds to ObligationsMarketValue instead.
            foreach (var d in this.Details)
            {
                // If a step throws for a leg, the rest of that leg's steps are skipped, so it gets
                // no HoldDetails row, yet it stays in Details.
                try
                {
                    // The option code is upper-cased before the price lookup.
                    var v1 = QuoteHelper.GetLastPrice(d.OptionCode.ToUpper(),d.IUVOptionMarketCode);
                    RightMarketValue = RightMarketValue + (d.EntrustBS == EntrustBS.Bid ? v1 * d.Position * d.Multiplier : 0);
                    ObligationsMarketValue = ObligationsMarketValue + (d.EntrustBS == EntrustBS.Ask ? v1 * d.Position * d.Multiplier : 0);
                    var item = new MComDetailMonitorItem()
                    {
                        Detail = d,
                        Code = d.OptionCode,
                        Hold = d.Position,
                        HoldDirection = d.EntrustBS,
                    };
                    HoldDetails.Add(item);
                }
                catch
                {

                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateDetials()
        {
           // Rebuilding from HoldDetails drops any legs that SetDetails skipped and follows
           // HoldDetails' order.
           if(HoldDetails!=null)
            {
                this.Details = new ObservableCollection<MCombHoldSelectItem>(HoldDetails.Select(e => e.Detail));
            }
        }

        /// <summary>
        /// Neither method here sets this value.
        /// </summary>
        public double PirceValue { get; set; }
    }

    /// <summary>
    /// SetDetails fills only Detail, Code, Hold and HoldDirection; HoldValue, HoldMargin and
    /// HoldCost are left unset there.
    /// </summary>
    public class MComDetailMonitorItem : MonitorItemBase
    {
        public MCombHoldSelectItem Detail { get => GetValue(() => Detail); set => SetValue(() => Detail, value); }
        public string Code { get => GetValue(() => Code); set => SetValue(() => Code, value); }
        public double Hold { get => GetValue(() => Hold); set => SetValue(() => Hold, value); }
        public EntrustBS HoldDirection { get => GetValue(() => HoldDirection); set => SetValue(() => HoldDirection, value); }
        public double HoldValue { get => GetValue(() => HoldValue); set => SetValue(() => HoldValue, value); }
        public double HoldMargin { get => GetValue(() => HoldMargin); set => SetValue(() => HoldMargin, value); }
        public double HoldCost { get => GetValue(() => HoldCost); set => SetValue(() => HoldCost, value); }
    }
}
