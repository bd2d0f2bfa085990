/*
 * Implements a time-weighted algorithm order: it holds the slicing parameters (per-slice amount,
 * order interval, retry interval, start and end time) as bindable properties, and Entrust turns an
 * entrust request into a trade command. Entrust checks the request against the quote snapshot
 * stored by SetHQ. When the prompt setting is on, it shows a confirmation dialog with option-risk
 * warnings. It then packs the parameters into a protobuf message and submits it. SetHQ must run
 * before Entrust, because the snapshot supplies the minimum lot and product code. Config builds a
 * view bound to this same instance, so edits there change the values Entrust reads.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;
using Prironor.DataModel.Attributes;
using Prironor.DataModel.Common;
using Google.Protobuf;
using Prironor.Business.Core.Services;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Cmd.Services.Proto;
using Prironor.Common.Converters;
using Prironor.Common.Extend;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Interface;
using Prironor.DataModel.Request;
using Prironor.DataModel.TradeCmd;
using System.Windows;
using Prironor.Common.Public;
using System.Globalization;
using System.Linq;
using Prironor.Common.Utilities;
using Prironor.Common.Config;
using Prironor.Log;
using Prironor.CustomControls.Dialog;
using System.Xml.Serialization;

namespace Prironor.AlgoOrder.Official.Twap
{
    public class TwapOrder : IAlgoOrder, INotifyPropertyChanged
    {

        /// <summary>
        /// 策略组(标识策略列表标题)
        /// </summary>
        public string Group
        {
            get { return "算法策略委托"; }
        }

        /// <summary>
        /// 策略名称
        /// </summary>
        public string Name
        {
            get { return "时间加权平均价格"; }
        }

        /// <summary>
        /// 策略配置界面
        /// </summary>
        public UserControl Config
        {
            // Each read creates a new view, but every view is bound to this one instance, so all
            // of them share its state.
            get { return new TwapConfig(this); }
        }

        /// <summary>
        /// 是否支持向服务器发送
        /// </summary>
        public bool IsSupportServer
        {
            get { return false; }
        }

        /// <summary>
        /// 说明连接
        /// </summary>
        public string Link
        {
            get { return "http://www.vendor.example/"; }
        }

        /// <summary>
        /// 向模块层发送委托
        /// </summary>
        public bool Entrust<T>(T reqEntrust, UserBase user=null, bool isServerCmd=false)
        {
            // Only ReqEntrustField requests are handled; a request of any other type returns false
            // without logging.
            var entrust = reqEntrust as ReqEntrustField;
            if (entrust == null)
            {
                return false;
            }
            if (_currentHQ == null)
            {
                NLogger.LogBusiError(entrust.EntrustCode + "合约行情信息未找到，无法发送");
                return false;
            }
            // The amount must be a whole multiple of the snapshot's minimum lot: with a lot of
            // 100, an amount of 250 leaves 50 and is rejected, while 300 passes.
            int minOrder = _currentHQ.MinLimitedAmount;
            // A lot of zero or less is rejected here, so the modulo below never divides by zero.
            if (minOrder <= 0)
            {
                NLogger.LogBusiError("委托最小量小于0");
                return false;
            }
            if (entrust.EntrustAmount % minOrder != 0)
            {
                NLogger.LogBusiError("委托数量非" + minOrder.ToString() + "整数倍");
                return false;
            }

            // Failures from the dialog, the quote lookups, serialization or submission are caught
            // here, logged by message and returned as false.
            try
            {
                // When the prompt setting is off, conf stays empty, so the log entry below records
                // no order details.
                string conf = "";

                if (ConfigManager.GetInstance().BizConfig.CombNewOrderPrompt)
                {
                    var type = PublicDataService.GetInstance().GetCodeType(entrust.EntrustCode, entrust.ExchangeType);

                    var strBuy = EntrustConverter.GetBs(entrust.EntrustBs);
                    var strHedge = EntrustConverter.GetHedge(entrust.Hedge);

                    conf += $"{ResourceUtility.LoadString("账户")}: {entrust.FundAccount}\r\n"; 
                    conf += $"{ResourceUtility.LoadString("合约")}: {entrust.EntrustCode}\r\n"; 
                    conf += $"{ResourceUtility.LoadString("买卖")}: {strBuy}\r\n";

                    if (type != BusiType.Option)
                    {
                        var strKP = ResourceUtility.LoadString("开平")  + ": ";
                        var strAmount = ResourceUtility.LoadString("数量")  + ": ";

                        // 'A' marks automatic open/close, so fixed text is shown instead of a
                        // converted value, and no trailing padding is added.
                        if (entrust.EntrustKp == 'A')
                        {
                            strKP +=  ResourceUtility.LoadString("自动");
                            strAmount +=  entrust.EntrustAmount.ToString();
                        }
                        else
                        {
                            strKP += EntrustConverter.GetKp(entrust.EntrustKp)?.ToString() + "   ";
                            strAmount += entrust.EntrustAmount.ToString() + "   ";
                        }
                        conf +=strKP + "\r\n" + strAmount +"\r\n";
                    }
                    else
                    {
                        conf += ResourceUtility.LoadString("数量")  + ": " + entrust.EntrustAmount.ToString() + "\r\n";
                    }
                    conf += ResourceUtility.LoadString("投保")  + ": " + strHedge + "\r\n";
                    // The slicing parameters are listed as well, so the user confirms the exact
                    // values that go into the command.
                    conf += ResourceUtility.LoadString("下单单笔数量")  + ": " + OrderAmount.ToString() + "\r\n";
                    conf += ResourceUtility.LoadString("委托间隔")  + ": " + OrderInterval.ToString() + "\r\n";
                    conf += ResourceUtility.LoadString("重试间隔")  + ": " + RetryInterval.ToString() + "\r\n";
                    conf += ResourceUtility.LoadString("开始时间")  + ": " + StartTime.ToString("HH:mm:ss") + "\r\n";
                    conf += ResourceUtility.LoadString("结束时间")  + ": " + EndTime.ToString("HH:mm:ss");

                    string strwarn2 = "";

                    // ETF期权到期风险提示
                    double hedgeRatio = 0.0;
                    if (type == BusiType.Option)
                    {
                        var contractHQ = PublicDataService.GetInstance().GetLastHQ(entrust.EntrustCode, entrust.ExchangeType);
                        // The trade date is parsed as yyyyMMdd, moved seven days ahead and turned
                        // back into a yyyyMMdd integer, so exercise dates in the same form compare
                        // in date order.
                        var minDate =  DateTime.ParseExact(PBoxContext.TradeDate.ToString(), "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture);
                        var dateCompare = Convert.ToInt32(minDate.AddDays(7).ToString("yyyyMMdd"));
                        // ExeEndDate is checked first; ExeDate is reported only when ExeEndDate
                        // falls outside the seven-day window.
                        if (contractHQ.ExeEndDate <= dateCompare)
                        {
                            strwarn2 += ResourceUtility.LoadString("该合约期权行权日为: ") + contractHQ.ExeEndDate.ToString() + "\r\n";
                        }
                        else if (contractHQ.ExeDate <= dateCompare)
                        {
                            strwarn2 += ResourceUtility.LoadString("该合约期权行权日为: ") + contractHQ.ExeDate.ToString() + "\r\n";
                        }

                        // Any update status other than 'M' is shown as its raw character.
                        if (contractHQ.OptionUpdatedStatus != 'M')
                        {
                            strwarn2 += ResourceUtility.LoadString("该合约为") + contractHQ.OptionUpdatedStatus.ToString() + "\r\n"; 
                        }

                        // A '0' in TradeStatus selects the first suspension label; otherwise the
                        // '1' selects the second label, so '0' wins when both are present.
                        if (contractHQ.TradeStatus != null && (contractHQ.TradeStatus.Contains('0') ||
                            contractHQ.TradeStatus.Contains('1')))
                        {
                            strwarn2 += ResourceUtility.LoadString("该合约期权已经") + (contractHQ.TradeStatus.Contains('0') ? ResourceUtility.LoadString("停牌") : ResourceUtility.LoadString("停市")) + "\r\n"; 
                        }

                        var underlyingHq = PublicDataService.GetInstance().GetLastHQ(contractHQ.UnderlyingCode, entrust.ExchangeType);
                        // The ratio is computed only when the underlying quote exists and has a
                        // nonzero last price; otherwise it stays 0 and no percentage warning is
                        // added.
                        if (underlyingHq != null&&underlyingHq.LastPx != 0.0)
                        {
                            if (contractHQ.GetOptionType() == OptionType.Call)
                            {
                                     // Call: the share by which the exercise price exceeds the
                                     // underlying price, floored at 0. For example, exercise 3.0
                                     // and last 2.4 give 0.6/3.0 = 0.2, shown as 20.
                                     hedgeRatio = Math.Max((contractHQ.ExePrice-underlyingHq.LastPx)/contractHQ.ExePrice,0);
                            }
                            else if(contractHQ.GetOptionType()  == OptionType.Put)
                            {
                                // Put: the same measure in the other direction, the share by which
                                // the underlying price exceeds the exercise price, floored at 0.
                                hedgeRatio = Math.Max((underlyingHq.LastPx - contractHQ.ExePrice)/contractHQ.ExePrice,0);

                            }
                        }
                    }

                    // Truncates to a whole percentage, so 0.299 becomes 29.
                    var intHedgeRatio = (int)(hedgeRatio*100);

                    // Ratios of 30 and above use the first label, ratios from 1 to 29 use the
                    // second, and 0 adds nothing.
                    if (intHedgeRatio >= 30)
                    {
                        strwarn2 +=$"{string.Format("该合约期权已{0}{1}", ResourceUtility.LoadString("虚值"), string.Format(ResourceUtility.LoadString("幅度{0}%"), intHedgeRatio))}";

                    }
                    else if (intHedgeRatio > 0)
                    {
                        strwarn2 += $"{string.Format("该合约期权已{0}{1}", ResourceUtility.LoadString("深度虚值"), string.Format(ResourceUtility.LoadString("幅度{0}%"), intHedgeRatio))}"; 

                    }
                    // Cancelling the dialog returns false before any command is built.
                    var form = new MTOrderConfirmDialog("确认提交组合[" + Name + "]"  + Application.Current.FindResource("CaptionThird").ToString(), conf + "\r\n", strwarn2);
                    if (!form.ShowModal())
                        return false;

                    // If the user clears the prompt-again option, the shared setting is turned off
                    // and system settings are saved, so later Entrust calls skip the dialog and
                    // the warnings.
                    if (!form.promptAgain)
                    {
                        ConfigManager.GetInstance().BizConfig.CombNewOrderPrompt = false;
                        ConfigManager.GetInstance().SystemConfig.SaveSystemSetting();
                    }
                }

                
                NLogger.LogBusiBasic("用户确认提交组合[" + Name + "]委托:" + conf.Replace("\r\n", ", ").Replace("\t", ""));
                
                if (StartTime > EndTime)
                {
                    EndTime.AddDays(1);
                }

                // The command copies the request fields. ProductID comes from the stored snapshot,
                // StrategyKey names the strategy, and ExecuteID and TriggerID are left empty.
                var param = new TradeCmdParam();
                param.OperatorID = entrust.OperatorNo;
                param.AccountID = entrust.FundAccount;
                param.Password = entrust.Password;
                param.StrategyKey = "TwapOrder";
                param.ExecuteID = "";
                param.EntrustCode = entrust.EntrustCode;
                param.ExchangeType = entrust.ExchangeType;
                param.ProductID = _currentHQ.HqTypeCode;
                param.EntrustBs = entrust.EntrustBs;
                param.EntrustKp = entrust.EntrustKp;
                param.HedgeType = entrust.Hedge;
                param.EntrustAmount = entrust.EntrustAmount;
                // 期货组合 新增组合编号
                param.CombiNo = entrust.CombiNo;
                param.ProdAccount = entrust.ProdAccount;
                param.TraderId = entrust.TraderId;
                param.TriggerID = "";
                // The algorithm parameters travel as a protobuf message in count mode, with the
                // times converted by Util.TimeToLong.
                var model = new TwapOrderModelProto();
                model.Mode = OrderMode.Count;         // 下单模式
                model.OrderAmount = OrderAmount;				// 单笔下单量
                model.OrderInterval = OrderInterval;			// 委托间隔
                model.RetryInterval = RetryInterval;			// 重试间隔
                model.StartTime = Util.TimeToLong(StartTime);				// 开始时间
                model.EndTime = Util.TimeToLong(EndTime);					// 结束时间

                // The buffer is sized exactly to the message's computed size, so WriteTo fills it
                // completely and ExtraParamLen matches the array length.
                var altOrderSendFieldSize = model.CalculateSize();
                byte[] extraParam = new byte[altOrderSendFieldSize];
                var outputStream = new CodedOutputStream(extraParam);
                model.WriteTo(outputStream);
                param.ExtraParamLen = altOrderSendFieldSize;
                param.ExtraParam = extraParam;

                // Any nonzero return code counts as failure and is logged with the code; true is
                // returned only after a zero result.
                int rtn = CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.TwapOrder, ClientService.GetInstance().CurOperatorNo, param, true, 0);
                if (rtn != 0)
                {
                    NLogger.LogBusiError("提交组合申委托失败,错误码:" + rtn.ToString());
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
        /// Raises PropertyChanged for the given name so the bound view refreshes; nothing happens
        /// when no handler is attached.
        /// </summary>
        public void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// New instances start with the same defaults that Reset applies.
        /// </summary>
        public TwapOrder()
        {
            Reset();
        }

        /// <summary>
        /// 重置
        /// </summary>
        public void Reset()
        {
            // Defaults are a slice amount of 1 and intervals of 6 and 12. The start time is now
            // and the end time is the next midnight, so at 14:30 the window runs from 14:30 until
            // 00:00 of the following day.
            OrderAmount = 1;
            OrderInterval = 6;			// 委托间隔
            RetryInterval = 12;			// 重试间隔
            StartTime = DateTime.Now;
            EndTime = DateTime.Now.Date.AddDays(1);
        }

        // 当前合约信息
        private RspQryHQSnapshot _currentHQ;
        
        /// <summary>
        /// 设置合约信息
        /// </summary>
        /// <param name="hq"></param>
        public void SetHQ(RspQryHQSnapshot hq)
        {
            // The stored snapshot is replaced on each call and read by Entrust for the minimum lot
            // and the product code.
            _currentHQ = hq;
        }
        
        /// <summary>
        /// 设置买卖方向
        /// </summary>
        public void SetDirection(char entrustBs)
        {

        }

        /// <summary>
        /// 单笔下单量
        /// </summary>
        [AlgoParam]
        public int OrderAmount
        {
            get { return _orderAmount; }
            set
            {
                // The change notice is raised on every set, even when the value is unchanged.
                _orderAmount = value;
                RaisePropertyChanged("OrderAmount");
            }
        }

        /// <summary>
        /// 委托间隔
        /// </summary>
        [AlgoParam]
        public int OrderInterval
        {
            get { return _orderInterval; }
            set
            {
                _orderInterval = value;
                RaisePropertyChanged("OrderInterval");
            }
        }
        
        /// <summary>
        /// 重试间隔
        /// </summary>
        [AlgoParam]
        public int RetryInterval
        {
            get { return _retryInterval; }
            set
            {
                _retryInterval = value;
                RaisePropertyChanged("RetryInterval");
            }
        }

        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime StartTime
        {
            get { return _startTime; }
            set
            {
                _startTime = value;
                RaisePropertyChanged("StartTime");
            }
        }

        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime EndTime
        {
            get { return _endTime; }
            set
            {
                _endTime = value;
                RaisePropertyChanged("EndTime");
            }
        }


        /// <summary>
        /// Joins the three integer parameters with commas; the defaults give "1, 6, 12", and the
        /// times are not included.
        /// </summary>
        public string Brief { get { return string.Join(", ",OrderAmount,OrderInterval,RetryInterval); } }

        public int Order { get { return 1; } }

        private DateTime _startTime;
        private DateTime _endTime;
        private int _orderAmount;
        private int _orderInterval;			   // 委托间隔
        private int _retryInterval;			   // 重试间隔
        /// <summary>
        /// Raised by every property setter through RaisePropertyChanged.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
