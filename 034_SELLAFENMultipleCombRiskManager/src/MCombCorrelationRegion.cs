/*
 * Holds the list of correlation interval settings for this region and the commands that add or
 * remove entries. The list starts with one blank item selected; Add does nothing at five entries
 * and Delete does nothing at one. Each add appends a blank item and selects it, but only after the
 * existing entries pass ordering checks, with problems reported through the container's
 * MessageBox. Delete removes the selected item and selects the last remaining one.
 */
using DevExpress.Xpf.Grid;
using HSUCF.WPF.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace SELLAFEN.MultipleCombRiskManager
{
    /// <summary>
    /// 组合风险管理大师计算结果：相关系数、历史波动率
    /// </summary>
    public class MCombCorrelationRegion : Region
    {
        public MCombCorrelationRegion() : base()
        {
            // Seeded with one blank item, which also becomes the selection.
            this.IntervalItems = new ObservableCollection<CorrelationIntervalItems>();
            CorrelationIntervalItems item = new CorrelationIntervalItems()
            {

            };
            this.IntervalItems.Add(item);
            this.IntervalItem = this.IntervalItems.FirstOrDefault();
        }

        /// <summary>
        /// 设置
        /// </summary>
        public ObservableCollection<CorrelationIntervalItems> IntervalItems
        {
            get { return this.GetValue(() => this.IntervalItems); }
            set { this.SetValue(() => this.IntervalItems, value); }
        }

        /// <summary>
        /// 设置
        /// </summary>
        public CorrelationIntervalItems IntervalItem
        {
            get { return this.GetValue(() => this.IntervalItem); }
            set { this.SetValue(() => this.IntervalItem, value); }
        }

        /// <summary>
        /// 增加
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public ICommand AddIntervalCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Five entries is the cap; further adds are ignored without a message.
                    if (this.IntervalItems.Count == 5) {
                        return;
                    }
                    // Cast directly, so the container must be a QCControl for the message boxes
                    // below.
                    var ctl = ((QCControl)this.Container);

                    // With a single entry, a second is allowed only when that entry has both
                    // bounds and left is strictly below right; e.g. 0.2 and 0.5 passes, while 0.5
                    // and 0.5 shows the message.
                    if (this.IntervalItems.Count == 1) {
                        var lastItem = this.IntervalItems.LastOrDefault();
                        if (lastItem.LeftInterval != null && lastItem.RightInterval != null) {
                            var lastLeftInterval = lastItem?.LeftInterval;
                            var latsRightInterval = lastItem?.RightInterval;
                            if (lastLeftInterval < latsRightInterval && lastLeftInterval != null && latsRightInterval != null) {
                                var item = new CorrelationIntervalItems();
                                this.IntervalItems.Add(item);
                                this.IntervalItem = this.IntervalItems.LastOrDefault();
                                return;
                            }
                        }
                        ctl.MessageBox.Show(string.Format("请将设置的区间的左侧值在前右侧值在后再进行添加！"), "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        return;
                    }

                    // From two entries on, the checks run on a copy sorted by LeftInterval, so the
                    // order of the displayed list does not matter.
                    List<CorrelationIntervalItems> lst = (from e in this.IntervalItems orderby e.LeftInterval select e).ToList();
                    foreach (var item in lst) {
                        // Unlike the single-entry case, an entry whose bounds are equal or missing
                        // passes here; only left greater than right is rejected.
                        if (item.LeftInterval > item.RightInterval && item.LeftInterval != null && item.RightInterval != null) {
                            ctl.MessageBox.Show(string.Format("请先为设置前面项的取值进行添加！"), "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            return;
                        }
                    }

                    // Adjacent sorted entries may touch but not overlap: [0, 0.3] then [0.3, 0.6]
                    // passes, while [0, 0.3] then [0.2, 0.5] is rejected because 0.3 > 0.2.
                    for (int i = 0; i < lst.Count() - 1; i++) {
                        var latsRightInterval = lst[i].RightInterval;
                        var lastLeftInterval = lst[i + 1].LeftInterval;
                        if (latsRightInterval > lastLeftInterval && latsRightInterval != null && lastLeftInterval != null) {
                            ctl.MessageBox.Show(string.Format("请先为设置前面项添加！"), "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            return;
                        }
                    }                    

                    // The new entry is blank and becomes the selection, so the next add checks it
                    // once its bounds are set.
                    var ci = new CorrelationIntervalItems();
                    this.IntervalItems.Add(ci);
                    this.IntervalItem = this.IntervalItems.LastOrDefault();
                });
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public ICommand DeleteIntervalCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // The last remaining entry is never deleted.
                    if (this.IntervalItems.Count == 1) {
                        return;
                    }

                    // Removes whichever entry is selected, then selects the last one left
                    // regardless of where the removed item sat.
                    this.IntervalItems.Remove(IntervalItem);
                    this.IntervalItem= this.IntervalItems.LastOrDefault();
                });
            }
        }
    }
}
