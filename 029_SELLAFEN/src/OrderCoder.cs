/*
 * Holds the order settings for one code: product code, market, order code, market type, order
 * amount bounds and step, price step and underlying type.
 */
using HSUCF.WPF.Core;

namespace SELLAFEN
{
    public class OrderCoder : ViewModelBase
    {
        /// <summary>
        /// Each property reads and writes its value by its own name through ViewModelBase's
        /// GetValue and SetValue, so a new property follows the same one-line pattern.
        /// </summary>
        public string ProdCode { get { return GetValue(() => ProdCode); } set { SetValue(() => ProdCode, value); } }
        public string Market { get { return GetValue(() => Market); } set { SetValue(() => Market, value); } }
        public string OrderCode { get { return GetValue(() => OrderCode); } set { SetValue(() => OrderCode, value); } }
        public string MarketType { get { return GetValue(() => MarketType); } set { SetValue(() => MarketType, value); } }
        public int MaxOrderAmount { get { return GetValue(() => MaxOrderAmount); } set { SetValue(() => MaxOrderAmount, value); } }
        public int MinOrderAmount { get { return GetValue(() => MinOrderAmount); } set { SetValue(() => MinOrderAmount, value); } }
        public int AmountInterval { get { return GetValue(() => AmountInterval); } set { SetValue(() => AmountInterval, value); } }
        public double PriceInterval { get { return GetValue(() => PriceInterval); } set { SetValue(() => PriceInterval, value); } }
        public UnderlyingTypeEnum CodeType { get { return GetValue(() => CodeType); } set { SetValue(() => CodeType, value); } }
    }
}
