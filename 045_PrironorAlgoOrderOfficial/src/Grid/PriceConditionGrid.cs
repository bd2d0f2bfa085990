/*
 * Implements a price-triggered condition order: the settings for the trigger and for stop-loss and
 * take-profit live in bindable properties, and every setter raises PropertyChanged so the config
 * control tracks them. SetHQ supplies the market snapshot that Entrust depends on. Later
 * snapshots, a direction change or a change of SLType reseed the prices through setprice. Entrust
 * checks the request against the snapshot and CheckParameters, and may show a confirmation dialog.
 * It then serializes the settings into two protobuf blobs on a TradeCmdParam and submits a trade
 * command, run either on the client or on the server.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using Prironor.DataModel.Interface;
using Prironor.DataModel.Common;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Prironor.Log;
using Prironor.Common.Extend;
using Prironor.DataModel.Request;
using Prironor.DataModel.TradeCmd;
using Prironor.Business.Core.Services;
using Prironor.Common.Config;
using Prironor.CustomControls.Dialog;
using Prironor.Common.Converters;
using System.Windows;
using Prironor.Common.Utilities;
using Prironor.DataModel.Hq.Rsponse;
using Google.Protobuf;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Cmd.Services.Proto;

namespace Prironor.AlgoOrder.Official.Grid
{
    /// <summary>
    /// One instance holds the state of one algorithm order; each config control created through
    /// Config edits this same instance.
    /// </summary>
    public class PriceConditionGrid : IAlgoOrder, INotifyPropertyChanged
    {
        #region Private Fields

        private char _bs;
        /// <summary>
        /// Latest market snapshot; stays null until SetHQ receives a non-null one, and Entrust
        /// refuses to send while it is null. It supplies the minimum lot, the product code and the
        /// last price.
        /// </summary>
        private RspQryHQSnapshot _hq;
        private int overtick;
        private double _lossprice;
        private double _profitprice;
        /// <summary>
        /// Tick step backing StepPrice; the setter turns 0 into 1, so after construction it is
        /// never zero.
        /// </summary>
        private double _stepprice;

        private TimeType _timetype;
        private StopLossType _sltype;
        private BasePriceStopType _basetype;

        private bool _enableloss;
        private bool _enablepro;
        private bool _enablebase;

        /// <summary>
        /// Value for the moving stop; setprice seeds it with StepPrice when SLType is MOVE, and
        /// Entrust sends it as LossPriceFloat.
        /// </summary>
        private double _lbase;

        /// <summary>
        /// Comparison operator of the trigger, "&gt;" after Reset; Entrust turns it into a
        /// single-character code through ConvertExpress.
        /// </summary>
        private string _lastexpress;
        /// <summary>
        /// Trigger price compared against the last price; setprice seeds it from the snapshot's
        /// LastPx.
        /// </summary>
        private double _lastprice;
        #endregion

        #region Public Properties

        public string Group
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return "条件委托";
            }
        }
        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return ResourceUtility.LoadString("StrPriceCondition");
            }
        }
        /// <summary>
        /// A new control is built on every read, and all of them bind to this instance, so they
        /// share its settings.
        /// </summary>
        public System.Windows.Controls.UserControl Config
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return new PriceConditionConfig(this);
            }
        }
        /// <summary>
        /// Because this is always true, the confirmation text in Entrust always carries the
        /// server-run line.
        /// </summary>
        public bool IsSupportServer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
        }
        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RaisePropertyChanged(string propertyName)
        {
            // The null-conditional call makes raising safe when no handler is attached, for
            // example during construction.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region 下单
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Entrust<T>(T reqEntrust, UserBase user = null,bool isServerCmd = false)
        {
            ReqEntrustField req = reqEntrust as ReqEntrustField;
            if (req == null)
            {
                return false;
            }

            //检查下单参数
            try
            {
                // The checks run in order: a snapshot must exist, the minimum lot must be
                // positive, and the amount must be a whole multiple of it. Only then do the
                // algorithm-specific rules in CheckParameters run.
                if (null == _hq)
                {
                    NLogger.LogBusiError(req.EntrustCode + "行情数据无效，请更新行情 ", "");
                    return false;
                }

                int minValidAmount = _hq.MinLimitedAmount;//最小下单量
                // Rejecting a zero lot here also keeps the modulo below from dividing by zero.
                if (minValidAmount <= 0)
                {
                    NLogger.LogBusiError("行情数据无效，最小下单量小于0 ", "");
                    return false;
                }

                // Example: with a minimum of 5, an amount of 12 leaves 2 and is rejected, while 15
                // leaves 0 and passes.
                if (req.EntrustAmount % minValidAmount != 0)
                {
                    NLogger.LogBusiError("当前合约最小下单手数" + minValidAmount.ToString() + "手,请调整手数", "");
                    return false;
                }

                if (!CheckParameters(req))
                {
                    return false;
                }

                string strContent = "";
                // The dialog text is built only while this prompt flag is on; otherwise strContent
                // stays empty and the log line below carries just the name.
                if (ConfigManager.GetInstance().BizConfig.CombNewOrderPrompt)
                {
                    BusiType codeType = PublicDataService.GetInstance().GetCodeType(req.EntrustCode, req.ExchangeType);
                    string bs = EntrustConverter.GetBs(req.EntrustBs);
                    string hg = EntrustConverter.GetHedge(req.Hedge);
                    strContent += "    资金账号： " + req.FundAccount + "\r\n";
                    strContent += "    委托合约： " + req.EntrustCode + "\r\n    " + "买卖方向： " + bs + "\r\n";
                    if (req.Pt == PriceType.MARKET_PRICE)
                        strContent += "    委托价格： " + "市价" + "\r\n";
                    else
                        strContent += "    委托价格： " + req.EntrustPrice.ToString() + "\r\n";
                    // Option codes show only the amount. For other codes the open/close flag is
                    // shown too: 'A' uses the auto label, and any other flag is converted by
                    // EntrustConverter.
                    if (codeType != BusiType.Option_Code)
                    {
                        string kpText = "    开平标志： ";
                        string amountText = "    委托数量： ";
                        if (req.EntrustKp == 'A')
                        {
                            kpText += ResourceUtility.LoadString("StrAutoKp");
                            amountText += req.EntrustAmount.ToString();
                        }
                        else
                        {
                            kpText = kpText + EntrustConverter.GetKp(req.EntrustKp)?.ToString() + " ";
                            amountText = amountText + req.EntrustAmount.ToString() + " ";
                        }
                        strContent += kpText + "\r\n" + amountText + "\r\n";
                    }
                    else
                        strContent += "    委托数量： " + req.EntrustAmount.ToString() + "\r\n";

                    strContent += "    投保标志： " + hg + "\r\n";
                    // Renders the trigger as last price, then operator, then trigger price, for
                    // example "最新价 >3500".
                    strContent += "    触发表达式： " + " 最新价 " + LastExpress + LastPriceEx.ToString() + "\r\n";
                    strContent += "    有效时间： " + EnumConverter.GetDescriByEnumValue(timetype) + "\r\n";
                    if(SLType!= StopLossType.NULL)
                    {
                        strContent += "    止损止盈类型： " + EnumConverter.GetDescriByEnumValue(SLType) + "\r\n";
                        strContent += "       止损=" + LLossPrice.ToString()+"  止盈="+LProfitPrice.ToString() +"\r\n";
                    }
                    if (IsSupportServer)
                    {
                        if (isServerCmd)
                            strContent += "    服务器端运行: " + ResourceUtility.LoadString("StrYes");
                        else
                            strContent += "    服务器端运行: " + ResourceUtility.LoadString("StrNo");
                    }
                    MTOrderConfirmDialog confirmDialog = new MTOrderConfirmDialog("条件委托:" + Name + "算法，请核对下单信息：\r\n" + Application.Current.FindResource("TextBlock_DarkBlue").ToString(), strContent + "\r\n", "");
                    // A cancelled dialog aborts without sending anything. If confirmed with
                    // promptAgain cleared, the flag is switched off and saved, so later orders
                    // skip the dialog.
                    bool bRet = confirmDialog.ShowModal();
                    if (bRet)
                    {
                        if (!confirmDialog.promptAgain)
                        {
                            ConfigManager.GetInstance().BizConfig.CombNewOrderPrompt = false;
                            ConfigManager.GetInstance().SystemConfig.SaveSystemSetting();
                        }
                    }
                    else
                        return false;

                }

                // Line breaks and the dashed separator are stripped so the whole order summary
                // fits on one log line.
                NLogger.LogBusiBasic("统一条件委托算法:" + Name + "下单信息：" + strContent.Replace("\r\n", "").Replace("-----------------------------------------------------------------", ""), "");

                //下单流程
                //新增条件委托的参数
                TradeCmdParam tp = new TradeCmdParam();

                tp.UserID = null;

                tp.StrategyKey = "N_CONDITION";
                tp.ExecuteID = "500";

                tp.EntrustCode = req.EntrustCode;//委托代码
                tp.ExchangeType = req.ExchangeType;//市场代码
                tp.ProductID = _hq.HqTypeCode;//品种
                tp.EntrustPrice = req.EntrustPrice;//委托价格（对应合约最小限价单位）
                tp.EntrustBs = req.EntrustBs;//买卖方向：0：买，1：卖
                tp.EntrustKp = req.EntrustKp;//开平方向：’0＇开仓，’1’平仓，’2’强平，’3’平今，’4’平昨，’A’多开，’B’多平，’C’空开，’D'空平
                tp.HedgeType = req.Hedge;//投保标志
                tp.EntrustAmount = req.EntrustAmount;//委托数量
                tp.CombiNo = req.CombiNo;
                tp.ProdAccount = req.ProdAccount;//产品账户
                tp.TraderId = req.TraderId;//交易ID

                tp.TriggerID = "501";//触发元素ID

                tp.AccountID = req.FundAccount;//账户ID
                tp.Password = req.Password;//交易密码
                tp.OperatorID = req.OperatorNo;//操作员

                // Protobuf message of the trigger and stop settings; each code field is a short
                // string written as a UTF-8 ByteString.
                CommContidionModel ContidionParam = new CommContidionModel();
                
                //条件委托扩展字段
                ContidionParam.ContingentConditionType = ByteString.CopyFromUtf8("I");//触发条件类型 I：立即
                ContidionParam.ContingentPriceType = ByteString.CopyFromUtf8("1");//触发价格类型 1：最新价；2：买一价；3：卖一价；4：买卖价；5：昨收价
                // Example: a LastExpress of ">=" is sent as "I", and "<" as "L".
                ContidionParam.ContingentType = ByteString.CopyFromUtf8(ConvertExpress(LastExpress));

                ContidionParam.ContingentPrice = LastPriceEx;
                ContidionParam.ContingentTimes = 1;
                // A market order with EntrustBs '1' uses code "5", any other market order uses
                // "2", and a limit order uses "1", which follows the base price.
                if( req.Pt == PriceType.MARKET_PRICE)
                {
                    if(req.EntrustBs=='1')
                        ContidionParam.FutuEntrustPriceType = ByteString.CopyFromUtf8("5");//委托价格类型 1：使用基准价格；2：使用最新价；3：使用买一价；4：使用对手方1档价（卖价）；5：使用卖一价；6：使用对手方1档价（买价）
                    else
                        ContidionParam.FutuEntrustPriceType = ByteString.CopyFromUtf8("2");
                }else
                    ContidionParam.FutuEntrustPriceType = ByteString.CopyFromUtf8("1");

                ContidionParam.PirceFloatTicks = 0;//价格偏移  普通的委托价格，按浮点值计算
                ContidionParam.ActiveDate = 29991212;// 有效期限
                ContidionParam.StopLossPrice = LLossPrice;//止损价格
                ContidionParam.StopProfitPrice = LProfitPrice;//止盈价格

                // LAST maps to "1" and ENTRUST to "I"; any other BaseType falls back to "1", the
                // same as LAST.
                switch (BaseType)
                {
                    case BasePriceStopType.LAST://最新价
                        {
                            ContidionParam.LossBaseType = ByteString.CopyFromUtf8("1");
                            break;
                        }
                    case BasePriceStopType.ENTRUST://开仓委托价
                        {
                            ContidionParam.LossBaseType = ByteString.CopyFromUtf8("I");
                            break;
                        }
                    default:
                        {
                            ContidionParam.LossBaseType = ByteString.CopyFromUtf8("1");
                            break;
                        }
                }
                ContidionParam.LossPriceFloat = LBasePrice;//止损价格基价
                ContidionParam.LossPriceType = ByteString.CopyFromUtf8("1");//止损下单价格类型 1：跟随基准价格；2：使用最新价；3：使用买一价；4：使用对手放1档价（卖价）；5：使用卖一价；6：使用对手方1档价（买价）
                ContidionParam.LossTimes = 1;//止损下单次数
                ContidionParam.ProfitPriceType = ByteString.CopyFromUtf8("1");//止盈下单价格类型
                ContidionParam.ProfitTimes = 1;//止盈下单次数
                ContidionParam.ClosePriceType = ByteString.CopyFromUtf8("2");//策略平仓下单价格类型

                ContidionParam.PriceFloatTicks = 0;//止损止盈平仓价格类型为跟随最新价时的价差偏移

                // Starts at "1", the no-stop code, and keeps it whenever no branch below assigns.
                // NORMAL yields "I" for both legs, "L" for profit only and "2" for loss only. OCO
                // yields "5", "M" or "Z" in the same order, and MOVE always yields "4".
                string entflag = "1";

                switch (SLType)
                {
                    case StopLossType.NULL://无止损无止盈
                        {
                            entflag = "1";
                            break;
                        }
                    case StopLossType.NORMAL://普通止损止盈
                        {
                            // A leg counts only when it is enabled and its price is above 0.
                            // Example: NORMAL with profit enabled at 12 and loss disabled gives
                            // "L". A negative price gets past the zero checks in CheckParameters
                            // but fails here, so the flag stays "1".
                            if (EnableProfit && EnableLoss && LProfitPrice > 0 && LLossPrice > 0)
                                entflag = "I";
                            else if (EnableProfit && LProfitPrice > 0)
                                entflag = "L";
                            else if (EnableLoss && LLossPrice > 0)
                                entflag = "2";

                            break;
                        }
                    case StopLossType.OCO://止损取消止盈,止盈取消止损
                        {
                            if (EnableProfit && EnableLoss && LProfitPrice > 0 && LLossPrice > 0)
                                entflag = "5";
                            else if (EnableProfit && LProfitPrice > 0)
                                entflag = "M";
                            else if (EnableLoss && LLossPrice > 0)
                                entflag = "Z";
                            break;
                        }
                        
                    case StopLossType.MOVE://移动止损
                        {
                            entflag = "4";
                            break;
                        }
                    default:
                        {
                            entflag = "1";
                            break;
                        }
                }

                ContidionParam.StopEntrustFlag = ByteString.CopyFromUtf8(entflag);

                 // Serializes into a buffer of exactly CalculateSize bytes, and its length is
                 // stored next to it so the receiver knows the blob size.
                 int extParamLen = ContidionParam.CalculateSize();
                 byte[] extParam = new byte[extParamLen];
                 ContidionParam.WriteTo(new CodedOutputStream(extParam));

                tp.TriggerExtraParamLen = extParamLen;
                tp.TriggerExtraParam = extParam;
               

                // One order model of each kind goes into OrderModel. The UFX model carries only
                // price, amount and hedge; its other fields are empty strings or -1.
                OrderModel om = new OrderModel();
                UfxOrderModel uufx = new UfxOrderModel();
                InsApiOrderModel InsApiModel = new InsApiOrderModel();
                InsApiModel.AccountID = ByteString.CopyFromUtf8(req.OperatorNo);
                InsApiModel.Direction = ByteString.CopyFromUtf8(req.EntrustBs.ToString());
                InsApiModel.ExchangeID = ByteString.CopyFromUtf8(req.ExchangeType);
                InsApiModel.HedgeType = ByteString.CopyFromUtf8(req.Hedge.ToString());
                InsApiModel.InstrumentID = ByteString.CopyFromUtf8(req.EntrustCode);
                InsApiModel.MinVolume = 0;
                InsApiModel.OffsetFlag = ByteString.CopyFromUtf8(req.EntrustKp.ToString());
                InsApiModel.OrderCommand = 0;
                InsApiModel.OrderPrice = req.EntrustPrice;
                InsApiModel.OrderVolume = req.EntrustAmount;
                // The serialized order model receives the decrypted password, while tp.Password
                // keeps req.Password as received.
                InsApiModel.PassWord = ByteString.CopyFromUtf8(Util.Decrypt(req.Password));
                InsApiModel.SpringPrice = 0;
                InsApiModel.SwapOrderFlag = ByteString.CopyFromUtf8("");
                InsApiModel.TolerAbiliby = 0;
                InsApiModel.PriceIndex = 0;
                InsApiModel.IsEnablePriceIndex = false;

                InsApiModel.TimeIndex = 3;
                InsApiModel.IsEnableTimeIndex = true;
                InsApiModel.TrackPriceType = ByteString.CopyFromUtf8("I");

                uufx.FutuEntrustPrice = req.EntrustPrice;
                uufx.EntrustAmount = req.EntrustAmount;
                uufx.ArbitCode = ByteString.CopyFromUtf8("");
                uufx.BranchNo = -1;
                uufx.ClientId = ByteString.CopyFromUtf8("");
                uufx.EntrustBs = ByteString.CopyFromUtf8("");
                uufx.EntrustOccasion = ByteString.CopyFromUtf8("");
                uufx.EntrustProp = ByteString.CopyFromUtf8("");
                uufx.FexMinVolume = -1;
                uufx.FundAccount = ByteString.CopyFromUtf8("");
                uufx.FutuCode = ByteString.CopyFromUtf8("");
                uufx.FutuExchType = ByteString.CopyFromUtf8("");
                uufx.FuturesAccount = ByteString.CopyFromUtf8("");
                uufx.FuturesDirection = ByteString.CopyFromUtf8("");
                uufx.HedgeType = ByteString.CopyFromUtf8(req.Hedge.ToString());
                uufx.OpBranchNo = ByteString.CopyFromUtf8("");
                uufx.OpEntrustWay = ByteString.CopyFromUtf8("");
                uufx.OpStation = ByteString.CopyFromUtf8("");
                uufx.Password = ByteString.CopyFromUtf8("");
                uufx.SpringPrice = -1;
                uufx.TimeCondition = ByteString.CopyFromUtf8("");
                uufx.ValidDate = -1;
                uufx.VolumeCondition = ByteString.CopyFromUtf8("");
                uufx.WeaveType = ByteString.CopyFromUtf8("");
                uufx.SecondCode = ByteString.CopyFromUtf8("");
                om.UfxOrder.Add(uufx);
                om.InsApiOrder.Add(InsApiModel);

                // The two variables are reused for the second blob; tp already holds the first
                // array, and a new array is allocated here, so the trigger blob is left untouched.
                extParamLen = om.CalculateSize();
                extParam = new byte[extParamLen];
                om.WriteTo(new CodedOutputStream(extParam));
                tp.ExtraParamLen = extParamLen;
                tp.ExtraParam = extParam;

                int ret = 0;
                // The frame type alone decides between server-side and client-side running; both
                // calls pass the same parameters and the current operator number.
                if (isServerCmd)
                {
                    ret = CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.SVR_N_CONDITION, ClientService.GetInstance().CurOperatorNo, tp, true, 0);
                }
                else
                {
                    ret = CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.N_CONDITION, ClientService.GetInstance().CurOperatorNo, tp, true, 0);
                }

                // Any non-zero result counts as a failure and is logged with its code.
                if (ret != 0)
                {
                    NLogger.LogBusiError("条件委托即时下单失败，错误码：" + ret.ToString(), "");
                    return false;
                }
            }
            catch (Exception ec)
            {
                NLogger.LogBusiError(ec.Message, "");
                return false;
            }
            return true;
        }
        #endregion

        #region 参数设置
        //策略摘要
        public string Brief
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Builds the one-line summary from the settings. With no stop type it is the
                // trigger price; with MOVE it is a step label joined with LBasePrice, such as
                // "label/2". Otherwise it is "3490/3520" when both legs are enabled, or the single
                // enabled price.
                string ret = "";
                if(SLType != StopLossType.NULL)
                {
                    if (SLType == StopLossType.MOVE)//移动止损
                    {
                        if (BaseType == BasePriceStopType.LAST)//基价为最新价
                        {
                            ret = string.Join("/", new[] { ResourceUtility.LoadString("StrStep") });
                        }
                        else
                        {
                            ret = string.Join("/", new[] { ResourceUtility.LoadString("StrProfitStep") });
                        }
                        ret = string.Join("/", new Object[] { ret,LBasePrice});
                    }
                    else
                    {
                        if (EnableLoss && EnableProfit)
                        {
                            ret = ret + LLossPrice.ToString() + "/" + LProfitPrice.ToString();

                        }
                        else if (EnableLoss)
                        {
                            ret += LLossPrice.ToString();
                        }
                        else if (EnableProfit)
                        {
                            ret += LProfitPrice.ToString();
                        }
                    }
                }
                else
                {
                    ret += LastPriceEx.ToString();
                }
                return ret;
            }
        }
        /// <summary>
        /// Returns false and logs a reason at the first rule broken. NORMAL and OCO need at least
        /// one enabled leg, and each enabled leg needs a non-zero price. Any stop type requires
        /// EntrustKp '1'. OCO additionally checks each price against the entrust price.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CheckParameters(ReqEntrustField req)
        {
            #region
            if (SLType != StopLossType.NULL && SLType != StopLossType.MOVE && !EnableProfit && !EnableLoss)
            {
                NLogger.LogBusiError("请选择止损或止盈条件后下单", "");
                return false;
            }

            if (SLType != StopLossType.NULL && SLType != StopLossType.MOVE)
            {
                if (EnableProfit && LProfitPrice == 0)
                {
                    NLogger.LogBusiError("已启用止盈单，请填写止盈价格", "");
                    return false;
                }

                if (EnableLoss && LLossPrice == 0)
                {
                    NLogger.LogBusiError("已启用止损单，请填写止损价格", "");
                    return false;
                }
            }

            if (SLType != StopLossType.NULL)
            {
                if (req.EntrustKp != '1')
                {
                    NLogger.LogBusiError("止损止盈委托仅支持平仓/平今/平昨开平仓标记", "");
                    return false;
                }
            }


            // Example with EntrustBs '1' and entrust price 3500: a profit of 3480 fails because it
            // is not above 3500, while 3520 passes; a loss must then be below 3500. For any other
            // EntrustBs both comparisons are reversed.
            if (SLType == StopLossType.OCO)
            {
                if (EnableProfit && LProfitPrice > 0)
                {
                    if (req.EntrustBs == '1')
                    {
                        if (LProfitPrice <= req.EntrustPrice)
                        {
                            NLogger.LogBusiError("止盈点设置有误，开仓方向为买，止盈点需要高于委托价格", "");
                            return false;
                        }
                    }
                    else
                    {
                        if (LProfitPrice >= req.EntrustPrice)
                        {
                            NLogger.LogBusiError("止盈点设置有误，开仓方向为卖，止盈点需要低于委托价格", "");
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
                            NLogger.LogBusiError("止损点设置有误，开仓方向为买，止损点需要低于委托价格", "");
                            return false;
                        }
                    }
                    else
                    {
                        if (LLossPrice <= req.EntrustPrice)
                        {
                            NLogger.LogBusiError("止损点设置有误，开仓方向为卖，止损点需要高于委托价格", "");
                            return false;
                        }
                    }
                }
            }
            #endregion

            return true;
        }
        //触发条件要根据柜台要求进行转换
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string ConvertExpress(string ex)
        {
            // Only ">", ">=", "<" and "<=" are mapped, to "1", "I", "L" and "2"; any other string,
            // including null, is returned unchanged.
            string ret = ex;
            switch (ex)
            {
                case ">":
                    {
                        ret = "1";
                        break;
                    }
                case ">=":
                    {
                        ret = "I";
                        break;
                    }
                case "<":
                    {
                        ret = "L";
                        break;
                    }
                case "<=":
                    {
                        ret = "2";
                        break;
                    }
                default:
                    {

                        break;
                    }
            }
            return ret;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PriceConditionGrid()
        {
            // Reset runs after the direction is set; its property writes do not reseed prices from
            // a snapshot yet, because _hq is still null.
            _bs = '1';
            Reset();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reset()
        {
            // Reset restores the trigger and stop settings but leaves BaseType, LBasePrice and the
            // stored snapshot as they are. Setting SLType runs setprice only when the value
            // actually changes.
            LLossPrice = 0;
            StepPrice = 1.0;
            LProfitPrice = 0;
            LastExpress = ">";
            OverTick = 0;
            LastPriceEx = 0;
            EnableLoss = false;
            EnableProfit = false;
            EnableBase = false;
            SLType = StopLossType.NULL;
            timetype = TimeType.NULL;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetHQ(RspQryHQSnapshot hq)
        {
            // A null snapshot is ignored entirely. The first snapshot is only stored, while each
            // later one is stored and then reseeds through setprice, overwriting any trigger and
            // stop prices entered meanwhile.
            if (null == hq)
                return;

            if (null != hq)
            {
                // A tick step of 0 in the snapshot becomes 1 through the StepPrice setter.
                StepPrice = hq.PriceStep;
            }

            if (null != _hq && null != hq)
            {
                _hq = hq;
                setprice();
            }
            _hq = hq;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setprice()
        {
            // Does nothing until a snapshot exists; otherwise it clears both stop prices and sets
            // the trigger to the last price before applying the per-type defaults below.
            if (null == _hq)
                return;

            LLossPrice = 0;
            LProfitPrice = 0;

            LastPriceEx = _hq.LastPx;
            
            // NULL disables every leg. MOVE sets the base to one tick. NORMAL puts both stops at
            // three ticks, for example 0.2 becomes 0.6, and any other type, such as OCO, puts both
            // at the last price.
            if (SLType == StopLossType.NULL)
            {
                EnableLoss = false;
                EnableProfit = false;
                EnableBase = false;
            }
            else if (SLType == StopLossType.MOVE)
            {
                LBasePrice = StepPrice;
            }
            else if(SLType == StopLossType.NORMAL)
            {
                LLossPrice = StepPrice*3;
                LProfitPrice = StepPrice*3;
            }
            else
            {
                LLossPrice = _hq.LastPx;
                LProfitPrice = _hq.LastPx;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetDirection(char entrustBs)
        {
            // Changing the direction also reseeds every price from the current snapshot.
            _bs = entrustBs;
            setprice();
        }
        #endregion

        #region Public Properties
        public int OverTick
        {
            get
            {
                return overtick;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                overtick = value;
                RaisePropertyChanged("OverTick");
            }
        }

        public TimeType timetype
        {
            get
            {
                return _timetype;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _timetype = value;
                RaisePropertyChanged("timetype");
            }
        }

        public StopLossType SLType
        {
            get
            {
                return _sltype;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The value is compared first, so re-selecting the same type keeps the entered
                // prices; a real change reseeds them through setprice.
                if (_sltype != value)
                {
                    _sltype = value;
                    RaisePropertyChanged("SLType");
                    setprice();
                }
            }
        }

        public BasePriceStopType BaseType
        {
            get
            {
                return _basetype;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Unlike SLType, a change here does not reseed any price.
                if (_basetype != value)
                {
                    _basetype = value;
                    RaisePropertyChanged("BaseType");
                }
            }
        }

        public double LProfitPrice
        {
            get
            {
                return _profitprice;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _profitprice = value;
                RaisePropertyChanged("LProfitPrice");
            }
        }

        public double LLossPrice
        {
            get
            {
                return _lossprice;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _lossprice = value;
                RaisePropertyChanged("LLossPrice");
            }
        }

        public double StepPrice
        {
            get
            {
                return _stepprice;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Coercing 0 to 1 keeps the tick-based defaults in setprice from collapsing to
                // zero; with a step of 1, NORMAL stops become 3.
                if (value == 0)
                    _stepprice = 1;
                else
                    _stepprice = value;
                RaisePropertyChanged("StepPrice");
            }
        }

        public bool EnableLoss
        {
            get
            {
                return _enableloss;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _enableloss = value;
                RaisePropertyChanged("EnableLoss");
            }
        }

        public bool EnableProfit
        {
            get
            {
                return _enablepro;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _enablepro = value;
                RaisePropertyChanged("EnableProfit");
            }
        }

        public bool EnableBase
        {
            get
            {
                return _enablebase;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _enablebase = value;
                RaisePropertyChanged("EnableBase");
            }
        }

        public double LBasePrice
        {
            get
            {
                return _lbase;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _lbase = value;
                RaisePropertyChanged("LBasePrice");
            }
        }

        /// <summary>
        /// Expected to hold one of the four operators that ConvertExpress maps; anything else is
        /// sent as written.
        /// </summary>
        public string LastExpress
        {
            get
            {
                return _lastexpress;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _lastexpress = value;
                RaisePropertyChanged("LastExpress");
            }
        }

        /// <summary>
        /// Sent as ContingentPrice in Entrust and shown by Brief when no stop type is selected.
        /// </summary>
        public double LastPriceEx
        {
            get
            {
                return _lastprice;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _lastprice = value;
                RaisePropertyChanged("LastPriceEx");
            }
        }
        #endregion

        public string Link { get { return null; } }

        public int Order
        {
            get
            {
                return 2;
            }
        }
    }

}
