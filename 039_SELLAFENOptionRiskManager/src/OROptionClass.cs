/*
 * Tracks one class of options for risk monitoring: it registers option contracts and their
 * underlyings in expiration buckets, takes in quote snapshots and position updates, and rolls each
 * bucket's Greeks, holdings and margin up into class totals that are fed to threshold monitors.
 * AddOptionCode or AddStockOptionCode must populate OptionCodes, UnderlyingCodes and
 * OptionExpirations before any snapshot can match a contract. AddSnapshot writes quotes into a
 * locked buffer and queues ON_NEW_SNAPSHOT on the instance's OEventQueue. The handler swaps
 * buffers, routes each quote to an underlying or an option code, and then queues ON_CLASS_UPDATE.
 * The class update sums every expiration and recomputes hedging and exposure lots, which are also
 * recomputed whenever a new HedgingCode is assigned.
 */
using SELLAFEN.DataCenter;
using SELLAFEN.OptionRiskManager.Themes;
using HSUCF.Log;
using HSUCF.WPF.Core;
using IUV.Adapter.Quote;
using IUV.Common.Models;
using IUV.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using OxyPlot.Axes;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Dynamic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Xml.Serialization;

namespace SELLAFEN.OptionRiskManager
{
    /// <summary>
    /// 期权品种类
    /// </summary>
    public class OROptionClass : Region
    {
        #region 事件回调

        /// <summary>
        /// 通知月份发生变动
        /// </summary>
        public event OnNotifyRefreshMonthEventHandler OnNotifyRefreshMonth;

        /// <summary>
        /// 通知对冲手数发生变化
        /// </summary>
        public event OnNotifyHedgingAmountEventHandler OnNotifyHedgingAmount;

        #endregion

        #region 属性

        /// <summary>
        /// 期权持仓 Vega
        /// </summary>
        public ORRiskMontiorParam<double> HoldVegaNew { get; set; }

        /// <summary>
        /// 期权持仓 Delta
        /// </summary>
        public ORRiskMontiorParam<double> HoldDeltaNew { get; set; }

        /// <summary>
        /// 合约权利 Delta(货币化)
        /// </summary>
        public ORRiskMontiorParam<double> HoldMoneyDeltaNew { get; set; }

        /// <summary>
        /// 合约权利 Gamma
        /// </summary>
        public ORRiskMontiorParam<double> HoldGammaNew { get; set; }

        /// <summary>
        /// 合约权利 Gamma(货币化)
        /// </summary>
        public ORRiskMontiorParam<double> HoldMoneyGammaNew { get; set; }

        /// <summary>
        /// 期权持仓 Theta
        /// </summary>
        public ORRiskMontiorParam<double> HoldThetaNew { get; set; }

        /// <summary>
        /// 期权持仓敞口.
        /// </summary>
        public ORRiskMontiorParam<int> ExposureAmountNew { get; set; }

        /// <summary>
        /// 剩余交易日
        /// </summary>
        public ORRiskMonitorParamBase<int> ExpireTradeDaysSet { get => this.GetValue(() => this.ExpireTradeDaysSet); set => this.SetValue(() => this.ExpireTradeDaysSet, value); }

        /// <summary>
        /// 对冲合约
        /// </summary>
        public ORSubjectCode HedgingCode
        {
            get => this.GetValue(() => this.HedgingCode);
            // The new code is stored before the event is queued, so OnHedgingCodeUpdate receives
            // the same object the property now returns.
            set
            {
                SetValue(() => HedgingCode, value);
                // Assigning null queues nothing, so HedgingAmount keeps its previous value;
                // OnClassUpdate also skips the hedging recalculation while HedgingCode is null.
                if (HedgingCode != null)
                    EventQueue.AddEvent(EVENT_DICT.ON_HEDGING_CODE_UPDATE, HedgingCode, null);
            }
        }

        #region 市场热度：空、多

        /// <summary>
        /// 空头热度
        /// </summary>
        public double ShortMarket { get => this.GetValue(() => this.ShortMarket); set => this.SetValue(() => this.ShortMarket, value); }

        /// <summary>
        /// 多头热度
        /// </summary>
        public double LongMarket { get => this.GetValue(() => this.LongMarket); set => this.SetValue(() => this.LongMarket, value); }

        #endregion 市场热度：空、多

        #region 期权持仓的希腊值汇总

        /// <summary>
        /// 期权持仓 Delta
        /// </summary>
        public double HoldDelta
        {
            get => this.GetValue(() => this.HoldDelta);
            // Every Greek setter in this region follows the same pattern: it stores the plain
            // value for binding, then pushes it into the matching monitor object so the threshold
            // check sees the same number.
            set
            {
                this.SetValue(() => this.HoldDelta, value);
                // The monitor properties have public setters, so they can be replaced with null;
                // the guard then still stores the plain value and skips only the monitor update.
                if (null != HoldDeltaNew)
                {
                    HoldDeltaNew.Update(value);
                }
            }
        }

        /// <summary>
        /// 期权持仓 Delta(货币化)
        /// </summary>
        public double HoldMoneyDelta
        {
            get => this.GetValue(() => this.HoldMoneyDelta);
            // Receives the NaN-filtered sum of the expirations' money deltas from OnClassUpdate.
            set
            {
                this.SetValue(() => this.HoldMoneyDelta, value);
                if (null != HoldMoneyDeltaNew)
                {
                    HoldMoneyDeltaNew.Update(value);
                }
            }
        }

        /// <summary>
        /// 期权持仓 Gamma
        /// </summary>
        public double HoldGamma
        {
            get => this.GetValue(() => this.HoldGamma);
            // Receives the NaN-filtered sum of the expirations' gammas from OnClassUpdate and
            // mirrors it into HoldGammaNew.
            set
            {
                this.SetValue(() => this.HoldGamma, value);
                if (null != HoldGammaNew)
                {
                    HoldGammaNew.Update(value);
                }
            }
        }

        /// <summary>
        /// 期权持仓 Gamma(货币化)
        /// </summary>
        public double HoldMoneyGamma
        {
            get => this.GetValue(() => this.HoldMoneyGamma);
            // Same store-then-mirror pattern, here into HoldMoneyGammaNew.
            set { this.SetValue(() => this.HoldMoneyGamma, value); if (null != HoldMoneyGammaNew) { HoldMoneyGammaNew.Update(value); } }
        }

        /// <summary>
        /// 期权持仓 Vega
        /// </summary>
        public double HoldVega
        {
            get => this.GetValue(() => this.HoldVega);
            // Set once per class update with the sum of the expirations' vegas that are not NaN.
            set
            {
                this.SetValue(() => this.HoldVega, value);

                if (null != HoldVegaNew)
                {
                    HoldVegaNew.Update(value);
                }
            }
        }

        /// <summary>
        /// 期权持仓 Theta
        /// </summary>
        public double HoldTheta
        {
            get => this.GetValue(() => this.HoldTheta);
            // Set once per class update; the monitor receives the value only when HoldThetaNew
            // exists.
            set
            {
                this.SetValue(() => this.HoldTheta, value);
                if (null != HoldThetaNew)
                    HoldThetaNew.Update(value);
            }
        }

        #endregion 期权持仓的希腊值汇总

        /// <summary>
        /// 期权最近到期日
        /// </summary>
        public int LastedExpireDay { get; set; }

        /// <summary>
        /// 对冲手数。
        /// <para>根据当前期权的Delta暴露。</para>
        /// <para>
        /// 如果value>0 则需要买入martingale.UnderlyingCode.SubjectCode代码 <br/>
        /// 如果value<0 则需要卖出martingale.UnderlyingCode.SubjectCode代码
        /// </para>
        /// </summary>
        public int HedgingAmount { get => this.GetValue(() => this.HedgingAmount); set => this.SetValue(() => this.HedgingAmount, value); }

        /// <summary>
        /// 期权持仓敞口.
        /// <para>根据当前期权的持仓策略，貌似控盘程度</para>
        /// </summary>
        public int ExposureAmount { get => this.GetValue(() => this.ExposureAmount); set => this.SetValue(() => this.ExposureAmount, value); }

        /// <summary>
        /// 期权品种关联的正股
        /// </summary>
        public ObservableCollection<ORHedgingUnderlyingCode> UnderlyingCodeInfos
        {
            get => this.GetValue(() => this.UnderlyingCodeInfos);
            set => this.SetValue(() => this.UnderlyingCodeInfos, value);
        }

        /// <summary>
        /// 总手持仓手数
        /// </summary>
        public int TotalHoldsAmount { get => this.GetValue(() => this.TotalHoldsAmount); set => this.SetValue(() => this.TotalHoldsAmount, value); }

        /// <summary>
        /// 总买方头寸
        /// </summary>
        public int TotalBuyHoldAmount
        {
            get => this.GetValue(() => this.TotalBuyHoldAmount);
            // Recomputes the total from the new buy value and the currently stored sell value, so
            // the total stays consistent whichever side is written last; for example, buy 3 with
            // sell 5 gives 8.
            set
            {
                this.SetValue(() => this.TotalBuyHoldAmount, value);
                //买卖方持仓总和
                TotalHoldsAmount = value + TotalSellHoldAmount;
            }
        }

        /// <summary>
        /// 总卖方头寸
        /// </summary>
        public int TotalSellHoldAmount
        {
            get => this.GetValue(() => this.TotalSellHoldAmount);
            // Mirror of the buy setter: with buy 3 already stored, writing sell 2 makes the total
            // 5.
            set
            {
                this.SetValue(() => this.TotalSellHoldAmount, value);
                //买卖方持仓总和
                TotalHoldsAmount = TotalBuyHoldAmount + value;
            }
        }

        /// <summary>
        /// 剩余交易日
        /// <para>距离最近到期合约的剩余交易日</para>
        /// </summary>
        public int? ExpireTradeDays
        {
            // Null means no expiration in this class currently holds a position;
            // UpdateExpireTradeDays is the only writer here.
            get => this.GetValue(() => this.ExpireTradeDays);
            set => this.SetValue(() => this.ExpireTradeDays, value);
        }

        /// <summary>
        /// 卖方保证金
        /// </summary>
        public double SellerDeposit { get => this.GetValue(() => this.SellerDeposit); set => this.SetValue(() => this.SellerDeposit, value); }

        /// <summary>
        /// 卖方保证金监控阈值
        /// </summary>
        public ORRiskMonitorParamBase<double> SellerDepositSet { get => this.GetValue(() => this.SellerDepositSet); set => this.SetValue(() => this.SellerDepositSet, value); }

        /// <summary>
        /// 转换手数。
        /// <para>卖方期权头寸*合约乘数</para>
        /// </summary>
        public double SellerHolds { get => this.GetValue(() => this.SellerHolds); set => this.SetValue(() => this.SellerHolds, value); }

        /// <summary>
        /// 转换手数监控阈值
        /// </summary>
        public ORRiskMonitorParamBase<double> SellerHoldsSet { get => this.GetValue(() => this.SellerHoldsSet); set => this.SetValue(() => this.SellerHoldsSet, value); }

        #endregion

        #region IUV信息

        /// <summary>
        /// 品种类名称
        /// </summary>
        public string ClassName { get; set; }

        /// <summary>
        /// 可交易月份
        /// </summary>
        public List<string> MonthInfo { get; set; }

        /// <summary>
        /// IUV期权交易市场编码
        /// </summary>
        public string IUVMarketCode { get; set; }

        /// <summary>
        /// IUV期权主力交易市场编码
        /// </summary>
        public string MainMarketCode { get; set; }

        /// <summary>
        /// IUV期权CTP市场编码
        /// </summary>
        public string CTPMarketCode { get; set; }

        /// <summary>
        /// IUV期权交易市场类型
        /// <para>与市场编码配合使用，见MarketTypeKeys定义</para>
        /// </summary>
        public string MarketType { get; set; }

        /// <summary>
        /// IUV期权交易市场代码
        /// </summary>
        public string MarketCode { get; set; }

        /// <summary>
        /// 品种类信息
        /// </summary>
        public OROptionClassInfo ClassInfo { get; set; }

        /// <summary>
        /// 期权合约
        /// </summary>
        public List<OROptionExpiration> OptionExpirations { get; set; }

        /// <summary>
        /// 依赖合约
        /// </summary>
        public List<ORSubjectCode> UnderlyingCodes { get; set; }

        /// <summary>
        /// 期权合约编号
        /// </summary>
        public Dictionary<string, OROptionCode> OptionCodes { get; set; }

        /// <summary>
        /// IUV 使用
        /// </summary>
        public Dictionary<string, QuoteCode> QuoteCodes { get; set; }

        /// <summary>
        /// 交易时间
        /// </summary>
        public List<TradeSection> TradeSections { get; set; }

        /// <summary>
        /// 交易时段
        /// </summary>
        public TradePeriods TradePeriods { get; set; }

        #endregion IUV信息

        #region 事件队列

        /// <summary>
        /// 事件队列
        /// </summary>
        public OEventQueue EventQueue { get; private set; }

        #endregion 事件队列

        /// <summary>
        /// 阈值设置
        /// </summary>
        public ICommand SetttingCommand
        {
            get
            {
                // Each read of the property builds a new RelayCommand around DoSetttingCommand.
                return new RelayCommand(DoSetttingCommand);
            }
        }

        #region 私有变量

        /// <summary>
        /// 缓存暂存锁
        /// </summary>
        private readonly object snapshotCacheLock = new object();

        /// <summary>
        /// 单次执行暂存，行情事件第一个
        /// </summary>
        private Dictionary<string, QuoteSnapshot> saveSnapshots;

        /// <summary>
        /// 单次缓存
        /// </summary>
        private Dictionary<string, QuoteSnapshot> cacheSnapshots;

        /// <summary>
        /// 行情更新，待计算
        /// </summary>
        private Dictionary<string, OROptionExpiration> calcExpirations;

        /// <summary>
        /// 报价运算，单次锁
        /// </summary>
        private readonly object CalcSnapshotLocker;

        #endregion

        /// <summary>
        /// Copies the market identity from info, looks up trading sections, creates the snapshot
        /// buffers and the event queue, and creates every monitor object before any setter or event
        /// can use them.
        /// </summary>
        public OROptionClass(OROptionClassInfo info)
        {
            snapshotCacheLock = new object();
            CalcSnapshotLocker = new object();
            this.ClassName = info.Name;
            this.IUVMarketCode = info.IUVMarketCode;
            this.CTPMarketCode = info.CTPMarketCode;
            this.MainMarketCode = info.MainMarketCode;
            this.MarketType = info.MarketType;
            this.QuoteCodes = new Dictionary<string, QuoteCode>();
            this.OptionCodes = new Dictionary<string, OROptionCode>();
            this.OptionExpirations = new List<OROptionExpiration>();
            this.MarketCode = info.MarketCode;
            this.ClassInfo = info;
            // Runs after MarketCode is assigned, because the market list is requested by that
            // code.
            var marketInfoList = IuvContext.QuoteAdapter.GetMarketList(MarketCode);
            if (marketInfoList != null)
            {
                // Takes the first market entry whose code equals IUVMarketCode and that has at
                // least one trading section; if none matches, TradeSections stays null and
                // IsTradeTime returns false.
                var marketInfo = marketInfoList.Where(e => e.TradeSections != null && e.TradeSections.Count() > 0 && e.MarketCode == IUVMarketCode).FirstOrDefault();
                if (marketInfo != null)
                {
                    this.TradeSections = marketInfo.TradeSections.ToList();
                }
            }
            // saveSnapshots receives incoming quotes under snapshotCacheLock, and cacheSnapshots
            // is the dictionary being processed; OnNewSnapShot swaps the two. calcExpirations is
            // reused on every batch to collect the expirations a batch touched.
            this.saveSnapshots = new Dictionary<string, QuoteSnapshot>();
            this.cacheSnapshots = new Dictionary<string, QuoteSnapshot>();
            this.calcExpirations = new Dictionary<string, OROptionExpiration>();
            this.EventQueue = new OEventQueue();
            // Only these three event numbers are registered on the queue here; the handler's
            // switch also has cases for the two holds-update events.
            this.EventQueue.RegisterEventOnce(EVENT_DICT.ON_NEW_SNAPSHOT);
            this.EventQueue.RegisterEventOnce(EVENT_DICT.ON_CLASS_UPDATE);
            this.EventQueue.RegisterEventOnce(EVENT_DICT.ON_HEDGING_CODE_UPDATE);

            // Removing the handler before adding it keeps exactly one subscription, so each event
            // is handled once.
            this.EventQueue.OnEventCallBack -= this.OEventQueue_OnEventCallBackEventHandler;
            this.EventQueue.OnEventCallBack += this.OEventQueue_OnEventCallBackEventHandler;

            this.HoldMoneyGammaNew = new ORRiskMontiorParam<double>();
            this.HoldMoneyDeltaNew = new ORRiskMontiorParam<double>();
            this.HoldDeltaNew = new ORRiskMontiorParam<double>();
            this.HoldGammaNew = new ORRiskMontiorParam<double>();
            this.HoldThetaNew = new ORRiskMontiorParam<double>();
            this.HoldVegaNew = new ORRiskMontiorParam<double>();
            this.ExposureAmountNew = new ORRiskMontiorParam<int>();
            this.ExpireTradeDaysSet = new ORRiskMonitorParamBase<int>();
            // Threshold 0 with a Less comparison and a tiny EqualValue tolerance. OnClassUpdate
            // feeds this monitor the underlying's buy holdings minus SellerHolds, so the check
            // concerns that difference relative to zero.
            this.SellerHoldsSet = new ORRiskMonitorParamBase<double>()
            {
                Value = 0,
                CompareType = SELLAFENCompareEnum.Less,
                EqualValue = 0.00000001,
                NeedWarning = true
            };
            // Same threshold shape; OnClassUpdate feeds it the account's available balance minus
            // the summed seller margin.
            this.SellerDepositSet = new ORRiskMonitorParamBase<double>()
            {
                Value = 0,
                CompareType = SELLAFENCompareEnum.Less,
                EqualValue = 0.00000001,
                NeedWarning = true
            };
        }

        /// <summary>
        /// 阈值设置
        /// </summary>
        private void DoSetttingCommand()
        {
            // The ExpandoObject carries the window options that WindowHelper.ShowDialog reads: a
            // fixed size, centred on screen, with the given title.
            dynamic settingParam = new ExpandoObject();
            settingParam.ResizeMode = ResizeMode.NoResize;
            settingParam.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            settingParam.Title = "阈值设置";
            // SetContainer must have supplied an OptionRiskManager before this command runs,
            // because om is dereferenced without a null check.
            var om = (base.Container as OptionRiskManager);

            OptionBreadSettingViewControl settingView = new OptionBreadSettingViewControl();
            // The view is filled with this class's current thresholds before it is shown, so the
            // dialog edits the live monitor settings.
            settingView.LoadMonitorSet(this);
            var dialogResult = WindowHelper.ShowDialog(om.WindowType, settingView, SELLAFEN.OptionRiskManager.Themes.OptionRiskManagerThemeKeys.OROptionBreadSettingTemplateKey, settingParam, om.Owner) == true;
            // Runs whether or not the dialog was confirmed, so ExpireTradeDaysSet is re-fed the
            // current nearest expiry after the view may have changed its thresholds.
            UpdateExpireTradeDays();
            if (dialogResult)
            {
                Account acc;
                // The class named "ETF期权" saves under the ETF-type account and every other class
                // saves under the Future account. Both use the key "OptionBreadSetting" with
                // ClassName, which is the key LoadWarningSet reads back.
                if (ClassName == "ETF期权")
                {
                    acc = (base.Container as QCControl).GetAccount(OptionGroupAccountType.ETF);
                    SELLAFENContext.EntrustData.Save(acc.AccountID, "OptionBreadSetting", this.ClassName, settingView);
                    return;
                }
                acc = (base.Container as QCControl).GetAccount(OptionGroupAccountType.Future);
                SELLAFENContext.EntrustData.Save(acc.AccountID, "OptionBreadSetting", this.ClassName, settingView);
            }
        }

        #region 期权代码添加

        /// <summary>
        /// 添加期权代码
        /// </summary>
        /// <param name="contractCode">从终端获取的期权代码</param>
        /// <param name="underlyContraceCode">从终端获取的正股代码</param>
        /// <param name="allContractCodes">从终端获取的另外的代码，用于展示多列正股，可以为空</param>
        public void AddOptionCode(ContractCodeQueryResponse contractCode, ContractCodeQueryResponse underlyContraceCode, List<ContractCodeQueryResponse> allContractCodes)
        {
            // A null option or a null underlying response is ignored entirely, and nothing is
            // registered.
            if (contractCode is null || underlyContraceCode is null)
                return;
            string month = string.Empty;
            if (UnderlyingCodes is null)
            {
                UnderlyingCodes = new List<ORSubjectCode>();
            }
            // ExpireDate must be a yyyyMMdd number; int.Parse throws on any other text. The year
            // comes from /10000, the month from %10000/100 and the day from %100.
            int expireDate = int.Parse(contractCode.ExpireDate);
            // The bucket key is the underlying contract code, so all options on one underlying
            // contract share one expiration bucket.
            month = underlyContraceCode.ContractCode;
            var option_exp = OptionExpirations.FirstOrDefault(p => p.Month == month);
            if (option_exp == null)
            {
                DateTime time = DateTime.Now;

                // The expiry is built at today's clock time, plus one minute, so that subtracting
                // the current time yields whole calendar days.
                DateTime expire = new DateTime(expireDate / 10000, expireDate % 10000 / 100, expireDate % 100, time.Hour, time.Minute, time.Second);
                expire = expire.AddMinutes(1);
                option_exp = new OROptionExpiration();
                option_exp.Month = month;
                option_exp.ExpireMonth = expireDate / 100;
                option_exp.ExpireDate = expireDate;
                option_exp.ExpireDay = expire.Subtract(DateTime.Now).Days;
                // Counts trading days from today to expiry and includes the expiry day itself: a
                // count of 3 becomes 4, and a count of 0 or less becomes 1. The same value is used
                // for CalendarDaysRemaining.
                var dateNum = TradeDate.GetTradeDateNum(System.Convert.ToInt32(System.DateTime.Now.ToString("yyyyMMdd")), expireDate);
                option_exp.ExpireDay = dateNum <= 0 ? 1 : dateNum + 1;
                option_exp.CalendarDaysRemaining = dateNum <= 0 ? 1 : dateNum + 1;
                // Called after the day counts are assigned, so the expiration derives its trading
                // days from these values.
                option_exp.UpdateTradeDays();
                // The bucket's ClassName is its expiry date written as digits.
                option_exp.ClassName = option_exp.ExpireDate.ToString();
                ORSubjectCode underlyingCode;
                // The underlying is created only once per code. It takes its market code and type
                // from ClassInfo and uses the contract multiplier for both Multiplier and
                // MoneyMultiplier.
                underlyingCode = UnderlyingCodes.FirstOrDefault(p => p.SubjectCode == contractCode.UnderlyingContractCode);
                if (underlyingCode is null)
                {
                    //如果有底层正股信息，就生成底层正股对象。
                    underlyingCode = new ORSubjectCode();
                    underlyingCode.SubjectCode = contractCode.UnderlyingContractCode;
                    underlyingCode.MarketCode = ClassInfo.UnderlyingMarketCode;
                    underlyingCode.SubjectName = underlyContraceCode.ContractCodeName;
                    underlyingCode.ExpireDate = int.Parse(underlyContraceCode.ExpireDate);
                    underlyingCode.Multiplier = underlyContraceCode.Multiplier;
                    underlyingCode.MarketType = ClassInfo.UnderlyingMarketType;
                    underlyingCode.MoneyMultiplier = underlyContraceCode.Multiplier;
                    underlyingCode.TickSize = underlyContraceCode.PriceTick;
                    underlyingCode.OptionClass = this;
                    UnderlyingCodes.Add(underlyingCode);
                    // Quote keys are uppercased, and QuoteCodes.Add throws if the key already
                    // exists.
                    QuoteCodes.Add(underlyingCode.SubjectCode.ToUpper(), new QuoteCode(underlyingCode.SubjectCode.ToUpper(), underlyingCode.MarketCode));
                }
                if (underlyingCode != null)
                {
                    // Linking the bucket to its underlying lets an underlying quote mark every
                    // bucket on it for recalculation in UpdateSnapshot.
                    underlyingCode.OptionQuotations.Add(option_exp);
                }
                option_exp.UnderlyingCode = underlyingCode;
                option_exp.UnderlyingMonth = underlyingCode.SubjectCode;
                OptionExpirations.Add(option_exp);

                // The current container is passed down; if it is not an OptionRiskManager, the
                // bucket receives null.
                OptionRiskManager om = base.Container as OptionRiskManager;
                option_exp.SetContainer(om);
                // Both lists are re-sorted after each new bucket by the types' own ordering, so
                // FirstOrDefault in OnClassUpdate sees the first bucket in that order.
                OptionExpirations.Sort();
                UnderlyingCodes.Sort();

                if (OptionExpirations != null && OptionExpirations.Count > 0)
                {
                    // The earliest ExpireDate over all buckets is copied into every bucket. It is
                    // recomputed only when a bucket is created, not when an option joins an
                    // existing bucket.
                    LastedExpireDay = OptionExpirations.Min(option_exp => option_exp.ExpireDate);
                    UpdateExpireTradeDays();
                    foreach (OROptionExpiration i in OptionExpirations)
                    {
                        i.LastedExpireDate = LastedExpireDay;
                    }
                }
            }

            OROptionCode op;
            // The option is always handed to its bucket, but it is registered in OptionCodes and
            // QuoteCodes under its uppercased code only the first time. Snapshot lookups use
            // ProdCode unchanged, so quotes must arrive uppercase to match.
            op = option_exp.AddOptionCode(contractCode, MarketCode, MarketType);
            if (op != null && !this.OptionCodes.ContainsKey(contractCode.ContractCode.ToUpper()))
            {
                QuoteCodes.Add(contractCode.ContractCode.ToUpper(), new QuoteCode(contractCode.ContractCode.ToUpper(), MarketCode));
                this.OptionCodes.Add(contractCode.ContractCode.ToUpper(), op);
            }
        }

        /// <summary>
        /// 穿透式监管添加期权代码
        /// </summary>
        /// <param name="contractCode"></param>
        /// <param name="allContractCodes">从终端获取的另外的代码，用于展示多列正股，可以为空</param>
        public void AddStockOptionCode(OptionCodeItem contractCode, List<ContractCodeQueryResponse> allContractCodes)
        {
            // A null item is ignored.
            if (contractCode is null)
                return;
            string month = string.Empty;
            // Runs only on the first call, while UnderlyingCodes is still null, so the
            // main-contract underlyings are added at most once per instance.
            if (UnderlyingCodes is null)
            {
                UnderlyingCodes = new List<ORSubjectCode>();

                //查询主力合约
                var queryCode = IuvContext.QuoteAdapter.GetSortGroup(null, new List<string>() { ClassInfo.MainMarketCode }, SpecialMarker.OptionMajor, "", null, 0, 100, SortType.VolumeDesc, null);
                // The regex takes the longest prefix, within the first eleven characters, that
                // ends in a letter; for example, "AB1234" gives "AB". That prefix is compared
                // case-insensitively with ClassInfo.MainName, and the first hit in
                // volume-descending order is chosen.
                var mainCode = queryCode.FirstOrDefault(p => Regex.Match(p.ProdCode, @"\w{0,10}[a-zA-Z]").ToString().ToUpper() == ClassInfo.MainName.ToUpper());

                //生成主力合约可交易合约
                if (mainCode != null && allContractCodes != null)
                {
                    // The matched main contract must also appear in allContractCodes. Every
                    // contract sharing its ContractType then becomes an underlying on
                    // MainMarketCode.
                    var mainContract = allContractCodes.FirstOrDefault(p => p.ContractCode.ToUpper() == mainCode.ProdCode.ToUpper());
                    if (mainContract != null)
                    {
                        var mainUnderlyingCodes = allContractCodes.Where(p => p.ContractType == mainContract.ContractType).ToList();
                        foreach (var mainUnderlyingCode in mainUnderlyingCodes)
                        {
                            ORSubjectCode item;
                            item = new ORSubjectCode();
                            item.SubjectCode = mainUnderlyingCode.ContractCode;
                            item.MarketCode = ClassInfo.MainMarketCode;
                            item.SubjectName = mainUnderlyingCode.ContractCodeName;
                            item.ExpireDate = int.Parse(mainUnderlyingCode.ExpireDate);
                            item.Multiplier = mainUnderlyingCode.Multiplier;
                            // The ratio is cast to int, so any fractional part is dropped.
                            item.MoneyMultiplier = (int)IHto50ETFRatio.GetRatio();
                            item.MarketType = ClassInfo.MainMarketType;
                            item.TickSize = mainUnderlyingCode.PriceTick;
                            item.OptionClass = this;
                            UnderlyingCodes.Add(item);
                            QuoteCodes.Add(item.SubjectCode.ToUpper(), new QuoteCode(item.SubjectCode.ToUpper(), ClassInfo.MainMarketCode));
                        }
                    }
                }
            }

            // EndDate is a yyyyMMdd number. (expireDate / 100) % 10000 keeps the two-digit year
            // and month, so the key is the stock code followed by YYMM. As a result, each stock
            // and month pair gets one bucket.
            int expireDate = contractCode.EndDate;
            month = contractCode.StockCode + ((expireDate / 100) % 10000).ToString();
            var option_exp = OptionExpirations.FirstOrDefault(p => p.Month == month);
            if (option_exp == null)
            {
                DateTime time = DateTime.Now;

                // Same day-count construction as in AddOptionCode: at least 1 day, otherwise the
                // trading-day count plus one.
                DateTime expire = new DateTime(expireDate / 10000, expireDate % 10000 / 100, expireDate % 100, time.Hour, time.Minute, time.Second);
                expire = expire.AddMinutes(1);
                option_exp = new OROptionExpiration();
                option_exp.Month = month;
                option_exp.ExpireMonth = expireDate / 100;
                option_exp.ExpireDate = expireDate;
                option_exp.ExpireDay = expire.Subtract(DateTime.Now).Days;
                var dateNum = TradeDate.GetTradeDateNum(System.Convert.ToInt32(System.DateTime.Now.ToString("yyyyMMdd")), expireDate);
                option_exp.ExpireDay = dateNum <= 0 ? 1 : dateNum + 1;
                option_exp.CalendarDaysRemaining = dateNum <= 0 ? 1 : dateNum + 1;
                option_exp.UpdateTradeDays();
                option_exp.ClassName = option_exp.ExpireDate.ToString();
                ORSubjectCode underlyingCode;
                // If no underlying with this stock code exists yet, one is created with fixed
                // defaults: multiplier 1, money multiplier 1, tick 0.001, ExpireDate 0, and the
                // code itself as its name.
                underlyingCode = UnderlyingCodes.FirstOrDefault(p => p.SubjectCode == contractCode.StockCode);
                if (underlyingCode is null)
                {
                    //如果有底层正股信息，就生成底层正股对象。
                    underlyingCode = new ORSubjectCode();
                    underlyingCode.SubjectCode = contractCode.StockCode;
                    underlyingCode.MarketCode = ClassInfo.UnderlyingMarketCode;
                    underlyingCode.SubjectName = contractCode.StockCode;
                    underlyingCode.ExpireDate = 0;
                    underlyingCode.Multiplier = 1;
                    underlyingCode.MarketType = ClassInfo.UnderlyingMarketType;
                    underlyingCode.MoneyMultiplier = 1;
                    underlyingCode.TickSize = 0.001;
                    underlyingCode.OptionClass = this;
                    UnderlyingCodes.Add(underlyingCode);
                    QuoteCodes.Add(underlyingCode.SubjectCode.ToUpper(), new QuoteCode(underlyingCode.SubjectCode.ToUpper(), underlyingCode.MarketCode));
                }
                if (underlyingCode != null)
                {
                    underlyingCode.OptionQuotations.Add(option_exp);
                }
                option_exp.UnderlyingCode = underlyingCode;
                option_exp.UnderlyingMonth = underlyingCode.SubjectCode;
                OptionExpirations.Add(option_exp);

                OptionRiskManager om = base.Container as OptionRiskManager;
                option_exp.SetContainer(om);
                OptionExpirations.Sort();
                UnderlyingCodes.Sort();

                if (OptionExpirations != null && OptionExpirations.Count > 0)
                {
                    // The earliest expiry across all buckets is copied into each bucket; this
                    // happens only when a new bucket is created.
                    LastedExpireDay = OptionExpirations.Min(option_exp => option_exp.ExpireDate);
                    UpdateExpireTradeDays();
                    foreach (OROptionExpiration i in OptionExpirations)
                    {
                        i.LastedExpireDate = LastedExpireDay;
                    }
                }
            }

            OROptionCode op;
            // The registration key comes from the code the bucket returns, not from the input
            // item, and is uppercased for QuoteCodes and OptionCodes.
            op = option_exp.AddStockOptionCode(contractCode, MarketCode, MarketType);
            if (op != null && !this.OptionCodes.ContainsKey(op.OptionCode.ToUpper()))
            {
                QuoteCodes.Add(op.OptionCode.ToUpper(), new QuoteCode(op.OptionCode.ToUpper(), MarketCode));
                this.OptionCodes.Add(op.OptionCode.ToUpper(), op);
            }
        }

        #endregion 期权代码添加

        #region 行情更新

        /// <summary>
        /// 行情更新
        /// </summary>
        /// <param name="snapshot"></param>
        public void AddSnapshot(QuoteSnapshot snapshot)
        {
            // Under the lock, a newer quote for the same ProdCode replaces the older one, so a
            // burst of quotes collapses to the latest quote per code before processing.
            lock (this.snapshotCacheLock)
            {
                if (this.saveSnapshots.ContainsKey(snapshot.ProdCode))
                    this.saveSnapshots[snapshot.ProdCode] = snapshot;
                else
                    this.saveSnapshots.Add(snapshot.ProdCode, snapshot); ;
            }
            // One ON_NEW_SNAPSHOT handler run processes everything in the buffer, however many
            // quotes arrived.
            EventQueue.AddEvent(EVENT_DICT.ON_NEW_SNAPSHOT, null);
        }

        /// <summary>
        /// UpdateSnapshot
        /// </summary>
        /// <param name="calcExpiration"></param>
        /// <param name="snapshotList"></param>
        /// <param name="bCalc"></param>
        public void UpdateSnapshot(Dictionary<string, OROptionExpiration> calcExpiration, IList<QuoteSnapshot> snapshotList, bool bCalc = true)
        {
            // A null list leaves calcExpiration untouched; otherwise the dictionary is cleared
            // first, so it holds only the buckets touched by this batch.
            if (snapshotList != null)
            {
                calcExpiration.Clear();
                foreach (var snapshot in snapshotList)
                {
                    UpdateSnapshot(calcExpiration, snapshot);
                }

                if (bCalc && calcExpiration.Count > 0)
                    Parallel.ForEach(calcExpiration, expiration =>
                    {
                        try
                        {
                        }
                        catch (Exception e)
                        {
                            UcfContext.LogError("期权行情服务", null);
                            UcfContext.LogException(e, null);
                        }
                    });
            }
        }

        /// <summary>
        /// UpdateSnapshot
        /// </summary>
        /// <param name="calcExpiration"></param>
        /// <param name="snapshot"></param>
        public void UpdateSnapshot(Dictionary<string, OROptionExpiration> calcExpiration, QuoteSnapshot snapshot)
        {
            // A null snapshot changes nothing.
            if (snapshot != null)
            {
                var expireLidt = UnderlyingCodes;
                // Underlyings are matched by uppercased SubjectCode against ProdCode as given.
                // Underlyings are checked before options, so a code present in both places updates
                // only the underlying.
                ORSubjectCode iUnderlyingCode = expireLidt?.FirstOrDefault(p => p.SubjectCode.ToUpper() == snapshot.ProdCode);
                if (iUnderlyingCode != null)
                {
                    // The underlying's buckets are queued only when its own UpdateSnapshot reports
                    // true. Keying by Month adds each bucket at most once per batch.
                    if (iUnderlyingCode.UpdateSnapshot(snapshot))
                    {
                        foreach (var option in iUnderlyingCode.OptionQuotations)
                        {
                            if (!calcExpiration.ContainsKey(option.Month))
                            {
                                calcExpiration.Add(option.Month, option);
                            }
                        }
                    }
                }
                else if (this.OptionCodes.ContainsKey(snapshot.ProdCode))
                {
                    // An option quote always queues its own bucket, whatever the option's
                    // UpdateSnapshot does.
                    OROptionCode optionCode = OptionCodes[snapshot.ProdCode];
                    optionCode.UpdateSnapshot(snapshot);
                    if (!calcExpiration.ContainsKey(optionCode.OptionQuotation.Month))
                    {
                        calcExpiration.Add(optionCode.OptionQuotation.Month, optionCode.OptionQuotation);
                    }
                }
            }
        }

        /// <summary>
        /// OEventQueue事件对应的响应处理
        /// </summary>
        /// <param name="eventItem"></param>
        public void OEventQueue_OnEventCallBackEventHandler(OEventItem eventItem)
        {
            // Dispatches on EventNo. ParamInfo is cast with as, so a wrong type arrives as null:
            // the two holds handlers then return early, and OnHedgingCodeUpdate sets HedgingAmount
            // to 0.
            switch (eventItem.EventNo)
            {
                case EVENT_DICT.ON_NEW_SNAPSHOT:            //行情更新
                    OnNewSnapShot();
                    break;

                case EVENT_DICT.ON_OPTION_HOLDS_UPDATE:
                    HandlerOptionHoldUpdate(eventItem.ParamInfo as OROptionHoldInfo);
                    break;

                case EVENT_DICT.ON_CLASS_UPDATE:
                    OnClassUpdate();
                    break;

                case EVENT_DICT.ON_SUBJECT_HOLDS_UPDATE:
                    HandlerSubjectHoldUpdate(eventItem.ParamInfo as ORSubjectHoldInfo);
                    break;

                case EVENT_DICT.ON_HEDGING_CODE_UPDATE:
                    OnHedgingCodeUpdate(eventItem.ParamInfo as ORSubjectCode);
                    break;
            }
        }

        /// <summary>
        /// 行情更新，单次执行
        /// </summary>
        private void OnNewSnapShot()
        {
            // Double buffering: the processing dictionary, emptied at the end of the previous run,
            // is remembered first. The lock then makes the pending buffer the processing one and
            // hands the empty one back to AddSnapshot, which can keep writing while this batch is
            // processed.
            Dictionary<String, QuoteSnapshot> _save = cacheSnapshots;

            lock (this.snapshotCacheLock)
            {
                cacheSnapshots = saveSnapshots;
                saveSnapshots = _save;
            }

            // Processing happens outside the lock, so quotes that arrive meanwhile go into the
            // other buffer and wait for the next ON_NEW_SNAPSHOT.
            if (cacheSnapshots.Count > 0)
            {
                UpdateSnapshot(calcExpirations, cacheSnapshots.Values.ToList());
                // Clearing after processing guarantees that the next swap gives AddSnapshot an
                // empty dictionary.
                cacheSnapshots.Clear();
            }

            // Queued even when no quote was pending, so every snapshot event leads to a
            // recomputation of the totals.
            EventQueue.AddEvent(EVENT_DICT.ON_CLASS_UPDATE, null);
        }

        #endregion

        /// <summary>
        /// Null holdinfo or a null OptionCode is ignored.
        /// </summary>
        public void HandlerOptionHoldUpdate(OROptionHoldInfo holdinfo)
        {
            if (holdinfo == null)
                return;
            if (holdinfo.OptionCode == null)
                return;
            // Applies the held amount and direction to the option, refreshes its per-contract
            // risk, updates the nearest expiry, and then queues a class update to rebuild the
            // totals.
            holdinfo.OptionCode.UpdateHold(holdinfo.HoldAmount, holdinfo.BSDirection);
            holdinfo.OptionCode.UpdateHoldRiskInfo();
            UpdateExpireTradeDays();
            EventQueue.AddEvent(EVENT_DICT.ON_CLASS_UPDATE, null);
        }

        #region 事件队列响应处理函数

        /// <summary>
        /// 触发计算事件
        /// </summary>
        private void OnClassUpdate()
        {
            // Runs first so ExpireTradeDays reflects the holdings before the totals are rebuilt.
            UpdateExpireTradeDays();
            //持仓统计
            double longMarket = 0;
            double shortMarket = 0;
            double sumHoldDelta = 0;
            double sumHoldMoneyDelta = 0;
            double sumHoldGamma = 0;
            double sumHoldVega = 0;
            double sumMoneyGamma = 0;
            double sumHoldTheta = 0;
            double sumSellerDeposit = 0;
            bool updated = false;
            int sumSellHoldAmount = 0, sumBuyHoldAmount = 0;
            // Each bucket's MonthSummary runs before its totals are read. OR-ing the results means
            // any one bucket reporting a change triggers OnNotifyRefreshMonth at the end.
            foreach (OROptionExpiration item in OptionExpirations)
            {
                updated |= item.MonthSummary();
                sumSellHoldAmount += item.TotalSellHoldAmount;
                sumBuyHoldAmount += item.TotalBuyHoldAmount;

                // Market heat and seller margin are summed without a NaN check. A NaN margin from
                // any bucket therefore makes sumSellerDeposit NaN, and the margin update below is
                // skipped.
                longMarket += item.LongMarket;
                shortMarket += item.ShortMarket;
                sumSellerDeposit += item.SellerDeposit;
                // NaN Greeks are skipped so one unpriced bucket does not turn the class total into
                // NaN; for example, deltas 10, NaN and -4 sum to 6.
                if (!double.IsNaN(item.HoldDelta))
                {
                    sumHoldDelta += item.HoldDelta;
                }

                if (!double.IsNaN(item.HoldMoneyDelta))
                {
                    sumHoldMoneyDelta += item.HoldMoneyDelta;
                }

                if (!double.IsNaN(item.HoldGamma))
                {
                    sumHoldGamma += item.HoldGamma;
                }

                if (!double.IsNaN(item.HoldVega))
                {
                    sumHoldVega += item.HoldVega;
                }

                if (!double.IsNaN(item.HoldMoneyGamma))
                {
                    sumMoneyGamma += item.HoldMoneyGamma;
                }

                if (!double.IsNaN(item.HoldDelta))
                {
                    sumHoldTheta += item.HoldTheta;
                }
            }

            LongMarket = longMarket;
            ShortMarket = shortMarket;
            // Writing buy and then sell already recomputes TotalHoldsAmount through the setters.
            TotalBuyHoldAmount = sumBuyHoldAmount;
            TotalSellHoldAmount = sumSellHoldAmount;
            TotalHoldsAmount = sumBuyHoldAmount + sumSellHoldAmount;
            // Each Greek setter also forwards its value to the matching monitor object.
            HoldDelta = sumHoldDelta;
            HoldMoneyDelta = sumHoldMoneyDelta;
            HoldGamma = sumHoldGamma;
            HoldVega = sumHoldVega;
            HoldTheta = sumHoldTheta;
            HoldMoneyGamma = sumMoneyGamma;

            // Uses the first bucket in sorted order. Its at-the-money option's Multiple converts
            // seller lots into underlying units; for example, 5 sell lots times a Multiple of
            // 10000 gives 50000. That figure is subtracted from the underlying's buy holdings for
            // the monitor.
            var exp = OptionExpirations.FirstOrDefault();
            if (exp?.ATMOptionTCode != null)
            {
                SellerHolds = sumSellHoldAmount * exp.ATMOptionTCode.Multiple;
                SellerHoldsSet.Update(exp.UnderlyingCode.BuyHoldAmount - SellerHolds);
            }

            // SellerDeposit is only written when the margin sum is a number and at least one
            // bucket exists; otherwise it keeps its last value.
            if (!double.IsNaN(sumSellerDeposit) && exp != null)
            {
                SellerDeposit = sumSellerDeposit;
                // The literal code "510050" uses the Option-type account and a stock balance
                // query; every other underlying uses the Future account and a futures balance
                // query. Either way, the monitor receives the available balance minus the summed
                // margin.
                if (exp.UnderlyingCode.SubjectCode == "510050")
                {
                    var acc = ((QCControl)base.Container).GetAccount(OptionGroupAccountType.Option);
                    if (acc != null)
                    {
                        var stockQryBalanceResponse = SELLAFENContext.EntrustData.QueryStockBalance(acc);
                        if (stockQryBalanceResponse != null)
                        {
                            SellerDepositSet.Update(stockQryBalanceResponse.EnableBalance - sumSellerDeposit);
                        }
                    }
                }
                else
                {
                    var acc = ((QCControl)base.Container).GetAccount(OptionGroupAccountType.Future);
                    if (acc != null)
                    {
                        var futureQryBalanceResponse = SELLAFENContext.EntrustData.QueryFutureBalance(acc);
                        if (futureQryBalanceResponse != null)
                        {
                            SellerDepositSet.Update(futureQryBalanceResponse.EnableBalance - sumSellerDeposit);
                        }
                    }
                }
            }

            // Hedging lots are recomputed on every class update while a hedging code is set, so
            // they follow the freshly summed deltas.
            if (null != HedgingCode)
                OnHedgingCodeUpdate(HedgingCode);
            //业务层：触发月份发生变动
            if (updated) OnNotifyRefreshMonth?.Invoke(this);
        }

        /// <summary>
        /// 对冲品种持仓更新
        /// </summary>
        /// <param name="info"></param>
        private void HandlerSubjectHoldUpdate(ORSubjectHoldInfo info)
        {
            // Null info or a null SubjectCode is ignored. This handler queues no class update, so
            // the totals change only on the next class update.
            if (info == null) return;
            if (info.SubjectCode == null) return;
            info.SubjectCode.UpdateHold(info.HoldAmount, info.BSDirection);
        }

        private void OnHedgingCodeUpdate(ORSubjectCode hedgingCode)
        {
            // With no hedging code there is nothing to hedge, so the hedging amount is reset to 0
            // and the exposure is left unchanged.
            if (hedgingCode == null)
            {
                HedgingAmount = 0;
                return;
            }

            int hedgingAmount = 0;
            foreach (OROptionExpiration optionExp in OptionExpirations)
            {
                // For an option-market class, the conversion depends on the hedging instrument's
                // market type. For any other class, the bucket delta is rounded directly.
                if (MarketType == MarketTypeKeys.OPTION || MarketType == MarketTypeKeys.OPTION_NEW)
                {
                    switch (hedgingCode.MarketType)
                    {
                        case MarketTypeKeys.STOCK_FUTURE:
                            // Futures hedge: the delta is divided by the futures money multiplier,
                            // rounded away from zero, and negated. For example, 450 / 300 = 1.5
                            // rounds to 2, giving -2 lots.
                            optionExp.HedgingAmount = (int)(Math.Round(optionExp.HoldDelta / (double)hedgingCode.MoneyMultiplier, MidpointRounding.AwayFromZero) * -1);
                            break;

                        case MarketTypeKeys.OPTION:
                        case MarketTypeKeys.OPTION_NEW:
                            // Option-market hedge: the delta is truncated to an int, truncated
                            // toward zero to whole hundreds, and negated. For example, 1250.7
                            // becomes 1250, then 1200, then -1200, while -80 gives 0.
                            optionExp.HedgingAmount = ((int)optionExp.HoldDelta / 100) * 100 * -1;
                            break;
                    }
                }
                else
                {
                    // The delta is rounded away from zero and negated; for example, 2.5 gives -3.
                    optionExp.HedgingAmount = (int)Math.Round(optionExp.HoldDelta, MidpointRounding.AwayFromZero) * -1;
                }
                // For a hedging market type that matches neither case, the bucket keeps its
                // previous HedgingAmount, and that old value is still added to the sum.
                hedgingAmount += optionExp.HedgingAmount;
            }
            // HedgingAmount and ExposureAmount are written under CalcSnapshotLocker so
            // GetHedgingAmount reads a consistent value. For example, an exposure of 10 with a
            // hedging amount of -2 gives ExposureAmount 12.
            lock (this.CalcSnapshotLocker)
            {
                HedgingAmount = hedgingAmount;
                int exposureAmount = CalcExposureAmount(hedgingCode);
                ExposureAmount = exposureAmount - HedgingAmount;
            }
            // Listeners are notified after the lock is released.
            OnNotifyHedgingAmount?.Invoke();
            return;
        }

        /// <summary>
        /// Returns 0 when there is no hedging code or no underlying infos.
        /// </summary>
        private int CalcExposureAmount(ORSubjectCode hedgingCode)
        {
            int exposureAmount = 0;
            if (hedgingCode == null || UnderlyingCodeInfos == null) return exposureAmount;
            foreach (var item in UnderlyingCodeInfos)
            {
                int amount = 0;
                // Each item's net position is read under that item's own holdLocker: buy minus
                // sell plus transit.
                lock (item.holdLocker)
                {
                    amount = item.BuyHoldAmount - item.SellHoldAmount + item.TransitAmount;
                }
                // Non-option underlyings are scaled by their money multiplier. For a non-option
                // hedging code, the result is then divided by the hedging multiplier using integer
                // division, which truncates toward zero and requires a nonzero multiplier. For
                // example, net 3 times 300 gives 900, and 900 / 300 gives 3 lots; with an option
                // hedging code, 900 is added unchanged.
                if (MarketTypeKeys.OPTION != item.UnderlyingCode.MarketType
                    && MarketTypeKeys.OPTION_NEW != item.UnderlyingCode.MarketType)
                {
                    amount = amount * item.UnderlyingCode.MoneyMultiplier;
                }
                if (MarketTypeKeys.OPTION != hedgingCode.MarketType
                    && MarketTypeKeys.OPTION_NEW != hedgingCode.MarketType)
                {
                    amount = amount / hedgingCode.MoneyMultiplier;
                }

                exposureAmount += amount;
            }
            return exposureAmount;
        }

        /// <summary>
        /// Reads HedgingAmount under the same lock OnHedgingCodeUpdate writes it under, so a caller
        /// never sees the value between the hedging and exposure writes.
        /// </summary>
        public int GetHedgingAmount()
        {
            int hedgingAmount = 0;
            lock (CalcSnapshotLocker)
                hedgingAmount = HedgingAmount;
            return hedgingAmount;
        }

        #endregion

        #region 原持仓品种代码相关函数

        /// <summary>
        /// 是否交易时段
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public bool IsTradeTime(DateTime time)
        {
            // Time is reduced to an HHmm integer, so 9:30 becomes 930. The result is true when any
            // section contains it, with both OpenTime and CloseTime inclusive.
            if (TradeSections == null || TradeSections.Count < 0)
                return false;
            int timeInt = time.Hour * 100 + time.Minute;

            return TradeSections.Where(q => q.OpenTime <= timeInt && q.CloseTime >= timeInt).Any();
        }

        /// <summary>
        /// 获取交易时段
        /// </summary>
        /// <param name="now"></param>
        /// <returns></returns>
        public TradePeriods SetTradePeriods(DateTime now)
        {
            // The result depends on the first registered option code, so at least one code must
            // exist; with none, the method returns null.
            if (this.OptionCodes == null || this.OptionCodes.Count < 1)
                return null;

            TradePeriods tradePeriods = new TradePeriods();
            OROptionCode code = this.OptionCodes.Values.FirstOrDefault();
            IList<KLineInfo> kLineInfos = null;

            try
            {
                // The daily K-line for now's date supplies the trading date for night sessions.
                // Any exception from the request is swallowed and treated as no data.
                kLineInfos = IuvContext.QuoteAdapter.GetKLineByRange(code.OptionCode.ToUpper(), code.MarketCode, long.Parse(now.ToString("yyyyMMdd")), long.Parse(now.ToString("yyyyMMdd")), KLinePeriod.DAY);
            }
            catch (Exception)
            {
            }

            // Without K-line data, night sessions are anchored to the day before now.
            DateTime date = now.AddDays(-1);
            if (kLineInfos != null && kLineInfos.Count > 0)
            {
                date = kLineInfos[0].DateTime;
            }
            foreach (var item in TradeSections)
            {
                DateTime start = default;
                DateTime end = default;
                // Sections that open after 1500 and close before 2400 are treated as night
                // sessions and dated with date. All other sections use now's date; for example,
                // 2100-2300 uses date, and 0900-1130 uses now.
                if (item.CloseTime < 2400 && item.OpenTime > 1500)
                {
                    start = new DateTime(date.Year, date.Month, date.Day, item.OpenTime / 100, item.OpenTime % 100, 0);
                    end = new DateTime(date.Year, date.Month, date.Day, item.CloseTime / 100, item.CloseTime % 100, 0);
                }
                else
                {
                    start = new DateTime(now.Year, now.Month, now.Day, item.OpenTime / 100, item.OpenTime % 100, 0);
                    end = new DateTime(now.Year, now.Month, now.Day, item.CloseTime / 100, item.CloseTime % 100, 0);
                }
                tradePeriods.Add(new TradePeriod(start, end));
            }

            return tradePeriods;
        }

        /// <summary>
        /// 获取交易时段
        /// </summary>
        /// <param name="now"></param>
        /// <returns></returns>
        public TradePeriods GetTradePeriods(DateTime now)
        {
            // If now falls inside a night section, the periods are rebuilt for the following day.
            // Otherwise the cached TradePeriods is kept and is built from DateTime.Now only while
            // it is still null.
            foreach (var item in TradeSections)
            {
                if (item.CloseTime < 2400 && item.OpenTime > 1500)
                {
                    int timeInt = now.Hour * 100 + now.Minute;
                    if (timeInt >= item.OpenTime && timeInt <= item.CloseTime)
                    {
                        TradePeriods = SetTradePeriods(now.AddDays(1));
                    }
                }
            }
            if (this.TradePeriods == null)
            {
                TradePeriods = SetTradePeriods(DateTime.Now);
            }
            return this.TradePeriods;
        }

        #endregion

        #region 封装请求组间类对象外层

        /// <summary>
        /// Only forwards to the base class. DoSetttingCommand, the code-adding methods and
        /// OnClassUpdate all read Container, so it must be set before they run.
        /// </summary>
        public override void SetContainer(IContainer container)
        {
            base.SetContainer(container);
        }

        #endregion

        #region 期权持仓风控信息处理

        /// <summary>
        /// 计算风控整体信息
        /// </summary>
        private void UpdateExpireTradeDays()
        {
            // Only buckets that currently hold positions count. For example, holding buckets with
            // 5 and 12 trading days give 5.
            var expireds = OptionExpirations.Where(option_exp => option_exp.TotalHoldsAmount > 0).ToList();
            if (expireds.Count > 0)
            {
                ExpireTradeDays = expireds.Min(option_exp => option_exp.ExpireTradeDays);
            }
            else
            {
                ExpireTradeDays = null;
            }
            if (ExpireTradeDays.HasValue)
            {
                ExpireTradeDaysSet.Update((int)ExpireTradeDays);
            }
            else
            {
                // With no holdings, the monitor is fed int.MaxValue in place of a day count.
                ExpireTradeDaysSet.Update(int.MaxValue);
            }
        }

        #endregion

        /// <summary>
        /// Loads the settings saved under the account and this ClassName, applies them to this
        /// class, refreshes the warnings and the nearest expiry. Any exception from loading or
        /// applying is swallowed, leaving the current thresholds in place.
        /// </summary>
        public void LoadWarningSet(Account account)
        {
            try
            {
                var warningSetter = SELLAFENContext.EntrustData.Load<OptionBreadSettingViewControl>(account.AccountID, "OptionBreadSetting", ClassName);
                warningSetter.LoadMonitorSet(this);
                warningSetter.UpdateMonitorWarning();
                UpdateExpireTradeDays();
            }
            catch
            {
            }
        }
    }
}
