/*
 * A stock holding record built on ViewModelBase, with Clone to copy it. Its thirteen properties
 * are stored two ways: code, name, delist flag and delist date sit in private fields of this
 * class, while the nine quantity, price and balance properties pass through the base class's
 * GetValue and SetValue, each given a lambda naming that property. Clone rebuilds an instance by
 * assigning every property through its setter.
 */
using System.Runtime.CompilerServices;

using HSUCF.WPF.Core;

namespace SELLAFEN
{
    public class StockHoldInfoQueryResponse : ViewModelBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StockHoldInfoQueryResponse()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StockHoldInfoQueryResponse Clone()
        {
            // Each value goes through the new instance's setters, so the nine delegated properties
            // land in the copy's base-class storage, and string references are shared. A property
            // added to the class must also be listed here, or the clone keeps its default of 0,
            // '\0' or null.
            return new StockHoldInfoQueryResponse
            {
                AvBuyPrice = this.AvBuyPrice,
                CostBalance = this.CostBalance,
                CostPrice = this.CostPrice,
                CurrentAmount = this.CurrentAmount,
                DelistDate = this.DelistDate,
                DelistFlag = this.DelistFlag,
                EnableAmount = this.EnableAmount,
                FrozenAmount = this.FrozenAmount,
                HoldAmount = this.HoldAmount,
                IncomeBalance = this.IncomeBalance,
                MarketValue = this.MarketValue,
                StockCode = this.StockCode,
                StockName = this.StockName
            };
        }

        /// <summary>
        /// StockCode and StockName use plain backing fields, so setting them makes no base-class
        /// call, unlike the amounts below.
        /// </summary>
        private string _StockCode;
        public string StockCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._StockCode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this._StockCode = value; }
        }

        private string _StockName;
        public string StockName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._StockName; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this._StockName = value; }
        }

        /// <summary>
        /// No field here holds the value; get and set both delegate to the base class, passing a
        /// lambda that names this property.
        /// </summary>
        public int HoldAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.GetValue(() => this.HoldAmount); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.SetValue(() => this.HoldAmount, value); }
        }

        public int CurrentAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.GetValue(() => this.CurrentAmount); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.SetValue(() => this.CurrentAmount, value); }
        }

        public int EnableAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.GetValue(() => this.EnableAmount); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.SetValue(() => this.EnableAmount, value); }
        }

        public int FrozenAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.GetValue(() => this.FrozenAmount); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.SetValue(() => this.FrozenAmount, value); }
        }

        public double CostPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.GetValue(() => this.CostPrice); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.SetValue(() => this.CostPrice, value); }
        }

        public double AvBuyPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.GetValue(() => this.AvBuyPrice); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.SetValue(() => this.AvBuyPrice, value); }
        }

        public double CostBalance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.GetValue(() => this.CostBalance); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.SetValue(() => this.CostBalance, value); }
        }

        /// <summary>
        /// DelistFlag and DelistDate go back to plain fields, so only the nine properties routed
        /// through SetValue reach the base class when set.
        /// </summary>
        private char _DelistFlag;
        public char DelistFlag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._DelistFlag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this._DelistFlag = value; }
        }

        /// <summary>
        /// A new instance reports 0 here and '\0' for DelistFlag until they are set.
        /// </summary>
        private int _DelistDate;
        public int DelistDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._DelistDate; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this._DelistDate = value; }
        }

        /// <summary>
        /// IncomeBalance and MarketValue are independent settable values; nothing here derives them
        /// from amounts or prices, so a caller changing HoldAmount or CostPrice must update them
        /// itself.
        /// </summary>
        public double IncomeBalance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.GetValue(() => this.IncomeBalance); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.SetValue(() => this.IncomeBalance, value); }
        }

        public double MarketValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.GetValue(() => this.MarketValue); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.SetValue(() => this.MarketValue, value); }
        }
    }
}
