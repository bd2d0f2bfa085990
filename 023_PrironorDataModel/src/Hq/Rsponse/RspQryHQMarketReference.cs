using HSUCF.WPF.Core;

namespace Prironor.DataModel.Hq.Rsponse
{
    /// <summary>
    /// Only CurrMonth, ExePrice and ExeDate go through GetValue/SetValue. The other members are
    /// plain auto-properties, so writing them raises no change notice and a bound view keeps
    /// showing the earlier value.
    /// </summary>
    public class RspQryHQMarketReference : ViewModelBase
    {
        /// <summary>
        /// 当月
        /// </summary>
        public string CurrMonth
        {
            get { return GetValue(() => CurrMonth); }
            set { SetValue(() => CurrMonth, value); }
        }
        /// <summary>
        /// 行权价
        /// </summary>
        public double ExePrice
        {
            get { return GetValue(() => ExePrice); }
            set { SetValue(() => ExePrice, value); }
        }

        /// <summary>
        /// 到期日
        /// </summary>
        public int ExeDate
        {
            get { return GetValue(() => ExeDate); }
            set { SetValue(() => ExeDate, value); }
        }

        /// <summary>
        /// 市场
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 合约名称
        /// </summary>
        public string CodeName { get; set; }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// 合约类型
        /// </summary>
        public string HqTypeCode { get; set; }

        /// <summary>
        /// 证券类型
        /// </summary>
        public string FinanceName { get; set; }
    }
}
