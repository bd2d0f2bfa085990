/*
 * Holds option account asset figures as ten double properties, each read and written through
 * GetValue and SetValue from ViewModelBase. Nothing here computes a value, so totals, balances and
 * risk degrees must already be calculated by whatever fills the object.
 */
using HSUCF.WPF.Core;

namespace SELLAFEN
{
    /// <summary>
    /// 期权资产数据结构
    /// </summary>
    public class OptionAssetItem : ViewModelBase
    {
        public double TotalAsset { get { return GetValue(() => TotalAsset); } set { SetValue(() => TotalAsset, value); } }
        public double FundAsset { get { return GetValue(() => FundAsset); } set { SetValue(() => FundAsset, value); } }
        public double EnableBalance { get { return GetValue(() => EnableBalance); } set { SetValue(() => EnableBalance, value); } }
        public double EnableBailBalance { get { return GetValue(() => EnableBailBalance); } set { SetValue(() => EnableBailBalance, value); } }
        public double UsedBailBalance { get { return GetValue(() => UsedBailBalance); } set { SetValue(() => UsedBailBalance, value); } }
        public double IncomeBalance { get { return GetValue(() => IncomeBalance); } set { SetValue(() => IncomeBalance, value); } }
        /// <summary>
        /// RiskDegree and RealRiskDegree are separate stored values; nothing in this class derives
        /// one from the other or from the bail balances.
        /// </summary>
        public double RiskDegree { get { return GetValue(() => RiskDegree); } set { SetValue(() => RiskDegree, value); } }
        public double RealRiskDegree { get { return GetValue(() => RealRiskDegree); } set { SetValue(() => RealRiskDegree, value); } }
        public double RealUsedBail { get { return GetValue(() => RealUsedBail); } set { SetValue(() => RealUsedBail, value); } }
        public double FetchBalance { get { return GetValue(() => FetchBalance); } set { SetValue(() => FetchBalance, value); } }
    }
}
