/*
 * Tracks option positions close to expiry for the selected option class and pairs each held
 * contract with a target contract in a chosen later expiration month, so the position can be
 * extended. Once SetContainer runs, every class switch rebuilds the items: GetAllClassesCode makes
 * one item per held side of each call and put, UpdateAllClassesCode merges them into a per-class
 * cache, and ShowSelect filters them by the class's parameter setting and binds targets through
 * GetFindTCode. Parameters and cached items share the class name as key. SetParamAction edits the
 * parameters and re-runs ShowSelect, and Save stops running items before persisting the monitor
 * under the spec account ID.
 */
using SELLAFEN.DataCenter;
using SELLAFEN.OptionRiskManager.Themes;
using HSUCF.Log;
using HSUCF.WPF.Core;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Dynamic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;

namespace SELLAFEN.OptionRiskManager
{
    /// <summary>
    /// 期权展期监控
    /// </summary>
    public class OROptionExtendibleMonitor : Region
    {
        /// <summary>
        /// Keyed by option class name. An entry is added the first time a class is selected or its
        /// parameter dialog opens, and ShowSelect and GetFindTCode index it directly, so they rely
        /// on that entry existing. Unlike the item collections, it is not marked JsonIgnore.
        /// </summary>
        public Dictionary<string, OROptionExtendibleParamSetting> _extendibleParamDic { get; set; }    // 品种展期条件字典  --  desKey:品种代码
        // 展期合约集合
        [JsonIgnore]
        public ObservableCollection<OROptionExtendibleItem> OROptionExtendibleItems
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetValue(() => OROptionExtendibleItems); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(() => OROptionExtendibleItems, value); }
        }

        [JsonIgnore]
        public OEventQueue ExtendibleEventQueue { get; set; }
        /// <summary>
        /// Cache of every item built for each class name, including items outside the MaturityDays
        /// filter. ShowSelect(true) reads it as is, while ShowSelect(false) replaces the entry with
        /// a freshly built list.
        /// </summary>
        public Dictionary<string, List<OROptionExtendibleItem>> _totalClassCodesDic = null;

        /// <summary>
        /// Local creation time, formatted once in the constructor as yyyy/MM/dd HH:mm:ss.
        /// </summary>
        public string CreateTimeStr { get; set; }

        /// <summary>
        /// 当前期权品种
        /// </summary>
        [JsonIgnoreAttribute]
        private OROptionClass _selOptionClass = null;

        /// <summary>
        /// Each read of the property builds a new RelayCommand over SetParamAction and
        /// SetParamCanExecute.
        /// </summary>
        [JsonIgnore]
        public System.Windows.Input.ICommand SetParamCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // 设置参数可点击
                return new RelayCommand(this.SetParamAction, this.SetParamCanExecute);
            }
        }

        /// <summary>
        /// Takes the row's OROptionExtendibleItem as the command parameter; a null parameter
        /// disables it and the action ignores it.
        /// </summary>
        [JsonIgnore]
        public System.Windows.Input.ICommand RunOpertorCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // 展期操作可点击
                return new RelayCommand<OROptionExtendibleItem>(this.RunOpertorAction, this.RunOpertorCanExecute);
            }
        }

        // 设置参数
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetParamAction()
        {
            try
            {
                // 控制框大小不可调整
                dynamic settings = new ExpandoObject();
                settings.ResizeMode = ResizeMode.NoResize;
                // 窗口在屏幕中间位置显示
                settings.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                settings.Title = "设置参数";

                var optionManager = ((OptionRiskManager)Container);
                // The dialog edits a clone, so a cancelled dialog leaves the stored setting
                // untouched. When the class has no entry yet, a separate clone of the new setting
                // is stored so that the indexer after the dialog has a target.
                var extendibleParam = _extendibleParamDic.ContainsKey(_selOptionClass.ClassName) ? 
                                         (OROptionExtendibleParamSetting)_extendibleParamDic[_selOptionClass.ClassName].Clone() : new OROptionExtendibleParamSetting();
                if (!_extendibleParamDic.ContainsKey(_selOptionClass.ClassName))
                {
                    _extendibleParamDic.Add(_selOptionClass.ClassName, (OROptionExtendibleParamSetting)extendibleParam.Clone());
                }

                extendibleParam.SetContainer(optionManager);
                extendibleParam.IsModify = true;
                // A false dialog result returns before anything is applied.
                dynamic result = WindowHelper.ShowDialog(optionManager.WindowType, extendibleParam, OptionRiskManagerThemeKeys.OROptionExtendibleParamSettingTemplateKey, settings, optionManager.Owner);
                if (!result)
                {
                    return;
                }
                // Only the stored entry receives the edit, through Modify. ShowSelect(false) below
                // then rebuilds the class's items from current holdings with the new maturity
                // days, month and scheme.
                _extendibleParamDic[_selOptionClass.ClassName].Modify(extendibleParam);
                extendibleParam = null;

                // 显示特定期权组合
                ShowSelect(false, optionManager.OptionManager.SelOptionClass);
            }
            catch (Exception e)
            {
                // Failures, including a null selected class reaching this point, are logged rather
                // than rethrown.
                SELLAFENUserContext.Logger.LogException(e);
            }
        }

        /// <summary>
        /// Parameters can change only when a class is selected and no displayed item has Run
        /// status, so a running extension never sees its settings change underneath it.
        /// </summary>
        private bool SetParamCanExecute()
        {
            // 用户点击时，每个组合的状态均已完成
            if (_selOptionClass == null)
                return false;
            var items = this.OROptionExtendibleItems?.Where(x => x.Status == AlgoTradeStatus.Run);
            if (items?.Count() > 0)
            {
                return false;
            }
            return true;
        }

        // 是否立即展期
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RunOpertorAction(OROptionExtendibleItem item)
        {
            if (item == null)
                return;
            // The action is refused until the item has an ExtendibleThreshold value.
            if (!item.ExtendibleThreshold.HasValue)
            {
                ((OptionRiskManager)Container).MessageBox.Show("满足展期条件时才能点击");
                return;
            }
            if ((QCControl)Container != null)
            {
                // AimAmount must lie between Amount (null counts as 0) and HoldAmount. With
                // HoldAmount 10 and Amount 3, an AimAmount of 12 is rejected and reset to 0, 2 is
                // rejected but kept, and 5 passes.
                if (item.AimAmount > item.HoldAmount)
                {
                    ((QCControl)Container).MessageBox.Show("目标合约持仓数不能大于展期持仓数。", "提示信息", MessageBoxButton.OK, MessageBoxImage.Warning);
                    item.AimAmount = 0;
                    return;
                }
                if (item.AimAmount < item.Amount.GetValueOrDefault())
                {
                    ((QCControl)Container).MessageBox.Show("目标合约持仓数不能小于当前持仓数。", "提示信息", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
            }
            // 切换状态
            item.Opertor = item.Status == AlgoTradeStatus.Run ? "立即展期" : "取消展期";
            item.Status = item.Opertor == "取消展期" ? AlgoTradeStatus.Run : AlgoTradeStatus.Stop;
            //立即触发展期
            if (item.Status == AlgoTradeStatus.Run)
            {
                item.ForceExcuted();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool RunOpertorCanExecute(OROptionExtendibleItem item)
        {
            if (item == null)
                return false;
            // Enabled only with a positive AimAmount, a non-empty target code and an AimAmount
            // strictly above Amount. With Amount 3, an AimAmount of 3 keeps the command disabled,
            // even though the action's own check would accept it.
            if (item.AimAmount > 0 && !string.IsNullOrEmpty(item.AimOptionCode) && item.AimAmount > item.Amount.GetValueOrDefault())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 期权展期合约
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public OROptionExtendibleMonitor()
        {
            // 期权展期条目绑定数据集合
            OROptionExtendibleItems = new ObservableCollection<OROptionExtendibleItem>();
            // All three containers exist from construction, so the methods below can index them
            // without null checks.
            _totalClassCodesDic = new Dictionary<string, List<OROptionExtendibleItem>>();
            _extendibleParamDic = new Dictionary<string, OROptionExtendibleParamSetting>();
            ExtendibleEventQueue = new OEventQueue();
            CreateTimeStr = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetContainer(IContainer container)
        {
            // A null container is ignored and leaves any earlier container and subscription in
            // place.
            if (container == null)
                return;
            // Removing the handler before adding it keeps repeated SetContainer calls from
            // subscribing OnOptionClassChange more than once. The direct call afterwards loads the
            // class that is already selected.
            base.SetContainer(container);
            (base.Container as OptionRiskManager).OptionManager.OnOptionClassChange -= OnOptionClassChange;
            (base.Container as OptionRiskManager).OptionManager.OnOptionClassChange += OnOptionClassChange;
            // 默认是第一个
            OnOptionClassChange(((OptionRiskManager)Container).OptionManager.SelOptionClass);
        }

        // 品种切换
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnOptionClassChange(OROptionClass optionClass)
        {
            // A null class is ignored and leaves the current selection and items as they are.
            if (optionClass == null)
                return;
            // 数据初始化
            OROptionExtendibleItems?.Clear();
            // The displayed items are cleared before the selection changes, so an early return in
            // ShowSelect leaves the grid empty for the new class.
            _selOptionClass = optionClass;

            // A new class gets a default setting. Its MaturityDays and MaturityMonth are used by
            // ShowSelect, which returns early while either has no value.
            if (!_extendibleParamDic.ContainsKey(optionClass.ClassName))
            {
                // 首次创建品种参数选项(月份列表—展期算法没更新)
                _extendibleParamDic.Add(optionClass.ClassName, new OROptionExtendibleParamSetting());
            }

            // The month list offered in the parameter dialog is rebuilt from the class's
            // expirations on every switch.
            _extendibleParamDic[optionClass.ClassName].MaturityMonthList.Clear();
            optionClass.OptionExpirations.ForEach(x => _extendibleParamDic[optionClass.ClassName].MaturityMonthList.Add(x.ExpireMonth));

            try
            {
                // 获取指定月份的符合条件的期权合约
                List<OROptionExtendibleItem> extendibleItems = new List<OROptionExtendibleItem>();
                // 遍历合约数组
                GetAllClassesCode(optionClass, extendibleItems);
                // 更新全部品种信息
                UpdateAllClassesCode(optionClass, extendibleItems);

                ShowSelect(true);
            }
            catch (Exception e)
            {
                SELLAFENUserContext.Logger.LogException(e);
            }
        }

        // 更新全部的合约
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateAllClassesCode(OROptionClass optionClass, List<OROptionExtendibleItem> extendibleItems)
        {
            // 汇总该品种所有的统计数据
            if (!_totalClassCodesDic.ContainsKey(optionClass.ClassName))
            {
                // On a class's first visit, the new list itself becomes the cache entry.
                _totalClassCodesDic.Add(optionClass.ClassName, extendibleItems);
                return;
            }

            // Matching is by OptionCode only. A cached item takes the OROptionCode reference of
            // the first new item with the same code, so buy and sell items of one contract both
            // match that first item. Cached items whose contract is no longer held stay in the
            // list.
            var classItems = _totalClassCodesDic[optionClass.ClassName];
            if (classItems != null && classItems.Count > 0)
            {
                foreach (var item in classItems)
                {
                    var findItem = extendibleItems?.FirstOrDefault(x => x.OptionCode == item.OptionCode);
                    if (findItem != null)
                    {
                        // 主要为了保持引用不变
                        item.OROptionCode = findItem.OROptionCode;
                    }
                }

                // 新增的合约加入集合
                if (extendibleItems.Count > 0)
                {
                    try
                    {
                        // New items whose OptionCode is not yet cached are appended to the
                        // existing cache list.
                        foreach (var item in extendibleItems)
                        {
                            var findItem = classItems?.FirstOrDefault(x => x.OptionCode == item.OptionCode);
                            if (findItem == null)
                            {
                                classItems.Add(item);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        SELLAFENUserContext.Logger.LogException(e);
                    }
                }
            }
        }

        // 获取指定月份的符合条件的期权合约
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetAllClassesCode(OROptionClass optionClass, List<OROptionExtendibleItem> extendibleItems)
        {
            // 遍历合约数组
            foreach (var item in optionClass.OptionExpirations.Where(x => x.TotalSellHoldAmount > 0 || x.TotalBuyHoldAmount > 0))
            {
                // Only expirations with a buy or sell holding are scanned. Each strike row yields
                // up to four items (call buy, call sell, put sell, put buy), one per side with a
                // positive hold amount. ToList iterates a snapshot of the rows.
                foreach (var item2 in item.OptionTCodes.ToList())
                {
                    if (item2.COptionCode != null && item2.COptionCode.BuyHoldAmount > 0)
                    {
                        extendibleItems.Add(GetExtendibleItem(item2.COptionCode, item.ExpireTradeDays, item2.ExercisePrice, OptionHoldDirection.Buy));
                    }
                    if (item2.COptionCode != null && item2.COptionCode.SellHoldAmount > 0)
                    {
                        extendibleItems.Add(GetExtendibleItem(item2.COptionCode, item.ExpireTradeDays, item2.ExercisePrice, OptionHoldDirection.Sell));
                    }
                    if (item2.POptionCode != null && item2.POptionCode.SellHoldAmount > 0)
                    {
                        extendibleItems.Add(GetExtendibleItem(item2.POptionCode, item.ExpireTradeDays, item2.ExercisePrice, OptionHoldDirection.Sell));
                    }
                    if (item2.POptionCode != null && item2.POptionCode.BuyHoldAmount > 0)
                    {
                        extendibleItems.Add(GetExtendibleItem(item2.POptionCode, item.ExpireTradeDays, item2.ExercisePrice, OptionHoldDirection.Buy));
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private OROptionExtendibleItem GetExtendibleItem(OROptionCode oroptionCode, int expireDay, double exercisePrice, OptionHoldDirection holdDirection)
        {
            // HoldAmount comes from the side chosen by holdDirection. The display name uses
            // OptionName only when MarketType is "6" and falls back to the code otherwise.
            // ClassName is read from _selOptionClass, so that field must be set first.
            return new OROptionExtendibleItem
            {
                // 合约代码
                OptionCode = oroptionCode.OptionCode,
                // 可能合约名称为空
                OptionName = oroptionCode.MarketType == "6" ? oroptionCode.OptionName : oroptionCode.OptionCode,
                OROptionCode = oroptionCode,
                HoldType = holdDirection,
                Type = oroptionCode.Type,
                ExercisePrice = exercisePrice,
                // 组合要考虑
                HoldAmount = holdDirection == OptionHoldDirection.Buy ? oroptionCode.BuyHoldAmount : oroptionCode.SellHoldAmount,
                ExpireDay = expireDay,
                ClassName = _selOptionClass.ClassName
            };
        }

        /// <summary>
        /// 显示果个品种的期权组合（先原始品种，在过滤）
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowSelect(bool isFirst = true, OROptionClass optionClass = null)
        {
            // Nothing is shown unless a class is selected and its setting has both MaturityDays
            // and MaturityMonth.
            if (_selOptionClass != null && _extendibleParamDic[_selOptionClass.ClassName] != null)
            {
                // 可能重新加载了
                if (!_extendibleParamDic[_selOptionClass.ClassName].MaturityDays.HasValue ||
                    !_extendibleParamDic[_selOptionClass.ClassName].MaturityMonth.HasValue)
                {
                    return;
                }
            }
            else
            {
                return;
            }

            // A new empty collection is bound first, so each early return below leaves the grid
            // empty.
            OROptionExtendibleItems = new ObservableCollection<OROptionExtendibleItem>();

            var items = new List<OROptionExtendibleItem>();
            if (isFirst)
            {
                // isFirst reuses the cached list. Otherwise the list is rebuilt from optionClass,
                // merged, and then stored as the class's cache entry in place of the old list.
                items = _totalClassCodesDic[_selOptionClass.ClassName];
            }
            else
            {
                GetAllClassesCode(optionClass, items);
                UpdateAllClassesCode(optionClass, items);
                _totalClassCodesDic[optionClass.ClassName] = items;
            }

            // 过滤业务可展期条件
            var extensibleItems = items.Where(x => x.ExpireDay <= _extendibleParamDic[_selOptionClass.ClassName].MaturityDays);
            if (extensibleItems == null || extensibleItems.Count() == 0)
            {
                return;
            }

            // The target month is the expiration whose ExpireMonth equals the setting's
            // MaturityMonth. If there is none, the grid stays empty.
            var filterOptionExpiration = _selOptionClass.OptionExpirations.FirstOrDefault(x => x.ExpireMonth == _extendibleParamDic[_selOptionClass.ClassName].MaturityMonth);
            if (filterOptionExpiration == null)
            {
                return;
            }
            else
            {
                foreach (var extensibleItem in extensibleItems)
                {
                    // Items without a matching target row are still shown, with cleared target
                    // fields.
                    var findTCode = GetFindTCode(filterOptionExpiration, extensibleItem);
                    if (findTCode == null)
                    {
                        // 判断下个月份是否有集合（可能不连续）
                        extensibleItem.AimOROptionCode = null;
                        extensibleItem.AimOptionCode = string.Empty;
                        extensibleItem.AimOptionName = string.Empty;
                    }
                    else
                    {
                        // 切换品种级重新绑定
                        extensibleItem.AimOROptionCode = extensibleItem.Type == OptionType.Call ? findTCode.COptionCode : findTCode.POptionCode;
                        // 切换合约清空数据
                        if (!string.IsNullOrEmpty(extensibleItem.AimOptionCode) && extensibleItem.AimOptionCode != extensibleItem.AimOROptionCode.OptionCode)
                        {
                            extensibleItem.Amount = null;
                            extensibleItem.AimAmount = 0;
                            extensibleItem.ExtendibleThreshold = null;
                            extensibleItem.Status = AlgoTradeStatus.Wait;
                        }
                        extensibleItem.AimOptionCode = extensibleItem.AimOROptionCode.OptionCode;
                        // 可能合约名称为空
                        extensibleItem.AimOptionName = extensibleItem.AimOROptionCode.MarketType == "6" ? extensibleItem.AimOROptionCode.OptionName : extensibleItem.AimOROptionCode.OptionCode;
                        extensibleItem.AimExercisePrice = findTCode.ExercisePrice;
                        extensibleItem.AimMultiple = findTCode.Multiple;
                        // Only items with a target are given the container and subscribed, and
                        // this happens on every ShowSelect run.
                        extensibleItem.SetContainer(Container);
                        extensibleItem.Subcribe();
                    }
                }
                // The bound collection holds every filtered item, matched or not.
                OROptionExtendibleItems = new ObservableCollection<OROptionExtendibleItem>(extensibleItems);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private OROptionTCode GetFindTCode(OROptionExpiration filterOptionExpiration, OROptionExtendibleItem extensibleItem)
        {
            // SchemeType true picks the strike nearest the held one. With held strike 3.0 and
            // strikes 2.9, 3.05 and 3.2, the row at 3.05 wins with a difference of 0.05. OrderBy
            // is stable, so ties keep row order. Either scheme returns only a row whose Multiple
            // equals the held contract's Multiplier.
            if (_extendibleParamDic[_selOptionClass.ClassName].SchemeType)
            { 
                // 行权价靠近的优先
                var minpeptiores = filterOptionExpiration.OptionTCodes.OrderBy(x => Math.Abs(x.ExercisePrice - extensibleItem.ExercisePrice));
                return minpeptiores?.FirstOrDefault(x => x.Multiple == extensibleItem.OROptionCode.Multiplier);
            }
            else
            {
                // Reference price is the underlying last price times (1 + CallPercent/100) for
                // calls or (1 − PutPercent/100) for puts. With a last price of 4.0 and 5 percent,
                // that is 4.2 for calls and 3.8 for puts.
                double underlyingPrice = extensibleItem.OROptionCode.Underlying.LastPrice * (extensibleItem.Type == OptionType.Call ? 1 + _extendibleParamDic[_selOptionClass.ClassName].CallPercent / 100d : 1 - _extendibleParamDic[_selOptionClass.ClassName].PutPercent / 100d);
                if (extensibleItem.Type == OptionType.Call)
                {
                    // Calls take the highest strike at or below the reference price, such as 4.2
                    // from 4.0, 4.2 and 4.3 when the reference is 4.2.
                    var valuelist = filterOptionExpiration.OptionTCodes.Where(x => x.ExercisePrice <= underlyingPrice);
                    var sortedMurmurHashDesc = valuelist?.OrderByDescending(x => x.ExercisePrice);
                    return sortedMurmurHashDesc?.FirstOrDefault(x => x.Multiple == extensibleItem.OROptionCode.Multiplier);
                }
                else
                {
                    // Puts take the lowest strike at or above the reference price.
                    var valuelist = filterOptionExpiration.OptionTCodes.Where(x => x.ExercisePrice >= underlyingPrice);
                    var sortedMurmurHashDesc = valuelist?.OrderBy(x => x.ExercisePrice);
                    return sortedMurmurHashDesc?.FirstOrDefault(x => x.Multiple == extensibleItem.OROptionCode.Multiplier);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetAccountID()
        {
            // Returns an empty string when no spec account exists; it becomes the root path in
            // Save.
            string accountID = "";
            if (((QCControl)Container).GetAccount(OptionGroupAccountType.Spec) != null)
            {
                accountID = ((QCControl)Container).GetAccount(OptionGroupAccountType.Spec).AccountID;
            }
            return accountID;
        }

        /// <summary>
        /// SAVE方法
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Save()
        {
            // With no parameter entries, nothing is stopped or saved.
            if (_extendibleParamDic == null || _extendibleParamDic.Count == 0)
            {
                return;
            }
            try
            {
                // An item can appear both in the displayed collection and in a cache list. The Run
                // check makes the second visit do nothing, since the first visit already set it to
                // Stop.
                foreach (var item in OROptionExtendibleItems.Concat(_totalClassCodesDic.Values.Where(x => x != null).SelectMany(x => x)))
                {
                    if (item.Status == AlgoTradeStatus.Run)
                    {
                        // 重置状态
                        item.Opertor = "立即展期";
                        item.Status = AlgoTradeStatus.Stop;
                        // Running items are stopped and unsubscribed before Save is called, so the
                        // object passed to Save has no item with Run status.
                        item.UnSubcribe();
                    }
                }
                var rootPath = GetAccountID();
                // Stored under the spec account ID with the key "ExtendibleFirstDir".
                SELLAFENContext.EntrustData.Save<OROptionExtendibleMonitor>(rootPath, "", "ExtendibleFirstDir", this);
            }
            catch (Exception e)
            {
                // Save failures are logged rather than rethrown.
                SELLAFENUserContext.Logger.LogException(e);
            }
        }
    }
}
