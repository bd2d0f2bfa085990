/*
 * Keeps an OxyPlot chart of implied volatility and price spread for one option combination, with
 * six line series on a shared time axis: bid, ask and last IV on the left axis, and bid, ask and
 * last spread on the right. ResetChart runs when the shown combination changes. It rebuilds the
 * model through InitChart when the trade periods differ and otherwise clears the points, then
 * replays the group item's cached point triples or rebuilds them from its raw caches. UpdateChart
 * then appends one timestamped triple per side for each quote update and tracks running minima and
 * maxima, which AdjusteTwoYAxis turns into both Y axis ranges. The point caches on the group item
 * are shared state: UpdateChart appends to them and Export writes them to CSV, pairing IV and
 * spread rows by X value. Series indexes 0–5 and axis indexes 0–2 come from the order InitChart
 * adds them, and every other method addresses them by index.
 */
using HSUCF.WPF.Core;
using Microsoft.Win32;
using Newtonsoft.Json;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Input;

namespace SELLAFEN.OptionCombTrade
{
  /// <summary>
  /// Option Combination Trade , T型报价视图中间隐含波动率走势图 。
  /// </summary>
  public class OTVolatilityTickChart : Region, ITickChart
  {
    /// <summary>
    /// 价差和隐含波动率行情，图表标题。
    /// </summary>
    public string PriceSpreadChartTitle
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    /// 最新价差和隐含波动率行情，最新价差折线显示/隐藏 名称。
    /// </summary>
    public string LastPSName
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    /// 最新价差和隐含波动率行情，买入价差折线显示/隐藏 名称。
    /// </summary>
    public string BuildPSName
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    /// 最新价差和隐含波动率行情，卖出价差折线显示/隐藏 名称。
    /// </summary>
    public string ClosePSName
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    /// 最新价差和隐含波动率行情，隐含波动率 Y1 轴 的“Key"
    /// </summary>
    public string VolatilityAxisKey
    {
      // Must be set before InitChart, because the left axis Key and the YAxisKey of each IV series
      // are copied from this string when the chart is built.
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    /// 最新价差和隐含波动率行情，价差 Y2 轴 的“Key"
    /// </summary>
    public string PriceSpreadAxisKey
    {
      // Must be set before InitChart; the right axis and the three spread series are linked
      // through this key.
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    /// 隐含波动率界面，图表标题。
    /// </summary>
    public string IVChartTitle
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    /// 最新隐含波动率折线， 显示/隐藏 名称。
    /// </summary>
    public string LastIVName
    {
      // Read into a series title only when InitChart runs, so changing it later does not rename an
      // existing series.
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    /// 买入波动率折线， 显示/隐藏 名称。
    /// </summary>
    public string BuildIVName
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    /// 卖出波动率折线， 显示/隐藏 名称。
    /// </summary>
    public string CloseIVName
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    /// 买入成本隐含波动率折线， 显示/隐藏 名称。
    /// </summary>
    public string BuildCostIVName
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    /// 卖出成本隐含波动率折线， 显示/隐藏 名称。
    /// </summary>
    public string CloseCostIVName
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    /// 最新隐含波动率折线 值。
    /// </summary>
    public double LastIVValue
    {
      // Stored through the base class's GetValue/SetValue, keyed by the lambda that names this
      // property. Holds IV as a percentage rounded to 4 places; ResetChart sets it to NaN.
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return GetValue(() => LastIVValue); }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { SetValue(() => LastIVValue, value); }
    }

    /// <summary>
    /// 买方隐含波动率折线 值。
    /// </summary>
    public double BuildIVValue
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return GetValue(() => BuildIVValue); }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { SetValue(() => BuildIVValue, value); }
    }

    /// <summary>
    /// 卖方隐含波动率折线 值。
    /// </summary>
    public double CloseIVValue
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return GetValue(() => CloseIVValue); }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { SetValue(() => CloseIVValue, value); }
    }

    /// <summary>
    /// 买入成本隐含波动率折线 值。
    /// </summary>
    public double? BuildCostIVValue
    {
      // Nullable so that SafeConvert can map an infinite cost IV to null; ResetChart starts it at
      // null.
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return GetValue(() => BuildCostIVValue); }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { SetValue(() => BuildCostIVValue, value); }
    }

    /// <summary>
    /// 卖出成本隐含波动率折线 值。
    /// </summary>
    public double? CloseCostIVValue
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return GetValue(() => CloseCostIVValue); }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { SetValue(() => CloseCostIVValue, value); }
    }

    /// <summary>
    /// 最新隐含波动率折线是否显示。
    /// </summary>
    public bool LastIVChecked
    {
      // Read by OnChartChecked, ResetChart and UpdateChart to set the IsVisible of series 2. The
      // constructor starts it as true.
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return GetValue(() => LastIVChecked); }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { SetValue(() => LastIVChecked, value); }
    }

    /// <summary>
    /// 买方隐含波动率折线是否显示。
    /// </summary>
    public bool BuildIVChecked
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return GetValue(() => BuildIVChecked); }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { SetValue(() => BuildIVChecked, value); }
    }

    /// <summary>
    /// 卖方隐含波动率折线是否显示。
    /// </summary>
    public bool CloseIVChecked
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return GetValue(() => CloseIVChecked); }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { SetValue(() => CloseIVChecked, value); }
    }

    /// <summary>
    /// 买方成本隐含波动率折线是否显示。
    /// </summary>
    public bool BuildCostIVChecked
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return GetValue(() => BuildCostIVChecked); }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { SetValue(() => BuildCostIVChecked, value); }
    }

    /// <summary>
    /// 卖方成本隐含波动率折线是否显示。
    /// </summary>
    public bool CloseCostIVChecked
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return GetValue(() => CloseCostIVChecked); }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { SetValue(() => CloseCostIVChecked, value); }
    }

    /// <summary>
    /// 最新隐含波动率折线 颜色。
    /// </summary>
    public System.Windows.Media.Color LastIVColor
    {
      // Converted in InitChart to an OxyColor from R, G and B only, so alpha is dropped and later
      // changes do not recolor an existing series.
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    /// 买方隐含波动率折线 颜色。
    /// </summary>
    public System.Windows.Media.Color BuildIVColor
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    /// 卖方隐含波动率折线 颜色。
    /// </summary>
    public System.Windows.Media.Color CloseIVColor
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    /// 买方成本隐含波动率折线 颜色。
    /// </summary>
    public System.Windows.Media.Color BuildCostIVColor
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    /// 卖方成本隐含波动率折线 颜色。
    /// </summary>
    public System.Windows.Media.Color CloseCostIVColor
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    /// 图表数据。
    /// </summary>
    public PlotModel TickChart
    {
      // Replaced only by InitChart. The other methods expect its Series to hold six LineSeries in
      // InitChart's order.
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return GetValue(() => TickChart); }
      [MethodImpl(MethodImplOptions.NoInlining)]
      private set { SetValue(() => TickChart, value); }
    }

    /// <summary>
    /// 最新价差折线 值。
    /// </summary>
    public double LastPSValue
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return GetValue(() => LastPSValue); }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { SetValue(() => LastPSValue, value); }
    }

    /// <summary>
    /// 买方价差折线 值。
    /// </summary>
    public double BuildPSValue
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return GetValue(() => BuildPSValue); }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { SetValue(() => BuildPSValue, value); }
    }

    /// <summary>
    /// 卖方价差折线 值。
    /// </summary>
    public double ClosePSValue
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return GetValue(() => ClosePSValue); }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { SetValue(() => ClosePSValue, value); }
    }

    /// <summary>
    /// 最新价差折线是否显示。
    /// </summary>
    public bool LastPSChecked
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return GetValue(() => LastPSChecked); }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { SetValue(() => LastPSChecked, value); }
    }

    /// <summary>
    /// 买方价差折线是否显示。
    /// </summary>
    public bool BuildPSChecked
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return GetValue(() => BuildPSChecked); }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { SetValue(() => BuildPSChecked, value); }
    }

    /// <summary>
    /// 卖方价差折线是否显示。
    /// </summary>
    public bool ClosePSChecked
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return GetValue(() => ClosePSChecked); }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { SetValue(() => ClosePSChecked, value); }
    }

    /// <summary>
    /// 最新价差折线 颜色。
    /// </summary>
    public System.Windows.Media.Color LastPSColor
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    /// 买方价差折线 颜色。
    /// </summary>
    public System.Windows.Media.Color BuildPSColor
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    /// 卖方价差折线 颜色。
    /// </summary>
    public System.Windows.Media.Color ClosePSColor
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    /// Y1 轴 最大值。
    /// </summary>
    public double MaxY1
    {
      // Running maximum of every IV point added since the last ResetChart. That reset sets it to
      // negative infinity, so the first point always replaces it.
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    /// Y2 轴 最大值。
    /// </summary>
    public double MaxY2
    {
      // Running maximum of the spread points, reset to negative infinity. AdjusteTwoYAxis changes
      // nothing while this or any other extreme is still infinite.
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    /// Y1 轴 最小值。
    /// </summary>
    public double MinY1
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    /// Y2 轴 最小值。
    /// </summary>
    public double MinY2
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    /// 时间（X轴）轴。
    /// </summary>
    public PeriodsDateTimeAxis TimeAxis
    {
      // Created by InitChart. ResetChart compares its TradePeriods with the incoming value to
      // decide on a rebuild, and its CreateDataPoint turns each timestamp into an X value.
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    /// 最新隐含波动率折线 时间戳。
    /// </summary>
    public double LastIVX
    {
      // X of the newest IV point accepted during ResetChart; 0 means none yet. While it is
      // positive, older points are dropped so the IV series stay in time order. UpdateChart only
      // reads it.
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    /// 最新价差折线 时间戳。
    /// </summary>
    public double LastPSX
    {
      // X of the newest spread point accepted during ResetChart; 0 means none yet. UpdateChart
      // compares new spread triples against it but never advances it.
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
    }

    /// <summary>
    /// 价格小数位。
    /// </summary>
    private const int PricePrecision = 4;

    /// <summary>
    /// Y轴刻度分段数。
    /// </summary>
    private int ruleType = 2;

    /// <summary>
    /// 隐含波动率 折线y刻度值。
    /// </summary>
    private double IVMinStep = 0.0001;

    /// <summary>
    /// 隐含波动率 折线y轴刻度值小数位。
    /// </summary>
    private int WridecimalPlaces = 4;

    private StringBuilder builder = new StringBuilder();

    /// <summary>
    /// 当前显示的综合报价。
    /// </summary>
    private OTGroupItem groupItem;

    /// <summary>
    /// 界面上点击最新价差/隐含波动率T型快照图表多选框的命令。
    /// </summary>
    public ICommand SelectLineCommand
    {
      // Each read builds a new RelayCommand that wraps OnChartChecked.
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return new RelayCommand(OnChartChecked); }
    }

    /// <summary>
    /// 界面上点击”导出“按钮的命令。
    /// </summary>
    [JsonIgnore]
    public ICommand ExportCommand
    {
      // Each read builds a new RelayCommand with Can as its guard. JsonIgnore keeps it out of
      // Newtonsoft serialization.
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return new RelayCommand(OnExport, Can); }
    }

    /// <summary>
    /// 页面上点折线图显示或者隐藏的多选框时，图跟着变化。
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnChartChecked()
    {
      // Series 0–5 are bid IV, ask IV, last IV, bid spread, ask spread and last spread. Taking the
      // model's SyncRoot keeps these changes from interleaving with the point additions this file
      // makes under the same lock.
      lock (TickChart.SyncRoot)
      {
        (TickChart.Series[0] as LineSeries).IsVisible = BuildIVChecked;
        (TickChart.Series[1] as LineSeries).IsVisible = CloseIVChecked;
        (TickChart.Series[2] as LineSeries).IsVisible = LastIVChecked;
        (TickChart.Series[3] as LineSeries).IsVisible = BuildPSChecked;
        (TickChart.Series[4] as LineSeries).IsVisible = ClosePSChecked;
        (TickChart.Series[5] as LineSeries).IsVisible = LastPSChecked;
      }

      TickChart.Series[0].IsVisible = BuildIVChecked;
      TickChart.Series[1].IsVisible = CloseIVChecked;
      TickChart.Series[2].IsVisible = LastIVChecked;
      TickChart.Series[3].IsVisible = BuildPSChecked;
      TickChart.Series[4].IsVisible = ClosePSChecked;
      TickChart.Series[5].IsVisible = LastPSChecked;

      // InvalidatePlot(true) makes OxyPlot update its data and redraw, so a hidden line disappears
      // at once.
      TickChart.InvalidatePlot(true);
    }

    /// <summary>
    /// 点击”最右上角“导出按钮的代码。
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void OnExport()
    {
      // A WPF SaveFileDialog limited to .csv files; nothing is written unless the user confirms.
      SaveFileDialog saveFileDialog = new SaveFileDialog();
      saveFileDialog.Filter = "CSV files (*.csv)|*.csv"; 
      // ShowDialog returns bool?, so comparing with true treats both false and null as a cancel.
      if (saveFileDialog.ShowDialog() == true)
      {
        string filePath = saveFileDialog.FileName;
        Export(filePath);
      }
    }

    /// <summary>
    /// 构造函数
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public OTVolatilityTickChart()
    {
      // Set before any InitChart call, since the axes and series are linked through these strings
      // when they are created.
      VolatilityAxisKey = "Vola_Y1";
      PriceSpreadAxisKey = "PriceSpread_Y2";
      // These names become the series titles in InitChart.
      LastIVName = "最新隐含波动率";
      BuildIVName = "买方隐含波动率";
      CloseIVName = "卖方隐含波动率";
      BuildCostIVName = "买方成本隐含波动率";
      CloseCostIVName = "卖方成本隐含波动率";

      // The colors are read once, when InitChart creates the series.
      LastIVColor = System.Windows.Media.Colors.Yellow;
      BuildIVColor = System.Windows.Media.Colors.Red;
      CloseIVColor = System.Windows.Media.Colors.Green;
      BuildCostIVColor = System.Windows.Media.Colors.Blue;
      CloseCostIVColor = System.Windows.Media.Colors.LightBlue;

      // All lines start visible, so the checkboxes bound to these flags start checked.
      LastIVChecked = true;
      BuildIVChecked = true;
      CloseIVChecked = true;
      BuildCostIVChecked = true;
      CloseCostIVChecked = true;

      // Spread line names are used as the titles of series 3–5.
      LastPSName = "最新价差";
      BuildPSName = "买方价差";
      ClosePSName = "卖方价差";

      LastPSColor = System.Windows.Media.Colors.White;
      BuildPSColor = System.Windows.Media.Colors.OrangeRed;
      ClosePSColor = System.Windows.Media.Colors.GreenYellow;
      
      LastPSChecked = true;
      BuildPSChecked = true;
      ClosePSChecked = true;

    }

    /// <summary>
    /// 当行情从一个合约切换到另一个合约时，重置相关的值，并显示历史数据。
    /// </summary>
    /// <param name="tradePeriods"></param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ResetChart(OTGroupItem groupItem, TradePeriods tradePeriods)
    {
      // Without trade periods the time axis cannot be built, so the call is ignored and the
      // previous chart and values stay as they are.
      if (tradePeriods == null)
      {
        return;
      }

      // Stored for Export and Can, which read this group item's caches later.
      this.groupItem = groupItem;
      // A null container is allowed and only skips SetContainer.
      QCControl container = (QCControl)groupItem.Container;
      if (container != null)
      {
        SetContainer(container);
      }

      // NaN marks the shown values as unknown until the cache replay or the next update fills
      // them.
      LastIVValue = double.NaN;
      BuildIVValue = double.NaN;
      CloseIVValue = double.NaN;
      LastPSValue = double.NaN;
      BuildPSValue = double.NaN;
      ClosePSValue = double.NaN;
      double? buildCostIVValue = null;
      double? closeCostIVValue = null;
      BuildCostIVValue = buildCostIVValue;
      CloseCostIVValue = closeCostIVValue;

      // The extremes start at opposite infinities so the first point sets both. Until both sides
      // have a point, AdjusteTwoYAxis leaves the axes alone.
      MaxY1 = double.NegativeInfinity;
      MinY1 = double.PositiveInfinity;
      MaxY2 = double.NegativeInfinity;
      MinY2 = double.PositiveInfinity;

      // 0 disables the time-order filter until the first point is accepted.
      LastIVX = 0;
      LastPSX = 0;

      // A new chart is built on first use or when TimeAxis holds a different TradePeriods.
      // Otherwise the same model keeps its axes and series and only its points are cleared.
      if (TickChart == null || TimeAxis.TradePeriods != tradePeriods)
      {
        InitChart(tradePeriods);
      }
      else
      {
        lock (TickChart.SyncRoot)
        {
          // The cast relies on InitChart having added only LineSeries.
          foreach (var series in TickChart.Series)
          {
            (series as LineSeries).Points.Clear();
          }
        }
      }

      // Cached triples are replayed only when the spread point cache is non-empty and at least as
      // long as the timestamp cache. Otherwise the caches are rebuilt from raw values or cleared.
      // Example: 5 timestamps and 5 spread triples replay; 5 timestamps and 3 triples rebuild.
      if (groupItem.GroupPSPointCache?.Count > 0 && groupItem.GroupPSPointCache.Count >= groupItem.GroupDTCache.Count)
      {
        #region 如果隐含波动率和价差存储的历史数据不为空，那么根据历史数据恢复图表数据。

        lock (TickChart.SyncRoot)
        {
          // Each cache entry is a triple of bid, ask and last points sharing one X, which go to
          // series 0, 1 and 2.
          foreach (var item in groupItem.GroupIVPointCache)
          {
            // Entries older than the last accepted one are skipped, so each series stays ordered
            // by X; an entry with an equal X is still added.
            if (LastIVX > 0)
            {
              if (item[0].X < LastIVX)
              {
                continue;
              }
            }
            LastIVX = item[0].X;

            (TickChart.Series[0] as LineSeries).Points.Add(item[0]);
            (TickChart.Series[1] as LineSeries).Points.Add(item[1]);
            (TickChart.Series[2] as LineSeries).Points.Add(item[2]);

            // Min and max are taken over all three lines together, because they share the left
            // axis.
            if (item[0].Y > MaxY1)
            {
              MaxY1 = item[0].Y;
            }
            if (item[1].Y > MaxY1)
            {
              MaxY1 = item[1].Y;
            }
            if (item[2].Y > MaxY1)
            {
              MaxY1 = item[2].Y;
            }

            if (item[0].Y < MinY1)
            {
              MinY1 = item[0].Y;
            }
            if (item[1].Y < MinY1)
            {
              MinY1 = item[1].Y;
            }
            if (item[2].Y < MinY1)
            {
              MinY1 = item[2].Y;
            }
          }

          // Same replay for spread triples, into series 3–5 and the right-axis extremes.
          foreach (var item in groupItem.GroupPSPointCache)
          {
            if (LastPSX > 0)
            {
              if (item[0].X < LastPSX)
              {
                continue;
              }
            }

            LastPSX = item[0].X;

            (TickChart.Series[3] as LineSeries).Points.Add(item[0]);
            (TickChart.Series[4] as LineSeries).Points.Add(item[1]);
            (TickChart.Series[5] as LineSeries).Points.Add(item[2]);

            if (item[0].Y > MaxY2)
            {
              MaxY2 = item[0].Y;
            }
            if (item[1].Y > MaxY2)
            {
              MaxY2 = item[1].Y;
            }
            if (item[2].Y > MaxY2)
            {
              MaxY2 = item[2].Y;
            }

            if (item[0].Y < MinY2)
            {
              MinY2 = item[0].Y;
            }
            if (item[1].Y < MinY2)
            {
              MinY2 = item[1].Y;
            }
            if (item[2].Y < MinY2)
            {
              MinY2 = item[2].Y;
            }

          }
        }

        // This block is reached only when the PS cache is non-empty; the IV cache may still be
        // empty, in which case LastIVX keeps its current value.
        var lastIv = groupItem.GroupIVPointCache.LastOrDefault();
        if (lastIv != null)
        {
          LastIVX = lastIv[0].X;
        }
        // Shown IV values come from the current summary quote as fraction times 100, rounded to 4
        // places; e.g. 0.235678 shows as 23.5678. A null IV shows as 0.
        BuildIVValue = Math.Round((groupItem.SummaryCodeInfo.BidIV ?? 0) * 100, PricePrecision, MidpointRounding.AwayFromZero);
        CloseIVValue = Math.Round((groupItem.SummaryCodeInfo.AskIV ?? 0) * 100, PricePrecision, MidpointRounding.AwayFromZero);
        LastIVValue = Math.Round((groupItem.SummaryCodeInfo.LastIV ?? 0) * 100, PricePrecision, MidpointRounding.AwayFromZero);

        // This branch requires a non-empty spread cache, so Last() has an element.
        var lastPs = groupItem.GroupPSPointCache.Last();
        BuildPSValue = lastPs[0].Y;
        ClosePSValue = lastPs[1].Y;
        LastPSValue = lastPs[2].Y;

        // The displayed spread values end up as the group item's current spreads, rounded to 4
        // places, with null shown as 0.
        BuildPSValue = Math.Round(groupItem.BuildPriceSpread ?? 0, PricePrecision, MidpointRounding.AwayFromZero);
        ClosePSValue = Math.Round(groupItem.ClosePriceSpread ?? 0, PricePrecision, MidpointRounding.AwayFromZero);
        LastPSValue = Math.Round(groupItem.GroupPriceSpread ?? 0, PricePrecision, MidpointRounding.AwayFromZero);

        // SafeConvert turns an infinite cost IV into null. A null cost IV becomes 0 before
        // rounding, so it shows as 0, not null.
        BuildCostIVValue = SafeConvert(Math.Round(groupItem.BuildCostIV ?? 0, PricePrecision, MidpointRounding.AwayFromZero));
        CloseCostIVValue = SafeConvert(Math.Round(groupItem.CloseCostIV ?? 0, PricePrecision, MidpointRounding.AwayFromZero));

        LastPSX = lastPs[0].X;
        #endregion

        // The extremes are final for the replay, so both axes are fitted once here.
        AdjusteTwoYAxis();

        // Axes[1] is the left IV axis and Axes[2] the right spread axis, following InitChart's add
        // order. They are shown once data exists.
        TickChart.Axes[1].IsAxisVisible = true;
        TickChart.Axes[2].IsAxisVisible = true;
      }
      else if (groupItem.GroupDTCache?.Count > 0)
      {
        #region 如果隐含波动率和价差存储的历史数据为空，并且隔几秒收到的多个合约中某一时刻有数据时，那么根据看到的这个时间的数据补缺。

        // Both point caches are emptied and rebuilt from the timestamp cache and the raw IV and
        // spread caches, all read at the same index n.
        groupItem.GroupIVPointCache.Clear();
        groupItem.GroupPSPointCache.Clear();

        lock (TickChart.SyncRoot)
        {
          // Index n walks the timestamp cache. The IV cache length check skips indexes it lacks,
          // but GroupPSCache is read at n without its own check, so it needs at least as many
          // entries as the IV cache.
          for(int n=0;n<groupItem.GroupDTCache.Count;n++)
          {
            if (groupItem.GroupIVCache.Count() >= n + 1)
            {
              #region 将历史的隐含波动率 存储到图表数据中，监控图表上过去的看到一段走势图。

              // NaN entries are gaps: no point is plotted or cached for them.
              if (!double.IsNaN(groupItem.GroupIVCache[n]))
              {
                var point = TimeAxis.CreateDataPoint(groupItem.GroupDTCache[n], groupItem.GroupIVCache[n]);
                // This continue also skips the spread value at the same index, not only the IV
                // point.
                if (LastIVX > 0)
                {
                  if (point.X < LastIVX)
                  {
                    continue;
                  }
                }
                LastIVX = point.X;

                (TickChart.Series[0] as LineSeries).Points.Add(point);
                (TickChart.Series[1] as LineSeries).Points.Add(point);
                (TickChart.Series[2] as LineSeries).Points.Add(point);

                if (point.Y > MaxY1)
                {
                  MaxY1 = point.Y;
                }
                if (point.Y < MinY1)
                {
                  MinY1 = point.Y;
                }

                // With one raw IV per timestamp, the same point fills bid, ask and last, so the
                // rebuilt triples draw three overlapping lines.
                groupItem.GroupIVPointCache.Add(new List<DataPoint>() { point, point, point });
              }
              #endregion

              #region 将历史的价差 存储到图表数据中，监控图表上过去的看到一段走势图。
              // A NaN spread is a gap just like a NaN IV.
              if (!double.IsNaN(groupItem.GroupPSCache[n]))
              {
                var point = TimeAxis.CreateDataPoint(groupItem.GroupDTCache[n], groupItem.GroupPSCache[n]);
                // A spread point older than the last accepted one falls into the empty branch and
                // is dropped. Otherwise it is appended to series 3–5 and cached.
                if (LastPSX > 0 && point.X < LastPSX)
                {
                }
                else
                {
                  LastPSX = point.X;

                  (TickChart.Series[3] as LineSeries).Points.Add(point);
                  (TickChart.Series[4] as LineSeries).Points.Add(point);
                  (TickChart.Series[5] as LineSeries).Points.Add(point);

                  if (point.Y > MaxY2)
                  {
                    MaxY2 = point.Y;
                  }
                  if (point.Y < MinY2)
                  {
                    MinY2 = point.Y;
                  }

                  groupItem.GroupPSPointCache.Add(new List<DataPoint>() { point, point, point });
                }
              }
              #endregion
            }
          }

        }

        // Only the X of the rebuilt IV cache is used here; the shown IV values come from the
        // summary quote.
        if (groupItem.GroupIVPointCache.Count > 0)
        {
          var lastIv = groupItem.GroupIVPointCache.Last();
          BuildIVValue = Math.Round((groupItem.SummaryCodeInfo.BidIV ?? 0) * 100, PricePrecision, MidpointRounding.AwayFromZero);
          CloseIVValue = Math.Round((groupItem.SummaryCodeInfo.AskIV ?? 0) * 100, PricePrecision, MidpointRounding.AwayFromZero);
          LastIVValue = Math.Round((groupItem.SummaryCodeInfo.LastIV ?? 0) * 100, PricePrecision, MidpointRounding.AwayFromZero);
          LastIVX = lastIv[0].X;
        }
        // The cached last triple supplies LastPSX, while the displayed values are taken from the
        // group item's current spreads.
        if (groupItem.GroupPSPointCache.Count > 0)
        {
          var lastPs = groupItem.GroupPSPointCache.Last();
          BuildPSValue = lastPs[0].Y;
          ClosePSValue = lastPs[1].Y;
          LastPSValue = lastPs[2].Y;

          BuildPSValue = Math.Round(groupItem.BuildPriceSpread ?? 0, PricePrecision, MidpointRounding.AwayFromZero);
          ClosePSValue = Math.Round(groupItem.ClosePriceSpread ?? 0, PricePrecision, MidpointRounding.AwayFromZero);
          LastPSValue = Math.Round(groupItem.GroupPriceSpread ?? 0, PricePrecision, MidpointRounding.AwayFromZero);

          LastPSX = lastPs[0].X;
        }

        // Cost IVs are refreshed even when no points were rebuilt.
        BuildCostIVValue = SafeConvert(Math.Round(groupItem.BuildCostIV ?? 0, PricePrecision, MidpointRounding.AwayFromZero));
        CloseCostIVValue = SafeConvert(Math.Round(groupItem.CloseCostIV ?? 0, PricePrecision, MidpointRounding.AwayFromZero));

        // If one side got no points, its extremes stay infinite and AdjusteTwoYAxis returns
        // without changing either axis.
        AdjusteTwoYAxis();
        TickChart.Axes[1].IsAxisVisible = true;
        TickChart.Axes[2].IsAxisVisible = true;
        #endregion
      }
      else
      {
        #region 隐波和价差长度都为空的时候，看不到历史走势图

        // With no history both point caches are emptied and the Y axes hidden. The UpdateChart
        // call below can still add the first points.
        groupItem.GroupIVPointCache.Clear();
        groupItem.GroupPSPointCache.Clear();

        TickChart.Axes[1].IsAxisVisible = false;
        TickChart.Axes[2].IsAxisVisible = false;
        #endregion
      }

      // draw=true plots the current quote at once, and when it is complete it is also appended to
      // the caches as a new triple.
      UpdateChart(groupItem, true);

      TickChart.Series[0].IsVisible = BuildIVChecked;
      TickChart.Series[1].IsVisible = CloseIVChecked;
      TickChart.Series[2].IsVisible = LastIVChecked;
      TickChart.Series[3].IsVisible = BuildPSChecked;
      TickChart.Series[4].IsVisible = ClosePSChecked;
      TickChart.Series[5].IsVisible = LastPSChecked;
      TickChart.InvalidatePlot(true);
      // OnChartChecked applies the checkbox states again under the model lock and redraws.
      OnChartChecked();
    }

    /// <summary>
    /// 综合计算行情，界面报价计算 后，刷新图表数据，右边y轴最新隐含波动率，左边y轴最新价差。
    /// </summary>
    /// <param name="groupItem">综合报价，综合行情</param>
    /// <param name="draw">是否实时进行画图。</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateChart(OTGroupItem groupItem, bool draw)
    {
      // Returns quietly before ResetChart has built a chart.
      if (groupItem == null || TickChart == null)
      {
        return;
      }

      if (groupItem.SummaryCodeInfo == null)
      {
        return;
      }
      // No update is recorded for a group without member contract infos.
      if (groupItem.GroupCodeInfos.Count < 1)
      {
        return;
      }

      #region 投资组合 / 最终报价报价的当前收集的最新行情，共享“时间戳”，推送折线图序列点。

      // One timestamp is shared by all six points of this update, so the export can match IV and
      // spread entries by time.
      DateTime now = DateTime.Now;

      // An IV triple is recorded only when all three summary IVs are non-null. A NaN among them
      // passes this check and is handled below.
      if (groupItem.SummaryCodeInfo.BidIV != null && groupItem.SummaryCodeInfo.AskIV != null
        && groupItem.SummaryCodeInfo.LastIV != null)
      {
        var points = new List<DataPoint>();
        // Stored as a percentage: fraction times 100, rounded to 4 places away from zero; e.g.
        // 0.1234567 becomes 12.3457.
        points.Add(TimeAxis.CreateDataPoint(now, Math.Round((groupItem.SummaryCodeInfo.BidIV ?? 0) * 100, 4, MidpointRounding.AwayFromZero)));
        points.Add(TimeAxis.CreateDataPoint(now, Math.Round((groupItem.SummaryCodeInfo.AskIV ?? 0) * 100, 4, MidpointRounding.AwayFromZero)));
        points.Add(TimeAxis.CreateDataPoint(now, Math.Round((groupItem.SummaryCodeInfo.LastIV ?? 0) * 100, 4, MidpointRounding.AwayFromZero)));
        var point0 = points[0];
        // A NaN value is replaced by the same line's value from the newest cached triple, which
        // keeps the line continuous. With an empty cache the NaN point is kept.
        if (double.IsNaN(point0.Y))
        {
          if (groupItem.GroupIVPointCache?.Count() > 0)
          {
            points[0] = TimeAxis.CreateDataPoint(now, groupItem.GroupIVPointCache.LastOrDefault()[0].Y);
          }
        }
        var point1 = points[1];
        if (double.IsNaN(point1.Y))
        {
          if (groupItem.GroupIVPointCache?.Count() > 0)
          {
            points[1] = TimeAxis.CreateDataPoint(now, groupItem.GroupIVPointCache.LastOrDefault()[1].Y);
          }
        }
        var point2 = points[2];
        if (double.IsNaN(point2.Y))
        {
          if (groupItem.GroupIVPointCache?.Count() > 0)
          {
            points[2] = TimeAxis.CreateDataPoint(now, groupItem.GroupIVPointCache.LastOrDefault()[2].Y);
          }
        }

        // When draw is false the triple only goes to the cache; the chart and the shown values are
        // left unchanged.
        if (draw)
        {
          BuildIVValue = Math.Round((groupItem.SummaryCodeInfo.BidIV ?? 0) * 100, 4, MidpointRounding.AwayFromZero);
          CloseIVValue = Math.Round((groupItem.SummaryCodeInfo.AskIV ?? 0) * 100, 4, MidpointRounding.AwayFromZero);
          LastIVValue = Math.Round((groupItem.SummaryCodeInfo.LastIV ?? 0) * 100, 4, MidpointRounding.AwayFromZero);

          // An update stamped before the last replayed IV point ends the whole call. Then nothing
          // is cached, and neither the spread update nor the cost IV update runs.
          if (LastIVX > 0)
          {
            if (points[0].X < LastIVX)
            {
              return;
            }
          }

          lock (TickChart.SyncRoot)
          {
            // A line appends only when its last X is strictly below the new X, so two updates with
            // the same timestamp add one point. When series 0 is empty, all three lines take the
            // point without that check.
            if ((TickChart.Series[0] as LineSeries).Points?.Count() > 0)
            {
              if ((TickChart.Series[0] as LineSeries).Points?.LastOrDefault().X < points[0].X)
              {
                (TickChart.Series[0] as LineSeries).Points?.Add(points[0]);
              }
              if ((TickChart.Series[1] as LineSeries).Points?.LastOrDefault().X < points[1].X)
              {
                (TickChart.Series[1] as LineSeries).Points?.Add(points[1]);
              }
              if ((TickChart.Series[2] as LineSeries).Points?.LastOrDefault().X < points[2].X)
              {
                (TickChart.Series[2] as LineSeries).Points?.Add(points[2]);
              }
            }
            else
            {
              (TickChart.Series[0] as LineSeries).Points?.Add(points[0]);
              (TickChart.Series[1] as LineSeries).Points?.Add(points[1]);
              (TickChart.Series[2] as LineSeries).Points?.Add(points[2]);
            }
          }

          // The extremes include every drawn triple, even a point a line skipped because of its X.
          if (points[0].Y > MaxY1)
          {
            MaxY1 = points[0].Y;
          }
          if (points[1].Y > MaxY1)
          {
            MaxY1 = points[1].Y;
          }
          if (points[2].Y > MaxY1)
          {
            MaxY1 = points[2].Y;
          }

          if (points[0].Y < MinY1)
          {
            MinY1 = points[0].Y;
          }
          if (points[1].Y < MinY1)
          {
            MinY1 = points[1].Y;
          }
          if (points[2].Y < MinY1)
          {
            MinY1 = points[2].Y;
          }

          TickChart.Series[0].IsVisible = BuildIVChecked;
          TickChart.Series[1].IsVisible = CloseIVChecked;
          TickChart.Series[2].IsVisible = LastIVChecked;
          TickChart.Series[3].IsVisible = BuildPSChecked;
          TickChart.Series[4].IsVisible = ClosePSChecked;
          TickChart.Series[5].IsVisible = LastPSChecked;

          // Both axes are refit after every drawn IV update.
          AdjusteTwoYAxis();
          TickChart.InvalidatePlot(true);
        }

        // The triple is cached even when draw is false or a line skipped it. Export reads this
        // cache, not the series.
        groupItem.GroupIVPointCache?.Add(points);
      }

      // The spread triple follows the same steps as the IV triple, without the ×100 scaling, using
      // series 3–5 and the Y2 extremes.
      if (groupItem.BuildPriceSpread != null && groupItem.ClosePriceSpread != null
        && groupItem.GroupPriceSpread != null)
      {
        var points = new List<DataPoint>();
        // Example: a build spread of 0.123456 is stored as 0.1235.
        points.Add(TimeAxis.CreateDataPoint(now, Math.Round(groupItem.BuildPriceSpread ?? 0, PricePrecision, MidpointRounding.AwayFromZero)));
        points.Add(TimeAxis.CreateDataPoint(now, Math.Round(groupItem.ClosePriceSpread ?? 0, PricePrecision, MidpointRounding.AwayFromZero)));
        points.Add(TimeAxis.CreateDataPoint(now, Math.Round(groupItem.GroupPriceSpread ?? 0, PricePrecision, MidpointRounding.AwayFromZero)));

        var point0 = points[0];
        if (double.IsNaN(point0.Y))
        {
          if (groupItem.GroupPSPointCache?.Count() > 0)
          {
            points[0] = TimeAxis.CreateDataPoint(now, groupItem.GroupPSPointCache.LastOrDefault()[0].Y);
          }
        }
        var point1 = points[1];
        if (double.IsNaN(point1.Y))
        {
          if (groupItem.GroupPSPointCache?.Count() > 0)
          {
            points[1] = TimeAxis.CreateDataPoint(now, groupItem.GroupPSPointCache.LastOrDefault()[1].Y);
          }
        }
        var point2 = points[2];
        if (double.IsNaN(point2.Y))
        {
          if (groupItem.GroupPSPointCache?.Count() > 0)
          {
            points[2] = TimeAxis.CreateDataPoint(now, groupItem.GroupPSPointCache.LastOrDefault()[2].Y);
          }
        }

        if (draw)
        {
          BuildPSValue = Math.Round(groupItem.BuildPriceSpread ?? 0, PricePrecision, MidpointRounding.AwayFromZero);
          ClosePSValue = Math.Round(groupItem.ClosePriceSpread ?? 0, PricePrecision, MidpointRounding.AwayFromZero);
          LastPSValue = Math.Round(groupItem.GroupPriceSpread ?? 0, PricePrecision, MidpointRounding.AwayFromZero);
          // The IV triple has already been handled, so returning here skips only the spread
          // caching and the cost IV refresh.
          if (LastPSX > 0)
          {
            if (points[0].X < LastPSX)
            {
              return;
            }
          }

          lock (TickChart.SyncRoot)
          {
            // Same strictly-increasing X rule as series 0–2, checked against series 3 to decide
            // whether all three take the point.
            if ((TickChart.Series[3] as LineSeries).Points?.Count() > 0)
            {
              if ((TickChart.Series[3] as LineSeries).Points?.LastOrDefault().X < points[0].X)
              {
                (TickChart.Series[3] as LineSeries).Points?.Add(points[0]);
              }
              if ((TickChart.Series[4] as LineSeries).Points?.LastOrDefault().X < points[1].X)
              {
                (TickChart.Series[4] as LineSeries).Points?.Add(points[1]);
              }
              if ((TickChart.Series[5] as LineSeries).Points?.LastOrDefault().X < points[2].X)
              {
                (TickChart.Series[5] as LineSeries).Points?.Add(points[2]);
              }
            }
            else
            {
              (TickChart.Series[3] as LineSeries).Points?.Add(points[0]);
              (TickChart.Series[4] as LineSeries).Points?.Add(points[1]);
              (TickChart.Series[5] as LineSeries).Points?.Add(points[2]);
            }
          }

          if (points[0].Y > MaxY2)
          {
            MaxY2 = points[0].Y;
          }
          if (points[1].Y > MaxY2)
          {
            MaxY2 = points[1].Y;
          }
          if (points[2].Y > MaxY2)
          {
            MaxY2 = points[2].Y;
          }

          if (points[0].Y < MinY2)
          {
            MinY2 = points[0].Y;
          }
          if (points[1].Y < MinY2)
          {
            MinY2 = points[1].Y;
          }
          if (points[2].Y < MinY2)
          {
            MinY2 = points[2].Y;
          }

          AdjusteTwoYAxis();

          TickChart.Series[0].IsVisible = BuildIVChecked;
          TickChart.Series[1].IsVisible = CloseIVChecked;
          TickChart.Series[2].IsVisible = LastIVChecked;
          TickChart.Series[3].IsVisible = BuildPSChecked;
          TickChart.Series[4].IsVisible = ClosePSChecked;
          TickChart.Series[5].IsVisible = LastPSChecked;
          TickChart.InvalidatePlot(true);
        }

        // Cached even when not drawn; the export pairs these triples with IV triples by X.
        groupItem.GroupPSPointCache?.Add(points);
      }

      // Cost IVs are refreshed on every call that reaches here, even when neither triple was
      // recorded.
      BuildCostIVValue = SafeConvert(Math.Round(groupItem.BuildCostIV ?? 0, PricePrecision, MidpointRounding.AwayFromZero));
      CloseCostIVValue = SafeConvert(Math.Round(groupItem.CloseCostIV ?? 0, PricePrecision, MidpointRounding.AwayFromZero));

      #endregion
    }

    /// <summary>
    /// 调整左边和右边两个y轴
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void AdjusteTwoYAxis()
    {
      // An infinite extreme means one side has no point since the reset, and then neither axis is
      // changed.
      if (double.IsInfinity(MaxY1)
        || double.IsInfinity(MinY1)
        || double.IsInfinity(MaxY2)
        || double.IsInfinity(MinY2))
      {
        return;
      }

      //Y1轴
      if (MaxY1 == MinY1)
      {
        // All IV points are zero: a fixed range from −0.0001 to 0.0001 with IVMinStep as the step.
        if (MaxY1 == 0)
        {
          TickChart.Axes[1].MajorStep = IVMinStep;
          TickChart.Axes[1].Maximum = IVMinStep;
          TickChart.Axes[1].Minimum = -IVMinStep;
        }
        else
        {
          // A flat nonzero line gets a step equal to its own magnitude, so the range runs from 0
          // to twice the value. E.g. 20 gives step 20 and range 0 to 40; −5 gives −10 to 0.
          TickChart.Axes[1].MajorStep = Math.Max(IVMinStep, Math.Abs(MaxY1));
          TickChart.Axes[1].Maximum = MaxY1 + TickChart.Axes[1].MajorStep;
          TickChart.Axes[1].Minimum = MaxY1 - TickChart.Axes[1].MajorStep;
        }
      }
      else
      {
        // The spread is split into ruleType (2) bands rounded to 4 places; e.g. MaxY1 25.3 and
        // MinY1 20.1 give step 2.6.
        var majorStep = Math.Round(Math.Abs(MaxY1 - MinY1) / ruleType, PricePrecision, MidpointRounding.AwayFromZero);
        // A range too small to survive rounding, such as 0.00008 giving 0.00004 then 0, falls back
        // to IVMinStep.
        if (majorStep <= 0)
        {
          TickChart.Axes[1].MajorStep = IVMinStep;
        }
        else
        {
          TickChart.Axes[1].MajorStep = majorStep;
        }

        // The maximum is the next step multiple at or above MaxY1, but at least MaxY1 + IVMinStep.
        // In the example, ceil(25.3/2.6) = 10 gives 26.0. A zero maximum uses IVMinStep.
        TickChart.Axes[1].Maximum = MaxY1 == 0 ? IVMinStep :
          Math.Max(Math.Round(Math.Ceiling(MaxY1 / TickChart.Axes[1].MajorStep) * TickChart.Axes[1].MajorStep, PricePrecision), MaxY1 + IVMinStep);
        // The minimum mirrors this with Floor: floor(20.1/2.6) = 7 gives 18.2, which is below
        // 20.0999. A zero minimum uses −IVMinStep.
        TickChart.Axes[1].Minimum = MinY1 == 0 ? -IVMinStep :
          Math.Min(Math.Round(Math.Floor(MinY1 / TickChart.Axes[1].MajorStep) * TickChart.Axes[1].MajorStep, PricePrecision), MinY1 - IVMinStep);
      }

      //Y2轴
      if (MaxY2 == MinY2)
      {
        // The spread axis follows the same rules and also uses IVMinStep as its smallest step and
        // margin.
        if (MaxY2 == 0)
        {
          TickChart.Axes[2].MajorStep = IVMinStep;
          TickChart.Axes[2].Maximum = IVMinStep;
          TickChart.Axes[2].Minimum = -IVMinStep;
        }
        else
        {
          TickChart.Axes[2].MajorStep = Math.Max(IVMinStep, Math.Abs(MaxY2));
          TickChart.Axes[2].Maximum = MaxY2 + TickChart.Axes[2].MajorStep;
          TickChart.Axes[2].Minimum = MaxY2 - TickChart.Axes[2].MajorStep;
        }
      }
      else
      {
        // Rounds with WridecimalPlaces, where the IV axis uses PricePrecision; both hold 4.
        var majorStep = Math.Round(Math.Abs(MaxY2 - MinY2) / ruleType, WridecimalPlaces, MidpointRounding.AwayFromZero);
        if (majorStep <= 0)
        {
          TickChart.Axes[2].MajorStep = IVMinStep;
        }
        else
        {
          TickChart.Axes[2].MajorStep = majorStep;
        }

        TickChart.Axes[2].Maximum = MaxY2 == 0 ? IVMinStep :
          Math.Max(Math.Round(Math.Ceiling(MaxY2 / TickChart.Axes[2].MajorStep) * TickChart.Axes[2].MajorStep, WridecimalPlaces), MaxY2 + IVMinStep);
        TickChart.Axes[2].Minimum = MinY2 == 0 ? -IVMinStep :
          Math.Min(Math.Round(Math.Floor(MinY2 / TickChart.Axes[2].MajorStep) * TickChart.Axes[2].MajorStep, WridecimalPlaces), MinY2 - IVMinStep);
      }
    }

    /// <summary>
    /// 初始化图表数据。
    /// </summary>
    /// <param name="tradePeriods"></param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void InitChart(TradePeriods tradePeriods)
    {
      // Titles are taken from the current name properties at build time, in the series order every
      // other method relies on.
      var lineNames = new List<string>() { BuildIVName, CloseIVName, LastIVName, BuildPSName, ClosePSName, LastPSName };
      // A new model replaces any previous one and drops its points; ResetChart refills them
      // afterwards.
      TickChart = new PlotModel();

      // The X axis, Axes[0]. Its TradePeriods is what ResetChart compares when deciding on a
      // rebuild, and Export uses it to turn X back into a time.
      TimeAxis = new PeriodsDateTimeAxis()
      {
        Position = AxisPosition.Bottom,
        MajorStep = 1,
        IntervalLength = 1,
        IntervalType = DateTimeIntervalType.Minutes,
        IsPanEnabled = false,
        StringFormat = "MM/dd/HH:mm:ss",
        TradePeriods = tradePeriods,
        IsZoomEnabled = false,
      };

      // The axis add order fixes the indexes used elsewhere: 0 for time, 1 for the left IV axis, 2
      // for the right spread axis.
      TickChart.Axes.Add(TimeAxis);
      TickChart.Axes.Add(new LinearAxis
      {
        Position = AxisPosition.Left,
        IsZoomEnabled = false,
        IsPanEnabled = false,
        Key = VolatilityAxisKey,
        TickStyle = OxyPlot.Axes.TickStyle.None
      });

      TickChart.Axes.Add(new LinearAxis
      {
        Position = AxisPosition.Right,
        IsZoomEnabled = false,
        IsPanEnabled = false,
        Key = PriceSpreadAxisKey,
        TickStyle = OxyPlot.Axes.TickStyle.None
      });

      // Each series is tied to its Y axis when its YAxisKey matches the axis Key.
      TickChart.Series.Add(new LineSeries
      {
        Title = lineNames[0],
        Color = OxyPlot.OxyColor.FromRgb(BuildIVColor.R, BuildIVColor.G, BuildIVColor.B),
        LineStyle = OxyPlot.LineStyle.Solid,
        StrokeThickness = 1,
        YAxisKey = VolatilityAxisKey
      });
      TickChart.Series.Add(new LineSeries
      {
        Title = lineNames[1],
        Color = OxyPlot.OxyColor.FromRgb(CloseIVColor.R, CloseIVColor.G, CloseIVColor.B),
        LineStyle = OxyPlot.LineStyle.Solid,
        StrokeThickness = 1,
        YAxisKey = VolatilityAxisKey
      });
      TickChart.Series.Add(new LineSeries
      {
        Title = lineNames[2],
        Color = OxyPlot.OxyColor.FromRgb(LastIVColor.R, LastIVColor.G, LastIVColor.B),
        LineStyle = OxyPlot.LineStyle.Solid,
        StrokeThickness = 1,
        YAxisKey = VolatilityAxisKey
      });

      TickChart.Series.Add(new LineSeries
      {
        Title = lineNames[3],
        Color = OxyPlot.OxyColor.FromRgb(BuildPSColor.R, BuildPSColor.G, BuildPSColor.B),
        LineStyle = OxyPlot.LineStyle.Solid,
        StrokeThickness = 1,
        YAxisKey = PriceSpreadAxisKey
      });
      TickChart.Series.Add(new LineSeries
      {
        Title = lineNames[4],
        Color = OxyPlot.OxyColor.FromRgb(ClosePSColor.R, ClosePSColor.G, ClosePSColor.B),
        LineStyle = OxyPlot.LineStyle.Solid,
        StrokeThickness = 1,
        YAxisKey = PriceSpreadAxisKey
      });
      TickChart.Series.Add(new LineSeries
      {
        Title = lineNames[5],
        Color = OxyPlot.OxyColor.FromRgb(LastPSColor.R, LastPSColor.G, LastPSColor.B),
        LineStyle = OxyPlot.LineStyle.Solid,
        StrokeThickness = 1,
        YAxisKey = PriceSpreadAxisKey
      });

      //烦人的右键点击出来的图标显示设置
      TickChart.IsLegendVisible = false;
      // Black plot area and background with white text.
      TickChart.PlotAreaBackground = OxyColor.Parse("#000000");
      TickChart.PlotAreaBorderThickness = new OxyThickness(0, 0, 0, 0);
      TickChart.TextColor = OxyPlot.OxyColor.Parse(System.Windows.Media.Colors.White.ToString());
      TickChart.Background = OxyColor.Parse("#000000");
      TickChart.TitleColor = OxyPlot.OxyColor.Parse(System.Windows.Media.Colors.White.ToString());
      TickChart.SubtitleColor = OxyPlot.OxyColor.Parse(System.Windows.Media.Colors.White.ToString());
    }

    /// <summary>
    /// 导出数据到文件。
    /// </summary>
    /// <param name="filePath"></param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Export(string filePath)
    {
      // Uses this region's own Container, not the group item's; without one nothing is written.
      var container = (QCControl)Container;
      if (container == null)
      {
        return;
      }

      // Only an IV cache longer than the spread cache stops the export; a longer spread cache is
      // allowed.
      if (groupItem.GroupIVPointCache.Count > groupItem.GroupPSPointCache.Count)  //如果出现数据长度不一致的时候，不导出数据，会数组溢出。
      {
        return;
      }

      try
      {
        // The target folder is created if it does not exist.
        FileInfo file = new FileInfo(filePath);
        if (!file.Directory.Exists)
        {
          file.Directory.Create();
        }

        var dateAxis = TickChart.Axes[0] as PeriodsDateTimeAxis;
        // FileMode.Create overwrites an existing file.
        using (FileStream stream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
        {
          using (StreamWriter writer = new StreamWriter(stream, Encoding.UTF8))
          {
            // The column order matches each triple: bid, ask, last for IV, then the same for
            // spread.
            string columns = string.Format("{0},{1},{2},{3},{4},{5},{6}", "时间", "买方隐含波动率", "卖方隐含波动率", "最新隐含波动率", "买方价差", "卖方价差", "最新价差");
            writer.WriteLine(columns);

            foreach (var item in groupItem.GroupIVPointCache)
            {
              // Spread rows are matched by timestamp; an IV row without a spread at that time is
              // left out.
              var psItem = groupItem.GroupPSPointCache.FirstOrDefault(p => p != null && p[0].X == item[0].X);
              if (psItem != null)
              {
                // The time is recovered by converting X back to a DateTime through the axis, and
                // each value is rounded to 4 places again.
                string contents = string.Format("{0},{1},{2},{3},{4},{5},{6}"
                , dateAxis.ToDateTime(item[0].X)
                , Math.Round(item[0].Y, 4)
                , Math.Round(item[1].Y, 4)
                , Math.Round(item[2].Y, 4)
                , Math.Round(psItem[0].Y, 4)
                , Math.Round(psItem[1].Y, 4)
                , Math.Round(psItem[2].Y, 4));
                writer.WriteLine(contents);
              }
            }
          }
        }

        // Shown after both writers are disposed, so the file is complete by then.
        container.MessageBox.Show(
          string.Format("\"{0}\"{1}。", filePath, "保存成功", "界面数据保存通知",
          System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation));
      }
      catch (IOException)
      {
        // An IOException, for example a file held open by another program, is reported to the
        // user. Any other exception is only logged, with no message shown.
        container.MessageBox.Show(
          string.Format("\"{0}\"{1}。", filePath, "被占用,保存失败，请取消文件占用后重试", "界面数据保存通知",
          System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error));
      }
      catch (Exception ex)
      {
        UcfContext.LogException(ex);
      }
    }

    /// <summary>
    /// 安全的类型转换。
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    double? SafeConvert(double value)
    {
      // Only infinities become null; NaN passes through unchanged.
      if (double.IsInfinity(value))
      {
        return null;
      }
      return value;
    }

    /// <summary>
    /// 是否可以导出。
    /// </summary>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    bool Can()
    {
      // Used as the guard of ExportCommand. groupItem is set only by ResetChart, so the guard
      // fails until a combination has been shown.
      return Container != null && groupItem != null && groupItem.GroupPSPointCache != null
        && groupItem.GroupIVPointCache != null;
    }
  }
}
