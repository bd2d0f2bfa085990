/*
 * Holds one row of an options board that pairs a call and a put at one strike: codes, names,
 * level-one quotes, Greeks, volumes, selection and flash flags. Fill copies an incoming market
 * quote onto whichever side's option code it matches, formatting prices to four decimals. The four
 * order commands run only when the IsOpenOrderWin setting is on. They build a one-option order
 * request for the row passed as the command parameter, then either open a modal order window owned
 * by the active window or publish the request, depending on IsDefalutSystem. Leg turns one chosen
 * side of the row into a one-lot strategy leg.
 */
using CommonDataInterfaceCenter;
using HSUCF.WPF.Core;
using OptionsCommonLibs;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;

namespace StrategicPortfolioTrading
{
    public class TModel : ViewModelBase
    {
        /// <summary>
        /// Win32 imports used by GetWindowOwner to find the window active on the calling thread and
        /// to check that its handle is still a window.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern IntPtr GetActiveWindow();
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern bool IsWindow(IntPtr hWnd);

        /// <summary>
        /// Read once, when the type is first used, so a later change to the DefalutSystem setting
        /// is not seen. It is true only when the setting equals the string "0"; any other value,
        /// null included, gives false and makes the order commands publish instead of opening a
        /// window.
        /// </summary>
        public static bool IsDefalutSystem = "0".Equals(CommonFields.ReadConfig("DefalutSystem")) ? true : false;
        /// <summary>
        /// 期权序号(隐含不可编辑列)
        /// </summary>
        public string Index
        {
            // Every property here keeps its value in the base class's store, keyed by the property
            // named in the lambda; the same accessor pattern repeats for every property below.
            get { return GetValue<string>(() => Index); }
            set { SetValue<string>(() => Index, value); }
        }
        /// <summary>
        /// 购权ID
        /// </summary>
        public string CallId
        {
            get { return GetValue<string>(() => CallId); }
            set { SetValue<string>(() => CallId, value); }
        }

        /// <summary>
        /// 沽权ID
        /// </summary>
        public string PutId
        {
            get { return GetValue<string>(() => PutId); }
            set { SetValue<string>(() => PutId, value); }
        }

        /// <summary>
        /// 购期权代码(隐含不可编辑列)
        /// </summary>
        public string CallOptionCode
        {
            // Fill accepts only quotes whose code equals CallOptionCode or PutOptionCode, and the
            // order commands and Leg send these codes. A quote that arrives before they are set is
            // ignored unless its own code is null too.
            get { return GetValue<string>(() => CallOptionCode); }
            set { SetValue<string>(() => CallOptionCode, value); }
        }

        /// <summary>
        /// 沽期权代码(隐含不可编辑列)
        /// </summary>
        public string PutOptionCode
        {
            get { return GetValue<string>(() => PutOptionCode); }
            set { SetValue<string>(() => PutOptionCode, value); }
        }

        /// <summary>
        /// 购期权名称(隐含不可编辑列)
        /// </summary>
        public string CallOptionName
        {
            get { return GetValue<string>(() => CallOptionName); }
            set { SetValue<string>(() => CallOptionName, value); }
        }

        /// <summary>
        /// 沽期权名称(隐含不可编辑列)
        /// </summary>
        public string PutOptionName
        {
            get { return GetValue<string>(() => PutOptionName); }
            set { SetValue<string>(() => PutOptionName, value); }
        }

        /// <summary>
        /// 购年月(隐含不可编辑列)
        /// </summary>
        public string CallOptionMonth
        {
            get { return GetValue<string>(() => CallOptionMonth); }
            set { SetValue<string>(() => CallOptionMonth, value); }
        }

        /// <summary>
        /// 沽年月(隐含不可编辑列)
        /// </summary>
        public string PutOptionMonth
        {
            get { return GetValue<string>(() => PutOptionMonth); }
            set { SetValue<string>(() => PutOptionMonth, value); }
        }

        /// <summary>
        /// 品种名称(隐含不可编辑列)
        /// </summary>
        public string CategoryName
        {
            get { return GetValue<string>(() => CategoryName); }
            set { SetValue<string>(() => CategoryName, value); }
        }

        /// <summary>
        /// 品种代码(隐含不可编辑列)
        /// </summary>
        public string CategoryCode
        {
            get { return GetValue<string>(() => CategoryCode); }
            set { SetValue<string>(() => CategoryCode, value); }
        }


        /// <summary>
        /// 购持仓量
        /// </summary>
        public double CallHoldAmount
        {
            // Hold amounts are doubles. Fill sets them straight from UndropAmount with no
            // formatting, and Leg turns them back into text with a plain ToString.
            get { return GetValue<double>(() => CallHoldAmount); }
            set { SetValue<double>(() => CallHoldAmount, value); }
        }

        /// <summary>
        /// 购成交量
        /// </summary>
        public string CallDealAmount
        {
            // Deal amounts are BusinessAmount written by Fill with a plain ToString and no fixed
            // decimals.
            get { return GetValue<string>(() => CallDealAmount); }
            set { SetValue<string>(() => CallDealAmount, value); }
        }
        /// <summary>
        /// 购Theta
        /// </summary>
        public string CallTheta
        {
            // The Greeks and YinBo arrive from the quote as text and are stored unchanged. Leg
            // parses the Greeks again to give them a sign.
            get { return GetValue<string>(() => CallTheta); }
            set { SetValue<string>(() => CallTheta, value); }
        }
        /// <summary>
        /// 购Gamma
        /// </summary>
        public string CallGamma
        {
            get { return GetValue<string>(() => CallGamma); }
            set { SetValue<string>(() => CallGamma, value); }
        }

        /// <summary>
        /// 购Vega
        /// </summary>
        public string CallVega
        {
            get { return GetValue<string>(() => CallVega); }
            set { SetValue<string>(() => CallVega, value); }
        }

        /// <summary>
        /// 购Delta
        /// </summary>
        public string CallDelta
        {
            get { return GetValue<string>(() => CallDelta); }
            set { SetValue<string>(() => CallDelta, value); }
        }

        /// <summary>
        /// 购隐波
        /// </summary>
        public string CallYinBo
        {
            get { return GetValue<string>(() => CallYinBo); }
            set { SetValue<string>(() => CallYinBo, value); }
        }

        /// <summary>
        /// 购卖1价
        /// </summary>
        public string CallSellOnePrice
        {
            // Level-one prices hold the four-decimal text written by Fill; a sell price of 0.1
            // becomes "0.1000". Leg copies them into the leg without parsing.
            get { return GetValue<string>(() => CallSellOnePrice); }
            set { SetValue<string>(() => CallSellOnePrice, value); }
        }

        /// <summary>
        /// 购卖1量
        /// </summary>
        public string CallSellOneAmount
        {
            // Level-one amounts are written by Fill with a plain ToString, so they carry no fixed
            // decimals.
            get { return GetValue<string>(() => CallSellOneAmount); }
            set { SetValue<string>(() => CallSellOneAmount, value); }
        }

        /// <summary>
        /// 购买1价
        /// </summary>
        public string CallBuyOnePrice
        {
            get { return GetValue<string>(() => CallBuyOnePrice); }
            set { SetValue<string>(() => CallBuyOnePrice, value); }
        }

        /// <summary>
        /// 购买1量
        /// </summary>
        public string CallBuyOneAmount
        {
            get { return GetValue<string>(() => CallBuyOneAmount); }
            set { SetValue<string>(() => CallBuyOneAmount, value); }
        }

        /// <summary>
        /// 最新价
        /// </summary>
        public string CallNowPrice
        {
            // LastPrice formatted to four decimals by Fill; Leg copies it into the leg's NowPrice.
            get { return GetValue<string>(() => CallNowPrice); }
            set { SetValue<string>(() => CallNowPrice, value); }
        }

        /// <summary>
        /// 最新量
        /// </summary>
        public string CallNowAmount
        {
            get { return GetValue<string>(() => CallNowAmount); }
            set { SetValue<string>(() => CallNowAmount, value); }
        }

        /// <summary>
        /// 行权价
        /// </summary>
        public string StrikePrice
        {
            // The single strike shared by the call and the put; Leg copies this same value
            // whichever side it builds.
            get { return GetValue<string>(() => StrikePrice); }
            set { SetValue<string>(() => StrikePrice, value); }
        }

        /// <summary>
        /// 行权价A
        /// </summary>
        public string StrikePriceA
        {
            get { return GetValue<string>(() => StrikePriceA); }
            set { SetValue<string>(() => StrikePriceA, value); }
        }

        /// <summary>
        /// 沽最新价
        /// </summary>
        public string PutNowPrice
        {
            get { return GetValue<string>(() => PutNowPrice); }
            set { SetValue<string>(() => PutNowPrice, value); }
        }

        /// <summary>
        /// 沽最新量
        /// </summary>
        public string PutNowAmount
        {
            get { return GetValue<string>(() => PutNowAmount); }
            set { SetValue<string>(() => PutNowAmount, value); }
        }

        /// <summary>
        /// 沽买1价
        /// </summary>
        public string PutBuyOnePrice
        {
            get { return GetValue<string>(() => PutBuyOnePrice); }
            set { SetValue<string>(() => PutBuyOnePrice, value); }
        }

        /// <summary>
        /// 沽买1量
        /// </summary>
        public string PutBuyOneAmount
        {
            get { return GetValue<string>(() => PutBuyOneAmount); }
            set { SetValue<string>(() => PutBuyOneAmount, value); }
        }

        /// <summary>
        /// 沽卖1价
        /// </summary>
        public string PutSellOnePrice
        {
            get { return GetValue<string>(() => PutSellOnePrice); }
            set { SetValue<string>(() => PutSellOnePrice, value); }
        }

        /// <summary>
        /// 沽卖1量
        /// </summary>
        public string PutSellOneAmount
        {
            get { return GetValue<string>(() => PutSellOneAmount); }
            set { SetValue<string>(() => PutSellOneAmount, value); }
        }

        /// <summary>
        /// 沽隐波
        /// </summary>
        public string PutYinBo
        {
            get { return GetValue<string>(() => PutYinBo); }
            set { SetValue<string>(() => PutYinBo, value); }
        }

        /// <summary>
        /// 沽Delta
        /// </summary>
        public string PutDelta
        {
            get { return GetValue<string>(() => PutDelta); }
            set { SetValue<string>(() => PutDelta, value); }
        }
        /// <summary>
        /// 沽Vega
        /// </summary>
        public string PutVega
        {
            get { return GetValue<string>(() => PutVega); }
            set { SetValue<string>(() => PutVega, value); }
        }

        /// <summary>
        /// 沽Gamma
        /// </summary>
        public string PutGamma
        {
            get { return GetValue<string>(() => PutGamma); }
            set { SetValue<string>(() => PutGamma, value); }
        }

        /// <summary>
        /// 沽Theta
        /// </summary>
        public string PutTheta
        {
            get { return GetValue<string>(() => PutTheta); }
            set { SetValue<string>(() => PutTheta, value); }
        }

        /// <summary>
        /// 沽成交量
        /// </summary>
        public string PutDealAmount
        {
            get { return GetValue<string>(() => PutDealAmount); }
            set { SetValue<string>(() => PutDealAmount, value); }
        }

        /// <summary>
        /// 沽持仓量
        /// </summary>
        public double PutHoldAmount
        {
            get { return GetValue<double>(() => PutHoldAmount); }
            set { SetValue<double>(() => PutHoldAmount, value); }
        }

        /// <summary>
        /// 购买1RadioButton
        /// </summary>
        public bool CallBuyIsChecked
        {
            get { return GetValue<bool>(() => CallBuyIsChecked); }
            set { SetValue<bool>(() => CallBuyIsChecked, value); }
        }

        /// <summary>
        /// 购卖1RadioButton
        /// </summary>
        public bool CallSaleIsChecked
        {
            get { return GetValue<bool>(() => CallSaleIsChecked); }
            set { SetValue<bool>(() => CallSaleIsChecked, value); }
        }

        /// <summary>
        /// 沽买1RadioButton
        /// </summary>
        public bool PutBuyIsChecked
        {
            get { return GetValue<bool>(() => PutBuyIsChecked); }
            set { SetValue<bool>(() => PutBuyIsChecked, value); }
        }

        /// <summary>
        /// 沽卖1RadioButton
        /// </summary>
        public bool PutSaleIsChecked
        {
            get { return GetValue<bool>(() => PutSaleIsChecked); }
            set { SetValue<bool>(() => PutSaleIsChecked, value); }
        }

        /// <summary>
        /// 行权价闪烁标记
        /// </summary>
        public bool StrikePriceFlag
        {
            get { return GetValue<bool>(() => StrikePriceFlag); }
            set { SetValue<bool>(() => StrikePriceFlag, value); }
        }
        /// <summary>
        /// 购卖1闪烁标记
        /// </summary>
        public bool CallSellOneFlag
        {
            get { return GetValue<bool>(() => CallSellOneFlag); }
            set { SetValue<bool>(() => CallSellOneFlag, value); }
        }

        /// <summary>
        /// 购买1闪烁标记
        /// </summary>
        public bool CallBuyOneFlag
        {
            get { return GetValue<bool>(() => CallBuyOneFlag); }
            set { SetValue<bool>(() => CallBuyOneFlag, value); }
        }

        /// <summary>
        /// 购最新价闪烁标记
        /// </summary>
        public bool CallNowPriceFlag
        {
            get { return GetValue<bool>(() => CallNowPriceFlag); }
            set { SetValue<bool>(() => CallNowPriceFlag, value); }
        }

        /// <summary>
        /// 沽卖1闪烁标记
        /// </summary>
        public bool PutSellOneFlag
        {
            get { return GetValue<bool>(() => PutSellOneFlag); }
            set { SetValue<bool>(() => PutSellOneFlag, value); }
        }

        /// <summary>
        /// 沽买1闪烁标记
        /// </summary>
        public bool PutBuyOneFlag
        {
            get { return GetValue<bool>(() => PutBuyOneFlag); }
            set { SetValue<bool>(() => PutBuyOneFlag, value); }
        }

        /// <summary>
        /// 沽最新价闪烁标记
        /// </summary>
        public bool PutNowPriceFlag
        {
            get { return GetValue<bool>(() => PutNowPriceFlag); }
            set { SetValue<bool>(() => PutNowPriceFlag, value); }
        }

        /// <summary>
        /// 购每手变动市值
        /// </summary>
        public string CallAmountPerHand
        {
            // Fill does not write this. Leg passes the chosen side's value through as
            // AmountPerHand.
            get { return GetValue<string>(() => CallAmountPerHand); }
            set { SetValue<string>(() => CallAmountPerHand, value); }
        }

        /// <summary>
        /// 沽每手变动市值
        /// </summary>
        public string PutAmountPerHand
        {
            get { return GetValue<string>(() => PutAmountPerHand); }
            set { SetValue<string>(() => PutAmountPerHand, value); }
        }

        /// <summary>
        /// 购期权类别
        /// </summary>
        public string CallOptionType
        {
            // Fill leaves the option type untouched; Leg copies the chosen side's value into
            // OptionType.
            get { return GetValue<string>(() => CallOptionType); }
            set { SetValue<string>(() => CallOptionType, value); }
        }

        /// <summary>
        /// 沽期权类别
        /// </summary>
        public string PutOptionType
        {
            get { return GetValue<string>(() => PutOptionType); }
            set { SetValue<string>(() => PutOptionType, value); }
        }

        /// <summary>
        /// 合约前结算价 主力合约取期权的主力标的前结算价
        /// </summary>
        public string CallPreSquarePrice
        {
            // Fill overwrites this with each matching quote's PreSquarePrice formatted to four
            // decimals, whatever value was set before.
            get { return GetValue<string>(() => CallPreSquarePrice); }
            set { SetValue<string>(() => CallPreSquarePrice, value); }
        }

        /// <summary>
        /// 合约前结算价 主力合约取期权的主力标的前结算价
        /// </summary>
        public string PutPreSquarePrice
        {
            get { return GetValue<string>(() => PutPreSquarePrice); }
            set { SetValue<string>(() => PutPreSquarePrice, value); }
        }


        /// <summary>
        /// Each read of the property builds a new RelayCommand. The row used is the command
        /// parameter tModel, not this instance, so the binding has to pass the row itself.
        /// </summary>
        public ICommand OpenBuyCallOptionOrderView
        {
            get
            {
                return new RelayCommand<TModel>((tModel) =>
                {
                    // Read on every execution and upper-cased before the comparison, so "true" and
                    // "True" both enable it; any other value makes the click do nothing.
                    if (CommonFields.ReadConfig("IsOpenOrderWin").ToUpper() != "TRUE")
                    {
                        return;
                    }

                    // Direction code "2" goes with the call code, the same code Leg gives a
                    // CallBuy side. StrategicNo 0, null RecordIds and IsStrategicSupplement false
                    // are set identically in all four commands, which differ only in direction and
                    // option code.
                    var modle = new SingleEnturstTableModel();
                    modle.IsStrategicSupplement = false;
                    modle.StrategicNo = 0;
                    modle.DirectionTypes = new string[] { "2" };
                    modle.RecordIds = null;
                    modle.OptionCodes = new string[] { tModel.CallOptionCode };

                    // In the default system the dialog is modal and blocks this command until it
                    // closes. Otherwise the request is handed to whatever subscribes to
                    // SingleEnturstTableModel on UcfContext.EventAggregator.
                    if (IsDefalutSystem)
                    {
                        Window win = new OptionsCommonLibs.OptionOrderView(modle);
                        // If GetWindowOwner returns null, the dialog opens with no owner.
                        win.Owner = TModel.GetWindowOwner();
                        win.ShowDialog();
                    }
                    else
                    {
                        UcfContext.EventAggregator.Publish<SingleEnturstTableModel>(modle);
                    }


                });
            }
        }
        /// <summary>
        /// Same flow as the call buy command, but with direction code "1", the code Leg gives a
        /// CallSale side.
        /// </summary>
        public ICommand OpenSaleCallOptionOrderView
        {
            get
            {
                return new RelayCommand<TModel>((tModel) =>
                {
                    if (CommonFields.ReadConfig("IsOpenOrderWin").ToUpper() != "TRUE")
                    {
                        return;
                    }

                    var modle = new SingleEnturstTableModel();
                    modle.IsStrategicSupplement = false;
                    modle.StrategicNo = 0;
                    modle.DirectionTypes = new string[] { "1" };
                    modle.RecordIds = null;
                    modle.OptionCodes = new string[] { tModel.CallOptionCode };

                    if (IsDefalutSystem)
                    {
                        Window win = new OptionsCommonLibs.OptionOrderView(modle);
                        win.Owner = TModel.GetWindowOwner();
                        win.ShowDialog();
                    }
                    else
                    {
                        UcfContext.EventAggregator.Publish<SingleEnturstTableModel>(modle);
                    }

                });
            }
        }
        /// <summary>
        /// Put counterpart of the call buy command: direction "2" paired with PutOptionCode.
        /// </summary>
        public ICommand OpenBuyPutOptionOrderView
        {
            get
            {
                return new RelayCommand<TModel>((tModel) =>
                {
                    if (CommonFields.ReadConfig("IsOpenOrderWin").ToUpper() != "TRUE")
                    {
                        return;
                    }

                    var modle = new SingleEnturstTableModel();
                    modle.IsStrategicSupplement = false;
                    modle.StrategicNo = 0;
                    modle.DirectionTypes = new string[] { "2" };
                    modle.RecordIds = null;
                    modle.OptionCodes = new string[] { tModel.PutOptionCode };

                    if (IsDefalutSystem)
                    {
                        Window win = new OptionsCommonLibs.OptionOrderView(modle);
                        win.Owner = TModel.GetWindowOwner();
                        win.ShowDialog();
                    }
                    else
                    {
                        UcfContext.EventAggregator.Publish<SingleEnturstTableModel>(modle);
                    }


                });
            }
        }
        /// <summary>
        /// Put counterpart with direction "1"; as in the other commands, only the direction code
        /// and option code vary.
        /// </summary>
        public ICommand OpenSalePutOptionOrderView
        {
            get
            {
                return new RelayCommand<TModel>((tModel) =>
                {
                    if (CommonFields.ReadConfig("IsOpenOrderWin").ToUpper() != "TRUE")
                    {
                        return;
                    }

                    var modle = new SingleEnturstTableModel();
                    modle.IsStrategicSupplement = false;
                    modle.StrategicNo = 0;
                    modle.DirectionTypes = new string[] { "1" };
                    modle.RecordIds = null;
                    modle.OptionCodes = new string[] { tModel.PutOptionCode };
                    if (IsDefalutSystem)
                    {
                        Window win = new OptionsCommonLibs.OptionOrderView(modle);
                        win.Owner = TModel.GetWindowOwner();
                        win.ShowDialog();
                    }
                    else
                    {
                        UcfContext.EventAggregator.Publish<SingleEnturstTableModel>(modle);
                    }




                });
            }
        }

        /// <summary>
        /// GetActiveWindow only sees windows of the calling thread's message queue, so a WPF window
        /// comes back only when this runs on the UI thread. It returns the root visual of that
        /// handle's HwndSource as a Window. It returns null when the handle is not a window or the
        /// root visual is not a Window.
        /// </summary>
        public static Window GetWindowOwner()
        {
            IntPtr foregroundWindow = TModel.GetActiveWindow();
            if (TModel.IsWindow(foregroundWindow))
            {
                return HwndSource.FromHwnd((foregroundWindow)).RootVisual as Window;
            }
            return null;

        }

        /// <summary>
        /// A quote of the row's call or put onto its side of the board; other codes are left.
        /// </summary>
        public void Fill(CommonMarketInfo value)
        {
            // The call code is checked first, so if both codes were equal a quote would fill only
            // the call side. A code matching neither returns before any field changes.
            bool call = value.OptionCode == CallOptionCode;
            if (!call && value.OptionCode != PutOptionCode)
            {
                return;
            }
            // All strings are built before the side is chosen: prices to four decimals (a last
            // price of 2.5 becomes "2.5000") and amounts with a plain ToString. The same strings
            // then go to whichever side matched.
            string buyPrice = value.BuyPrice1.ToString("0.0000");
            string sellPrice = value.SalePrice1.ToString("0.0000");
            string buyAmount = value.BuyAmount1.ToString();
            string sellAmount = value.SaleAmount1.ToString();
            string nowPrice = value.LastPrice.ToString("0.0000");
            string preSquarePrice = value.PreSquarePrice.ToString("0.0000");
            if (call)
            {
                CallBuyOnePrice = buyPrice;
                CallBuyOneAmount = buyAmount;
                CallSellOnePrice = sellPrice;
                CallSellOneAmount = sellAmount;
                CallNowPrice = nowPrice;
                CallPreSquarePrice = preSquarePrice;
                // UndropAmount goes in unformatted, while the Greeks and YinBo are copied exactly
                // as the quote gives them.
                CallHoldAmount = value.UndropAmount;
                CallDealAmount = value.BusinessAmount.ToString();
                CallDelta = value.delta;
                CallGamma = value.gamma;
                CallVega = value.vega;
                CallTheta = value.theta;
                CallYinBo = value.yinBo;
            }
            else
            {
                // Mirrors the call branch field for field, so a quote field added to one branch
                // needs adding to the other.
                PutBuyOnePrice = buyPrice;
                PutBuyOneAmount = buyAmount;
                PutSellOnePrice = sellPrice;
                PutSellOneAmount = sellAmount;
                PutNowPrice = nowPrice;
                PutPreSquarePrice = preSquarePrice;
                PutHoldAmount = value.UndropAmount;
                PutDealAmount = value.BusinessAmount.ToString();
                PutDelta = value.delta;
                PutGamma = value.gamma;
                PutVega = value.vega;
                PutTheta = value.theta;
                PutYinBo = value.yinBo;
            }
        }

        /// <summary>
        /// The leg a ticked price of the row hands to the strategy build (side CallBuy, CallSale,
        /// PutBuy or PutSale): one lot; the bid (买1) is taken by a sell (direction 2), the ask
        /// (卖1) by a buy (1), as the order tickets of these cells above; a sell's Greeks change sign.
        /// </summary>
        public StrategicBuildModel Leg(string side)
        {
            // The side name decides every choice. A Call prefix picks the call fields and anything
            // else picks the put fields. A Buy ending gives direction 2 and sign -1; any other
            // ending gives direction 1 and sign 1. For example, PutSale gives put fields,
            // direction 1 and sign 1, while CallBuy gives call fields, direction 2 and sign -1.
            bool call = side.StartsWith("Call");
            int direction = side.EndsWith("Buy") ? 2 : 1;
            int sign = direction == 1 ? 1 : -1;
            // Each Greek is parsed with ObvaVelUtils.StringToDouble, multiplied by the sign and
            // rewritten to four decimals. If "0.5234" parses as 0.5234, a CallBuy leg gets
            // "-0.5234", and any precision beyond four decimals in the source text is lost.
            Func<string, string> signed = v => (sign * ObvaVelUtils.StringToDouble(v)).ToString("0.0000");
            string buyPrice = call ? CallBuyOnePrice : PutBuyOnePrice;
            string buyAmount = call ? CallBuyOneAmount : PutBuyOneAmount;
            string sellPrice = call ? CallSellOnePrice : PutSellOnePrice;
            string sellAmount = call ? CallSellOneAmount : PutSellOneAmount;
            // Every field comes from the chosen side except StrikePrice, OptPriceStep and the
            // category fields, which the row shares; OrderAmount and IntervalNum are fixed at 1.
            // CompetitorsOnePrice and CompetitorsOneAmount take the sell-one fields for direction
            // 1 and the buy-one fields for direction 2, so a CallBuy leg gets CallBuyOnePrice and
            // CallBuyOneAmount.
            return new StrategicBuildModel
            {
                OptionCode = call ? CallOptionCode : PutOptionCode,
                OptionName = call ? CallOptionName : PutOptionName,
                OptionMonth = call ? CallOptionMonth : PutOptionMonth,
                OptionType = call ? CallOptionType : PutOptionType,
                CategoryCode = CategoryCode,
                CategoryName = CategoryName,
                DirectionType = direction,
                OrderAmount = 1,
                IntervalNum = 1,
                StrikePrice = StrikePrice,
                OptPriceStep = OptPriceStep,
                AmountPerHand = call ? CallAmountPerHand : PutAmountPerHand,
                PreSquarePrice = call ? CallPreSquarePrice : PutPreSquarePrice,
                HoldAmount = (call ? CallHoldAmount : PutHoldAmount).ToString(),
                DealAmount = call ? CallDealAmount : PutDealAmount,
                BuyOnePrice = buyPrice,
                BuyOneAmount = buyAmount,
                SellOnePrice = sellPrice,
                SellOneAmount = sellAmount,
                CompetitorsOnePrice = direction == 1 ? sellPrice : buyPrice,
                CompetitorsOneAmount = direction == 1 ? sellAmount : buyAmount,
                NowPrice = call ? CallNowPrice : PutNowPrice,
                YinBo = call ? CallYinBo : PutYinBo,
                Delta = signed(call ? CallDelta : PutDelta),
                Gamma = signed(call ? CallGamma : PutGamma),
                Vega = signed(call ? CallVega : PutVega),
                Theta = signed(call ? CallTheta : PutTheta)
            };
        }

        /// <summary>
        /// 涨跌幅(涨跌幅 = 当日结算价×5%)
        /// </summary>
        public string CallRiseAndFallRange
        {
            get { return GetValue<string>(() => CallRiseAndFallRange); }
            set { SetValue<string>(() => CallRiseAndFallRange, value); }
        }
        /// <summary>
        /// 涨跌幅(涨跌幅 = 当日结算价×5%)
        /// </summary>
        public string PutRiseAndFallRange
        {
            get { return GetValue<string>(() => PutRiseAndFallRange); }
            set { SetValue<string>(() => PutRiseAndFallRange, value); }
        }
        /// <summary>
        /// 期权价格步长
        /// </summary>
        public string OptPriceStep
        {
            // One price step per row, which Leg copies into legs for both the call and the put.
            get { return GetValue<string>(() => OptPriceStep); }
            set { SetValue<string>(() => OptPriceStep, value); }
        }

        /// <summary>
        /// 购买1距离前结算价差值（四舍五入取整），为0时字体置白
        /// </summary>
        public double CallBuyOneDiffWithPreSquarePrice
        {
            // These difference fields are doubles, unlike the price strings they relate to. Fill
            // and Leg do not write them.
            get { return GetValue<double>(() => CallBuyOneDiffWithPreSquarePrice); }
            set { SetValue<double>(() => CallBuyOneDiffWithPreSquarePrice, value); }
        }
        /// <summary>
        /// 沽买1距离前结算价差值（四舍五入取整），为0时字体置白
        /// </summary>
        public double PutBuyOneDiffWithPreSquarePrice
        {
            get { return GetValue<double>(() => PutBuyOneDiffWithPreSquarePrice); }
            set { SetValue<double>(() => PutBuyOneDiffWithPreSquarePrice, value); }
        }

        /// <summary>
        /// 购卖1距离前结算价差值（四舍五入取整），为0时字体置白
        /// </summary>
        public double CallSaleOneDiffWithPreSquarePrice
        {
            get { return GetValue<double>(() => CallSaleOneDiffWithPreSquarePrice); }
            set { SetValue<double>(() => CallSaleOneDiffWithPreSquarePrice, value); }
        }
        /// <summary>
        /// 沽卖1距离前结算价差值（四舍五入取整），为0时字体置白
        /// </summary>
        public double PutSaleOneDiffWithPreSquarePrice
        {
            get { return GetValue<double>(() => PutSaleOneDiffWithPreSquarePrice); }
            set { SetValue<double>(() => PutSaleOneDiffWithPreSquarePrice, value); }
        }

        /// <summary>
        /// 购最新距离前结算价差值（四舍五入取整），为0时字体置白
        /// </summary>
        public double CallNowPriceDiffWithPreSquarePrice
        {
            get { return GetValue<double>(() => CallNowPriceDiffWithPreSquarePrice); }
            set { SetValue<double>(() => CallNowPriceDiffWithPreSquarePrice, value); }
        }
        /// <summary>
        /// 沽最新距离前结算价差值（四舍五入取整），为0时字体置白
        /// </summary>
        public double PutNowPriceDiffWithPreSquarePrice
        {
            get { return GetValue<double>(() => PutNowPriceDiffWithPreSquarePrice); }
            set { SetValue<double>(() => PutNowPriceDiffWithPreSquarePrice, value); }
        }

    }
}
