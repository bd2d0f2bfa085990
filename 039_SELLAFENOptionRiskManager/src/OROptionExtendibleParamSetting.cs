/*
 * Holds one editable set of option parameters whose values are stored through the Editor base
 * class's GetValue and SetValue, keyed by a lambda naming each property. The constructor fills
 * defaults, and Clone builds a new instance carrying the current values. Modify pulls values from
 * another instance into this one, so values can move in both directions between two instances.
 * Validate accepts every state.
 */
namespace SELLAFEN.OptionRiskManager
{
    using SELLAFEN;
    using System;
    using System.Collections.ObjectModel;
    using System.Runtime.CompilerServices;

    public class OROptionExtendibleParamSetting : Editor, ICloneable
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public OROptionExtendibleParamSetting()
        {
            // The list starts empty rather than null. UnitStep starts at 1,
            // ContinuousCommissionTime at 2 and SchemeType at true, while the other properties
            // keep whatever GetValue returns before any set.
            MaturityMonthList = new ObservableCollection<int>();
            UnitStep = 1;
            ContinuousCommissionTime = 2;
            SchemeType = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Clone()
        {
            // The new instance's constructor runs first and creates its own empty list. The
            // initializer then passes that instance this instance's MaturityMonthList object
            // itself, not a new collection.
            return new OROptionExtendibleParamSetting
            {
                MaturityDays = MaturityDays,
                MaturityMonth = MaturityMonth,
                MaturityMonthList = MaturityMonthList,
                UnitStep = UnitStep,
                ContinuousCommissionTime = ContinuousCommissionTime,
                SchemeType = SchemeType,
                CallPercent = CallPercent,
                PutPercent = PutPercent
            };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Modify(OROptionExtendibleParamSetting origion)
        {
            // Seven values are copied, but MaturityMonthList is not, so this instance keeps its
            // own list; a null origion throws NullReferenceException on this first read.
            MaturityDays = origion.MaturityDays;
            MaturityMonth = origion.MaturityMonth;
            UnitStep = origion.UnitStep;
            ContinuousCommissionTime = origion.ContinuousCommissionTime;
            SchemeType = origion.SchemeType;
            CallPercent = origion.CallPercent;
            PutPercent = origion.PutPercent;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Validate()
        {
            // No checks run: any combination, including null maturity values or zero percents, is
            // reported valid.
            return true;
        }

        public double CallPercent { [MethodImpl(MethodImplOptions.NoInlining)] get { return GetValue(() => CallPercent); } [MethodImpl(MethodImplOptions.NoInlining)] set { SetValue(() => CallPercent, value); } }

        public byte ContinuousCommissionTime { [MethodImpl(MethodImplOptions.NoInlining)] get { return GetValue(() => ContinuousCommissionTime); } [MethodImpl(MethodImplOptions.NoInlining)] set { SetValue(() => ContinuousCommissionTime, value); } }

        /// <summary>
        /// Nullable, so it may hold no value; Clone and Modify pass null through unchanged.
        /// </summary>
        public System.Nullable<ushort> MaturityDays { [MethodImpl(MethodImplOptions.NoInlining)] get { return GetValue(() => MaturityDays); } [MethodImpl(MethodImplOptions.NoInlining)] set { SetValue(() => MaturityDays, value); } }

        public System.Nullable<int> MaturityMonth { [MethodImpl(MethodImplOptions.NoInlining)] get { return GetValue(() => MaturityMonth); } [MethodImpl(MethodImplOptions.NoInlining)] set { SetValue(() => MaturityMonth, value); } }

        public ObservableCollection<int> MaturityMonthList { [MethodImpl(MethodImplOptions.NoInlining)] get { return GetValue(() => MaturityMonthList); } [MethodImpl(MethodImplOptions.NoInlining)] set { SetValue(() => MaturityMonthList, value); } }

        public double PutPercent { [MethodImpl(MethodImplOptions.NoInlining)] get { return GetValue(() => PutPercent); } [MethodImpl(MethodImplOptions.NoInlining)] set { SetValue(() => PutPercent, value); } }

        public bool SchemeType { [MethodImpl(MethodImplOptions.NoInlining)] get { return GetValue(() => SchemeType); } [MethodImpl(MethodImplOptions.NoInlining)] set { SetValue(() => SchemeType, value); } }

        /// <summary>
        /// The byte type limits UnitStep, like ContinuousCommissionTime, to 0 through 255.
        /// </summary>
        public byte UnitStep { [MethodImpl(MethodImplOptions.NoInlining)] get { return GetValue(() => UnitStep); } [MethodImpl(MethodImplOptions.NoInlining)] set { SetValue(() => UnitStep, value); } }
    }
}
