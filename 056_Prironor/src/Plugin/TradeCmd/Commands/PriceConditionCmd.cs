/*
 * Wraps a price-triggered conditional trade command for display and editing. The constructor and
 * Update both decode the protobuf trigger parameters when the trigger ID is "10044", build a
 * multi-line Tip from the condition, order price, direction, volume and optional stop settings,
 * and record the trigger price. The object keeps committed values (TriggerPrice, OrderPrice,
 * OrderVolume) beside editable copies (NewTriggerPrice, NewPrice, NewVolume). ModifyView hands the
 * object to an edit view, and Modify compares the two sets, asks for confirmation and sends a
 * modify request. Exceptions inside each method are logged, not thrown.
 */
using Prironor.Log;
using Google.Protobuf;
using HSUCF.WPF.Controls;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Cmd.Services.Proto;
using Prironor.Business.Core.Services;
using Prironor.Common.Converters;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.TradeCmd;
using Prironor.Plugin.TradeCmd.CmdView;
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace Prironor.Plugin.TradeCmd.Commands
{
    /// <summary>
    /// 价格触发类型 
    /// </summary>
    public class PriceConditionCmd : ICmd
    {
        /// <summary>
        /// Decoded trigger parameters, kept so that Modify can change ContingentPrice on them and
        /// serialise them again; it stays null while no "10044" parameters have been decoded.
        /// </summary>
        CommContidionModel commContidionModel;

        /// <summary>
        /// 覆盖 triggerExtraParam 这样以后 就可以拿到设置的信息
        /// </summary>
        /// <param name="tradeCmd"></param>
        public PriceConditionCmd(Prironor.DataModel.TradeCmd.TradeCmd tradeCmd) : base(tradeCmd)
        {
            // Set before the try block, so the strategy name is present even if decoding below
            // fails.
            this.StrategyName = ResourceUtility.LoadString("Strings.PlginTradecmd.ConditionON");
            try
            {
                // Modification is allowed whether or not the trigger parameters decode.
                this.CanModify = true;
                // Without trigger parameters nothing else is filled in: no account name, tip,
                // steps or editable copies.
                if (tradeCmd.TriggerExtraParam != null)
                {
                    // Shows the account's business name when the user is known, and otherwise
                    // falls back to the raw account ID.
                    UserBase user = ClientService.GetInstance().GetUserBaseByStrAcount(tradeCmd.AccountID);
                    FundAccount = (user == null) ? tradeCmd.AccountID : user.BusiName;
                    SpeculativeHedging = DataDictionary.GetInstance().GetDisp<char>(DataDictionary.DictNoHedgeType, tradeCmd.HedgeType);

                    // Tip stays empty unless the "10044" branch below runs; any other trigger ID
                    // still gets steps and editable copies but an empty tip.
                    string tip = "";
                    RspQryHQSnapshot last;

                    // Only trigger ID "10044" is decoded as a price condition; for any other ID
                    // TriggerPrice keeps its default of 0.
                    if (tradeCmd.TriggerExtraParam!=null && tradeCmd.TriggerID == "10044")
                    {
                        // ParseFrom throws on malformed bytes; the catch below then logs it, and
                        // the price steps and editable copies further down are never set.
                        this.commContidionModel = CommContidionModel.Parser.ParseFrom(tradeCmd.TriggerExtraParam);


                        if (commContidionModel != null)
                        {
                            string priceTypeName = "";
                            // The condition fields are byte strings, so they are converted to
                            // UTF-8 text before the name lookups.
                            priceTypeName = ConditionComm.GetPriceTypeName(commContidionModel.ContingentPriceType.ToStringUtf8());

                            string bsName = EntrustConverter.GetBs(tradeCmd.EntrustBs);
                            string kpName = EntrustConverter.GetKp(tradeCmd.EntrustKp);
                            // Takes the first character of the order price type, or '\0' when it
                            // is empty; '\0' is not '0', so an empty field takes the branch that
                            // shows the LAST text instead of EntrustPrice.
                            char futuOrderType = string.IsNullOrEmpty(commContidionModel.FutuEntrustPriceType.ToStringUtf8()) ? '\0' : commContidionModel.FutuEntrustPriceType.ToStringUtf8()[0];
                            tip += ResourceUtility.LoadString("Strings.PlginTradecmd.Entrust") + "\r\n";
                            tip += priceTypeName;
                            // Appends the comparison expression and the trigger price, e.g. a
                            // ContingentPrice of 3500 adds the expression text, then "3500,".
                            tip += ConditionComm.ConvertExpress(commContidionModel.ContingentType.ToStringUtf8()) + commContidionModel.ContingentPrice + ",";
                    
                            //3.28
                            if (futuOrderType != '0')
                            {
                                tip += ResourceUtility.LoadString("Strings.PlginTradecmd.Price") + "\r\n" + ResourceUtility.LoadString("Strings.PlginTradecmd.LAST");
                            }
                            else
                            {
                                tip += ResourceUtility.LoadString("Strings.PlginTradecmd.Price") + "\r\n"
                                     + tradeCmd.EntrustPrice;
                            }

                            // The tick line appears only for a positive tick count; zero or a
                            // negative count adds nothing.
                            if (commContidionModel.PirceFloatTicks > 0)
                            {
                                tip += "\r\n" + ResourceUtility.LoadString("Strings.PlginTradecmd.PremiumPoins") + "\r\n" + commContidionModel.PirceFloatTicks + "Strings.PlginTradecmd.Poin";
                            }

                            // Direction, open/close name and lot count close the order part, e.g.
                            // an EntrustAmount of 5 adds "5" followed by the lot text.
                            tip += bsName + "\r\n" + kpName + "\r\n" + tradeCmd.EntrustAmount + ResourceUtility.LoadString("Strings.PlginTradecmd.Lot");

                            char stopEntrustFlag = string.IsNullOrEmpty(commContidionModel.StopEntrustFlag.ToStringUtf8()) ? '\0' : commContidionModel.StopEntrustFlag.ToStringUtf8()[0];
                            // Same empty-field rule: an empty stop flag gives '\0', which differs
                            // from '0', so the stop section is still appended.
                            if (stopEntrustFlag != '0')
                            {
                                tip += "," + ResourceUtility.LoadString("Strings.PlginTradecmd.Earning") + "\r\n";
                                tip += ConditionComm.GetConditionTypeName(stopEntrustFlag) + ",";
                                tip += ResourceUtility.LoadString("Strings.PlginTradecmd.ERIs");
                                tip += ConditionComm.GetLossProfitInfo(commContidionModel, tradeCmd.EntrustCode, tradeCmd.EntrustBs);
                            }
                            // Committed and editable trigger prices start equal, so Modify sees no
                            // trigger change until the view edits NewTriggerPrice.
                            TriggerPrice = commContidionModel.ContingentPrice;
                            NewTriggerPrice = commContidionModel.ContingentPrice;
                        }

                    }

                    //最新价步长
                    last = PublicDataService.GetInstance().GetLastHQ(Code);
                    // Steps come from the latest snapshot for Code; with no snapshot they fall
                    // back to a price step of 1.0, an amount step of 1 and 0 digits.
                    if (last != null)
                    {
                        this.PriceStep = last.PriceStep;
                        this.AmountStep = last.SharesPerHand;
                        this.Digits = last.Digits;
                    }
                    else
                    {
                        this.PriceStep = 1.0;
                        this.AmountStep = 1;
                        this.Digits = 0;
                    }
                    // Editable copies start equal to the committed order values, so Modify reports
                    // nothing changed until the user edits them.
                    NewPrice = OrderPrice;
                    NewVolume = OrderVolume;
                    this.Tip = tip;
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged as warnings; the object keeps whatever fields were set
                // before the exception.
                NLogger.LogSysWarn(ex.Message, "");
            }
        }

        /// <summary>
        /// 3.25 提示
        /// </summary> 
        /// <param name="rsp"></param>
        public override void Update(RspActionTradeCmdFeild rsp)
        {

            //合约价格 数量 最新价
            try
            {
                // Committed price and volume are taken from the response first, even when it
                // reports an error.
                this.OrderPrice = rsp.OrderPrice;
                this.OrderVolume = rsp.OrderVolume;
                //报入错误下，不改变表格数值显示
                if (rsp.ErrorNo != 0)
                {
                    // On error the editable values are reset to the committed ones, which discards
                    // unsent edits; the tip and trigger price are left as they were.
                    NewTriggerPrice = TriggerPrice;
                    NewPrice = OrderPrice;
                    NewVolume = OrderVolume;
                    return;
                }
                // Without trigger parameters the tip and the editable copies are left unchanged.
                if (rsp.TriggerExtraParam != null)
                {
                    string tip = "";
                    // Decodes as the constructor does, but direction, open/close and code come
                    // from OriginCmd, and price and volume come from the response.
                    if (rsp.TriggerID == "10044")
                    {
                        // Replaces the stored model, so a later Modify starts from the parameters
                        // the response carried.
                        this.commContidionModel = CommContidionModel.Parser.ParseFrom(rsp.TriggerExtraParam);


                        if (commContidionModel != null)
                        {
                            string priceTypeName = "";
                            priceTypeName = ConditionComm.GetPriceTypeName(commContidionModel.ContingentPriceType.ToStringUtf8());

                            string bsName = EntrustConverter.GetBs(OriginCmd.EntrustBs);
                            string kpName = EntrustConverter.GetKp(OriginCmd.EntrustKp);
                            char futuOrderType = string.IsNullOrEmpty(commContidionModel.FutuEntrustPriceType.ToStringUtf8()) ? '\0' : commContidionModel.FutuEntrustPriceType.ToStringUtf8()[0];
                            tip += ResourceUtility.LoadString("Strings.PlginTradecmd.Entrust") + "\r\n";
                            ConditionComm.GetOrderTypeName(futuOrderType, rsp.OrderPrice.ToString(), OriginCmd.EntrustBs, commContidionModel.PirceFloatTicks, OriginCmd.EntrustCode);
                            tip += priceTypeName;
                            tip += ConditionComm.ConvertExpress(commContidionModel.ContingentType.ToStringUtf8()) + commContidionModel.ContingentPrice + ",";
                            //3.28
                            if (futuOrderType != '0')
                            {
                                // Unlike the constructor, direction, open/close and volume are
                                // appended inside each branch, and no tick line is added.
                                tip += ResourceUtility.LoadString("Strings.PlginTradecmd.Price") + "\r\n" + ResourceUtility.LoadString("Strings.PlginTradecmd.LAST") + 
                                            "\r\n" + bsName + "\r\n" + kpName + "\r\n" + rsp.OrderVolume + ResourceUtility.LoadString("Strings.PlginTradecmd.Lot");
                            }
                            else
                            {
                                tip += ResourceUtility.LoadString("Strings.PlginTradecmd.Price") + "\r\n" +
                                           rsp.OrderPrice + "\r\n" + bsName + "\r\n" + kpName + "\r\n" + rsp.OrderVolume + ResourceUtility.LoadString("Strings.PlginTradecmd.Lot");
                            }

                            char stopEntrustFlag = string.IsNullOrEmpty(commContidionModel.StopEntrustFlag.ToStringUtf8()) ? '\0' : commContidionModel.StopEntrustFlag.ToStringUtf8()[0];
                            // An empty stop flag gives '\0', which is not '0', so the stop section
                            // is appended here as well.
                            if (stopEntrustFlag != '0')
                            {
                                tip += ",";
                                tip += ResourceUtility.LoadString("Strings.PlginTradecmd.Earning") + "\r\n";
                                tip += ConditionComm.GetConditionTypeName(stopEntrustFlag) + ",";
                                tip += ResourceUtility.LoadString("Strings.PlginTradecmd.ERIs");
                                tip += ConditionComm.GetLossProfitInfo(commContidionModel, OriginCmd.EntrustCode, OriginCmd.EntrustBs);
                            }
                            // Both trigger values are reset to the response's price, so any
                            // pending trigger edit is discarded.
                            TriggerPrice = commContidionModel.ContingentPrice;
                            NewTriggerPrice = commContidionModel.ContingentPrice;
                        }

                    }

                    // Editable price and volume follow the new committed values, and the tip is
                    // replaced; it is empty if the trigger ID is not "10044".
                    NewPrice = OrderPrice;
                    NewVolume = OrderVolume;
                    this.Tip = tip;
                }
            }
            catch (Exception ex)
            {
                NLogger.LogSysWarn(ex.Message, "");
            }
        }

        /// <summary>
        /// 3.25
        /// </summary>
        public override UserControl ModifyView
        {
            get
            {
                // A new view bound to this command is built on every read, so two reads return two
                // separate instances.
                return new PriceConditionModifyView(this);
            }
        }

        /// <summary>
        /// 3.25
        /// </summary>
        public override void Modify()
        {
            try
            {
                //交易指令状态应该是生效或有效
                if (RunStatus != CmdRunStatus.Enable && RunStatus != CmdRunStatus.Valid)
                {
                    // Only commands whose RunStatus is Enable or Valid can be changed; any other
                    // status shows the not-modifiable message.
                    HsMessageBox.Show(ResourceUtility.LoadString("Strings.PlginTradecmd.MsgTheCmdCanNotBeModified"));
                    return;
                }
                // A modify already in progress is refused with the same message, so a second
                // dialog and request are not started.
                if (IsModifying)
                    {
                       HsMessageBox.Show(ResourceUtility.LoadString("Strings.PlginTradecmd.MsgTheCmdCanNotBeModified"));
                       return;
                  }
                // Collects one line per changed value for the confirmation dialog.
                StringBuilder tip = new StringBuilder();

                bool ischanged = false;

                // Uses exact double comparison, so any difference in value counts as a change.
                if (NewTriggerPrice != this.TriggerPrice)
                {
                    tip.AppendLine(string.Format(ResourceUtility.LoadString("Strings.PlginTradecmd.MsgModifyPrice1"), this.TriggerPrice, NewTriggerPrice));
                    ischanged = true;
                }
                if (NewPrice != this.OrderPrice)
                {
                    tip.AppendLine(string.Format(ResourceUtility.LoadString("Strings.PlginTradecmd.MsgModifyPrice2"), this.OrderPrice, NewPrice));//本报价格由OrderPrice改为NewPrice
                    ischanged = true;
                }
                if (NewVolume != this.OrderVolume)
                {
                    tip.AppendLine(string.Format(ResourceUtility.LoadString("Strings.PlginTradecmd.MsgModifyPrice3"), this.OrderVolume, NewVolume));
                    ischanged = true;
                }
                // With nothing changed there is no dialog and no request.
                if (!ischanged)
                {
                    return;
                }
                // The flag is set before the blocking dialog opens.
                this.IsModifying = true;
                // The dialog title is the strategy name followed by CmdId, and Yes is the default
                // button.
                if (HsMessageBox.Show(tip.ToString(), StrategyName + this.CmdId, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes)
                       == MessageBoxResult.Yes)
                {

                    // All three new values are sent together, whether or not each one changed.
                    TradeCmdParam tcp = new TradeCmdParam();

                    tcp.EntrustPrice = this.NewPrice;
                    tcp.EntrustAmount = this.NewVolume;
                    // Writes the new trigger price into the stored model before serialising, so
                    // the model holds the edited price before any server reply.
                    this.commContidionModel.ContingentPrice = this.NewTriggerPrice;
                    // Length and bytes come from the same model state, so TriggerExtraParamLen
                    // matches the serialised array length.
                    tcp.TriggerExtraParamLen = this.commContidionModel.CalculateSize();
                    tcp.TriggerExtraParam = this.commContidionModel.ToByteArray();
                    // The command's other extra parameters are passed through unchanged from
                    // OriginCmd.
                    tcp.ExtraParam = this.OriginCmd.ExtraParam;
                    tcp.ExtraParamLen = this.OriginCmd.ExtraParamLen;
                    // IsServer chooses the server-modify frame type; otherwise the client
                    // group-modify frame type is used.
                    if (IsServer)
                    {
                        CMDService.GetInstance().ModifyTradeCmd(TradeCmdFrameType.ServerRequestModify, "", CmdId, tcp);
                    }
                    else
                    {
                        CMDService.GetInstance().ModifyTradeCmd(TradeCmdFrameType.ClientRequestGroupModify, "", CmdId, tcp);
                    }
                }
                else
                {
                    // Declining restores the editable values to the committed ones, so the view
                    // shows the current order again.
                    this.NewPrice = this.OrderPrice;
                    this.NewTriggerPrice = this.TriggerPrice;
                    this.NewVolume = this.OrderVolume;
                    this.IsModifying = false;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged with the exception message, and the in-progress flag is
                // cleared.
                NLogger.LogSysError("修改条件单错误 " + ex.Message, "");
                this.IsModifying = false;
            }
            // Reached on every path that does not return early, including after a request is sent,
            // so IsModifying never waits for the server reply.
            this.IsModifying = false;
        }

        /// <summary>
        /// 新现在价格
        /// </summary>
        private Double _newPrice;
        /// <summary>
        /// Editable order price; Modify compares it with OrderPrice and sends it as EntrustPrice.
        /// </summary>
        public Double NewPrice
        {
            get
            {
                return this._newPrice;
            }
            set
            {
                this._newPrice = value;
                // Each setter in this class raises a change notification for its property after
                // storing the value.
                this.RaisePropertyChanged(() => NewPrice);
            }
        }

        /// <summary>
        /// 价格步长 3.28
        /// </summary>
        private double _priceStep;
        /// <summary>
        /// Filled from the snapshot's PriceStep, or 1.0 when there is no snapshot.
        /// </summary>
        public double PriceStep
        {
            get
            {
                return _priceStep;
            }
            set
            {
                this._priceStep = value;
                this.RaisePropertyChanged(() => PriceStep);
            }
        }

        /// <summary>
        /// 委托量步长 3.29
        /// </summary>
        private int _amountStep;
        /// <summary>
        /// Filled from the snapshot's SharesPerHand, or 1 when there is no snapshot.
        /// </summary>
        public int AmountStep
        {
            get
            {
                return _amountStep;
            }
            set
            {
                this._amountStep = value;
                this.RaisePropertyChanged(() => AmountStep);
            }
        }
        /// <summary>
        /// 3.30 显示的小数位数
        /// </summary>
        private int _decimalPlace;
        /// <summary>
        /// Kept separate from Digits, which the constructor fills from the snapshot.
        /// </summary>
        public int DecimalPlace
        {
            get { return _decimalPlace; }
            set { _decimalPlace = value; this.RaisePropertyChanged(() => DecimalPlace); }
        }
        /// <summary>
        /// 原始价格条件
        /// </summary>
        private Double _triggerPrice;
        /// <summary>
        /// Committed trigger price, taken from the last decoded ContingentPrice.
        /// </summary>
        public Double TriggerPrice
        {
            get
            {
                return this._triggerPrice;
            }
            set
            {
                this._triggerPrice = value;
                this.RaisePropertyChanged(() => TriggerPrice);
            }
        }

        /// <summary>
        /// 新现在价格条件
        /// </summary>
        private Double _newTriggerPrice;
        /// <summary>
        /// Editable trigger price; on confirmation it is written into the model's ContingentPrice
        /// before sending.
        /// </summary>
        public Double NewTriggerPrice
        {
            get
            {
                return this._newTriggerPrice;
            }
            set
            {
                this._newTriggerPrice = value;
                this.RaisePropertyChanged(() => NewTriggerPrice);
            }
        }

        /// <summary>
        /// 成交量
        /// </summary>
        private Double _newVolume;
        /// <summary>
        /// Editable volume; Modify compares it with OrderVolume and sends it as EntrustAmount.
        /// </summary>
        public Double NewVolume
        {
            get
            {
                return this._newVolume;
            }
            set
            {
                this._newVolume = value;
                this.RaisePropertyChanged(() => NewVolume);
            }
        }

        /// <summary>
        /// 整数位
        /// </summary>
        private int _digits;
        /// <summary>
        /// Filled from the snapshot's Digits, or 0 when there is no snapshot.
        /// </summary>
        public int Digits
        {
            get
            {
                return _digits;
            }
            set
            {
                this._digits = value;
                this.RaisePropertyChanged(() => Digits);
            }
        }
    }
}
