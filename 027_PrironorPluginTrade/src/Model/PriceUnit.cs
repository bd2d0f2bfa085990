/*
 * Holds view-model types and WPF converters for order entry and for the position and order
 * displays. PriceUnit stands for one price level: buy and sale volumes that are set from outside,
 * plus the orders fed to UpdateOrder, which are kept in two dictionaries keyed by BusinessOrderKey
 * and totalled into OrderBuyVolume and OrderSaleVolume on each update. The Str* properties turn a
 * zero quantity into blank text. The converters look up the last quote through PublicDataService
 * to supply price limits, tick sizes and decimal formats, and ConvertHelper is the shared
 * formatter based on tick size.
 */
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common.Extend;
using Prironor.Log;
using Prironor.Common.Utilities;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using System.Globalization;
using System.Windows;
using Prironor.DataModel.Common;

namespace Prironor.Plugin.Trade.Model
{
    /// <summary>
    /// Change notification comes from ViewModelBase.OnPropertyChanged. Each volume setter also
    /// raises its Str* companion so the bound text refreshes.
    /// </summary>
    class PriceUnit : ViewModelBase
    {
        /// <summary>
        /// Both dictionaries hold only orders that are not in a final state; UpdateOrder removes an
        /// order once it reaches one.
        /// </summary>
        private Dictionary<BusinessOrderKey, RspQryOrder> _buyOrders = new Dictionary<BusinessOrderKey, RspQryOrder>();
        private Dictionary<BusinessOrderKey, RspQryOrder> _saleOrders = new Dictionary<BusinessOrderKey, RspQryOrder>();
        /// <summary>
        /// 买单
        /// </summary>
        public Dictionary<BusinessOrderKey, RspQryOrder> BuyOrders
        {
            get { return _buyOrders; }
            // Replacing the dictionary raises no notification and does not recompute the order
            // totals.
            set
            {
                _buyOrders = value;
            }
        }
        /// <summary>
        /// 卖单
        /// </summary>
        public Dictionary<BusinessOrderKey, RspQryOrder> SaleOrders
        {
            get { return _saleOrders; }
            set
            {
                _saleOrders = value;
            }
        }

        private decimal _price = 0m;
        /// <summary>
        /// 价格
        /// </summary>
        public decimal Price
        {
            get { return _price; }
            set
            {
                // Notifies only when the value actually changes.
                if (_price != value)
                {
                    _price = value;
                    OnPropertyChanged("Price");
                }
            }
        }

        private uint _saleVolume = 0;
        /// <summary>
        /// 卖量
        /// </summary>
        public uint SaleVolume
        {
            get { return _saleVolume; }
            set
            {
                if (value != _saleVolume)
                {
                    _saleVolume = value;
                    OnPropertyChanged("SaleVolume");
                    // StrSaleVolume is computed from SaleVolume, so it needs its own notification
                    // whenever SaleVolume changes.
                    OnPropertyChanged("StrSaleVolume");
                }
            }
        }
        public string StrSaleVolume
        {
            get
            {
                // A uint cannot be negative, so this check blanks exactly the zero case.
                if (SaleVolume <= 0)
                    return "";
                return SaleVolume.ToString();
            }
        }

        private uint _buyVolume = 0;
        /// <summary>
        /// 买量
        /// </summary>
        public uint BuyVolume
        {
            get { return _buyVolume; }
            set
            {
                if (_buyVolume != value)
                {
                    _buyVolume = value;
                    OnPropertyChanged("BuyVolume");
                    OnPropertyChanged("StrBuyVolume");
                }
            }
        }
        public string StrBuyVolume
        {
            get
            {
                if (BuyVolume <= 0)
                    return "";
                return BuyVolume.ToString();
            }

        }
        private int _orderBuyVolume = 0;
        /// <summary>
        /// 委买
        /// </summary>
        public int OrderBuyVolume
        {
            get
            {
                return _orderBuyVolume;
            }
            set
            {
                if (_orderBuyVolume != value)
                {
                    _orderBuyVolume = value;
                    OnPropertyChanged("OrderBuyVolume");
                }
                // Unlike the other volumes, the text notification fires on every set, even when
                // the total is unchanged.
                OnPropertyChanged("StrOrderBuyVolume");
            }
        }
        public string StrOrderBuyVolume
        {
            get
            {
                // Zero and any negative total both show as empty text.
                if (OrderBuyVolume <= 0)
                    return "";
                else
                    return OrderBuyVolume.ToString();
            }
        }

        private int _orderSaleVolume = 0;
        /// <summary>
        /// 委卖
        /// </summary>
        public int OrderSaleVolume
        {
            get
            {
                return _orderSaleVolume;
            }
            set
            {
                if (_orderSaleVolume != value)
                {
                    _orderSaleVolume = value;
                    OnPropertyChanged("OrderSaleVolume");
                }
                OnPropertyChanged("StrOrderSaleVolume");
            }
        }
        public string StrOrderSaleVolume
        {
            get
            {
                if (OrderSaleVolume <= 0)
                    return "";
                else
                    return OrderSaleVolume.ToString();
            }
        }

        /// <summary>
        /// Applies one order update to the side given by EntrustBs ('1' is buy, any other value is
        /// sale), then recomputes that side's total from scratch.
        /// </summary>
        public void UpdateOrder(RspQryOrder rspOrder)
        {
            //买方向
            if (rspOrder.EntrustBs == '1')
            {
                // The dictionary object itself serves as the lock and is shared with
                // GetBuyOrdersList, so a snapshot never sees a half-applied update.
                lock (BuyOrders)
                {
                    //包含
                    if (BuyOrders.ContainsKey(rspOrder.Key))
                    {
                        //如果要素消失则从集合中移走
                        if (rspOrder.IsFinalState)
                        {
                            // A tracked order that reaches a final state is dropped; a non-final
                            // one replaces the stored copy under the same key.
                            BuyOrders.Remove(rspOrder.Key);
                        }
                        else
                        {
                            BuyOrders[rspOrder.Key] = rspOrder;
                        }
                    }
                    else
                    {
                        // A final-state order that is not yet tracked is ignored, so a late or
                        // repeated final update cannot add an entry.
                        if (!rspOrder.IsFinalState)
                        {
                            BuyOrders.Add(rspOrder.Key, rspOrder);
                        }
                    }
                    {//计算总和
                        // The total is summed over all remaining orders rather than adjusted by a
                        // difference. For example, two open buys with GuadanAmount 300 and 200 set
                        // OrderBuyVolume to 500, and it becomes 200 once the first one finishes.
                        int totalVolume = 0;
                        foreach (RspQryOrder order in BuyOrders.Values)
                        {
                            totalVolume += order.GuadanAmount;
                        }
                        // The property is set while the lock is still held, so change handlers run
                        // inside the lock.
                        this.OrderBuyVolume = totalVolume;
                    }
                }
            }
            else
            {
                // The same steps as the buy side, applied to SaleOrders.
                lock (SaleOrders)
                {
                    //包含
                    if (SaleOrders.ContainsKey(rspOrder.Key))
                    {
                        //如果要素消失则从集合中移走
                        if (rspOrder.IsFinalState)
                        {
                            SaleOrders.Remove(rspOrder.Key);
                        }
                        else
                        {
                            SaleOrders[rspOrder.Key] = rspOrder;
                        }
                    }
                    else
                    {
                        if (!rspOrder.IsFinalState)
                        {
                            SaleOrders.Add(rspOrder.Key, rspOrder);
                        }
                    }
                    {//计算总和
                        int totalVolume = 0;
                        foreach (RspQryOrder order in SaleOrders.Values)
                        {
                            totalVolume += order.GuadanAmount;
                        }
                        this.OrderSaleVolume = totalVolume;
                    }
                }
            }
        }
        public List<RspQryOrder> GetBuyOrdersList()
        {
            lock (BuyOrders)
            {
                // Returns a copy taken under the lock, so callers can iterate it while updates
                // continue.
                return BuyOrders.Values.ToList();
            }
        }
        public List<RspQryOrder> GetSaleOrdersList()
        {
            lock (SaleOrders)
            {
                return SaleOrders.Values.ToList();
            }
        }

    }

    /// <summary>
    /// Wraps a single string as a bindable object, stored through ViewModelBase's GetValue and
    /// SetValue keyed by the Value expression.
    /// </summary>
    public class StringObject : ViewModelBase
    {
        public string Value
        {
            get { return base.GetValue<string>(() => Value); }
            set { base.SetValue<string>(() => Value, value); }
        }
    }

    /// <summary>
    /// Pairs a char code with the text shown for it.
    /// </summary>
    public class ListDisplayItem
    {
        public char CharKey { get; set; }
        public string StringValue { get; set; }
    }

    /// <summary>
    /// Supplies numeric limits and step sizes for an order's price and amount inputs from the
    /// order's last quote, with the parameter choosing which one.
    /// </summary>
    public class OrderPriceOrAmountConvert : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double result = 0;
            // Any other value type, a missing quote or an unknown parameter gives 0.
            if (value is RspQryOrder)
            {
                var hq = PublicDataService.GetInstance().GetLastHQ((value as RspQryOrder).EntrustCode, (value as RspQryOrder).ExchangeType);
                if (hq != null)
                {
                    switch (parameter.ToString())
                    {
                        case "max":
                            // A zero upper limit is treated as no limit and gives double.MaxValue.
                            result = hq.UpPx != 0 ? hq.UpPx : double.MaxValue;
                            break;
                        case "min":
                            // A zero lower limit likewise becomes double.MinValue, which is the
                            // most negative double, not the smallest positive one.
                            result = hq.DownPx != 0 ? hq.DownPx : double.MinValue;
                            break;
                        case "priceTick":
                            result = PublicDataService.GetInstance().GetStepPrice(hq.Code, hq.ExchangeType);
                            break;
                        case "amountTick":
                            // Returned directly, so in this case the result has the type of
                            // SharesPerHand rather than double.
                            return hq.SharesPerHand;
                        default:
                            break;
                    };
                }
            }
            return result;
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Formats the price in value[0] according to the parameter's mode ("cost", "holdlast", "order"
    /// or "businessAvePrice"), using value[1] to find the instrument. Any other mode returns "".
    /// </summary>
    public class PriceFormatConverter : IMultiValueConverter
    {
        public object Convert(object[] value, Type targetType, object parameter, CultureInfo culture)
        {
            string result = "";
            if (value != null && value.Length == 2)
            {
                // While either binding is unresolved, the cell shows empty text.
                if (value.Contains(DependencyProperty.UnsetValue))
                {
                    return result;
                }
                else if (parameter.ToString().Equals("cost"))
                {
                    double cost = 0;
                    // A failed parse leaves 0. Without a code, the plain ToString of the cost is
                    // kept.
                    double.TryParse(value[0].ToString(), out cost);
                    result = cost.ToString();
                    var hqinfo = value[1] as RspQryHold;
                    var opninfo = value[1] as OptionPositionInfo;
                    // value[1] may be an RspQryHold or an OptionPositionInfo; the exchange and
                    // code come from whichever one it is, or are "" if it is neither.
                    var exch = hqinfo?.ExchangeType ?? opninfo?.ExchangeType ?? "";
                    var code = hqinfo?.EntrustCode ?? opninfo?.EntrustCode ?? "";
                    if (!string.IsNullOrWhiteSpace(code))
                    {
                        result = ConvertHelper.PricePrecisionByTicksize(cost, exch, code);
                    }
                }
                else if (parameter.ToString().Equals("holdlast"))
                {
                    double cost = 0;
                    double.TryParse(value[0].ToString(), out cost);
                    result = cost.ToString();
                    var hqinfo = value[1] as RspQryHold;
                    var opninfo = value[1] as OptionPositionInfo;
                    var exch = hqinfo?.ExchangeType ?? opninfo?.ExchangeType ?? "";
                    var code = hqinfo?.EntrustCode ?? opninfo?.EntrustCode ?? "";
                    if (!string.IsNullOrWhiteSpace(code))
                    {
                        // Here the decimals come from the quote's Digits rather than from the tick
                        // size. With no quote, the unformatted cost string is returned.
                        RspQryHQSnapshot hq = Prironor.Business.Core.Services.PublicDataService.GetInstance().GetLastHQ(code, exch);
                        if (hq == null)
                        {
                            return result;
                        }
                        var digt = 0;
                        if (hq != null)
                        {
                            digt = hq.Digits;
                        }
                        // For example, a cost of 12.3456 with Digits 2 becomes "12.35".
                        cost = Math.Round(cost, digt);
                        var format = $"F{digt}";
                        result = cost.ToString(format);
                    }
                }
                else if (parameter.ToString().Equals("order"))
                {
                    double ordPx = 0;
                    double.TryParse(value[0].ToString(), out ordPx);
                    var hqinfo = value[1] as RspQryHQSnapshot;

                    // Without a snapshot the price is shown with no decimals, so 12.34 becomes
                    // "12".
                    var digt = hqinfo == null ? 0 : hqinfo.Digits;
                    var format = $"F{digt}";
                    result = ordPx.ToString(format);
                }
                else if (parameter.ToString().Equals("businessAvePrice"))
                {
                    double ordPx = 0;
                    double.TryParse(value[0].ToString(), out ordPx);
                    var order = value[1] as RspQryOrder;
                    // An order with a business amount of 0 keeps the empty string.
                    if (order != null && order.BusinessAmount > 0)
                    {
                        result = ConvertHelper.PricePrecisionByTicksize(ordPx, order.ExchangeType, order.EntrustCode);
                    }
                }
            }
            return result;
        }


        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Returns an array of two nulls instead of throwing.
            return new object[2];


        }

    }

    /// <summary>
    /// Sets how many decimals a displayed price gets, based on the instrument's step price.
    /// </summary>
    class ConvertHelper
    {
        public static string PricePrecisionByTicksize(double price, string exch, string code)
        {
            var digt = 2;
            var ticksize = PublicDataService.GetInstance().GetStepPrice(code, exch);
            var tick_digt = Util.GetNumOfDigits(ticksize);
            if (tick_digt > 0)
            {
                // The price gets at least two decimals; once Util.GetNumOfDigits reports 2 or
                // more, it gets one more than that. A result of 1 gives 2 decimals, 3 gives 4, and
                // 0 or below keeps the default of 2.
                digt = tick_digt < 2 ? 2 : tick_digt + 1;
            }
            var format = $"F{digt}";
            return ((double)price).ToString(format);
        }
    }

    /// <summary>
    /// Supplies input step values for a ConditionInfo from its last quote: the lot size, the price
    /// step, and for "amount" the LastPriceEx of a CheckPrice condition.
    /// </summary>
    public class ConditionPriceOrAmountConvert : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double result = 0;
            if (value is ConditionInfo)
            {
                var hq = PublicDataService.GetInstance().GetLastHQ((value as ConditionInfo).EntrustCode, (value as ConditionInfo).ExchangeType);
                if (hq != null)
                {
                    switch (parameter.ToString())
                    {
                        case "amountTick":
                            return hq.SharesPerHand;
                        case "priceTick":
                            result = PublicDataService.GetInstance().GetStepPrice(hq.Code, hq.ExchangeType);
                            break;
                        case "amount":
                            // Any condition other than CheckPrice gives an empty string, returned
                            // before the numeric result.
                            if ((value as ConditionInfo).CDType == CoditionType.CheckPrice)
                            {
                                return (value as ConditionInfo).LastPriceEx;
                            }
                            return "";
                        default:
                            break;
                    };
                }
            }
            // Any other value type, a missing quote or an unknown parameter yields 0.
            return result;
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public class OrderSizeConst
    {
        public const int BasicWidth = 300;
        public const int ComboWidth = 380;
        public const int FivthWidth = 215;
    }
}
