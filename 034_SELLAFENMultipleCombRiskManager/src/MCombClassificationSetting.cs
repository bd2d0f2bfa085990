/*
 * Builds the multiple-combination risk manager's classification settings and, on confirmation,
 * rebuilds the container's portfolio monitor areas from them. Two modes exist, correlation
 * intervals and user-defined areas, and the two checked properties switch which panel is visible.
 * OnOK runs Validate and, for a new setting, CorrelationLoaded, which matches the container's
 * trade-prepare portfolios to the subjects of each user-defined center monitor, values each
 * portfolio with ComPortfolioMonitor and attaches hedging lists from GetSubjectCodeListN.
 * SetContainer must run first, because later methods cast Container or read _container. Init fills
 * each subject's UndlyingCodes, which GetSubjectCodeListN reads; without it those hedging lists
 * stay empty.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using SELLAFEN;
using SELLAFEN.DataCenter;
using Newtonsoft.Json;

using IUV.Component.Quote;
using SELLAFEN.CalculateModule;
using IUV.Common.Models.Query;

namespace SELLAFEN.MultipleCombRiskManager
{
    /// <summary>
    /// 分类设置（每一盘）
    /// </summary>
    public class MCombClassificationSetting : Editor
    {
        #region property

        /// <summary>
        /// 相关性定义设置
        /// </summary>
        public MCombCorrelationRegion CorrelationDefinedSetting
        {
            get { return GetValue<MCombCorrelationRegion>(() => CorrelationDefinedSetting); }
            set { SetValue(() => CorrelationDefinedSetting, value); }
        }

        /// <summary>
        /// 所属的风控模型
        /// </summary>
        [JsonIgnore]
        public MultipleCombRiskManager _container { set; get; }

        /// <summary>
        /// 自定义设置
        /// </summary>
        public MCombUserDefinedRegion UserDefinedSetting
        {
            get { return GetValue<MCombUserDefinedRegion>(() => UserDefinedSetting); }
            set { SetValue(() => UserDefinedSetting, value); }
        }

        /// <summary>
        /// 相关性定义界面是否可视
        /// </summary>
        public Visibility IsCorrelationDefined
        {
            get { return GetValue<Visibility>(() => IsCorrelationDefined); }
            set { SetValue(() => IsCorrelationDefined, value); }
        }

        /// <summary>
        /// 自定义设置界面是否可视
        /// </summary>
        public Visibility IsUserDefined
        {
            get { return GetValue<Visibility>(() => IsUserDefined); }
            set { SetValue(() => IsUserDefined, value); }
        }

        /// <summary>
        /// 相关性定义是否被选中
        /// </summary>
        public bool IsCorrelationDefinedChecked
        {
            get { return GetValue<bool>(() => IsCorrelationDefinedChecked); }
            set
            {
                // Setting true shows the correlation panel and hides the user-defined one; setting
                // false changes no visibility, so the visible panel is decided by whichever
                // checked setter last received true.
                SetValue(() => IsCorrelationDefinedChecked, value);
                if (value)
                {
                    IsCorrelationDefined = Visibility.Visible;
                    IsUserDefined = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// 自定义设置是否被选中
        /// </summary>
        public bool IsUserDefinedChecked
        {
            get { return GetValue<bool>(() => IsUserDefinedChecked); }
            set
            {
                // Mirror of IsCorrelationDefinedChecked: true shows the user-defined panel and
                // hides the correlation panel, false leaves visibility unchanged.
                SetValue(() => IsUserDefinedChecked, value);
                if (value)
                {
                    IsCorrelationDefined = Visibility.Hidden;
                    IsUserDefined = Visibility.Visible;
                }
            }
        }
        #endregion

        #region method

        /// <summary>
        /// 构造
        /// </summary>
        public MCombClassificationSetting()
        {
            // Both regions exist from construction on, so Validate, Init and CorrelationLoaded can
            // read them without null checks.
            CorrelationDefinedSetting = new MCombCorrelationRegion();
            UserDefinedSetting = new MCombUserDefinedRegion();

            // Order matters: the false assignment changes no visibility, then the true one sets
            // the correlation panel Hidden and the user-defined panel Visible, so a new setting
            // opens in user-defined mode.
            IsCorrelationDefinedChecked = false;
            IsUserDefinedChecked = true;
        }

        /// <summary>
        /// Summarises one portfolio: each buy leg adds lastPrice * Position * Multiplier to
        /// RightMarketValue and each sell leg adds the same product to ObligationsMarketValue.
        /// Example: a buy of 10 lots at 0.2 with multiplier 10000 adds 20000 to RightMarketValue.
        /// HookMark takes the portfolio's underlying code.
        /// </summary>
        public McombMonitorItem ComPortfolioMonitor(MCombPortfolio portfolio)
        {
            McombMonitorItem heili = new McombMonitorItem();
            heili.SetDetails(portfolio.Details);

            // 多空市值
            heili.RightMarketValue = 0;
            heili.ObligationsMarketValue = 0;
            heili.Name = portfolio.Name;
            heili.HookMark = portfolio.UnderlyingProduct.Underlying;
            foreach (var item in portfolio.Details)
            {
                try
                {
                    // The option code is upper-cased for the quote lookup; if the lookup or any
                    // later step throws, the empty catch skips the rest of that leg, so the
                    // portfolio's totals omit it without any error.
                    double lastPrice = QuoteHelper.GetLastPrice(item.OptionCode.ToUpper(), item.IUVOptionMarketCode);
                    heili.RightMarketValue += item.EntrustBS == EntrustBS.Buy ? lastPrice * item.Position * item.Multiplier : 0;
                    heili.ObligationsMarketValue += item.EntrustBS == EntrustBS.Sell ? lastPrice * item.Position * item.Multiplier : 0;

                    MComDetailMonitorItem subItem = new MComDetailMonitorItem();
                    subItem.Detail = item;
                    subItem.Code = item.OptionCode;

                    subItem.Hold = item.Position;
                    subItem.HoldDirection = item.EntrustBS;
                }
                catch
                {

                }
            }
            return heili;
        }

        /// <summary>
        /// 全部标的代码
        /// </summary>
        /// <param name="subjects">监控项</param>
        /// <returns></returns>
        ObservableCollection<MComHedgingUnderlyingCode> GetSubjectCodeListN(IList<MarketSubject> subjects)
        {
            // Flattens every subject's UndlyingCodes into one hedging list, each entry tagged with
            // its subject code in Bread; subjects whose UndlyingCodes is null add nothing, so an
            // empty list is returned when Init has not run.
            ObservableCollection<MComHedgingUnderlyingCode> getSubjectCodeList = new ObservableCollection<MComHedgingUnderlyingCode>();
            foreach (MarketSubject item in subjects)
            {
                if (item.UndlyingCodes != null)
                {
                    foreach (ContractCodeQueryResponse idx in item.UndlyingCodes)
                    {
                        MComHedgingUnderlyingCode hedgingUnderlyingCode = new MComHedgingUnderlyingCode();
                        hedgingUnderlyingCode.Bread = item.SubjectCode;          //项目名称
                        hedgingUnderlyingCode.SubjectCode = idx.ContractCode;   //通道代码
                        // Entries with market "MKT" get a money multiplier from
                        // IHto50ETFRatio.GetRatio cast to int and a contract multiplier of 1;
                        // every other entry uses the contract's own Multiplier for both.
                        hedgingUnderlyingCode.Market = idx.ExchangeType;         //市场标识
                        // 资金乘数
                        hedgingUnderlyingCode.MoneyMultiplier = hedgingUnderlyingCode.Market == "MKT" ? (int)IHto50ETFRatio.GetRatio() : idx.Multiplier;
                        hedgingUnderlyingCode.Multiplier = hedgingUnderlyingCode.Market == "MKT" ? 1 : idx.Multiplier;
                        getSubjectCodeList.Add(hedgingUnderlyingCode);
                    }
                }
            }
            return getSubjectCodeList;
        }


        protected override void OnOK()
        {
            // Any exception is swallowed and DialogResult left unset, so a failure during
            // validation or loading leaves the dialog open.
            try
            {
                if (Validate())
                {
                    // In modify mode the monitor areas are not rebuilt and the dialog closes with
                    // false; only a new setting that passes Validate triggers CorrelationLoaded
                    // and a true result.
                    if (IsModify)
                    {
                        DialogResult = false;
                    }
                    else
                    {
                        CorrelationLoaded();
                        DialogResult = true;
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// 分类设置中的加载按钮
        /// </summary>
        public void CorrelationLoaded()
        {
            // Container and _container both refer to the object given to SetContainer; this method
            // uses each of them.
            MultipleCombRiskManager container = (MultipleCombRiskManager)Container;
            int i = 0;
            // The monitor collections are cleared and rebuilt under MonitorItemsLock, so code that
            // holds the same lock does not see an emptied or half-built area list.
            lock (container.PortfolioMonitorRegion.MonitorItemsLock)
            {
                container.PortfolioMonitorRegion.MonitorItems.Clear();
                container.PortfolioMonitorRegion.HuiZongMonitorItems.Clear();
                // Forcing user-defined mode also switches the visible panel and makes the
                // following check always true, so the correlation intervals play no part in
                // building the areas.
                IsUserDefinedChecked = true;
                if (IsUserDefinedChecked)
                {
                    // Area numbers start at 1 and advance only when an area is kept. Example: with
                    // three center monitors where the second matches no portfolio, the kept areas
                    // are named 监控区域1 and 监控区域2.
                    i = 1;
                    foreach (var item in UserDefinedSetting.CenterMonitors)
                    {
                        MCombPortfolioMonitorItem mCombPortfolioMonitorItem = new MCombPortfolioMonitorItem();
                        mCombPortfolioMonitorItem.SetContainer(Container);

                        foreach (var item1 in item.Monitors)
                        {
                            MCombPortfolioMonitorItem sub2 = new MCombPortfolioMonitorItem();
                            sub2.SetContainer(Container);
                            foreach (var p in _container.TradePrepareSetting.Portfolios)
                            {
                                // Portfolios without details, or whose underlying differs from the
                                // monitored subject code, are skipped; a portfolio matching
                                // several subjects in one area is added once per match.
                                if (p.Details.Count == 0 || p.UnderlyingProduct.Underlying != item1.SubjectCode)
                                {
                                    continue;
                                }
                                McombMonitorItem sub1 = ComPortfolioMonitor(p);
                                // Each matched portfolio summary goes both into its area's
                                // HuiZongMonitorItems and into the region's flat MonitorItems,
                                // which therefore holds portfolio items followed by their area
                                // item.
                                mCombPortfolioMonitorItem.HuiZongMonitorItems.Add(sub1);
                                container.PortfolioMonitorRegion.MonitorItems.Add(sub1);
                            }

                        }
                        mCombPortfolioMonitorItem.Name = "监控区域" + i.ToString();
                        // An area with no matched portfolio is dropped: it is not added to the
                        // region, not subscribed, gets no hedging list and does not consume a
                        // number.
                        if (mCombPortfolioMonitorItem.HuiZongMonitorItems != null && mCombPortfolioMonitorItem.HuiZongMonitorItems.Count != 0)
                        {
                            container.PortfolioMonitorRegion.MonitorItems.Add(mCombPortfolioMonitorItem);
                            container.PortfolioMonitorRegion.HuiZongMonitorItems.Add(mCombPortfolioMonitorItem);
                            container.PortfolioMonitorRegion.Subscribe(mCombPortfolioMonitorItem);
                            // 对冲列表
                            mCombPortfolioMonitorItem.HedgingHoldList = GetSubjectCodeListN(item.Monitors);

                            i++;
                        }

                    }
                }
            }

            //自动风控
            container.PortfolioMonitorRegion.ConnetCommonAlgoControl(_container.StockOptionCodes, _container.ContractCodes);

            // 自动对冲 获取资金份额
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                // Invoke runs this synchronously on the application dispatcher. If the assignment
                // throws, for instance because MCombHedgeMonitor is null, a new hedge monitor
                // region is created and the assignment retried; a second failure is ignored.
                try
                {
                    container.MCombHedgeMonitor.AutoHedgeMonitor.HuiZongMonitorItems = container.PortfolioMonitorRegion.HuiZongMonitorItems;
                }
                catch (Exception)
                {
                    try
                    {
                        container.MCombHedgeMonitor = new MCombHedgeMonitorRegion();
                        container.MCombHedgeMonitor.AutoHedgeMonitor.HuiZongMonitorItems = container.PortfolioMonitorRegion.HuiZongMonitorItems;
                    }
                    catch
                    {

                    }
                }
            }), new object[0]);
        }

        public override bool Validate()
        {
            // The container must be a QCControl here, because its MessageBox shows the warnings;
            // in modify mode nothing is checked and the result is always true.
            QCControl mb = (QCControl)Container;
            if (!IsModify)
            {
                if (IsCorrelationDefinedChecked)
                {
                    var setting = CorrelationDefinedSetting;
                    if (setting.IntervalItems.Count() == 1)
                    {
                        var item = setting.IntervalItems.First();
                        // A single interval needs both bounds with left strictly below right.
                        // Example: left 1 and right 1 fails with the “correct value” warning,
                        // while left 1 and right 2 passes.
                        if (item.LeftInterval != null && item.RightInterval != null && item.LeftInterval < item.RightInterval)
                        {
                            return true;
                        }

                        if (item.LeftInterval == null || item.RightInterval == null)
                        {
                            mb.MessageBox.Show("请输入`左区间`或`右区间`的值", "系统提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                            return false;
                        }

                        mb.MessageBox.Show("请输入正确的`左区间`或`右区间`的值", "系统提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                        return false;

                    }

                    // Intervals are sorted by left bound; with nullable values, OrderBy puts
                    // entries with no left bound first.
                    var orderSetting = setting.IntervalItems.OrderBy(o => o.LeftInterval).ToList();

                    //左右区间选择项 左区间大于右区间
                    foreach (var item in orderSetting)
                    {
                        var leftInt = item.LeftInterval;
                        var rightInt = item.RightInterval;
                        // Comparisons with a null bound are false, so an interval missing a bound
                        // is not rejected here; equal bounds pass, unlike the single-interval
                        // case.
                        if(leftInt > rightInt && leftInt != null && rightInt != null)
                        {
                            mb.MessageBox.Show("`左区间`的值应小于`右区间`的值", "系统提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                            return false;
                        }
                    }

                    // Adjacent sorted intervals may touch but not overlap. Example: [0,5] then
                    // [5,10] passes, while [0,6] then [5,10] fails because 6 > 5.
                    for (int i = 0; i < orderSetting.Count - 1; i++)
                    {
                        var rightInt = orderSetting[i].RightInterval;
                        var leftInt = orderSetting[i+1].LeftInterval;
                        if(rightInt > leftInt && rightInt != null && leftInt != null)
                        {
                            mb.MessageBox.Show("不同区域间`右区间`的值应小于相邻区域的`左区间`的值", "系统提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                            return false;
                        }
                    }



                }
                else
                {
                    var setting  = UserDefinedSetting;
                    // In user-defined mode validation also edits data: center monitors with no
                    // subjects are removed by replacing CenterMonitors with a new collection of
                    // the remaining ones.
                    var tempMonitors = new ObservableCollection<MrketSubjectList>();
                    foreach (var item in setting.CenterMonitors)
                    {
                        if (item.Monitors.Count !=0)
                        {
                            tempMonitors.Add(item);
                        }
                    }
                    setting.CenterMonitors = tempMonitors;
                }
            }
            return true;
        }

        public override void SetContainer(IContainer container)
        {
            // The container is passed on to both regions, then cached as a
            // MultipleCombRiskManager; the cast throws if the container has another type.
            base.SetContainer(container);
            UserDefinedSetting.SetContainer(container);
            CorrelationDefinedSetting.SetContainer(container);
            _container = (MultipleCombRiskManager)container;
        }

        //对冲所需加载的市场代码
        public void Init()
        {
            // Covers every subject in the left list and in each center monitor, so Init must run
            // after SetContainer and before CorrelationLoaded for hedging lists to be filled.
            foreach (var item in UserDefinedSetting.LeftMonitors)
            {
                GetHedgingUnderlyingCode(item);
            }
            foreach (var item in UserDefinedSetting.CenterMonitors)
            {
                foreach (var item1 in item.Monitors)
                {
                    GetHedgingUnderlyingCode(item1);
                }
            }
        }

        private void GetHedgingUnderlyingCode(MarketSubject subject)
        {
            // Each call replaces the list, so repeated Init calls do not accumulate codes.
            subject.UndlyingCodes = new List<ContractCodeQueryResponse>();
            // For 510050.SH the first entry is the subject itself marked "MKT", which
            // GetSubjectCodeListN treats specially, followed by each container contract with
            // exchange "SSE", type "EO" and a six-character code; with null ContractCodes only the
            // "MKT" entry remains.
            if (subject.SubjectCode == "510050.SH")
            {
                //510050.SH的对冲标的代码获取
                ContractCodeQueryResponse a = new ContractCodeQueryResponse();
                a.ContractCode = subject.SubjectCode;
                a.ExchangeType = "MKT";
                subject.UndlyingCodes.Add(a);
                if (_container.ContractCodes == null)
                {
                    return;
                }
                foreach (var item in _container.ContractCodes)
                {
                    if (item.ExchangeType == "SSE" && item.ContractType == "EO" && item.ContractCode.Length == 6)
                    {
                        subject.UndlyingCodes.Add(item);
                    }
                }
            }
            else
            {
                // Other subjects take their code list from UnderlyingTypeDict; each listed code is
                // resolved to the first matching contract among all queried contracts, and codes
                // with no match are skipped. With no contracts or an empty dictionary the list
                // stays empty, not null.
                var allCodes = SELLAFENContext.EntrustData.QueryAllContractCode();
                var undlyingType = ((MultipleCombRiskManager)(QCControl)Container).UnderlyingTypeDict;
                if (allCodes == null || undlyingType == null || undlyingType.Count == 0) return;
                if (undlyingType.Keys.Contains(subject.SubjectCode))
                {
                    foreach (var undlyings in undlyingType[subject.SubjectCode])
                    {
                        var undlyingCodes = allCodes.Where(p => p.ContractCode == undlyings).FirstOrDefault();
                        if (undlyingCodes != null)
                        {
                            subject.UndlyingCodes.Add(undlyingCodes);
                        }
                    }
                }
            }


        }

        #endregion
    }
}
