/*
 * Holds one price level of the small quote panel in the OT main window as a view model: amount,
 * price, resting order amount, number, order number and IV. Each property reads and writes its
 * value through the base class's GetValue and SetValue, passing a lambda that names that same
 * property.
 */
using HSUCF.WPF.Core;

namespace SELLAFEN.OptionCombTrade
{
    /// <summary>
    /// OT主窗体中的小报价面板中的每一个价位的小报价单信息
    /// </summary>
    public class OTBidOfferInfo : ViewModelBase
    {
        /// <summary>
        /// 量
        /// </summary>
        public long? Amount
        {
            // Amount and Price are nullable, so a level can hold null here, while HangAmount, No
            // and IV are value types that start at 0.
            get { return GetValue(() => Amount); }
            set { SetValue(() => Amount, value); }
        }

        /// <summary>
        /// 价格
        /// </summary>
        public decimal? Price
        {
            get { return GetValue(() => Price); }
            set { SetValue(() => Price, value); }
        }

        /// <summary>
        /// 挂单量
        /// </summary>
        public long HangAmount
        {
            get { return GetValue(() => HangAmount); }
            set { SetValue(() => HangAmount, value); }
        }

        /// <summary>
        /// 编号
        /// </summary>
        public int No
        {
            get { return GetValue(() => No); }
            set { SetValue(() => No, value); }
        }

        /// <summary>
        /// 单号
        /// </summary>
        public string BidOfferNo
        {
            get { return GetValue(() => BidOfferNo); }
            set { SetValue(() => BidOfferNo, value); }
        }

        /// <summary>
        /// IV
        /// </summary>
        public double IV
        {
            get { return GetValue(() => IV); }
            set { SetValue(() => IV, value); }
        }
    }
}
