/*
 * Draws and exports a live profit-and-loss chart for one option combination, with three lines
 * (build, close and last payoff) on a trading-period time axis. ResetChart must run first: it
 * builds or clears the OxyPlot model, resets the running MaxY, MinY and LastX, and replays the
 * group's cached point triples, or rebuilds them from its timestamp and value histories.
 * UpdateChart then stamps the group's current payoffs with the current time, optionally draws
 * them, and appends the triple to the same cache. SetLeftAxes sizes the left axis from MaxY and
 * MinY. ExportCommand writes that cache to a text file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using HSUCF.WPF.Core;
using Newtonsoft.Json;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;

namespace SELLAFEN.OptionCombTrade
{
	/// <summary>
	/// 策略组合盈亏走势图
	/// </summary>
	public class OTPNLTickChart : Region, ITickChart
	{
		/// <summary>
		/// 纵坐标分段数
		/// </summary>
		private int NO_OF_INTERVAL = 2;

		/// <summary>
		/// 纵坐标最小刻度
		/// </summary>
		private double m_deci = 0.0001;

		/// <summary>
		/// 盈亏数值保留的小数位数
		/// </summary>
		private int m_stockRadix = 4;

		/// <summary>
		/// 当前策略组合
		/// </summary>
		private OTGroupItem m_groupItem;

		/// <summary>
		/// 构造
		/// </summary>
		public OTPNLTickChart()
		{
            // 初始曲线名称和表头显示内容
			LastPNLName  = "当前收益曲线";
			// These names become the series titles in InitChart, so changing them later has no
			// effect on the plot until the chart is rebuilt.
			BuildPNLName = "构建收益曲线";
			ClosePNLName = "结算收益曲线";

            // Colours are read only in InitChart, where they are converted to opaque OxyColors;
            // changing them later needs a new chart.
            LastPNLColor  = Colors.Yellow;
			BuildPNLColor = Colors.Red;
			ClosePNLColor = Colors.Green;

			// All three curves start visible; ResetChart, UpdateChart and OnChartChecked copy
			// these flags onto the series.
			LastPNLChecked  = true;
			BuildPNLChecked = true;
			ClosePNLChecked = true;
		}

		/// <summary>
		/// 初始化策略的盈亏走势数据
		/// </summary>
		public void ResetChart(OTGroupItem groupItem, TradePeriods tradePeriods)
		{
			// A null tradePeriods returns before any state is touched, so the previous chart and
			// header values stay as they were.
			if (tradePeriods == null)
				return;

			// Kept so ExportChartPNL and ExportCommand can reach the group's point cache later.
			m_groupItem = groupItem;

			// The group's container is reused as this region's container when it has one, which
			// ExportChartPNL and ExportCommand need.
			QCControl qcControl = (QCControl)groupItem.Container;

			if (qcControl != null)
			{
				SetContainer(qcControl);
			}

			LastPNLValue  = double.NaN;
			BuildPNLValue = double.NaN;
			ClosePNLValue = double.NaN;

            // Infinite bounds mean no point seen yet, so the first point sets both, and
            // SetLeftAxes skips work until then. LastX of 0 means no point drawn yet and disables
            // the ordering checks.
            MaxY = Double.NegativeInfinity;
            MinY = Double.PositiveInfinity;
            LastX = 0;

            // The model is rebuilt only when none exists or the trading periods differ. Otherwise
            // the axes and series are reused and only their points are cleared, under the plot's
            // lock so rendering never sees half-cleared series.
            if (TickChart == null ||
                this.TimeAxis.TradePeriods != tradePeriods)
			{
				//初始化走势图
				InitChart(tradePeriods);
			}
			else
			{
                lock (TickChart.SyncRoot)
				{
					foreach (var series in TickChart.Series)
					{
						((LineSeries)series).Points.Clear();
					}
				}
			}

            // The cached triples are replayed only when there are some and they are at least as
            // many as the timestamps. Each triple holds build, close and last points in that
            // order, matching series 0, 1 and 2.
            if (groupItem.GroupPNLPointCache?.Count > 0 &&
                groupItem.GroupPNLPointCache.Count >= groupItem.GroupDTCache.Count)
			{
                lock (TickChart.SyncRoot)
                {
                    //group cache
                    foreach (var groupcache in groupItem.GroupPNLPointCache)
                    {
                        if (LastX > 0)
                        {
                            // Triples that go back in time are skipped so every series stays
                            // ordered by X; for cached X values 10, 12, 11, 13, the 11 is dropped
                            // and the series hold 10, 12, 13.
                            if (groupcache[0].X < LastX)
							{
								continue;
							}
                        }

                        LastX = groupcache[0].X;

                        ((TickChart.Series[0] as LineSeries).Points as ICollection<DataPoint>).Add(groupcache[0]);
                        ((TickChart.Series[1] as LineSeries).Points as ICollection<DataPoint>).Add(groupcache[1]);
                        ((TickChart.Series[2] as LineSeries).Points as ICollection<DataPoint>).Add(groupcache[2]);

                        // The bounds are widened over all three curves, so the left axis fits
                        // whichever line is highest or lowest.
                        if (groupcache[0].Y > MaxY)
                            MaxY = groupcache[0].Y;
                        if (groupcache[1].Y > MaxY)
                            MaxY = groupcache[1].Y;
                        if (groupcache[2].Y > MaxY)
                            MaxY = groupcache[2].Y;
                        if (groupcache[0].Y < MinY)
                            MinY = groupcache[0].Y;
                        if (groupcache[1].Y < MinY)
                            MinY = groupcache[1].Y;
                        if (groupcache[2].Y < MinY)
                            MinY = groupcache[2].Y;
                    }
                }

				// The last cached Y values are overwritten at once by the group's current payoffs,
				// rounded to four places away from zero, for example 0.12345 becomes 0.1235. A
				// null payoff shows as 0.
				List<DataPoint> last_point_value = groupItem.GroupPNLPointCache.Last();
				BuildPNLValue = last_point_value[0].Y;
				ClosePNLValue = last_point_value[1].Y;
				LastPNLValue  = last_point_value[2].Y;

				BuildPNLValue = Math.Round(groupItem.BuildContinuousPayoffs.GetValueOrDefault(), m_stockRadix, MidpointRounding.AwayFromZero);
				ClosePNLValue = Math.Round(groupItem.CloseContinuousPayoffs.GetValueOrDefault(), m_stockRadix, MidpointRounding.AwayFromZero);
				LastPNLValue =	Math.Round(groupItem.OTGroupContinuousPayoff.GetValueOrDefault(), m_stockRadix, MidpointRounding.AwayFromZero);

                // LastX ends at the X of the final cached triple; UpdateChart drops live points
                // earlier than this.
                LastX = last_point_value[0].X;

                SetLeftAxes();
				// Axes[1] is the left value axis created second in InitChart; the else branch
				// further down hides it when there is no data.
				TickChart.Axes[1].IsAxisVisible = true;
			}
			else if (groupItem.GroupDTCache?.Count > 0)
			{
				// There are timestamps but no usable triples, so the cache is rebuilt from the
				// single value history, pairing GroupDTCache and GroupPNLCache by index.
				groupItem.GroupPNLPointCache.Clear();

                lock (TickChart.SyncRoot)
                {
                    for (int i = 0; i < groupItem.GroupDTCache.Count; i++)
                    {
                        // The loop stops when the value list runs out and skips NaN values; for
                        // timestamps t1, t2, t3 and values 0.5, NaN, only t1 is plotted, t2 is
                        // skipped and the loop ends at t3.
                        if (groupItem.GroupPNLCache.Count() < i + 1)
                            break;
                        if (Double.IsNaN(groupItem.GroupPNLCache[i]))
                            continue;

                        DataPoint pnlPoint = TimeAxis.CreateDataPoint(groupItem.GroupDTCache[i],
                            groupItem.GroupPNLCache[i]);

                        if (LastX > 0 && pnlPoint.X < LastX)
                        {
                            continue;
						}

                        // One value per timestamp exists here, so the same point goes to all three
                        // series and the bounds need only one comparison.
                        LastX = pnlPoint.X;

                        (TickChart.Series[0] as LineSeries).Points.Add(pnlPoint);
                        (TickChart.Series[1] as LineSeries).Points.Add(pnlPoint);
                        (TickChart.Series[2] as LineSeries).Points.Add(pnlPoint);

                        if (pnlPoint.Y > MaxY)
                            MaxY = pnlPoint.Y;
                        if (pnlPoint.Y < MinY)
                            MinY = pnlPoint.Y;

                        // The point is stored three times so the cache keeps its triple shape for
                        // export, for UpdateChart's carry-forward and for later replays.
                        groupItem.GroupPNLPointCache.Add(new List<OxyPlot.DataPoint>() { pnlPoint, pnlPoint, pnlPoint });
                    }
				}

                // Header values and LastX are set only if at least one point survived the NaN and
                // ordering filters.
                if (groupItem.GroupPNLPointCache.Count > 0)
				{
					List<DataPoint> last_point_value = groupItem.GroupPNLPointCache.Last();
                    BuildPNLValue = last_point_value[0].Y;
                    ClosePNLValue = last_point_value[1].Y;
                    LastPNLValue = last_point_value[2].Y;

                    BuildPNLValue = Math.Round(groupItem.BuildContinuousPayoffs.GetValueOrDefault(), m_stockRadix, MidpointRounding.AwayFromZero);
					ClosePNLValue = Math.Round(groupItem.CloseContinuousPayoffs.GetValueOrDefault(), m_stockRadix, MidpointRounding.AwayFromZero);
					LastPNLValue = Math.Round(groupItem.OTGroupContinuousPayoff.GetValueOrDefault(), m_stockRadix, MidpointRounding.AwayFromZero);

                    LastX = last_point_value[0].X;
                }

                SetLeftAxes();
				TickChart.Axes[1].IsAxisVisible = true;
			}
			else
			{
				// With no history the cache is emptied and the value axis hidden, and only the
				// header values are shown.
				groupItem.GroupPNLPointCache.Clear();
				TickChart.Axes[1].IsAxisVisible = false;

				BuildPNLValue = Math.Round(groupItem.BuildContinuousPayoffs.GetValueOrDefault(), m_stockRadix, MidpointRounding.AwayFromZero);
				ClosePNLValue = Math.Round(groupItem.CloseContinuousPayoffs.GetValueOrDefault(), m_stockRadix, MidpointRounding.AwayFromZero);
				LastPNLValue = Math.Round(groupItem.OTGroupContinuousPayoff.GetValueOrDefault(), m_stockRadix, MidpointRounding.AwayFromZero);
			}

			TickChart.Series[0].IsVisible = BuildPNLChecked;
			TickChart.Series[1].IsVisible = ClosePNLChecked;
			TickChart.Series[2].IsVisible = LastPNLChecked;

			// Passing true makes OxyPlot refresh the series data, not only redraw.
			TickChart.InvalidatePlot(true);
		}

		/// <summary>
		/// 实时显示策略组合盈亏
		/// </summary>
        public void UpdateChart(OTGroupItem groupItem, Boolean draw)
		{
			// Without a chart from ResetChart, or without summary data, code infos or any of the
			// three payoffs, nothing is plotted or cached.
			if (groupItem == null || TickChart == null)
				return;

			if (groupItem.SummaryCodeInfo == null)
				return;

			if (groupItem.GroupCodeInfos.Count < 1)
				return;

			if (groupItem.BuildContinuousPayoffs == null ||
				groupItem.CloseContinuousPayoffs == null ||
				groupItem.OTGroupContinuousPayoff == null)
				return;

			// All three points share one X from the current time, converted through the
			// trading-period axis.
			DateTime dateTime = DateTime.Now;
            List<DataPoint> pnlPoints = new List<DataPoint> { TimeAxis.CreateDataPoint(dateTime, Math.Round(groupItem.BuildContinuousPayoffs.GetValueOrDefault(),
					m_stockRadix, MidpointRounding.AwayFromZero)),
					TimeAxis.CreateDataPoint(dateTime, Math.Round(groupItem.CloseContinuousPayoffs.GetValueOrDefault(),
					m_stockRadix, MidpointRounding.AwayFromZero)),
			        TimeAxis.CreateDataPoint(dateTime, Math.Round(groupItem.OTGroupContinuousPayoff.GetValueOrDefault(),
					m_stockRadix, MidpointRounding.AwayFromZero))
			};

            // A NaN payoff is replaced by that curve's previous cached Y, so a missing value
            // repeats the last level instead of breaking the line.
            if (Double.IsNaN(pnlPoints[0].Y) &&
				(groupItem.GroupPNLPointCache?.Count() > 0))
			{
                pnlPoints[0] = TimeAxis.CreateDataPoint(dateTime, groupItem.GroupPNLPointCache.LastOrDefault()[0].Y);
            }

            if (Double.IsNaN(pnlPoints[1].Y) &&
				(groupItem.GroupPNLPointCache?.Count() > 0))
            {
				pnlPoints[1] = TimeAxis.CreateDataPoint(dateTime, groupItem.GroupPNLPointCache.LastOrDefault()[1].Y);
			}

            if (Double.IsNaN(pnlPoints[2].Y) &&
				(groupItem.GroupPNLPointCache?.Count() > 0))
			{
                pnlPoints[2] = TimeAxis.CreateDataPoint(dateTime, groupItem.GroupPNLPointCache.LastOrDefault()[2].Y);
            }

            // When draw is false the header, series and axis are left alone, but the triple is
            // still cached below, so a later ResetChart replays it.
            if (draw)
			{

                BuildPNLValue = Math.Round(groupItem.BuildContinuousPayoffs.GetValueOrDefault(),
				                           m_stockRadix, MidpointRounding.AwayFromZero);
				ClosePNLValue = Math.Round(groupItem.CloseContinuousPayoffs.GetValueOrDefault(),
				                           m_stockRadix, MidpointRounding.AwayFromZero);
				LastPNLValue = Math.Round(groupItem.OTGroupContinuousPayoff.GetValueOrDefault(),
				                          m_stockRadix, MidpointRounding.AwayFromZero);
                
                // A point earlier than the last replayed one returns here, before the cache append
                // at the end, so it is neither drawn nor stored. UpdateChart never advances LastX;
                // ordering between live points relies on the per-series checks below.
                if (LastX > 0)
                {
                    if (pnlPoints[0].X < LastX)
					{
						return;
                    }
                }

                lock (TickChart.SyncRoot)
                {
                    // 此情况下新增时间戳填充，但不在策略盈亏中体现，一般不应当存在
                    // 如不填充则出现多时间戳节点同时具有同一数值的情形
                    if ((TickChart.Series[0] as LineSeries).Points?.Count > 0)
                    {
                        // Each series takes the point only if it is strictly later than its own
                        // last point, so two updates with the same timestamp keep the first value.
                        if ((TickChart.Series[0] as LineSeries).Points?.LastOrDefault().X < pnlPoints[0].X)
						{
							(TickChart.Series[0] as LineSeries).Points?.Add(pnlPoints[0]);
						}

						if ((TickChart.Series[1] as LineSeries).Points?.LastOrDefault().X < pnlPoints[1].X)
						{
							(TickChart.Series[1] as LineSeries).Points?.Add(pnlPoints[1]);
						}

						if ((TickChart.Series[2] as LineSeries).Points?.LastOrDefault().X < pnlPoints[2].X)
						{
							(TickChart.Series[2] as LineSeries).Points?.Add(pnlPoints[2]);
						}
                    }
                    else
                    {
						(TickChart.Series[0] as LineSeries).Points?.Add(pnlPoints[0]);
						(TickChart.Series[1] as LineSeries).Points?.Add(pnlPoints[1]);
						(TickChart.Series[2] as LineSeries).Points?.Add(pnlPoints[2]);
                    }
                                           
                }

                // The bounds are widened even when a point was not appended because of an equal
                // timestamp.
                if (pnlPoints[0].Y > MaxY)
                    MaxY = pnlPoints[0].Y;
                if (pnlPoints[1].Y > MaxY)
                    MaxY = pnlPoints[1].Y;
                if (pnlPoints[2].Y > MaxY)
                    MaxY = pnlPoints[2].Y;
                if (pnlPoints[0].Y < MinY)
                    MinY = pnlPoints[0].Y;
                if (pnlPoints[1].Y < MinY)
                    MinY = pnlPoints[1].Y;
                if (pnlPoints[2].Y < MinY)
                    MinY = pnlPoints[2].Y;

                SetLeftAxes();

                TickChart.Series[0].IsVisible = BuildPNLChecked;
				TickChart.Series[1].IsVisible = ClosePNLChecked;
				TickChart.Series[2].IsVisible = LastPNLChecked;

				TickChart.InvalidatePlot(true);

			}
			
			// Every triple that gets this far is cached, whether drawn or not, keeping the cache
			// in step with the live feed for export and replay.
			groupItem.GroupPNLPointCache?.Add(pnlPoints);
		}

		/// <summary>
		/// 设置盈亏纵坐标轴的刻度和范围
		/// </summary>
		private void SetLeftAxes()
		{
			// Until a finite point has been recorded the axis keeps its current range.
			if (Double.IsInfinity(MaxY) || Double.IsInfinity(MinY))
            {
				return;
            }

			// A flat history gets a range one step either side: for 0 it is -0.0001 to 0.0001; for
			// 0.5 the step is 0.5 and the range 0 to 1.0; for -0.00005 the step is 0.0001 and the
			// range -0.00015 to 0.00005.
			if (MaxY == MinY)
            {
				if (MaxY == 0)
                {
                    TickChart.Axes[1].MajorStep = m_deci;
                    TickChart.Axes[1].Maximum = m_deci;
                    TickChart.Axes[1].Minimum = -m_deci;
                    return;
                }
                else
                {
					TickChart.Axes[1].MajorStep = Math.Max(m_deci, Math.Abs(MaxY));
					TickChart.Axes[1].Maximum = MaxY + TickChart.Axes[1].MajorStep;
					TickChart.Axes[1].Minimum = MaxY - TickChart.Axes[1].MajorStep;
					return;
				}
            }

			// The step is half the spread rounded to four places. For MaxY 0.35 and MinY -0.1 it
			// is 0.225, the maximum rounds up to 0.45 and the minimum down to -0.225.
			double interval = Math.Round(Math.Abs(MaxY - MinY) / NO_OF_INTERVAL, m_stockRadix,
										 MidpointRounding.AwayFromZero);

            // A spread under 0.0001 rounds the half-spread to zero, for example 0.00004 becomes 0,
            // so the smallest tick 0.0001 is used instead.
            if (interval <= 0)
            {
				TickChart.Axes[1].MajorStep = m_deci;
            }
            else
            {
				TickChart.Axes[1].MajorStep = interval;
            }

			// A zero edge is pushed out by one minimal tick so the zero line is not drawn on the
			// border.
			if (MaxY == 0)
            {
				TickChart.Axes[1].Maximum = m_deci;
            }
            else
            {
				// The maximum is the next multiple of the step, but always at least 0.0001 above
				// MaxY. This Math.Round uses the default to-even rounding, unlike the
				// away-from-zero rounding elsewhere.
				TickChart.Axes[1].Maximum = Math.Max
				(
					Math.Round
					(
						Math.Ceiling(MaxY / TickChart.Axes[1].MajorStep) *
						TickChart.Axes[1].MajorStep, m_stockRadix
					),
					MaxY + m_deci
				);
            }
            
			if (MinY == 0)
            {
				TickChart.Axes[1].Minimum = -m_deci;
            }
            else
            {
				// Mirrors the maximum: the previous multiple of the step, but always at least
				// 0.0001 below MinY.
				TickChart.Axes[1].Minimum = Math.Min
				(
					Math.Round
					(
						Math.Floor(MinY / TickChart.Axes[1].MajorStep) *
						TickChart.Axes[1].MajorStep, m_stockRadix
					),
					MinY - m_deci
				);
            } 
            
		}

		/// <summary>
		/// 初始化图表
		/// </summary>
		/// <param name="tradePeriods">交易时段</param>
		public void InitChart(TradePeriods tradePeriods)
		{
			// A new model replaces the old one; other methods rely on Axes[0] being the time axis,
			// Axes[1] the value axis, and series 0, 1, 2 being build, close and last.
			TickChart = new PlotModel();

			//数据线列表
			List<string> seriesNameList = new List<string>() { BuildPNLName, ClosePNLName, LastPNLName };

			#region 横纵坐标设置

			// Ticks fall every minute with second-level labels; zoom and pan are off, and the
			// stored TradePeriods is what ResetChart compares to decide on a rebuild.
			TimeAxis = new PeriodsDateTimeAxis()
			{
				Position = AxisPosition.Bottom,
				MajorStep = 1,
				IntervalLength = 1,
				IntervalType = DateTimeIntervalType.Minutes,
				IsPanEnabled = false,
				StringFormat = "HH:mm:ss",
				TradePeriods = tradePeriods,
				IsZoomEnabled = false
			};

			TickChart.Axes.Add(TimeAxis);

			TickChart.Axes.Add(new LinearAxis
			{
				Position = AxisPosition.Left,
				IsZoomEnabled = false,
				IsPanEnabled = false,
				TickStyle = TickStyle.None
			});

			#endregion

			#region 绘图区域设置

			var lineSeries1 = new LineSeries
			{
				Title = seriesNameList[0],
				Color = OxyColor.FromRgb(BuildPNLColor.R, BuildPNLColor.G, BuildPNLColor.B),
				LineStyle = LineStyle.Solid,
				StrokeThickness = 1
			};

			var lineSeries2 = new LineSeries
			{
				Title = seriesNameList[1],
				Color = OxyColor.FromRgb(ClosePNLColor.R, ClosePNLColor.G, ClosePNLColor.B),
				LineStyle = LineStyle.Solid,
				StrokeThickness = 1
			};

			var lineSeries3 = new LineSeries
			{
				Title = seriesNameList[2],
				Color = OxyColor.FromRgb(LastPNLColor.R, LastPNLColor.G, LastPNLColor.B),
				LineStyle = LineStyle.Solid,
				StrokeThickness = 1
			};

			TickChart.Series.Add(lineSeries1);
			TickChart.Series.Add(lineSeries2);
			TickChart.Series.Add(lineSeries3);

			#endregion

			#region 整体样式设置

			// The legend is off; curve names, colours and toggles are exposed through this class's
			// properties instead.
			TickChart.IsLegendVisible = false;

			//无边距
			TickChart.PlotAreaBackground = OxyPlot.OxyColor.Parse("Transparent");
			TickChart.PlotAreaBorderThickness = new OxyThickness(0, 0, 0, 0);

			// Colors.White.ToString() yields an #AARRGGBB string, which OxyColor.Parse accepts.
			TickChart.TextColor = OxyColor.Parse(Colors.White.ToString());
			TickChart.Background = OxyPlot.OxyColor.Parse("Transparent");
			TickChart.TitleColor = OxyColor.Parse(Colors.White.ToString());
			TickChart.SubtitleColor = OxyColor.Parse(Colors.White.ToString());

			#endregion
		}

		/// <summary>
		/// 导出策略盈亏曲线到文件
		/// </summary>
		/// <param name="path">导出文件路径</param>
		private void ExportChartPNL(string path)
		{
			// Messages go through the container, so without one the export silently does nothing.
			QCControl qcControl = (QCControl)Container;

			if (qcControl == null)
				return;

			try
			{
				System.IO.FileInfo fi = new System.IO.FileInfo(path);

				if (!fi.Directory.Exists)
				{
					fi.Directory.Create();
				}

				// The time axis converts each stored X back to a DateTime for the rows.
				PeriodsDateTimeAxis timeAxis = TickChart.Axes[0] as PeriodsDateTimeAxis;

				// FileMode.Create overwrites an existing file at the path.
				using (System.IO.FileStream fs = new System.IO.FileStream(path,
				        System.IO.FileMode.Create, System.IO.FileAccess.Write))
				{
					using (System.IO.StreamWriter sw = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8))
					{
						//写入数据
						var stringFormat = "{0},\t{1},\t{2},\t{3}";

						string header = string.Format(stringFormat, "时间", "构建收益曲线", "结算收益曲线", "当前收益曲线");

						sw.WriteLine(header);
						
						// Rows come from the cache set up by ResetChart and filled by UpdateChart,
						// one per triple, timed by the build point's X and rounded to four places.
						foreach (var iVData in m_groupItem.GroupPNLPointCache)
						{
							var valueString = string.Format(stringFormat, timeAxis.ToDateTime(iVData[0].X),
							                              Math.Round(iVData[0].Y, 4), Math.Round(iVData[1].Y, 4),
							                              Math.Round(iVData[2].Y, 4));
							
							sw.WriteLine(valueString);
						}
					}
				}

				//提示导出信息
				qcControl.MessageBox.Show(string.Format(
					" {1}: {0} {2}",
					path,
					"导出成功",
					"已经保存到本机。",
				    System.Windows.MessageBoxButton.OK,
				    System.Windows.MessageBoxImage.Warning));
			}
			catch (System.IO.IOException)
			{
				// An IOException, such as a file held open elsewhere, is reported to the user; any
				// other exception is only logged.
				qcControl.MessageBox.Show(string.Format(
					" {1}: {0} {2}",
					path,
					"导出失败",
					"已经被其他程序打开。",
				    System.Windows.MessageBoxButton.OK,
				    System.Windows.MessageBoxImage.Error));
			}
			catch (Exception e)
			{
                UcfContext.LogException(e, null);
			}
		}

		/// <summary>
		/// 组合盈亏数据导出命令
		/// </summary>
		[JsonIgnore]
		public ICommand ExportCommand => new RelayCommand(() =>
		{
			// A new command is built on each read of the property. It can run only with a
			// container, a group, a timestamp cache and a GroupIVPointCache present.
			Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
			
			saveFileDialog.Filter = "TXT (.txt)|*.txt";
			
			if (saveFileDialog.ShowDialog() == true)
			{
				string filename = saveFileDialog.FileName;

				// Save document
				ExportChartPNL(filename);
			}
		}, () => ((QCControl)Container != null) && m_groupItem != null && m_groupItem.GroupDTCache != null &&
		m_groupItem.GroupIVPointCache != null);

		#region 绑定属性

		/// <summary>
		/// 获取或设置当前数据线名称
		/// </summary>
		public string LastPNLName { get; set; }

		/// <summary>
		/// 获取或设置成本数据线名称
		/// </summary>
		public string BuildPNLName { get; set; }

		/// <summary>
		/// 获取或设置昨结算数据线名称
		/// </summary>
		public string ClosePNLName { get; set; }

		/// <summary>
		/// 获取或设置最后一个数据点的盈亏值
		/// </summary>
		public double LastPNLValue
		{
			get { return GetValue(() => LastPNLValue); }
			set { SetValue(() => LastPNLValue, value); }
		}

		/// <summary>
		/// 获取或设置最后一个数据点的成本值
		/// </summary>
		public double BuildPNLValue
		{
			// Header value; ResetChart and UpdateChart set it to the group's rounded build payoff,
			// not to the last plotted Y.
			get { return GetValue(() => BuildPNLValue); }
			set { SetValue(() => BuildPNLValue, value); }
		}

		/// <summary>
		/// 获取或设置最后一个数据点的结算值
		/// </summary>
		public double ClosePNLValue
		{
			// Header value holding the group's rounded close payoff.
			get { return GetValue(() => ClosePNLValue); }
			set { SetValue(() => ClosePNLValue, value); }
		}

		/// <summary>
		/// 获取或设置当前曲线是否可见
		/// </summary>
		public bool LastPNLChecked
		{
			// Changing a visibility flag alone does not hide a series; OnChartChecked, ResetChart
			// or a drawing UpdateChart applies it.
			get { return GetValue(() => LastPNLChecked); }
			set { SetValue(() => LastPNLChecked, value); }
		}

		/// <summary>
		/// 获取或设置成本曲线是否可见
		/// </summary>
		public bool BuildPNLChecked
		{
			get { return GetValue(() => BuildPNLChecked); }
			set { SetValue(() => BuildPNLChecked, value); }
		}

		/// <summary>
		/// 获取或设置结算曲线是否可见
		/// </summary>
		public bool ClosePNLChecked
		{
			get { return GetValue(() => ClosePNLChecked); }
			set { SetValue(() => ClosePNLChecked, value); }
		}

		/// <summary>
		/// 获取或设置当前曲线的颜色
		/// </summary>
		public Color LastPNLColor { get; set; }

		/// <summary>
		/// 获取或设置成本曲线的颜色
		/// </summary>
		public Color BuildPNLColor { get; set; }

		/// <summary>
		/// 获取或设置结算曲线的颜色
		/// </summary>
		public Color ClosePNLColor { get; set; }
		
		/// <summary>
		/// 获取盈亏曲线绘图模型
		/// </summary>
		public PlotModel TickChart
		{
			// Only InitChart assigns this; it stays null until ResetChart first builds the chart,
			// and UpdateChart returns while it is null.
			get { return GetValue(() => TickChart); }
			private set { SetValue(() => TickChart, value); }
		}

		/// <summary>
		/// 获取或设置最大的纵坐标值
		/// </summary>
		public double MaxY { get; set; }

		/// <summary>
		/// 获取或设置最小的纵坐标值
		/// </summary>
		public double MinY { get; set; }

        /// <summary>
        /// 获取或设置横坐标轴
        /// </summary>
        public PeriodsDateTimeAxis TimeAxis { get; set; }

        /// <summary>
        /// 获取或设置当前已显示的最后一个数据的时间戳
        /// </summary>
        public double LastX { get; set; }

		/// <summary>
		/// 选择曲线命令
		/// </summary>
		public ICommand SelectLineCommand => new RelayCommand(OnChartChecked);
		
		/// <summary>
		/// 设置显示隐藏曲线
		/// </summary>
		public void OnChartChecked()
		{
			// Copies the three flags onto the series under the plot's lock, then redraws.
			lock (TickChart.SyncRoot)
			{
				(TickChart.Series[0] as LineSeries).IsVisible = BuildPNLChecked;
				(TickChart.Series[1] as LineSeries).IsVisible = ClosePNLChecked;
				(TickChart.Series[2] as LineSeries).IsVisible = LastPNLChecked;
			}

			TickChart.InvalidatePlot(true);
		}
		
		#endregion
	}
}
