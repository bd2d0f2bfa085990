/*
 * Holds one underlying's contract details, latest quote prices, per-side hold amounts and its
 * option expirations and class, the last two left out of JSON. The volatility figures are stored
 * through the base class's GetValue and SetValue, unlike the plain auto-properties. Instances sort
 * by expiry date. A quote snapshot overwrites the prices and reports whether the mid price moved.
 */
using System;
using System.Collections.Generic;
using HSUCF.WPF.Core;
using IUV.Common.Models;
using Newtonsoft.Json;

namespace SELLAFEN.OptionRiskManager
{
    public class ORSubjectCode : ViewModelBase, IComparable<ORSubjectCode>
    {
        #region Properties
        public string SubjectCode { get; set; }
        public string SubjectName { get; set; }
        public string MarketCode { get; set; }
        public string MarketType { get; set; }
        private string QuoteCode { get; set; }
        [JsonIgnore]
        public List<OROptionExpiration> OptionQuotations { get; set; }
        [JsonIgnore]
        public OROptionClass OptionClass { get; set; }
        public int Multiplier { get; set; }
        public int MoneyMultiplier { get; set; }
        public int ExpireDate { get; set; }
        public double TickSize { get; set; }
        public double LastPrice { get; set; }
        public double BuyPrice { get; set; }
        public double SellPrice { get; set; }
        public int BuyHoldAmount { get; set; }
        public int SellHoldAmount { get; set; }
        public double ATMVol { get => GetValue(() => ATMVol); set => SetValue(() => ATMVol, value); }
        public double HV10Value { get => GetValue(() => HV10Value); set => SetValue(() => HV10Value, value); }
        public double HV20Value { get => GetValue(() => HV20Value); set => SetValue(() => HV20Value, value); }
        public double HV45Value { get => GetValue(() => HV45Value); set => SetValue(() => HV45Value, value); }
        public double HV60Value { get => GetValue(() => HV60Value); set => SetValue(() => HV60Value, value); }
        #endregion

        #region IComparable<T>
        /// <summary>
        /// Orders by ExpireDate alone, so two codes with the same expiry compare as 0, and a null
        /// other sorts before this instance.
        /// </summary>
        public int CompareTo(ORSubjectCode other)
        {
            if (null == other)
                return 1;

            return ExpireDate.CompareTo(other.ExpireDate);
        }
        #endregion

        #region Ctor
        public ORSubjectCode()
        {
            // Starts with an empty list, so callers can add expirations without a null check.
            OptionQuotations = new List<OROptionExpiration>();
        }
        #endregion

        #region Func
        public bool UpdateSnapshot(QuoteSnapshot snapshot)
        {
            if (null == snapshot)
            {
                return false;
            }

            // The old mid must be taken before the prices are overwritten below. Example: old
            // 10.0/10.2 gives mid 10.1; new 10.1/10.3 gives mid 10.2; the difference 0.1 exceeds
            // 1e-8, so true is returned.
            double oldPrice = (BuyPrice + SellPrice) / 2;
            bool priceChanged = Math.Abs((double)(snapshot.BuyPrice + snapshot.SellPrice) / 2 - oldPrice) > 0.00000001;

            // A zero or negative last price leaves the previous LastPrice in place, while bid and
            // ask are always replaced.
            if (snapshot.LastPrice > 0.00000001m)
            {
                LastPrice = (double)snapshot.LastPrice;
            }
            BuyPrice = (double)snapshot.BuyPrice;
            SellPrice = (double)snapshot.SellPrice;

            return priceChanged;
        }

        /// <summary>
        /// Replaces rather than adds to the stored amount; any direction other than Buy is written
        /// to the sell side.
        /// </summary>
        public void UpdateHold(int nHold, EntrustBS bsDirection)
        {
            if (bsDirection == EntrustBS.Buy)
            {
                BuyHoldAmount = nHold;
            }
            else
            {
                SellHoldAmount = nHold;
            }
        }

        #endregion
    }
}
