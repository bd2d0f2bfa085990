/*
 * Holds the summary line for one strategy: its number and name, cash split into buy, sale and
 * stock parts, and Greek totals. It also carries expiry and timestamp text and the option, stock
 * and futures accounts. Every property except StrategyNo goes through GetValue and SetValue of
 * ViewModelBase. StrategyNo is a plain auto-property, so a change to it bypasses SetValue.
 */
using HSUCF.WPF.Core;

namespace StrategicPortfolioManagement
{
    public class StrategicSummaryModel : ViewModelBase
    {
        public int StrategyNo { get; set; }

        public string StrategyName
        {
            get { return GetValue<string>(() => StrategyName); }
            set { SetValue<string>(() => StrategyName, value); }
        }

        /// <summary>
        /// 总资金，计算出来的
        /// </summary>
        public int TotalCash
        {
            // TotalCash is only a settable int. Nothing here derives it from BuyTotalCash,
            // SaleTotalCash or StockTotalCash, so the code that fills the summary must assign it.
            get { return GetValue<int>(() => TotalCash); }
            set { SetValue<int>(() => TotalCash, value); }
        }

        /// <summary>
        /// 买方金额
        /// </summary>
        public int BuyTotalCash
        {
            // As ints, these cash amounts hold whole units only, within the int range of up to
            // 2,147,483,647. Fractional amounts cannot be represented here.
            get { return GetValue<int>(() => BuyTotalCash); }
            set { SetValue<int>(() => BuyTotalCash, value); }
        }

        /// <summary>
        /// 卖方金额
        /// </summary>
        public int SaleTotalCash
        {
            get { return GetValue<int>(() => SaleTotalCash); }
            set { SetValue<int>(() => SaleTotalCash, value); }
        }

        public int StockTotalCash
        {
            get { return GetValue<int>(() => StockTotalCash); }
            set { SetValue<int>(() => StockTotalCash, value); }
        }

        //Delta
        public string DeltaTotal
        {
            // The Greek totals are kept as text, like the totals in StrategicBuildModel, so no
            // number format is enforced on them.
            get { return GetValue<string>(() => DeltaTotal); }
            set { SetValue<string>(() => DeltaTotal, value); }
        }

        //Gamma
        public string GammaTotal
        {
            get { return GetValue<string>(() => GammaTotal); }
            set { SetValue<string>(() => GammaTotal, value); }
        }

        //Vega
        public string VegaTotal
        {
            get { return GetValue<string>(() => VegaTotal); }
            set { SetValue<string>(() => VegaTotal, value); }
        }

        //Theta
        public string ThetaTotal
        {
            get { return GetValue<string>(() => ThetaTotal); }
            set { SetValue<string>(() => ThetaTotal, value); }
        }

        /// <summary>
        /// 到期日，必须返回string，Find不出来时间也可以赋给string
        /// </summary>
        public string StrategicExpireDate
        {
            // Because the expiry is text, an empty string can stand where no date was found. Any
            // sorting of it is by text, not by date.
            get { return GetValue<string>(() => StrategicExpireDate); }
            set { SetValue<string>(() => StrategicExpireDate, value); }
        }

        public string CreateOrUpdateTime
        {
            // CreateOrUpdateTime is plain text. No parsing or time zone handling applies here.
            get { return GetValue<string>(() => CreateOrUpdateTime); }
            set { SetValue<string>(() => CreateOrUpdateTime, value); }
        }

        /// <summary>
        /// 期权账号 
        /// </summary>
        public string OptionAccount
        {
            // The option, stock and futures accounts are independent strings. Any of them may be
            // empty, and none is checked against another.
            get { return GetValue<string>(() => OptionAccount); }
            set { SetValue<string>(() => OptionAccount, value); }
        }

        /// <summary>
        /// 股票账号
        /// </summary>
        public string StockAccount
        {
            get { return GetValue<string>(() => StockAccount); }
            set { SetValue<string>(() => StockAccount, value); }
        }

        /// <summary>
        /// 期货账号
        /// </summary>
        public string FuturesAccount
        {
            get { return GetValue<string>(() => FuturesAccount); }
            set { SetValue<string>(() => FuturesAccount, value); }
        }
    }
}
