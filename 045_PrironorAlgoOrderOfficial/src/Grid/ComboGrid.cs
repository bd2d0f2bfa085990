/*
 * Defines a grid algorithmic order for combination contracts. The object holds the grid settings
 * (count, interval, profit, loss and pre-price), and a config control binds to them through
 * property-change notifications. Entrust checks a combination entrust against these settings and
 * submits it as a trade command. SetHQ must supply a market snapshot before Entrust can succeed,
 * because the snapshot provides the minimum lot, the product type code and the price step that the
 * price setters round to. SetDirection and SetHQ share the direction field, and both reset
 * LossPrice to the snapshot's down or up limit price. Entrust can show a confirmation dialog, then
 * packs a grid protobuf and a combination-contract protobuf into the command parameters.
 */
#pragma warning disable 168,219,108,114,472,469,649

using System;
using System.Linq;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.CompilerServices;

using Prironor.CustomControls.Dialog;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Hq;
using Prironor.DataModel.UserComb;
using Prironor.DataModel.TradeCmd;
using Prironor.DataModel.Attributes;
using Prironor.DataModel.Interface;
using Prironor.Business.Core.Services;
using Prironor.Business.Cmd.Services;
using Prironor.Log;
using Prironor.Common;
using Prironor.Common.Config;
using Prironor.Common.Utilities;
using Prironor.Common.Converters;
using Prironor.Common.Public;
using Google.Protobuf;
using Prironor.StrategyOrder.Official.Grid;
using Prironor.Common.Extend;
using Prironor.Business.Cmd.Services.Proto;
using Prironor.Api.Ufx.Extend;

namespace Prironor.AlgoOrder.Official.Grid
{
    /// <summary>
    /// Exposes its settings as bindable properties, and ones marked AlgoParam take part in algo
    /// parameter handling. Instances are stateful, so parameters set through the UI persist until
    /// Reset is called.
    /// </summary>
    public class ComboGrid : IAlgoOrder, INotifyPropertyChanged
    {
        /// <summary>
        /// Snapshot stored by SetHQ. Entrust refuses to submit while it is null, and SetDirection
        /// only updates LossPrice when it is set.
        /// </summary>
        private RspQryHQSnapshot combHQ;
        /// <summary>
        /// Side of the current entrust, '1' or '2', kept so SetHQ and SetDirection can pick the
        /// matching limit price for the default stop loss.
        /// </summary>
        private char direction;
        private int gridCount;
        private double interval;
        private double profitPrice;
        private double prePrice;
        /// <summary>
        /// Price step from the snapshot. It stays 0 until SetHQ runs, and while it is 0 RoundToStep
        /// leaves the values unchanged.
        /// </summary>
        private double priceStep;
        private bool enableLoss;
        private double lossPrice;

        public string Group
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return "Grid"; }
        }

        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ResourceUtility.LoadString("ComboGrid"); }
        }

        /// <summary>
        /// Builds a new ComboGridConfig bound to this instance on every read, so each caller gets
        /// its own control sharing this object's state.
        /// </summary>
        public UserControl Config
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return new ComboGridConfig(this); }
        }

        public bool IsSupportServer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return true; }
        }

        public string Link
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return null; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for the given name. Every parameter setter calls it so a bound
        /// config control refreshes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Validates and submits one entrust. It returns false, after logging, when the request is
        /// not a UserCombEntrust, when no snapshot is set, when the lot or stop-loss checks fail,
        /// when the user cancels the dialog, when the command service returns a non-zero code, or
        /// when any exception is thrown. It returns true only after the command was created.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Entrust<T>(T reqEntrust, UserBase user = null, bool isServerCmd = false)
        {
            UserCombEntrust entrust = reqEntrust as UserCombEntrust;
            if (entrust == null)
            {
                return false;
            }
            try
            {
                // Rejects server-pushed entrusts for algorithms that report no server support.
                if (entrust.IsCmdServer && !IsSupportServer)
                {
                    NLogger.LogBusiError(Name + " 不支持服务器推送", "");
                    return false;
                }

                // Reads the shared snapshot once into a local, so the checks and the command below
                // use the same snapshot even if SetHQ replaces it meanwhile.
                RspQryHQSnapshot hq = combHQ;
                if (hq == null)
                {
                    NLogger.LogBusiError(entrust.EntrustCode + " 缺少行情数据，无法提交", "");
                    return false;
                }

                // The amount must be a whole multiple of the snapshot's minimum lot. For example,
                // with a unit of 5, an amount of 15 passes and 12 is rejected. A non-positive unit
                // is rejected first, which also avoids a modulo by zero.
                int unit = hq.MinLimitedAmount;
                if (unit <= 0)
                {
                    NLogger.LogBusiError("最小下单手数为空", "");
                    return false;
                }

                if (entrust.EntrustAmount % unit != 0)
                {
                    NLogger.LogBusiError("账户下单手数要求为" + unit.ToString() + "的倍数", "");
                    return false;
                }

                // Stop-loss bounds are checked only when the stop loss is enabled, and they depend
                // on the side. The furthest grid level lies (GridCount - 1) * Interval away from
                // the entrust price.
                if (EnableLoss)
                {
                    if (entrust.EntrustBs == '1')
                    {
                       // Buy side example: price 100, GridCount 3 and Interval 2 give a level of
                       // 96, so any LossPrice of 96 or above is rejected and 95 passes.
                       double uplimit = entrust.EntrustPrice - (GridCount - 1) * Interval;
                       if (LossPrice >= uplimit)
                       {
                            NLogger.LogBusiError("止损价[" + LossPrice.ToString() + "]必须小于或等于[" + uplimit.ToString() + "]", "");
                            return false;
                        }
                    }
                    else if (entrust.EntrustBs == '2')
                    {
                        // Sell side example: price 100, GridCount 3 and Interval 2 give a level of
                        // 104, so any LossPrice of 104 or below is rejected.
                        double downlimit = entrust.EntrustPrice + (GridCount - 1) * Interval;
                        if (LossPrice <= downlimit)
                        {
                            NLogger.LogBusiError("止损价[" + LossPrice.ToString() + "]必须大于或等于[" + downlimit.ToString() + "]", "");
                            return false;
                        }
                    }
                    else
                    {
                        NLogger.LogBusiError("仅支持买卖" + entrust.EntrustBs.ToString() + "委托", "");
                        return false;
                    }
                }

                // Stays empty when prompting is turned off. The submission log below then carries
                // only its header.
                String dialogMessage = "";
                // The confirmation dialog and its risk hints are built only while the new-order
                // prompt setting is on.
                if (ConfigManager.GetInstance().BizConfig.CombNewOrderPrompt)
                {
                    BusiType busiType = PublicDataService.GetInstance().GetCodeType(entrust.EntrustCode, entrust.ExchangeType);

                    String bs = EntrustConverter.GetBs(entrust.EntrustBs);
                    dialogMessage += ResourceUtility.LoadString("StrategyCode") + "：" + entrust.EntrustCode + "\r";

                    dialogMessage += ResourceUtility.LoadString("CombOptionsEntrustKey_BS") + "：" + bs + "\r";

                    dialogMessage += ResourceUtility.LoadString("CombBackendEntrDetailOp_MARKETPRICE") + "：" + entrust.EntrustPrice.ToString() + "\r";

                    dialogMessage += ResourceUtility.LoadString("CombOptionsEntrustKey_AMOUNT") + "：" + entrust.EntrustAmount.ToString() + "\r";

                    string legValue = "";
                    // Adds one line per leg in the form side, open/close flag, code, account name.
                    // Null conversions or a missing account show up as empty fields.
                    foreach (CombEntrustLeg leg in entrust.entrustLegInfo)
                    {
                        legValue += EntrustConverter.GetBs(leg.EntrustBS)?.ToString() + "," + EntrustConverter.GetKp(leg.KpFlag)?.ToString() + "," + leg.Code + "," + leg.Account?.BusiName + "\r";
                    }
                    dialogMessage += legValue;

                    dialogMessage += ResourceUtility.LoadString("CombOptionsEntrustKey_AIM_EXEC_TIMES") + "：" + GridCount.ToString() + "\r"; ;
                    dialogMessage += ResourceUtility.LoadString("CombOptionsEntrustKey_ADD_COST") + "：" + Interval.ToString() + "\r"; ;
                    dialogMessage += ResourceUtility.LoadString("CombOptionsEntrustKey_PROFIT_PRICE") + "：" + ProfitPrice.ToString();
                    if (EnableLoss)
                    {
                        dialogMessage += "\r" + ResourceUtility.LoadString("CombOptionsEntrustKey_STOP_PRICE") + "：" + LossPrice.ToString();
                    }


                    string tipMessage = "";
                    double risk = 0.0;


                    // Expiry, status and moneyness hints are worked out only for option codes. For
                    // other types, risk stays 0 and no risk warning is added.
                    if (busiType == BusiType.Option)
                    {
                        RspQryHQSnapshot hqUnderlid = PublicDataService.GetInstance().GetLastHQ(entrust.EntrustCode, entrust.ExchangeType);
                        // Turns the trade date into a yyyyMMdd integer one week ahead. Because
                        // that format orders like a plain integer, the expiry and exercise dates
                        // can be compared numerically.
                        DateTime date = DateTime.ParseExact(PBoxContext.TradeDate.ToString(), "yyyyMMdd", CultureInfo.CurrentCulture);
                        int endDate = int.Parse(date.AddDays(7.0).ToString("yyyyMMdd"));

                        // Shows the expiry date if it falls within the week. Otherwise it shows
                        // the exercise date if that falls within the week.
                        if (hqUnderlid.ExeEndDate <= endDate)
                        {
                            tipMessage += ResourceUtility.LoadString("Date") + hqUnderlid.ExeEndDate.ToString() + "\r";
                        }
                        else if (hqUnderlid.ExeDate <= endDate)
                        {
                            tipMessage += ResourceUtility.LoadString("EXERCISEDAY") + hqUnderlid.ExeDate.ToString() + "\r";
                        }
                        // Adds a hint whenever the option's update status is anything other than
                        // 'M'.
                        if (hqUnderlid.OptionUpdatedStatus != 'M')
                        {
                            tipMessage += ResourceUtility.LoadString("OptionUpdatedStatus") + hqUnderlid.OptionUpdatedStatus.ToString() + "\r";
                        }
                        if (hqUnderlid.TradeStatus != null && hqUnderlid.TradeStatus.Contains("Q") && hqUnderlid.TradeStatus.Contains("t"))
                        {
                            tipMessage += ResourceUtility.LoadString("TRADE") + (hqUnderlid.TradeStatus.Contains("Q") ? ResourceUtility.LoadString("OPENEDPOSTION") : ResourceUtility.LoadString("CLOSEDPOSTION")) + "\r";
                        }


                        // Looks up the underlying's snapshot. Risk is computed only when that
                        // snapshot exists and has a non-zero last price.
                        RspQryHQSnapshot underHQ = PublicDataService.GetInstance().GetLastHQ(hqUnderlid.UnderlyingCode, entrust.ExchangeType);
                        if (underHQ != null && underHQ.LastPx != 0)
                        {
                            if (hqUnderlid.GetOptionType() == OptionType.Call)
                            {
                                // Call example: strike 3.0 and underlying at 2.4 give (3.0 - 2.4)
                                // / 3.0 = 0.2. The formula is clamped at 0, so an in-the-money
                                // call gives 0.
                                risk = Math.Max((hqUnderlid.ExePrice - underHQ.LastPx) / hqUnderlid.ExePrice, 0.0);
                            }
                            else if (hqUnderlid.GetOptionType() == OptionType.Put)
                            {
                                // Put example: strike 3.0 and underlying at 3.3 give 0.1. An
                                // underlying below the strike clamps to 0.
                                risk = Math.Max((underHQ.LastPx - hqUnderlid.ExePrice) / hqUnderlid.ExePrice, 0.0);
                            }
                        }
                    }

                    // Percentage is truncated by the int cast, so 0.299 becomes 29. Values of 30
                    // and up get the higher-risk warning, 1 to 29 get the lower one, and 0 adds
                    // nothing.
                    int level = (int)(risk * 100);
                    if (level >= 30)
                    {
                        tipMessage += string.Format("\r< {0} > {1}{2}%", ResourceUtility.LoadString("Warning"), ResourceUtility.LoadString("RISK_WARNING_GREATER"), level);
                    }
                    else if (level > 0)
                    {
                        tipMessage += string.Format("\r< {0} > {1}{2}%", ResourceUtility.LoadString("Warning"), ResourceUtility.LoadString("RISK_WARNING_LESS"), level);
                    }

                    MTOrderConfirmDialog dialog = new MTOrderConfirmDialog("您确定" + Name + "策略委托吗?" + Application.Current.FindResource("SUNNY_CANCEL").ToString(), dialogMessage + "\r", tipMessage);
                    // A declined dialog aborts the submission before anything is sent or logged.
                    bool bRet = dialog.ShowModal();
                    if (!bRet)
                    {
                        return false;
                    }
                    // Clearing the prompt option turns the setting off and saves it, so later
                    // entrusts, from this class or any other that reads the setting, skip the
                    // dialog.
                    if (!dialog.promptAgain)
                    {
                        ConfigManager.GetInstance().BizConfig.CombNewOrderPrompt = false;
                        ConfigManager.GetInstance().SystemConfig.SaveSystemSetting();
                    }
                }
                // Reformats the dialog text for the log. Each line break gets a marker and a tab,
                // and commas in leg lines become tabs.
                NLogger.LogBusiBasic("发送" + Name + "下单指令：\r>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>\r" + dialogMessage.Replace("\r", "\r>>\t").Replace(",", "\t"), "");

                TradeCmdParam cmdParam = new TradeCmdParam();
                // Falls back to an empty operator number when no command user is available.
                cmdParam.UserID = ClientService.GetInstance().GetCmdUsers()?.OperatorNo ?? "";
                cmdParam.StrategyKey = "AlgoOrder";
                cmdParam.ExecuteID = "AlgoOrder";
                cmdParam.EntrustCode = entrust.EntrustCode;
                // Product ID comes from the snapshot's type code, not from the entrust.
                cmdParam.ProductID = hq.HqTypeCode;
                cmdParam.ExchangeType = entrust.ExchangeType;
                cmdParam.EntrustPrice = entrust.EntrustPrice;
                cmdParam.EntrustBs = entrust.EntrustBs;
                cmdParam.EntrustAmount = entrust.EntrustAmount;
                cmdParam.CombiNo = entrust.StrategyNo;
                cmdParam.ProdAccount = entrust.ProductNo;
                cmdParam.TraderId = entrust.TraderId;
                cmdParam.TriggerID = "GridSimpOrder";

                // Grid parameters go to the executor as a serialized protobuf. Many account fields
                // are left empty, and the per-leg account data travels in the combination model
                // instead.
                StrategyOrder.Official.Grid.GridOrderModelProto gridOrder = new StrategyOrder.Official.Grid.GridOrderModelProto()
                {
                    MTSystemID = "",
                    MTBrokerID = "",
                    ExchangeType = entrust.ExchangeType,
                    OperatorNo = ClientService.GetInstance().GetCmdUsers()?.OperatorNo ?? "",
                    FundAccount = "",
                    Password = "",
                    Contract = entrust.EntrustCode,
                    HedgeFlag = "",
                    OCFlag = "",
                    Price = entrust.EntrustPrice,
                    EntrustAmount = (long)entrust.EntrustAmount,
                    EntrustBs = entrust.EntrustBs.ToString(),
                    Trigger = TriggerType.Order,
                    GridCount = GridCount,
                    LongTick = (long)Math.Round(ProfitPrice / PriceStep),
                    ShortTick = (long)Math.Round(ProfitPrice / PriceStep),
                    PreTick = (long)Math.Round(PrePrice / PriceStep),
                    PriceStep = PriceStep,
                    EnableLoss = EnableLoss,
                    LossPrice = LossPrice,
                    LoopCount = int.MaxValue,
                    Interval = Interval,
                    StartTime = Util.TimeToLong(DateTime.Now),
                    EndTime = Util.TimeToLong(DateTime.Now.AddDays(7)),
                    MinLimitedAmount = unit,
                    EnableOnlyOne = true
                };
                // Length and bytes come from two serializations of the same unchanged message, so
                // they match.
                cmdParam.TriggerExtraParamLen = gridOrder.ToByteArray().Length;
                cmdParam.TriggerExtraParam = gridOrder.ToByteArray();

                // Copies the combination contract and the global strategy tuning switches into the
                // second payload carried in ExtraParam.
                UserCombContractModelProto combModel = new UserCombContractModelProto();
                combModel.LocalID = entrust.combContract.LocalID;
                combModel.ServerID = entrust.combContract.ServerID;
                combModel.ExchangeType = entrust.combContract.ExchangeType;
                combModel.Name = entrust.combContract.CombCode;
                combModel.ProductID = entrust.combContract.ProductID;
                combModel.ExpireDate = entrust.combContract.ExpireDate;
                combModel.SpreadFormula = entrust.combContract.SpreadFormula;
                combModel.MinPriceStep = entrust.combContract.MinPriceStep;
                combModel.MinBatchNum = entrust.combContract.MinBatchNum;
                combModel.MaxBatchNum = entrust.combContract.MaxBatchNum;
                combModel.ImproveMarketDataEFT = ConfigManager.GetInstance().StrategyConfig.IsImproveMarketDataEFT;
                combModel.ImproveAggressiveLeg = ConfigManager.GetInstance().StrategyConfig.IsImproveAggressiveLeg;
                combModel.ImproveActionOrder = ConfigManager.GetInstance().StrategyConfig.IsImproveActionOrder;
                combModel.AggressiveBatchNum = (double)ConfigManager.GetInstance().StrategyConfig.AggressiveBatchNum;

                combModel.IsSplitOrder = entrust.combContract.IsSplitOrder;

                //策略组合合约腿相关
                int index = 0;
                // Pairs each contract leg with the entrust leg at the same position. Account,
                // hedge, open/close flag, size and tolerance are filled only when the codes match,
                // and otherwise those fields keep their protobuf defaults.
                foreach (UserCombLegModel leg in entrust.combContract.GetUserCombLegList())
                {
                    UserCombLegModelProto userCombLegModelProto = new UserCombLegModelProto();
                    CombEntrustLeg userLeg = entrust.entrustLegInfo[index++];
                    if (userLeg.Code == leg.Contract)
                    {
                        userCombLegModelProto.MTSystemID = "";
                        userCombLegModelProto.MTBrokerID = "";
                        userCombLegModelProto.OperatorNo = userLeg.Account.OperatorNo == null ? "" : userLeg.Account.OperatorNo;
                        // Stored account password is passed through Decrypt before it is placed in
                        // the leg message. A null password becomes an empty string.
                        userCombLegModelProto.Password = userLeg.Account.Password == null ? "" : userLeg.Account.Password.Decrypt();
                        userCombLegModelProto.FundAccount = userLeg.Account.AccountID;
                        userCombLegModelProto.HedgeFlag = userLeg.Hedge.ToString();
                        userCombLegModelProto.OCFlag = userLeg.KpFlag.ToString();
                        userCombLegModelProto.BaseSize = userLeg.BaseSize;
                        userCombLegModelProto.ToleranceTick = userLeg.ToleranceTick;
                    }

                    userCombLegModelProto.LocalID = leg.LocalID;
                    userCombLegModelProto.SequenceID = leg.SequenceID;
                    userCombLegModelProto.Contract = leg.Contract;
                    userCombLegModelProto.ExchangeType = leg.ExchangeType;
                    // When the leg has no product ID, it is taken from that contract's last
                    // snapshot. If no snapshot exists either, the field stays unset.
                    if (string.IsNullOrWhiteSpace(leg.ProductID))
                    {
                        RspQryHQSnapshot hqData = PublicDataService.GetInstance().GetLastHQ(userCombLegModelProto.Contract, userCombLegModelProto.ExchangeType);
                        if (hqData != null)
                        {
                            userCombLegModelProto.ProductID = hqData.HqTypeCode;
                        }
                    }
                    else
                    {
                        userCombLegModelProto.ProductID = leg.ProductID;
                    }
                    userCombLegModelProto.Direction = leg.Direction.ToString();
                    userCombLegModelProto.OrderCommand = (int)leg.OrderCommand;
                    userCombLegModelProto.Mode = leg.Mode;
                    userCombLegModelProto.MinSustainSize = leg.MinSustainSize;
                    userCombLegModelProto.IsSustainPriceDepth = leg.IsUseSustainPriceDepth;
                    userCombLegModelProto.IsUsePriceDepth = leg.IsUsePriceDepth;
                    userCombLegModelProto.PriceDepth = leg.PriceDepth;
                    userCombLegModelProto.MinMoveTick = leg.MinMoveTick;
                    userCombLegModelProto.ActiveRegion = leg.ActiveRegion;
                    userCombLegModelProto.IsUseStopLossTick = leg.IsUseStopLossTick;
                    userCombLegModelProto.StopLossTick = leg.StopLossTick;
                    userCombLegModelProto.IsUseTimeTick = leg.IsUseTimeTick;
                    userCombLegModelProto.TimeTick = leg.TimeTick;
                    userCombLegModelProto.StopPriceType = leg.StopPriceType.ToString();
                    userCombLegModelProto.IsBaseSizeTrade = leg.IsBaseSizeTrade;

                    combModel.CombLegs.Add(userCombLegModelProto);
                }

                cmdParam.ExtraParamLen = combModel.ToByteArray().Length;
                cmdParam.ExtraParam = combModel.ToByteArray();

                int err = 0;
                // Frame type depends on the isServerCmd argument rather than on
                // entrust.IsCmdServer. It selects a server-side or a local algo order request.
                if (isServerCmd)
                {
                    err = CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.AlgoOrderReq, ClientService.GetInstance().CurOperatorNo, cmdParam, true, 0);
                }
                else
                {
                    err = CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.AlgoLocalOrderReq, ClientService.GetInstance().CurOperatorNo, cmdParam, true, 0);
                }

                // Any non-zero code from the command service is logged with its value and counts
                // as a failed submission.
                if (err != 0)
                {
                    NLogger.LogBusiError("新增指令失败：" + err.ToString(), "");
                    return false;
                }
            }
            catch (Exception ex)
            {
                NLogger.LogBusiError(ex.Message, "");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Starts on the buy side with default parameters. Since PriceStep is still 0, Reset's
        /// values are stored without rounding.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ComboGrid()
        {
            direction = '1';
            Reset();
        }

        /// <summary>
        /// Restores the defaults: one grid level, zero interval, profit and loss, stop loss off,
        /// and a pre-price of 1000. PriceStep and the stored snapshot are left as they are.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reset()
        {
            GridCount = 1;
            Interval = 0.0;
            ProfitPrice = 0.0;
            LossPrice = 0.0;
            PrePrice = 1000.0;
            EnableLoss = false;
        }

        /// <summary>
        /// Stores the snapshot and, if it is non-null, adopts its price step. Existing prices are
        /// then re-snapped to that step, and LossPrice is set to the limit price for the current
        /// side. A null snapshot clears combHQ but keeps the old parameters, so Entrust will refuse
        /// to submit.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetHQ(RspQryHQSnapshot hq)
        {
            combHQ = hq;
            if (hq != null)
            {
                // PriceStep must be set before the re-rounding below, because every setter rounds
                // with the current step.
                PriceStep = hq.PriceStep;
                Interval = RoundToStep(Interval, PriceStep);
                ProfitPrice = RoundToStep(ProfitPrice, PriceStep);
                LossPrice = RoundToStep(LossPrice, PriceStep);
                PrePrice = RoundToStep(PrePrice, PriceStep);
                // Buy side defaults the stop loss to the down limit, sell side to the up limit,
                // and each is rounded by the LossPrice setter. Any other direction keeps the
                // re-rounded value.
                if (direction == '1')
                {
                    LossPrice = combHQ.DownPx;
                    return;
                }
                if (direction == '2')
                {
                    LossPrice = combHQ.UpPx;
                }
            }
        }

        /// <summary>
        /// Snaps a value to the nearest multiple of step. For example, 10.07 with step 0.05 is
        /// 201.4 ticks, which gives 201 * 0.05 = 10.05. NaN input yields 0. A zero step makes the
        /// ratio infinite or NaN, so the value is returned unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private double RoundToStep(double value, double step)
        {
            if (double.IsNaN(value))
            {
                return 0.0;
            }
            double ticks = value / step;
            if (double.IsInfinity(ticks) || double.IsNaN(ticks))
            {
                return value;
            }
            // Math.Round here rounds halves to even, so 2.5 ticks becomes 2 and 3.5 ticks becomes
            // 4.
            return Math.Round(ticks, 0) * step;
        }

        /// <summary>
        /// Records the side and, once a snapshot is present, resets LossPrice to the matching limit
        /// price. A user-entered stop loss is therefore replaced whenever the side changes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetDirection(char entrustBs)
        {
            direction = entrustBs;
            if (combHQ == null)
            {
                return;
            }
            if (direction == '1')
            {
                LossPrice = combHQ.DownPx;
                return;
            }
            if (direction == '2')
            {
                LossPrice = combHQ.UpPx;
            }
        }

        /// <summary>
        /// Number of grid levels, stored as given. Entrust uses it to bound the stop loss and
        /// copies it into the grid protobuf.
        /// </summary>
        [AlgoParam]
        public int GridCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return gridCount; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                gridCount = value;
                RaisePropertyChanged(nameof(GridCount));
            }
        }

        /// <summary>
        /// Spacing between grid levels, snapped to PriceStep on every set.
        /// </summary>
        [AlgoParam]
        public double Interval
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return interval; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                interval = RoundToStep(value, PriceStep);
                RaisePropertyChanged(nameof(Interval));
            }
        }

        /// <summary>
        /// Profit target in price units, snapped to PriceStep. Entrust turns it into ticks for both
        /// the long and short sides.
        /// </summary>
        [AlgoParam]
        public double ProfitPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return profitPrice; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                profitPrice = RoundToStep(value, PriceStep);
                RaisePropertyChanged(nameof(ProfitPrice));
            }
        }

        /// <summary>
        /// Snapped to PriceStep and sent to the executor as a tick count. It is not marked as an
        /// algo parameter.
        /// </summary>
        public double PrePrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return prePrice; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                prePrice = RoundToStep(value, PriceStep);
                RaisePropertyChanged(nameof(PrePrice));
            }
        }

        /// <summary>
        /// Stored as given. Changing it does not re-round the other prices; only SetHQ does that.
        /// </summary>
        public double PriceStep
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return priceStep; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                priceStep = value;
                RaisePropertyChanged(nameof(PriceStep));
            }
        }

        /// <summary>
        /// When on, Entrust applies the side-specific stop-loss check, and the stop price appears
        /// in the dialog and in Brief.
        /// </summary>
        [AlgoParam]
        public bool EnableLoss
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return enableLoss; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                enableLoss = value;
                RaisePropertyChanged(nameof(EnableLoss));
            }
        }

        /// <summary>
        /// Snapped to PriceStep. It is overwritten by SetHQ and SetDirection whenever a snapshot is
        /// available.
        /// </summary>
        [AlgoParam]
        public double LossPrice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return lossPrice; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                lossPrice = RoundToStep(value, PriceStep);
                RaisePropertyChanged(nameof(LossPrice));
            }
        }

        /// <summary>
        /// Comma-joined summary, for example "3,2,5", or "3,2,5,90" when the stop loss is enabled.
        /// </summary>
        public string Brief
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                string brief = string.Join(",", new object[] { GridCount, Interval, ProfitPrice });
                if (EnableLoss)
                {
                    brief = string.Join(",", new object[] { brief, LossPrice });
                }
                return brief;
            }
        }

        /// <summary>
        /// Returns the constant 1 for every instance.
        /// </summary>
        public int Order
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return 1; }
        }
    }
}
