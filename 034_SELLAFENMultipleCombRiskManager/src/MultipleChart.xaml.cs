/*
 * Draws several pie charts on one canvas, one for each property name in PlotterList, each covering
 * an equal angular slice. All of them are bound to the summary items of the current
 * MCombPortfolioMonitorItem. SetMonitorItem stores the item and calls Plot, which builds the
 * charts on first use and, on every call, rebinds them and resets the detail view. Clicking a
 * chart runs MultipleChart_MouseUp, which picks the clicked summary item and shows its holdings in
 * HoldDetails and its name in ItemName. PlotterList must be set before Plot runs.
 */
namespace SELLAFEN.MultipleCombRiskManager
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
using SELLAFEN.DataCenter;
    using HSUCF.Log;
    using HSUCF.WPF.Core.Utils.Interface;
    using System.Linq;

public partial class MultipleChart : UserControl
    {
        /// <summary>
        /// Registered as a dependency property so XAML bindings can follow HoldDetails. The code
        /// replaces the whole collection on each change rather than editing it.
        /// </summary>
        public static readonly DependencyProperty HoldDetailsProperty =
            DependencyProperty.Register(nameof(HoldDetails), typeof(ObservableCollection<MComDetailMonitorItem>), typeof(MultipleChart));

        public List<string> PlotterList { get; set; }

        public MultipleChart()
        {
            InitializeComponent();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }

        public MCombPortfolioMonitorItem MonitorItem { get;  set; }


        public ObservableCollection<MComDetailMonitorItem> HoldDetails
        {
            get => (ObservableCollection<MComDetailMonitorItem>)GetValue(HoldDetailsProperty);
            set => SetValue(HoldDetailsProperty, value);
        }

        List<PieChart> plots { get; set; }

        /// <summary>
        /// If either argument is null, any charts already built only lose their data. Plot empties
        /// HoldDetails, so the holdings of a McombMonitorItem detail are assigned after it;
        /// reversing the order would leave the list empty.
        /// </summary>
        public void SetMonitorItem(MCombPortfolioMonitorItem monitorItem, MonitorItemBase detail)
        {
            if (monitorItem == null||detail ==null)
            {
                if (plots == null)
                {
                    return;
                }
                else
                {
                    for (int i = 0; i < PlotterList.Count; i++) plots[i].DataContext = null;
                    return;
                }
            }
            if (MonitorItem != monitorItem) MonitorItem = monitorItem;
            Plot();
            if (detail is McombMonitorItem)
            {
                HoldDetails = new ObservableCollection<MComDetailMonitorItem>((detail as McombMonitorItem).HoldDetails);
            }
        }
        public void Plot()
        {
            if (canvas == null)
            {
                return;
            }
            if (PlotterList.Count == 0) return;
            ItemName.Text = "";
            HoldDetails = new ObservableCollection<MComDetailMonitorItem>();
            // Charts are built only while plots is empty, and later calls reuse them, so changing
            // PlotterList afterwards does not change the chart count. With four names, angle is 90
            // and the charts start at 0, 90, 180 and 270 degrees.
            if (plots == null || plots.Count == 0)
            {
                canvas.Children.Clear();
                plots = new List<PieChart>();
                var count = PlotterList.Count;
                var offset = 0.0;
                int n = 0;
                double angle = 360.0 / count;
                foreach (var item in PlotterList)
                {
                    IndexedColourSelector indexedColourSelector = new IndexedColourSelector();
                    indexedColourSelector.InitBrush();
                    // n stays below the count, so the charts get colour indexes 0, 1, 2 and so on
                    // in order.
                    indexedColourSelector.Index = (n %PlotterList.Count);
                    n++;
                    PieChart pieChart =
                        new PieChart
                        {
                            ColorSelector = indexedColourSelector,
                            PlottedProperty= item,
                            Width = Math.Min(200, 200),
                            StartAngle = offset,
                            AngleSpan = angle,
                            HoleSize = 0
                        };
                    offset += angle;
                    // Inserting at index 0 places each new chart ahead of the ones created before
                    // it in Children.
                    canvas.Children.Insert(0, pieChart);
                    plots.Add(pieChart);
                    pieChart.OnApplyTemplate();
                    continue;
                }
            }
            foreach (var item in plots)
            {
                // Each chart is sized to the smaller canvas side minus 20, but never below 200. A
                // 500 by 300 canvas gives 280; a 150 by 150 canvas gives 200.
                item.Width = Math.Max(200,Math.Min(canvas.ActualHeight - 20, canvas.ActualWidth - 20));
            }
            for (int i = 0; i < PlotterList.Count; i++) {
                plots[i].DataContext = null;
                // Removing the handler before adding it keeps exactly one handler per chart,
                // however many times Plot runs.
                plots[i].MouseUp -= MultipleChart_MouseUp;
                plots[i].MouseUp += MultipleChart_MouseUp;
                // ToList gives each chart a copy, so later changes to HuiZongMonitorItems appear
                // only after Plot runs again. MonitorItem is read here without a null check.
                plots[i].DataContext = MonitorItem.HuiZongMonitorItems.ToList();
                plots[i].ConcelClick();
            }
        }

        private void MultipleChart_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Marking the event handled stops it routing on to parent elements.
            e.Handled = true;
            foreach (var item in plots)
            {
                if (item != sender) {
                    item.ConcelClick();
                    continue;
                }
                // A CurrentIndex of -1 is treated as the first summary item. The index is then
                // looked up in MonitorItem.HuiZongMonitorItems.
                if (item.CurrentIndex == -1)
                {
                    item.CurrentIndex = 0;
                }
                var ddd = MonitorItem.HuiZongMonitorItems[item.CurrentIndex];
                HoldDetails = new ObservableCollection<MComDetailMonitorItem>(ddd.HoldDetails);
                ItemName.Text = "折算希腊字母：" + ddd.Name;
            }
        }
    }
}
