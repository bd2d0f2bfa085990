/*
 * Holds one bindable row of option data: identification (id, name, month, type), hold and dealable
 * amounts, the Greeks Theta, Gamma, Vega and Delta, a YinBo value, quote texts for sell one, buy
 * one, current and strike price, and a ModelType tag. Amounts and Greeks are doubles, while the
 * prices are strings. Every property stores its value through the base class GetValue/SetValue.
 */
using HSUCF.WPF.Core;

namespace StrategicPortfolioTrading
{
    /// <summary>
    /// DBT模型
    /// </summary>
    public class DBTModel:ViewModelBase
    {
        /// <summary>
        /// These sixteen public fields share their names with the sixteen properties below, but no
        /// accessor reads or writes them, so code that fills a row should set the properties rather
        /// than the fields.
        /// </summary>
        public int id;
        public string optionName;
        public string optionMonth;
        public string optionType;
        public double holdAmount;
        public double dealAmount;
        public double theta;
        public double gamma;
        public double vega;
        public double delta;
        public double yinBo;
        public string sellOne;
        public string buyOne;
        public string nowPrice;
        public string strikePrice;
        public int modelType;

        /// <summary>
        /// 主键id
        /// </summary>
        public int Id {
            // Each property passes a lambda naming itself to GetValue/SetValue; when renaming a
            // property, change the getter and setter lambdas together so both keep pointing at the
            // same property.
            get { return GetValue(() => Id); }
            set { SetValue(() => Id, value); }
        }
        /// <summary>
        /// 期权名称
        /// </summary>
        public string OptionName {
            get { return GetValue(() => OptionName); }
            set { SetValue(() => OptionName, value); }
        }
        /// <summary>
        /// 期权月份
        /// </summary>
        public string OptionMonth {
            get { return GetValue(() => OptionMonth); }
            set { SetValue(() => OptionMonth, value); }
        }
        /// <summary>
        /// 期权类型
        /// </summary>
        public string OptionType {
            get { return GetValue(() => OptionType); }
            set { SetValue(() => OptionType, value); }
        }
        /// <summary>
        /// 持仓数量
        /// </summary>
        public double HoldAmount {
            // HoldAmount and DealAmount are doubles, so fractional quantities are accepted, and
            // nothing here keeps DealAmount at or below HoldAmount.
            get { return GetValue(() => HoldAmount); }
            set { SetValue(() => HoldAmount, value); }
        }
        /// <summary>
        /// 可成交量
        /// </summary>
        public double DealAmount {
            get { return GetValue(() => DealAmount); }
            set { SetValue(() => DealAmount, value); }
        }
        /// <summary>
        /// 时间价值衰减
        /// </summary>
        public double Theta {
            get { return GetValue(() => Theta); }
            set { SetValue(() => Theta, value); }
        }

        /// <summary>
        /// 影响合约
        /// </summary>
        public double Gamma {
            get { return GetValue(() => Gamma); }
            set { SetValue(() => Gamma, value); }
        }
        /// <summary>
        /// 隐含波动率
        /// </summary>
        public double Vega {
            get { return GetValue(() => Vega); }
            set { SetValue(() => Vega, value); }
        }
        /// <summary>
        /// 合约风险
        /// </summary>
        public double Delta {
            get { return GetValue(() => Delta); }
            set { SetValue(() => Delta, value); }
        }
        /// <summary>
        /// 银博期指产品信号
        /// </summary>
        public double YinBo {
            get { return GetValue(() => YinBo); }
            set { SetValue(() => YinBo, value); }
        }
        /// <summary>
        /// 卖1
        /// </summary>
        public string SellOne {
            // SellOne, BuyOne, NowPrice and StrikePrice are text, so numeric comparisons need a
            // parse first; an empty string is stored as is.
            get{ return GetValue(() => SellOne); }
            set{ SetValue(() => SellOne, value); }
        }
        /// <summary>
        /// 买1
        /// </summary>
        public string BuyOne {
            get { return GetValue(() => BuyOne); }
            set { SetValue(() => BuyOne, value); }
        }
        /// <summary>
        /// 现价
        /// </summary>
        public string NowPrice {
            get { return GetValue(() => NowPrice); }
            set { SetValue(() => NowPrice, value); }
        }
        /// <summary>
        /// 执行价格
        /// </summary>
        public string StrikePrice {
            get { return GetValue(() => StrikePrice); }
            set { SetValue(() => StrikePrice, value); }
        }
        /// <summary>
        /// 数据类型（1：动态希腊字母，2：静态模型，3：银博期指信号）
        /// </summary>
        public int ModelType {
            // Stored as a plain int: nothing here limits it to the three documented values, so
            // code that branches on it should also handle other numbers.
            get { return GetValue(() => ModelType); }
            set { SetValue(() => ModelType, value); }
        }
    }
}
