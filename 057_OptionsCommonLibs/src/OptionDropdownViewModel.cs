/*
 * Drives a three-level option picker. The first level lists underlying codes; choosing one
 * replaces the list with its expiry entries, and choosing one of those replaces it with that
 * underlying's option contracts. Each OptionInfo carries its OptionlLevel and, below the first
 * level, the ParentPrimaryCode of the underlying, which is how the command finds the next data
 * set. A third-level choice sets the selected code, name and item and publishes the item with
 * msgHandId. When removeRrepeatability is on, it refuses codes already in the CommonFields
 * strategy list for that id. ResetData returns to the first level.
 */
using CommonDataInterfaceCenter;
using HSUCF.WPF.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace OptionsCommonLibs
{
    public class OptionDropdownViewModel : ViewModelBase
    {
        /// <summary>
        /// Lets ResetData act only after the constructor has built OptionInfos.
        /// </summary>
        private bool initFlag = false;

        public OptionInfo SelectedOptionInfo
        {
            get
            {
                return this.GetValue(() => SelectedOptionInfo);
            }
            set
            {
                this.SetValue(() => SelectedOptionInfo, value);
            }
        }

        public ObservableCollection<OptionInfo> OptionInfos
        {
            get
            {
                return this.GetValue(() => OptionInfos);
            }
            set
            {
                this.SetValue(() => OptionInfos, value);
            }
        }


        public string SelectedOptionCode
        {
            get
            {
                return this.GetValue(() => SelectedOptionCode);
            }
            set
            {
                this.SetValue(() => SelectedOptionCode, value);
            }
        }

        public string SelectedOptionName
        {
            get
            {
                return this.GetValue(() => SelectedOptionName);
            }
            set
            {
                this.SetValue(() => SelectedOptionName, value);
            }
        }

        public bool IsDisplayCombBox
        {
            get
            {
                return this.GetValue(() => IsDisplayCombBox);
            }
            set
            {
                this.SetValue(() => IsDisplayCombBox, value);
            }
        }


        public bool IsDisplayTextBox
        {
            get
            {
                return this.GetValue(() => IsDisplayTextBox);
            }
            set
            {
                this.SetValue(() => IsDisplayTextBox, value);
            }
        }


        /// <summary>
        /// Set by the owning control; it identifies the strategy list that is checked and extended
        /// for duplicates, and it is passed with every publish.
        /// </summary>
        public string msgHandId = "";


        /// <summary>
        /// When true, a third-level code already in the strategy list is rejected and each accepted
        /// code is added to that list; when false, neither happens.
        /// </summary>
        public bool removeRrepeatability = true;

        public OptionDropdownViewModel()
        {
            // initFlag is false on entry, so this block runs on each construction; the following
            // call clears and rebuilds the same first-level list.
            if (!initFlag)
            {
                this.OptionInfos = new ObservableCollection<OptionInfo>();
                this.IsDisplayTextBox = true;
                this.IsDisplayCombBox = true;
                this.SelectedOptionCode = "--选择--";
                InitOptionInfos();
                initFlag = true;
            }
            InitOptionInfos();

        }

        /// <summary>
        /// Drops any drill-down and shows the combo box with the first-level entries again.
        /// </summary>
        public void ResetData()
        {
            if (initFlag)
            {
                this.IsDisplayCombBox = true;
                InitOptionInfos();
               
            }
        }

        /// <summary>
        /// Unlike items at levels two and three, first-level items carry only display text plus
        /// OriginalValue and PrimaryCode, both set to the underlying code. Each code must be a key
        /// of the market data dictionary.
        /// </summary>
        private void InitOptionInfos()
        {
            this.OptionInfos.Clear();

            var mylist = TradeUtility.getInstance().GetOptionType();

            var dicthsecinfo = TradeUtility.getInstance().GetMarketSecData();

            if (mylist != null && mylist.Count > 0)
            {
                foreach (var item in mylist)
                {
                    OptionInfos.Add(new OptionInfo() { DisplayPath = dicthsecinfo[item].stock_name + "（" + item + "）", OriginalValue = item, PrimaryCode = item, OptionlLevel = 1 });
                }
            }
           
        }

        public ICommand OptionSelectionChanged
        {
            get
            {
                // The whole command is skipped while the expiry dictionary is null or empty, even
                // for a third-level item, and a null parameter is ignored.
                return new RelayCommand<OptionInfo>((selectdOptionInfo) =>
                {
                    var AllOptionInfodict = TradeUtility.getInstance().GetOptionDateDic();

                    if (selectdOptionInfo != null && AllOptionInfodict!=null&& AllOptionInfodict.Count>0)
                    {
                        int level = selectdOptionInfo.OptionlLevel;
                        switch (level)
                        {
                            case 1:
                                {
                                    // OriginalValue of a first-level item keys the expiry
                                    // dictionary; a missing key throws KeyNotFoundException.
                                    List<string> mylist = AllOptionInfodict[selectdOptionInfo.OriginalValue];
                                   
                                    // Sort works in place with the default string comparer, so the
                                    // list object obtained from the dictionary is left in
                                    // ascending order.
                                    mylist.Sort();

                                    // remainingDate must hold an entry for every expiry string,
                                    // keyed the same way.
                                    var remainingDate = TradeUtility.getInstance().GetRemainingDate(selectdOptionInfo.PrimaryCode);

                                    this.OptionInfos.Clear();

                                    mylist.ForEach((item) =>
                                    {
                                        // Each expiry string needs at least six characters: the
                                        // first four become the year and the next two the month. A
                                        // string starting YYYYMM with n days left therefore shows
                                        // as YYYY年MM月（n天). The underlying code moves to
                                        // ParentPrimaryCode so level two can fetch its contracts.
                                        this.OptionInfos.Add(new OptionInfo { DisplayPath = item.Substring(0, 4) + "年" + item.Substring(4, 2) + "月（" + remainingDate[item] + "天)"
                                            , OriginalValue = item, PrimaryCode = item, ParentPrimaryCode = selectdOptionInfo.PrimaryCode, OptionlLevel = 2 });
                                    });
                                }
                                break;
                            case 2:
                                {
                                    // GetOption is looked up by the underlying code, and its
                                    // result is indexed by the expiry code held in PrimaryCode.
                                    var dict = TradeUtility.getInstance().GetOption(selectdOptionInfo.ParentPrimaryCode);

                                    this.OptionInfos.Clear();

                                    // Contracts are ordered by exercise price, with option name
                                    // breaking ties, so equal strikes list in name order.
                                    var templist = dict[selectdOptionInfo.PrimaryCode].OrderBy(t => t.exercise_price).ThenBy(t => t.option_name).ToList();
                                    templist.ForEach((item) =>
                                    {
                                        this.OptionInfos.Add(new OptionInfo { ExchangeType=item.exchange_type, DisplayPath = item.option_name, PrimaryCode = item.option_code, ParentPrimaryCode = selectdOptionInfo.ParentPrimaryCode,
                                            AmountPerHand=item.amount_per_hand, OptionlLevel = 3, StockCode = item.stock_code, StockName = item.stock_name,ExercisePrice=item.exercise_price });
                                    });

                                    // An empty expiry still gets one third-level placeholder row;
                                    // selecting it later resets to the placeholder code instead of
                                    // publishing.
                                    if (this.OptionInfos.Count == 0)
                                    {
                                        this.OptionInfos.Add(new OptionInfo { DisplayPath = "暂无数据", OptionlLevel = 3 });
                                    }

                                }
                                break;
                            case 3:
                                {
                                    if (removeRrepeatability)
                                    {
                                        // Earlier accepted picks under msgHandId were added to
                                        // this list, so a repeated code is caught here.
                                        List<string> mylist = CommonFields.currentStrategyList(msgHandId);
                                        if (mylist.Count > 0 && mylist.Contains(selectdOptionInfo.PrimaryCode))
                                        {//存在
                                            // A duplicate clears the code and name and publishes
                                            // false with msgHandId instead of an OptionInfo;
                                            // SelectedOptionInfo keeps its previous value.
                                            this.SelectedOptionCode = "--选择--";
                                            this.SelectedOptionName = "";
                                            
                                            UcfContext.EventAggregator.Publish<bool>(false, true,null, new string[] { msgHandId });
                                        }
                                        else
                                        {
                                            if (!"暂无数据".Equals(selectdOptionInfo.DisplayPath))
                                            {
                                                this.SelectedOptionCode = selectdOptionInfo.PrimaryCode;
                                                this.SelectedOptionName = selectdOptionInfo.DisplayPath;
                                                selectdOptionInfo.LastSelectedOptionCode = selectdOptionInfo.PrimaryCode;
                                                this.SelectedOptionInfo = selectdOptionInfo;
                                                UcfContext.EventAggregator.Publish<OptionInfo>(this.SelectedOptionInfo, true, null, new string[] { msgHandId });
                                                // Adding after the publish means the code counts as
                                                // taken for the next third-level pick under the same
                                                // msgHandId.
                                                CommonFields.addCurrentStrategyList(this.SelectedOptionCode, msgHandId);

                                            }
                                            else
                                            {
                                                this.SelectedOptionCode = "--选择--";
                                                this.SelectedOptionName = "";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Without de-duplication the pick is published but not
                                        // added to the strategy list.
                                        if (!"暂无数据".Equals(selectdOptionInfo.DisplayPath))
                                        {
                                            this.SelectedOptionCode = selectdOptionInfo.PrimaryCode;
                                            this.SelectedOptionName = selectdOptionInfo.DisplayPath;
                                            selectdOptionInfo.LastSelectedOptionCode = selectdOptionInfo.PrimaryCode;
                                            this.SelectedOptionInfo = selectdOptionInfo;
                                            UcfContext.EventAggregator.Publish<OptionInfo>(this.SelectedOptionInfo, true, null, new string[] { msgHandId });
                                        }
                                        else
                                        {
                                            this.SelectedOptionCode = "--选择--";
                                            this.SelectedOptionName = "";
                                        }
                                    }
                                    // Every third-level outcome, whether accepted, duplicate or
                                    // placeholder, hides the combo box; only ResetData shows it
                                    // again.
                                    this.IsDisplayTextBox = true;
                                    this.IsDisplayCombBox = false;

                                }
                                break;
                            // Other levels are ignored.
                            default:
                                break;
                        }

                    }
                });
            }
        }

    }
}
