/*
 * Holds the saved data for one entry of a strategy template. It covers direction, order
 * quantities, option and contract identifiers, price fields, a mode, best bid, ask and auction
 * first-level quotes, and a replace visibility. Every property goes through the inherited GetValue
 * and SetValue with a lambda naming itself, so the class has no fields or logic of its own. The
 * System.Windows import is used only for the Visibility type.
 */
using HSUCF.WPF.Core;
using System.Windows;

namespace StrategicPortfolioTrading
{
    /// <summary>
    /// 策略模板(数据保存)
    /// </summary>
    public class OneKeyStrategyModelSon : ViewModelBase
    {

        /// <summary>
        /// 买卖方向
        /// </summary>
        public int DirectionType
        {
            // This is a plain int with no range check here. Which numbers mean buy or sell is
            // decided by the code that fills it.
            get { return this.GetValue(() => DirectionType); }
            set { this.SetValue(() => DirectionType, value); }
        }

        /// <summary>
        /// 委托量
        /// </summary>
        public int OrderAmount
        {
            // OrderAmount is an int, while OrderAmountStrategy and OpenAmount are doubles. Moving
            // a quantity between them needs an explicit conversion, and converting a value like
            // 2.5 into OrderAmount drops the fraction.
            get { return this.GetValue(() => OrderAmount); }
            set { this.SetValue(() => OrderAmount, value); }
        }

        /// <summary>
        /// 期权代码
        /// </summary>
        public string OptionCode
        {
            get { return this.GetValue(() => OptionCode); }
            set { this.SetValue(() => OptionCode, value); }
        }
        /// <summary>
        /// 期权简称
        /// </summary>
        public string OptionName
        {
            get { return this.GetValue(() => OptionName); }
            set { this.SetValue(() => OptionName, value); }
        }

        /// <summary>
        /// 合约代码
        /// </summary>
        public string CategoryCode
        {
            get { return this.GetValue(() => CategoryCode); }
            set { this.SetValue(() => CategoryCode, value); }
        }

        /// <summary>
        /// 合约中文名称
        /// </summary>
        public string CategoryName
        {
            get { return this.GetValue(() => CategoryName); }
            set { this.SetValue(() => CategoryName, value); }
        }

        /// <summary>
        /// 现价
        /// </summary>
        public string NowPrice
        {
            // NowPrice, StrikePrice and the quote fields below are all strings. Arithmetic on them
            // needs parsing first, and a blank or non-numeric value is stored exactly as given.
            get { return this.GetValue(() => NowPrice); }
            set { this.SetValue(() => NowPrice, value); }
        }

        /// <summary>
        /// 行权价
        /// </summary>
        public string StrikePrice
        {
            get { return this.GetValue(() => StrikePrice); }
            set { this.SetValue(() => StrikePrice, value); }
        }

        /// <summary>
        /// 模式
        /// </summary>
        public int ModelType
        {
            // This is a plain int with no range check, stored apart from DirectionType. Nothing
            // here ties a mode to a direction.
            get { return this.GetValue(() => ModelType); }
            set { this.SetValue(() => ModelType, value); }
        }

        /// <summary>
        /// 期权月份
        /// </summary>
        public string OptionMonth
        {
            get { return this.GetValue(() => OptionMonth); }
            set { this.SetValue(() => OptionMonth, value); }
        }

        /// <summary>
        /// 类型
        /// </summary>
        public string StockType
        {
            get { return this.GetValue(() => StockType); }
            set { this.SetValue(() => StockType, value); }
        }

        /// <summary>
        /// 冻结持仓
        /// </summary>
        public string FrozenHold
        {
            // FrozenHold and HoldAmount are also text, so comparing them with OrderAmount or
            // OpenAmount requires parsing them first.
            get { return this.GetValue(() => FrozenHold); }
            set { this.SetValue(() => FrozenHold, value); }
        }

        /// <summary>
        /// 期权最小变动价
        /// </summary>
        public string OptPriceStep
        {
            // The price step is text. Rounding an order price to it requires parsing this value
            // first, and nothing here checks that it is above zero.
            get { return this.GetValue(() => OptPriceStep); }
            set { this.SetValue(() => OptPriceStep, value); }
        }

        /// <summary>
        /// 策略委托张数
        /// </summary>
        public double OrderAmountStrategy
        {
            get { return this.GetValue(() => OrderAmountStrategy); }
            set { this.SetValue(() => OrderAmountStrategy, value); }
        }

        /// <summary>
        /// 持仓量
        /// </summary>
        public string HoldAmount
        {
            get { return this.GetValue(() => HoldAmount); }
            set { this.SetValue(() => HoldAmount, value); }
        }





        /// <summary>
        /// 卖一价
        /// </summary>
        public string SellOnePrice
        {
            // The best ask, best bid and auction first-level fields each come as a price and
            // amount pair of strings. Nothing here keeps a pair consistent, so setting one member
            // does not clear or update the other.
            get { return this.GetValue(() => SellOnePrice); }
            set { this.SetValue(() => SellOnePrice, value); }
        }

        /// <summary>
        /// 卖一量
        /// </summary>
        public string SellOneAmount
        {
            get { return this.GetValue(() => SellOneAmount); }
            set { this.SetValue(() => SellOneAmount, value); }
        }

        /// <summary>
        /// 买一价
        /// </summary>
        public string BuyOnePrice
        {
            get { return this.GetValue(() => BuyOnePrice); }
            set { this.SetValue(() => BuyOnePrice, value); }
        }

        /// <summary>
        /// 买一量
        /// </summary>
        public string BuyOneAmount
        {
            get { return this.GetValue(() => BuyOneAmount); }
            set { this.SetValue(() => BuyOneAmount, value); }
        }
    
        /// <summary>
        /// 竞价一档量
        /// </summary>
        public string CompetitorsOneAmount
        {
            get { return this.GetValue(() => CompetitorsOneAmount); }
            set { this.SetValue(() => CompetitorsOneAmount, value); }
        }

        /// <summary>
        /// 竞价一档价
        /// </summary>
        public string CompetitorsOnePrice
        {
            get { return this.GetValue(() => CompetitorsOnePrice); }
            set { this.SetValue(() => CompetitorsOnePrice, value); }
        }
        /// <summary>
        /// 替换可见性
        /// </summary>
        public Visibility ReplaceVisibility
        {
            // Holds a WPF Visibility value so a view can bind straight to it without a converter.
            // This class sets no initial value for it.
            get { return this.GetValue(() => ReplaceVisibility); }
            set { this.SetValue(() => ReplaceVisibility, value); }
        }


        /// <summary>
        /// 开仓张数
        /// </summary>
        public double OpenAmount
        {
            // This is a double like OrderAmountStrategy, so fractional counts can be stored.
            // Nothing here relates it to OrderAmount or HoldAmount.
            get { return this.GetValue(() => OpenAmount); }
            set { this.SetValue(() => OpenAmount, value); }
        }
         
    }

}
