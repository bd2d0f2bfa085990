/*
 * Validates a conditional opening order, optionally asks the user to confirm it, and submits it as
 * a trade command that carries stop-loss and take-profit settings. The bindable properties (stop
 * type, loss, profit and base prices, enable flags, step price) are edited through the config
 * control and read by Entrust, Brief and CheckParameters. SetHQ must supply a market snapshot
 * before Entrust can succeed, because the snapshot provides the minimum order unit and the product
 * code. setprice reseeds default prices from the snapshot when the stop type or direction changes.
 * Entrust serializes two protobuf messages into byte arrays on a TradeCmdParam and hands it to
 * CMDService, picking the server or local frame type.
 */
using Google.Protobuf;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Core.Services;
using Prironor.Business.Cmd.Services.Proto;
using Prironor.Common;
using Prironor.Common.Config;
using Prironor.Common.Converters;
using Prironor.Common.Extend;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Interface;
using Prironor.DataModel.Request;
using Prironor.DataModel.TradeCmd;
using Prironor.Log;
using Prironor.Api;
using Prironor.CustomControls.Dialog;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Prironor.AlgoOrder.Official.Grid
{
    /// <summary>
    /// Holds the per-order settings as observable properties, so a bound config control updates
    /// automatically. The same instance is shared between the control created by Config and the
    /// code that calls Entrust.
    /// </summary>
    public class OpeningConditionGrid : IAlgoOrder, INotifyPropertyChanged
    {
        /// <summary>
        /// Stays null until SetHQ receives a non-null snapshot. Entrust rejects every order while
        /// it is null.
        /// </summary>
        private RspQryHQSnapshot _hqSnapshot = null;

        public string Group => "条件单";

        /// <summary>
        /// Also used as part of the confirmation dialog title and as the prefix of the entrust log
        /// line.
        /// </summary>
        public string Name => ResourceUtility.LoadString("KeyOpenCondition");

        /// <summary>
        /// A new control is built on every read and is given this instance, so all controls edit
        /// the same settings.
        /// </summary>
        public UserControl Config => new OpeningConditionConfig(this);

        /// <summary>
        /// Because this is true, Entrust always adds an operator-number line to the confirmation
        /// text.
        /// </summary>
        public bool IsSupportServer => true;

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event only when a handler is attached. Every property setter below routes
        /// through here with its own name.
        /// </summary>
        public void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Only a ReqEntrustField is accepted; any other T returns false at once. The method
        /// returns true only when CreateTradeCmd returns 0. Any exception is logged with its
        /// message and turned into false, so callers see no exceptions.
        /// </summary>
        public bool Entrust<T>(T reqEntrust, UserBase user = null, bool isServerCmd = false)
        {
            var req_opencondition = reqEntrust as ReqEntrustField;
            if (req_opencondition == null) { return false; }
            try
            {
                // The snapshot is needed for both the lot-size check and tp.ProductID. Without it
                // the order is refused before any validation runs.
                if (_hqSnapshot == null)
                {
                    NLogger.LogBusiError(req_opencondition.EntrustCode + "无法获取最小下单单位！");
                    return false;
                }
                var limitamount = _hqSnapshot.MinLimitedAmount;
                // A zero or negative unit would make the modulo below meaningless or throw, so it
                // is rejected first.
                if (limitamount <= 0)
                {
                    NLogger.LogBusiError("最小下单单位小于０！");
                    return false;
                }
                // The amount must be a whole multiple of the unit. With a unit of 5, an amount of
                // 12 leaves 2 and is rejected, while 15 leaves 0 and passes.
                if (req_opencondition.EntrustAmount % limitamount != 0)
                {
                    NLogger.LogBusiError("委托数量必须是最小数量" + limitamount + "的整数倍", "");
                    return false;
                }
                // The stop settings are checked after the lot-size checks, so lot errors are
                // reported first.
                if (!CheckParameters(req_opencondition))
                {
                    return false;
                }
                // info stays empty when no prompt is shown. The log line below then contains only
                // its prefix.
                string info = "";
                // The whole confirmation text and dialog are built only while this setting is on.
                // With it off, the order goes straight to submission.
                if (ConfigManager.GetInstance().BizConfig.CombNewOrderPrompt)
                {
                    BusiType codeType = PublicDataService.GetInstance().GetCodeType(
                         req_opencondition.EntrustCode, req_opencondition.ExchangeType);
                    string bs = EntrustConverter.GetBs(req_opencondition.EntrustBs);
                    string hedge = EntrustConverter.GetHedge(req_opencondition.Hedge);

                    info += ResourceUtility.LoadString("KeyName") + ":" + req_opencondition.FundAccount + "\t\n";
                    info += ResourceUtility.LoadString("KeyEntrustCode") + ":" +
                        req_opencondition.EntrustCode + "\t\n" +
                            ResourceUtility.LoadString("KeyEntrustBs") + ":" +
                        bs + "\t\n";

                    // For a lowest-price order the dialog shows a label instead of the numeric
                    // EntrustPrice.
                    if (req_opencondition.Pt == PriceType.Lowestprice)
                    {
                        info += ResourceUtility.LoadString("KeyEntrustPrice") + ":" +
                        ResourceUtility.LoadString("KeyLowestPrice") + "\t\n";
                    }
                    else
                    {
                        info += ResourceUtility.LoadString("KeyEntrustPrice") + ":" +
                        req_opencondition.EntrustPrice + "\t\n";
                    }


                    // Non-futures codes get separate type and amount lines. An EntrustKp of 'A'
                    // shows the auto label; any other flag is converted by EntrustConverter.GetKp.
                    if (codeType != BusiType.Fut)
                    {
                        string kpStr = ResourceUtility.LoadString("KeyEntrustType") + ":";
                        string kpStr2 = ResourceUtility.LoadString("KeyEntrustAmount") + ":";
                        if (req_opencondition.EntrustKp == 'A')
                        {
                            kpStr += ResourceUtility.LoadString("KeyEntrustAuto");
                            kpStr2 += req_opencondition.EntrustAmount;
                        }
                        else
                        {
                            kpStr += EntrustConverter.GetKp(req_opencondition.EntrustKp) + "\t";
                            kpStr2 += req_opencondition.EntrustAmount + "\t";
                        }
                        info += kpStr + "\t\n";
                        info += kpStr2 + "\t\n";
                    }
                    else
                    {
                        info += ResourceUtility.LoadString("KeyEntrustAmount") + ":" +
                        req_opencondition.EntrustAmount + "\t\n";
                    }
                    info += ResourceUtility.LoadString("KeyHedgeType") + ":" + hedge + "\t\n";
                    info += ResourceUtility.LoadString("KeyEntrustWay") + ":" +
                        ResourceUtility.LoadString("KeyConditionEntrust") + "\t\n";
                    info += ResourceUtility.LoadString("KeyTimeInvalid") + ":" +
                        EnumConverter.GetDescriByEnumValue(timetype) + "\t\n";

                    // The stop section appears only when a stop type is chosen. A Base stop shows
                    // its base type and base price, and any other type shows the loss and profit
                    // prices as loss/profit.
                    if (SLType != StopLossType.None)
                    {
                        info += ResourceUtility.LoadString("KeyHQArbitrageType") + ":" +
                        EnumConverter.GetDescriByEnumValue(SLType) + "\t\n";

                        if (SLType == StopLossType.Base)
                        {
                            info += ResourceUtility.LoadString("KeyBasePriceType") + ":" +
                            EnumConverter.GetDescriByEnumValue(BaseType) + "/" + LBasePrice + "\t\n";
                        }
                        else
                        {
                            info += ResourceUtility.LoadString("KeyBasePriceType") + ":" +
                                                       LLossPrice + "/" + LProfitPrice + "\t\n";
                        }
                    }
                    if (IsSupportServer)
                    {
                        if (isServerCmd)
                        {
                            info += ResourceUtility.LoadString("KeyPublicOperatorNo") + ":" + ResourceUtility.LoadString("KeyFollewOperatorNo");
                        }
                        else
                        {
                            info += ResourceUtility.LoadString("KeyPublicOperatorNo") + ":" + ResourceUtility.LoadString("KeyPersonalOperatorNo");
                        }
                    }

                    // If the dialog is cancelled, the method returns false and nothing is sent.
                    MTOrderConfirmDialog dialog = new MTOrderConfirmDialog("组合" + Name + "-" + Application.Current.FindResource("KeyEntrustConfirnWindow").ToString(), info + "\t\n", "");
                    if (!dialog.ShowModal())
                    {
                        return false;
                    }
                    // When the user clears the prompt-again option, the setting is turned off and
                    // saved. Later orders then skip this whole block.
                    if (!dialog.promptAgain)
                    {
                        ConfigManager.GetInstance().BizConfig.CombNewOrderPrompt = false;
                        ConfigManager.GetInstance().SystemConfig.SaveSystemSetting();
                    }
                }
                // "\t\n" pairs become tab-space and stray newlines are removed, so the entry fits
                // on one log line.
                NLogger.LogBusiBasic("组合" + Name + "委托:" + info.Replace("\t\n", "\t ").Replace("\n", ""));
                TradeCmdParam tp = new TradeCmdParam();
                tp.UserID = null;
                tp.StrategyKey = "Custom";
                tp.ExecuteID = "bizKey";

                tp.EntrustCode = req_opencondition.EntrustCode;
                tp.ExchangeType = req_opencondition.ExchangeType;
                // The product code comes from the snapshot given to SetHQ, not from the request.
                tp.ProductID = _hqSnapshot.HqTypeCode;
                tp.EntrustPrice = req_opencondition.EntrustPrice;
                tp.EntrustBs = req_opencondition.EntrustBs;
                tp.EntrustKp = req_opencondition.EntrustKp;
                tp.HedgeType = req_opencondition.Hedge;
                tp.EntrustAmount = req_opencondition.EntrustAmount;
                tp.CombiNo = req_opencondition.CombiNo;
                tp.ProdAccount = req_opencondition.ProdAccount;
                tp.TraderId = req_opencondition.TraderId;

                tp.TriggerID = "OpenConditionCmd";
                tp.AccountID = req_opencondition.FundAccount;
                tp.Password = req_opencondition.Password;
                tp.OperatorID = req_opencondition.OperatorNo;

                // The condition message is sent inside TriggerExtraParam. Its type, price and
                // count fields are fixed constants here.
                CommContidionModel comCondition = new CommContidionModel();
                comCondition.ContingentConditionType = ByteString.CopyFromUtf8("3");
                comCondition.ContingentPriceType = ByteString.CopyFromUtf8("0");
                comCondition.ContingentType = ByteString.CopyFromUtf8("0");
                comCondition.ContingentPrice = 0;
                comCondition.ContingentTimes = 1;

                // A lowest-price buy ('1') gets price type "4", any other direction gets "3", and
                // a normal price order gets "0".
                if (req_opencondition.Pt == PriceType.Lowestprice)
                {
                    if (req_opencondition.EntrustBs == '1')
                    {
                        comCondition.FutuEntrustPriceType = ByteString.CopyFromUtf8("4");
                    }
                    else
                    {
                        comCondition.FutuEntrustPriceType = ByteString.CopyFromUtf8("3");
                    }
                }
                else
                {
                    comCondition.FutuEntrustPriceType = ByteString.CopyFromUtf8("0");
                }
                comCondition.PirceFloatTicks = 0;

                comCondition.ActiveDate = 29991212;
                // Both stop prices are copied whatever SLType is. Which of them apply is carried
                // by StopEntrustFlag, set below.
                comCondition.StopLossPrice = LLossPrice;
                comCondition.StopProfitPrice = LProfitPrice;
                string LossBaseType;
                // SellDragonHead maps to "1". BuyDragonHead and any other value map to "0".
                switch (BaseType)
                {
                    case BasePriceStopType.BuyDragonHead:
                        LossBaseType = "0";
                        break;
                    case BasePriceStopType.SellDragonHead:
                        LossBaseType = "1";
                        break;
                    default:
                        LossBaseType = "0";
                        break;
                }
                comCondition.LossBaseType = ByteString.CopyFromUtf8(LossBaseType);
                // The base-stop offset travels in LossPriceFloat, even when SLType is not Base.
                comCondition.LossPriceFloat = LBasePrice;
                comCondition.LossPriceType = ByteString.CopyFromUtf8("0");
                comCondition.LossTimes = 1;
                comCondition.ProfitPriceType = ByteString.CopyFromUtf8("0");
                comCondition.ProfitTimes = 1;
                comCondition.ClosePriceType = ByteString.CopyFromUtf8("3");
                comCondition.PriceFloatTicks = 0;

                // The flag depends on the stop type and on which sides are enabled with a positive
                // price. For IfTouch with both sides enabled, loss 11 and profit 12.5, the flag is
                // "1"; with only profit it is "2"; with only loss it is "3". TrackingStopLoss uses
                // "4", "5" and "6" in the same way, and Base always uses "7". If no branch
                // matches, the flag keeps its initial "0".
                string typeStr = "0";
                switch (SLType)
                {
                    case StopLossType.None:
                        typeStr = "0";
                        break;
                    case StopLossType.IfTouch:
                        if (EnableProfit && EnableLoss && LProfitPrice > 0 && LLossPrice > 0)
                        {
                            typeStr = "1";
                        }
                        else if (EnableProfit && LProfitPrice > 0)
                        {
                            typeStr = "2";
                        }
                        else if (EnableLoss && LLossPrice > 0)
                        {
                            typeStr = "3";
                        }
                        break;
                    case StopLossType.TrackingStopLoss:
                        if (EnableProfit && EnableLoss && LProfitPrice > 0 && LLossPrice > 0)
                        {
                            typeStr = "4";
                        }
                        else if (EnableProfit && LProfitPrice > 0)
                        {
                            typeStr = "5";
                        }
                        else if (EnableLoss && LLossPrice > 0)
                        {
                            typeStr = "6";
                        }
                        break;
                    case StopLossType.Base:
                        typeStr = "7";
                        break;
                    default:
                        typeStr = "0";
                        break;
                }
                comCondition.StopEntrustFlag = ByteString.CopyFromUtf8(typeStr);
                // The size is computed first so the buffer is exactly as long as the encoded
                // message. That length is stored next to the bytes in TriggerExtraParamLen.
                int size = comCondition.CalculateSize();
                byte[] extraParam = new byte[size];
                comCondition.WriteTo(new CodedOutputStream(extraParam));
                tp.TriggerExtraParamLen = size;
                tp.TriggerExtraParam = extraParam;
                OrderModel modelOrder = new OrderModel();
                UfxOrderModel ufx = new UfxOrderModel();
                var insOrder = new InsApiOrderModel();

                // The account field is filled from OperatorNo, not FundAccount. The password is
                // passed through Util.Decrypt before encoding, while tp.Password keeps the request
                // value unchanged.
                insOrder.AccountID = ByteString.CopyFromUtf8(req_opencondition.OperatorNo);
                insOrder.Direction = ByteString.CopyFromUtf8(req_opencondition.EntrustBs.ToString());
                insOrder.ExchangeID = ByteString.CopyFromUtf8(req_opencondition.ExchangeType);
                insOrder.HedgeType = ByteString.CopyFromUtf8(req_opencondition.Hedge.ToString());
                insOrder.InstrumentID = ByteString.CopyFromUtf8(req_opencondition.EntrustCode);
                insOrder.MinVolume = 0;
                insOrder.OffsetFlag = ByteString.CopyFromUtf8(req_opencondition.EntrustKp.ToString());
                insOrder.OrderCommand = 0;
                insOrder.OrderPrice = req_opencondition.EntrustPrice;
                insOrder.OrderVolume = req_opencondition.EntrustAmount;
                insOrder.PassWord = ByteString.CopyFromUtf8(Prironor.Common.Extend.Util.Decrypt(req_opencondition.Password));
                insOrder.SpringPrice = 0;
                insOrder.SwapOrderFlag = ByteString.CopyFromUtf8("");
                insOrder.TolerAbiliby = 0;
                insOrder.PriceIndex = 0;
                insOrder.IsEnablePriceIndex = false;
                // Time indexing is enabled with a value of 3, and price indexing is disabled.
                insOrder.TimeIndex = 3;
                insOrder.IsEnableTimeIndex = true;
                insOrder.TrackPriceType = ByteString.CopyFromUtf8("1");

                // Only price, amount and hedge come from the request. The other string fields are
                // empty and the numeric fields are -1.
                ufx.FutuEntrustPrice = req_opencondition.EntrustPrice;
                ufx.EntrustAmount = req_opencondition.EntrustAmount;
                ufx.ArbitCode = ByteString.CopyFromUtf8("");
                ufx.BranchNo = -1;
                ufx.ClientId = ByteString.CopyFromUtf8("");
                ufx.EntrustBs = ByteString.CopyFromUtf8("");
                ufx.EntrustOccasion = ByteString.CopyFromUtf8("");
                ufx.EntrustProp = ByteString.CopyFromUtf8("");
                ufx.FexMinVolume = -1;
                ufx.FundAccount = ByteString.CopyFromUtf8("");
                ufx.FutuCode = ByteString.CopyFromUtf8("");
                ufx.FutuExchType = ByteString.CopyFromUtf8("");
                ufx.FuturesAccount = ByteString.CopyFromUtf8("");
                ufx.FuturesDirection = ByteString.CopyFromUtf8("");
                ufx.HedgeType = ByteString.CopyFromUtf8(req_opencondition.Hedge.ToString());
                ufx.OpBranchNo = ByteString.CopyFromUtf8("");
                ufx.OpEntrustWay = ByteString.CopyFromUtf8("");
                ufx.OpStation = ByteString.CopyFromUtf8("");
                ufx.Password = ByteString.CopyFromUtf8("");
                ufx.SpringPrice = -1;
                ufx.TimeCondition = ByteString.CopyFromUtf8("");
                ufx.ValidDate = -1;
                ufx.VolumeCondition = ByteString.CopyFromUtf8("");
                ufx.WeaveType = ByteString.CopyFromUtf8("");
                ufx.SecondCode = ByteString.CopyFromUtf8("");

                // The order model carries exactly one entry of each kind. It is serialized the
                // same way as the condition message, reusing size.
                modelOrder.UfxOrder.Add(ufx);
                modelOrder.InsApiOrder.Add(insOrder);
                size = modelOrder.CalculateSize();
                byte[] extaParames = new byte[size];
                modelOrder.WriteTo(new CodedOutputStream(extaParames));
                tp.ExtraParamLen = size;
                tp.ExtraParam = extaParames;
                var result = 0;
                // isServerCmd selects only the frame type. Both calls pass the current operator
                // number and true.
                if (isServerCmd)
                {
                    result = CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.ServerTradeConditionOrder, ClientService.GetInstance().CurOperatorNo, tp, true);
                }
                else
                {

                    result = CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.TradeConditionOrder, ClientService.GetInstance().CurOperatorNo, tp, true);
                }
                // Any non-zero return counts as failure. The code is logged and false is returned.
                if (result != 0)
                {
                    NLogger.LogBusiError("组合委托失败,请检查参数设置,错误信息" + result.ToString());
                    return false;
                }
            }
            catch (Exception ex)
            {
                NLogger.LogBusiError(ex.Message);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Builds a short text for the chosen stop settings and returns an empty string when SLType
        /// is None. A Base stop with BuyDragonHead and LBasePrice 2 gives the buy-leader label
        /// followed by "-2". Other types give "10-12" when both sides are enabled with loss 10 and
        /// profit 12, or just the enabled side's price.
        /// </summary>
        public string Brief
        {
            get
            {
                string brief = "";
                if (SLType != StopLossType.None)
                {
                    if (SLType == StopLossType.Base)
                    {
                        if (BaseType == BasePriceStopType.BuyDragonHead)
                        {
                            // Joining a single-element array returns that element unchanged, so
                            // brief is just the label here.
                            brief = string.Join("-", new string[] { ResourceUtility.LoadString("KeyBuyLeaderPrice") });
                        }
                        else
                        {
                            brief = string.Join("-", new string[] { ResourceUtility.LoadString("KeySellLeaderPrice") });
                        }
                        brief = string.Join("-", new object[] { brief, LBasePrice });
                    }
                    else if (EnableLoss && EnableProfit)
                    {
                        brief = brief + LLossPrice.ToString() + "-" + LProfitPrice.ToString();
                    }
                    else if (EnableLoss)
                    {
                        brief += LLossPrice.ToString();
                    }
                    else if (EnableProfit)
                    {
                        brief += LProfitPrice.ToString();
                    }
                }
                return brief;
            }
        }
        /// <summary>
        /// Checks the stop settings against the request and logs the first rule broken. It returns
        /// false as soon as one fails and true only when all pass. It is called from Entrust after
        /// the lot-size checks.
        /// </summary>
        public bool CheckParameters(ReqEntrustField req)
        {
            // Every stop type except None and Base needs at least one of profit or loss enabled.
            if (SLType != StopLossType.None && EnableProfit == false && EnableLoss == false && SLType != StopLossType.Base)
            {
                NLogger.LogBusiError("启用止损功能，止损方式需要至少设置损盈或止盈触发！", "");
                return false;
            }
            // For those same types, an enabled side must have a non-zero price. Negative values
            // are not rejected here.
            if (SLType != StopLossType.None && SLType != StopLossType.Base)
            {
                if (EnableProfit)
                {
                    if (LProfitPrice == 0)
                    {
                        NLogger.LogBusiError("已启用止盈，请检查止盈设置！", "");
                        return false;
                    }
                }
                if (EnableLoss)
                {
                    if (LLossPrice == 0)
                    {
                        NLogger.LogBusiError("已启用止损，请检查止损设置！", "");
                        return false;
                    }
                }
            }


            // Any stop type requires the open/close flag to be '1'. Base is included in this
            // check.
            if (SLType != StopLossType.None)
            {
                if (req.EntrustKp != '1')
                {
                    NLogger.LogBusiError("启用止盈止损功能时，开平标志有误,请修改", "");
                    return false;
                }
            }

            // Tracking stops must bracket the entrust price. For a buy ('1') at 100, a profit of
            // 105 and a loss of 95 pass, but a loss of 100 fails. For a sell the directions are
            // reversed. Any EntrustBs other than '1' is treated as a sell.
            if (SLType == StopLossType.TrackingStopLoss)
            {
                if (EnableProfit && LProfitPrice > 0)
                {
                    if (req.EntrustBs == '1')
                    {
                        if (LProfitPrice <= req.EntrustPrice)
                        {
                            NLogger.LogBusiError("启用跟踪止盈止损功能时，买入情况下止盈价格应该大于合约委托价,请修改", "");
                            return false;
                        }
                    }
                    else
                    {
                        if (LProfitPrice >= req.EntrustPrice)
                        {
                            NLogger.LogBusiError("启用跟踪止盈止损功能时，卖出情况下止盈价格应该小于合约委托价,请修改", "");
                            return false;
                        }
                    }
                }
                if (EnableLoss && LLossPrice >= 0)
                {
                    if (req.EntrustBs == '1')
                    {
                        if (LLossPrice >= req.EntrustPrice)
                        {
                            NLogger.LogBusiError("启用跟踪止盈止损功能时，买入情况下止损价格应该小于合约委托价,请修改", "");
                            return false;
                        }
                    }
                    else
                    {
                        if (LLossPrice <= req.EntrustPrice)
                        {
                            NLogger.LogBusiError("启用跟踪止盈止损功能时，卖出情况下止损价格应该大于合约委托价,请修改", "");
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Maps "=", "&gt;", "&gt;=" and "&lt;=" to "0" through "3". Any other string, such as
        /// "&lt;", is returned unchanged, and null falls through as null.
        /// </summary>
        public string ConvertExpress(string ex)
        {
            string rs = ex;
            switch (ex)
            {
                case "=":
                    rs = "0";
                    break;
                case ">":
                    rs = "1";
                    break;
                case ">=":
                    rs = "2";
                    break;
                case "<=":
                    rs = "3";
                    break;
            }
            return rs;
        }
        /// <summary>
        /// Calls Reset so that every property starts from its default and raises its change
        /// notification.
        /// </summary>
        public OpeningConditionGrid()
        {
            Reset();
        }
        /// <summary>
        /// Restores the default settings: StepPrice goes back to 1 and the stop type to None. The
        /// snapshot, BaseType and the stored direction are left as they are. Setting SLType to None
        /// calls setprice only if the type was different.
        /// </summary>
        public void Reset()
        {
            LLossPrice = 0;
            StepPrice = 1;
            LProfitPrice = 0;
            LBasePrice = 0;
            OverTick = 0;
            EnableLoss = false;
            EnableProfit = false;
            EnableBase = false;
            SLType = StopLossType.None;
            timetype = TimeType.None;
        }

        /// <summary>
        /// A null snapshot is ignored. Otherwise StepPrice takes the snapshot's price step, and a
        /// step of 0 becomes 1 through the setter. Prices are reseeded only when a snapshot was
        /// already held, so the first snapshot is just stored and leaves the current prices
        /// untouched.
        /// </summary>
        public void SetHQ(RspQryHQSnapshot hq)
        {
            if (hq == null) { return; }
            if (hq != null)
            {
                StepPrice = hq.PriceStep;
            }
            if (_hqSnapshot != null && hq != null)
            {
                _hqSnapshot = hq;
                setprice();
            }
            _hqSnapshot = hq;
        }
        /// <summary>
        /// Does nothing until a snapshot exists. It first zeroes the loss and profit prices. None
        /// also disables all three flags. Base sets LBasePrice to one step. IfTouch sets both
        /// prices to three steps, so a step of 0.2 gives 0.6. The remaining types, such as
        /// TrackingStopLoss, set both prices to the snapshot's last price.
        /// </summary>
        public void setprice()
        {
            if (_hqSnapshot == null)
            {
                return;
            }
            LLossPrice = 0;
            LProfitPrice = 0;
            if (SLType == StopLossType.None)
            {
                EnableLoss = false;
                EnableProfit = false;
                EnableBase = false;
                return;
            }
            if (SLType == StopLossType.Base)
            {
                LBasePrice = StepPrice;
                return;
            }
            if (SLType == StopLossType.IfTouch)
            {
                LLossPrice = StepPrice * 3;
                LProfitPrice = StepPrice * 3;
                return;
            }
            LLossPrice = _hqSnapshot.LastPx;
            LProfitPrice = _hqSnapshot.LastPx;
        }
        /// <summary>
        /// Defaults to '1'. SetDirection stores the new value and reseeds the prices, which
        /// overwrites any prices the user has entered.
        /// </summary>
        private char entrustbs = '1';
        public void SetDirection(char entrustBs)
        {
            entrustbs = entrustBs;
            setprice();
        }

        private int overtick;
        public int OverTick
        {
            get
            {
                return overtick;
            }
            set
            {
                overtick = value;
                RaisePropertyChanged("OverTick");
            }
        }
        private TimeType _timetype;
        public TimeType timetype
        {
            get
            {
                return _timetype;
            }
            set
            {
                _timetype = value;
                RaisePropertyChanged("timetype");
            }
        }
        /// <summary>
        /// The setter acts only on a real change. It raises the notification first and then calls
        /// setprice, so switching type replaces user-entered prices with defaults.
        /// </summary>
        private StopLossType _SLType;
        public StopLossType SLType
        {
            get
            {
                return _SLType;
            }
            set
            {
                if (_SLType != value)
                {
                    _SLType = value;
                    RaisePropertyChanged("SLType");
                    setprice();
                }
            }
        }
        private BasePriceStopType _BaseType;
        public BasePriceStopType BaseType
        {
            get
            {
                return _BaseType;
            }
            set
            {
                if (_BaseType != value)
                {
                    _BaseType = value;
                    RaisePropertyChanged("BaseType");
                }
            }
        }
        /// <summary>
        /// Raises a notification on every set, even when the value is the same.
        /// </summary>
        private double lprofitprice;
        public double LProfitPrice
        {
            get
            {
                return lprofitprice;
            }
            set
            {
                lprofitprice = value;
                RaisePropertyChanged("LProfitPrice");
            }
        }
        private double llossprice;
        public double LLossPrice
        {
            get
            {
                return llossprice;
            }
            set
            {
                llossprice = value;
                RaisePropertyChanged("LLossPrice");
            }
        }
        /// <summary>
        /// A zero step is stored as 1, so defaults derived from it in setprice are never zero. For
        /// example, IfTouch with a zero step gets 3.
        /// </summary>
        private double stepprice;
        public double StepPrice
        {
            get
            {
                return stepprice;
            }
            set
            {
                if (value == 0)
                {
                    stepprice = 1;
                }
                else
                {
                    stepprice = value;
                }
                RaisePropertyChanged("StepPrice");
            }
        }
        private bool enableloss;
        public bool EnableLoss
        {
            get
            {
                return enableloss;
            }
            set
            {
                enableloss = value;
                RaisePropertyChanged("EnableLoss");
            }
        }
        private bool enableprofit;
        public bool EnableProfit
        {
            get
            {
                return enableprofit;
            }
            set
            {
                enableprofit = value;
                RaisePropertyChanged("EnableProfit");
            }
        }
        private bool enablebase;
        public bool EnableBase
        {
            get
            {
                return enablebase;
            }
            set
            {
                enablebase = value;
                RaisePropertyChanged("EnableBase");
            }
        }

        /// <summary>
        /// Set to one price step when the stop type is Base. Entrust sends it as LossPriceFloat and
        /// shows it in the dialog and Brief.
        /// </summary>
        private double lbaseprice;
        public double LBasePrice
        {
            get
            {
                return lbaseprice;
            }
            set
            {
                lbaseprice = value;
                RaisePropertyChanged("LBasePrice");
            }
        }

        public string Link => null;

        public int Order => 1;
    }
}
