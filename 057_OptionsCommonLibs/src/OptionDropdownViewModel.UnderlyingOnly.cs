/*
 * Holds a single-level list of underlying codes built from TradeUtility's option types and market
 * data, bound to a dropdown together with its selected code, name and item. Choosing any entry
 * finishes the pick at once. The item is published through the event aggregator with msgHandId,
 * and its code is added to the CommonFields strategy list for that id. The combo box is then
 * hidden until ResetData shows it and rebuilds the list.
 */
using System.Collections.Generic;
using System.Windows.Input;
using CommonDataInterfaceCenter;
using System.Collections.ObjectModel;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;

namespace OptionsCommonLibs
{
    public class OptionDropdownViewModel : ViewModelBase
    {
        public OptionInfo SelectedOptionInfo
        {
            get
            {
                return GetValue<OptionInfo>(() => SelectedOptionInfo);
            }
            set
            {
                SetValue(() => SelectedOptionInfo, value);
            }
        }


        public ObservableCollection<OptionInfo> OptionInfos
        {
            get
            {
                return GetValue<ObservableCollection<OptionInfo>>(() => OptionInfos);
            }
            set
            {
                SetValue(() => OptionInfos, value);
            }
        }

        public string SelectedOptionCode
        {
            get
            {
                return GetValue(() => SelectedOptionCode);
            }
            set
            {
                SetValue(() => SelectedOptionCode, value);
            }
        }

        public string SelectedOptionName
        {
            get
            {
                return GetValue(() => SelectedOptionName);
            }
            set
            {
                SetValue(() => SelectedOptionName, value);
            }
        }

        public bool IsDisplayCombBox
        {
            get
            {
                return GetValue(() => IsDisplayCombBox);
            }
            set
            {
                SetValue(() => IsDisplayCombBox, value);
            }
        }

        public bool IsDisplayTextBox
        {
            get
            {
                return GetValue(() => IsDisplayTextBox);
            }
            set
            {
                SetValue(() => IsDisplayTextBox, value);
            }
        }

        /// <summary>
        /// Gates ResetData so it only reloads after the constructor has created OptionInfos.
        /// </summary>
        private bool initFlag = false;
        /// <summary>
        /// Set by the owning control; passed to every publish and strategy-list call from this view
        /// model.
        /// </summary>
        public string msgHandId = "";
        public bool removeRrepeatability = true;

        public OptionDropdownViewModel()
        {
            // initFlag is false on entry, so this block runs on each construction; the later
            // InitOptionInfos call clears and rebuilds the same list.
            if (!initFlag)
            {
                OptionInfos = new ObservableCollection<OptionInfo>();
                IsDisplayTextBox = true;
                IsDisplayCombBox = true;
                this.SelectedOptionCode = "--选择--";
                InitOptionInfos();
                initFlag = true;
            }
            InitOptionInfos();
        }
        /// <summary>
        /// Has effect only after construction; it shows the combo box again and replaces the list
        /// with fresh first-level entries.
        /// </summary>
        public void ResetData()
        {
            if (initFlag)
            {
                IsDisplayCombBox = true;
                InitOptionInfos();
            }
        }
        private void InitOptionInfos()
        {
            // The collection is cleared in place rather than replaced, so anything bound to this
            // same collection sees the change.
            OptionInfos.Clear();
            List<string> stockNameList = TradeUtility.getInstance().GetOptionType();
            Dictionary<string, CommonSecMarketInfo> optionCode = TradeUtility.getInstance().GetMarketSecData();
            // Every code in the list must be a key of the market data dictionary, or the indexer
            // throws KeyNotFoundException. A name "Alpha" with code "A01" displays as
            // "Alpha（A01）", using full-width parentheses.
            if (stockNameList != null && stockNameList.Count > 0)
            {
                foreach (var item in stockNameList)
                {
                    OptionInfos.Add(new OptionInfo()
                    {
                        DisplayPath = optionCode[item].stock_name + "（" + item + "）",
                        OriginalValue = item,
                        PrimaryCode = item,
                        StockCode = optionCode[item].stock_code,
                        StockName = optionCode[item].stock_name,
                        OptionlLevel = 1
                    });
                }
            }

        }


        public ICommand OptionSelectionChanged
        {
            get
            {
                // A new command object is built on every read of this property; it captures only
                // this view model.
                return new RelayCommand<OptionInfo>((selectdOptionInfo) =>
                {
                    // A null parameter does nothing.
                    if (selectdOptionInfo == null)
                    {
                        return;
                    }
                    this.SelectedOptionCode = selectdOptionInfo.PrimaryCode;
                    SelectedOptionName = selectdOptionInfo.DisplayPath;
                    selectdOptionInfo.LastSelectedOptionCode = selectdOptionInfo.PrimaryCode;
                    SelectedOptionInfo = selectdOptionInfo;

                    // Publishing happens before the strategy list is updated and before the combo
                    // box is hidden.
                    UcfContext.EventAggregator.Publish(SelectedOptionInfo, true, (null), msgHandId);

                    //优先传到消息队列
                    if (!string.IsNullOrEmpty(SelectedOptionCode))
                    {
                        CommonFields.addCurrentStrategyList(SelectedOptionCode, msgHandId);
                    }
                    IsDisplayTextBox = true;
                    IsDisplayCombBox = false;
                });
            }
        }
    }
}
