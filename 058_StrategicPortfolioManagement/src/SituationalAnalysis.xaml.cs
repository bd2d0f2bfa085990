/*
 * Code-behind for a WPF plugin view that shows six OxyPlot charts, named Expire, Delta, Gamma,
 * Theta, Vega and Rho, each with a row of readout text blocks beneath it. The constructor creates
 * a SituationAnalysisViewModel, makes it the DataContext and gives it RefreshOxyPlotData as a
 * callback, so the view model pushes readout updates back through that method. The input handlers
 * for volatility source, refresh interval, date mode, hold type and reset write settings into the
 * view model and then call AsyncMethod to recompute. The mouse handlers put a tracker on the
 * nearest curve point and show that point's values, and leaving a chart restores the values stored
 * in oxyValueConcurrentDictionary. Every readout change ends in GenerateTextBrushByValue, which
 * colours each value by its sign.
 */
using StrategicPortfolioTrading;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using CommonDataInterfaceCenter;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using OxyPlot;
using OxyPlot.Wpf;

namespace StrategicPortfolioManagement
{
    public partial class SituationalAnalysis : PluginBase
    {
        /// <summary>
        /// The single view model behind this view, created in the constructor and used by every
        /// handler below. It holds the refresh timer, the six chart models and the readout
        /// dictionary that RefreshOxyPlotData and the mouse-leave handlers read.
        /// </summary>
        public SituationAnalysisViewModel situationAnalysisViewModel;

        /// <summary>
        /// Order matters here. InitializeComponent must run first so the named controls exist. The
        /// view model is assigned to its field only after that, which is why the change handlers
        /// below check for a null view model or a null control before using them.
        /// </summary>
        public SituationalAnalysis()
        {
            this.InitializeComponent();
            situationAnalysisViewModel = new SituationAnalysisViewModel();
            this.DataContext = situationAnalysisViewModel;

            // Hands this view's refresh method to the view model as a delegate. The view model can
            // then call it with a mode number, and RefreshOxyPlotData handles each mode.
            situationAnalysisViewModel.RefreshOxyPlotData = RefreshOxyPlotData;

            // Fresh models are created before any handler runs, because the volatility write two
            // lines down and several handlers dereference SelectedAnalysisModel without a null
            // check.
            situationAnalysisViewModel.SelectedAnalysisModel = new AnalysisModel();
            situationAnalysisViewModel.AnalysisResultModel = new SituationAnalysisReslut();
            // The expiry date starts as today's local date, written in yyyy-MM-dd form.
            situationAnalysisViewModel.SelectedAnalysisModel.StringExpireDate = DateTime.Now.ToString("yyyy-MM-dd");
            // Market data is looked up by the view model's currentShowChartType key. The
            // dictionary indexer throws KeyNotFoundException when that key is absent, so
            // constructing the view requires market data that already contains it.
            Dictionary<string, CommonSecMarketInfo> tempdir = TradeUtility.getInstance().GetMarketSecData();
            // Scales the historical volatility to a percentage and rounds it to two decimals by
            // formatting and parsing back. For example, 0.23456 becomes 23.456, then the string
            // "23.46", then 23.46. AnalysisVolatility_SelectionChanged repeats the same
            // conversion.
            situationAnalysisViewModel.SelectedAnalysisModel.AnalysisVolatility = ObvaVelUtils.StringToDouble((tempdir[situationAnalysisViewModel.currentShowChartType].HistoryVolatility * 100).ToString("0.00"));
        }

        /// <summary>
        /// Callback the view model invokes through its RefreshOxyPlotData delegate. Before any
        /// branch, every chart's X readout is set to STInit and its first-series readout to the
        /// stored value. Then num picks the layout: 2 shows the second series' label and value for
        /// each chart, 100 blanks the first-series values and resets the inputs, and any other
        /// value empties and zero-widths the second-series column.
        /// </summary>
        private void RefreshOxyPlotData(int num)
        {
            // The whole update is queued on the application's UI dispatcher, so the controls are
            // touched on the UI thread whichever thread calls the delegate. BeginInvoke returns at
            // once, so the texts change only after this method has returned.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Refresh interval that mode 100 restores. It equals the smallest value
                // RefreshTimeValue_ValueChanged accepts, so the restored value gets past that
                // handler's check.
                int intm = 5;

                // STInit goes into each chart's X readout with four decimals, the same format the
                // mouse-move handlers use for a hovered X value, so hovering and refreshing look
                // alike.
                ExpireChartText11.Text = situationAnalysisViewModel.STInit.ToString("0.0000");
                DeltaChartText11.Text = situationAnalysisViewModel.STInit.ToString("0.0000");
                GammaChartText11.Text = situationAnalysisViewModel.STInit.ToString("0.0000");
                ThetaChartText11.Text = situationAnalysisViewModel.STInit.ToString("0.0000");
                VegaChartText11.Text = situationAnalysisViewModel.STInit.ToString("0.0000");
                RhoChartText11.Text = situationAnalysisViewModel.STInit.ToString("0.0000");

                // The dictionary indexer throws if a key is missing, so the view model must have
                // filled all six first-series keys before any mode is requested. The second-series
                // keys below are these same names with an "n" prefix.
                ExpireChartText21.Text = situationAnalysisViewModel.oxyValueConcurrentDictionary["损益"];
                DeltaChartText21.Text = situationAnalysisViewModel.oxyValueConcurrentDictionary["Delta"];
                GammaChartText21.Text = situationAnalysisViewModel.oxyValueConcurrentDictionary["Gamma"];
                ThetaChartText21.Text = situationAnalysisViewModel.oxyValueConcurrentDictionary["Theta"];
                VegaChartText21.Text = situationAnalysisViewModel.oxyValueConcurrentDictionary["Vega"];
                RhoChartText21.Text = situationAnalysisViewModel.oxyValueConcurrentDictionary["Rho"];

                // Mode 2 shows both series. A label is written only when the chart really has a
                // second series. Without one, the label keeps its previous text, but the
                // n-prefixed value is still read and shown.
                if (num == 2)
                {
                    if (situationAnalysisViewModel.ExpireChartModel.Series.Count > 1)
                    {
                        ExpireChartText3.Text = situationAnalysisViewModel.ExpireChartModel.Series[1].Title + ": ";
                    }
                    if (situationAnalysisViewModel.DeltaChartModel.Series.Count > 1)
                    {
                        DeltaChartText3.Text = situationAnalysisViewModel.DeltaChartModel.Series[1].Title + ": ";
                    }
                    if (situationAnalysisViewModel.GammaChartModel.Series.Count > 1)
                    {
                        GammaChartText3.Text = situationAnalysisViewModel.GammaChartModel.Series[1].Title + ": ";
                    }
                    if (situationAnalysisViewModel.ThetaChartModel.Series.Count > 1)
                    {
                        ThetaChartText3.Text = situationAnalysisViewModel.ThetaChartModel.Series[1].Title + ": ";
                    }
                    if (situationAnalysisViewModel.VegaChartModel.Series.Count > 1)
                    {
                        VegaChartText3.Text = situationAnalysisViewModel.VegaChartModel.Series[1].Title + ": ";
                    }
                    if (situationAnalysisViewModel.RhoChartModel.Series.Count > 1)
                    {
                        RhoChartText3.Text = situationAnalysisViewModel.RhoChartModel.Series[1].Title + ": ";
                    }

                    // Second-series values come from the n-prefixed keys. As above, each of these
                    // keys must exist or the indexer throws inside the dispatcher action.
                    ExpireChartText31.Text = situationAnalysisViewModel.oxyValueConcurrentDictionary["n损益"];
                    DeltaChartText31.Text = situationAnalysisViewModel.oxyValueConcurrentDictionary["nDelta"];
                    GammaChartText31.Text = situationAnalysisViewModel.oxyValueConcurrentDictionary["nGamma"];
                    ThetaChartText31.Text = situationAnalysisViewModel.oxyValueConcurrentDictionary["nTheta"];
                    VegaChartText31.Text = situationAnalysisViewModel.oxyValueConcurrentDictionary["nVega"];
                    RhoChartText31.Text = situationAnalysisViewModel.oxyValueConcurrentDictionary["nRho"];

                    // These widths are the same ones the mouse-move handlers set: 75 for the
                    // Expire label and 60 for the other labels, with every value field at 75.
                    // Refreshing and hovering therefore keep one layout.
                    ExpireChartText3.Width = 75D;
                    ExpireChartText31.Width = 75D;

                    DeltaChartText3.Width = 60D;
                    DeltaChartText31.Width = 75D;

                    GammaChartText3.Width = 60D;
                    GammaChartText31.Width = 75D;

                    ThetaChartText3.Width = 60D;
                    ThetaChartText31.Width = 75D;

                    VegaChartText3.Width = 60D;
                    VegaChartText31.Width = 75D;

                    RhoChartText3.Width = 60D;
                    RhoChartText31.Width = 75D;
                }
                else if (num == 100)
                {
                    // Mode 100 blanks only the first-series values. The second-series fields keep
                    // whatever text and width they had.
                    ExpireChartText21.Text = "";
                    DeltaChartText21.Text = "";
                    GammaChartText21.Text = "";
                    ThetaChartText21.Text = "";
                    VegaChartText21.Text = "";
                    RhoChartText21.Text = "";

                    // The input controls go back to their starting state: the refresh interval to
                    // 5, the first volatility option, the first date model and the first of the
                    // two radio buttons.
                    RefreshTimeValue.Value = intm;
                    VolatilityComboBox.SelectedIndex = 0;
                    // Indexing element 0 requires DateModels to be non-empty at this point.
                    situationAnalysisViewModel.SelectedDateModel = situationAnalysisViewModel.DateModels[0];
                    HsRadioButton1.IsChecked = true;
                    HsRadioButton2.IsChecked = false;
                }
                else
                {
                    // Any other mode hides the second-series column. It empties each label and
                    // value and sets its width to 0, so the column takes no space while the
                    // controls stay in the tree.
                    ExpireChartText3.Text = "";
                    ExpireChartText3.Width = 0D;

                    DeltaChartText3.Text = "";
                    DeltaChartText3.Width = 0D;

                    GammaChartText3.Text = "";
                    GammaChartText3.Width = 0D;

                    ThetaChartText3.Text = "";
                    ThetaChartText3.Width = 0D;

                    VegaChartText3.Text = "";
                    VegaChartText3.Width = 0D;

                    RhoChartText3.Text = "";
                    RhoChartText3.Width = 0D;

                    ExpireChartText31.Text = "";
                    ExpireChartText31.Width = 0D;

                    DeltaChartText31.Text = "";
                    DeltaChartText31.Width = 0D;

                    GammaChartText31.Text = "";
                    GammaChartText31.Width = 0D;

                    ThetaChartText31.Text = "";
                    ThetaChartText31.Width = 0D;

                    VegaChartText31.Text = "";
                    VegaChartText31.Width = 0D;

                    RhoChartText31.Text = "";
                    RhoChartText31.Width = 0D;
                }
                // Colours are recomputed inside the dispatcher action, after all text assignments,
                // so the sign checks see the new strings.
                GenerateTextBrushByValue();
            }));
        }

        #region 波动率
        /// <summary>
        /// Switches between two volatility sources. Index 0 uses the market's historical
        /// volatility, shown read-only. Any other index uses the strategy's own volatility in an
        /// editable box. The analysis is then recomputed, but only when there are rows to analyse.
        /// </summary>
        private void AnalysisVolatility_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // AnalysisVolatilityValue is still null if this event arrives while
            // InitializeComponent is building the controls, so the call is dropped until the
            // numeric box exists.
            if (AnalysisVolatilityValue == null)
            {
                return;
            }
            HsComboBox hsComboBox = sender as HsComboBox;
            if (hsComboBox == null)
            {
                return;
            }
            if (hsComboBox.SelectedIndex == 0)
            {
                // UseAnalysisVolatility is set to true before the box's value is written. A
                // ValueChanged raised by that write therefore skips the branch that would save the
                // historical figure as strategyOwnVolatility.
                situationAnalysisViewModel.UseAnalysisVolatility = true;
                Dictionary<string, CommonSecMarketInfo> tempdir = TradeUtility.getInstance().GetMarketSecData();
                // This is the same percent conversion and two-decimal rounding as in the
                // constructor, with the same need for currentShowChartType to be a key in the
                // market data.
                situationAnalysisViewModel.SelectedAnalysisModel.AnalysisVolatility = ObvaVelUtils.StringToDouble((tempdir[situationAnalysisViewModel.currentShowChartType].HistoryVolatility * 100).ToString("0.00"));
                AnalysisVolatilityValue.Value = (decimal)situationAnalysisViewModel.SelectedAnalysisModel.AnalysisVolatility;
                // In this mode the editable box is disabled and collapsed, and
                // AnalysisVolatilityValueHistory is shown in its place.
                AnalysisVolatilityValue.IsEnabled = false;

                AnalysisVolatilityValueHistory.Visibility = Visibility.Visible;
                AnalysisVolatilityValue.Visibility = Visibility.Collapsed;
            }
            else
            {
                #region 不启用，使用策略波动率
                // Restores the last strategy-specific volatility, which
                // AnalysisVolatilityValue_ValueChanged or Button_Reset_Click stored in
                // strategyOwnVolatility.
                AnalysisVolatilityValue.Value = (decimal)situationAnalysisViewModel.strategyOwnVolatility;
                // UseAnalysisVolatility is still true while the value above is written. A
                // ValueChanged raised by that write can update the model and recompute, but it
                // does not overwrite strategyOwnVolatility.
                situationAnalysisViewModel.UseAnalysisVolatility = false;
                AnalysisVolatilityValue.IsEnabled = true;

                AnalysisVolatilityValue.Visibility = Visibility.Visible;
                AnalysisVolatilityValueHistory.Visibility = Visibility.Collapsed;
                #endregion
            }
            // With no analysis rows there is nothing to recalculate, so the choice is only stored
            // until rows exist.
            if (situationAnalysisViewModel.AnalysisObservableCollection.Count > 0)
            {
                situationAnalysisViewModel.AsyncMethod();
            }
        }
        /// <summary>
        /// Fires when the volatility box changes. A cleared box, which gives a null value, is
        /// ignored.
        /// </summary>
        private void AnalysisVolatilityValue_ValueChanged(object sender, RoutedPropertyChangedEventArgs<decimal?> e)
        {
            HsNumericUpDown _HsNumericUpDown = sender as HsNumericUpDown;
            if (!_HsNumericUpDown.Value.HasValue)
            {
                return;
            }
            // In historical mode, index 0, the box only displays the market figure, so its value
            // is not written to the model and no recalculation starts.
            if (VolatilityComboBox.SelectedIndex != 0)
            {
                situationAnalysisViewModel.SelectedAnalysisModel.AnalysisVolatility = (double)_HsNumericUpDown.Value.Value;
                situationAnalysisViewModel.AsyncMethod();
            }
            // In strategy mode the value is remembered, so switching to historical and back
            // restores what the user typed. The model value is copied, not the box value, so this
            // relies on the write above having run first.
            if (!situationAnalysisViewModel.UseAnalysisVolatility)
            {
                situationAnalysisViewModel.strategyOwnVolatility = situationAnalysisViewModel.SelectedAnalysisModel.AnalysisVolatility;
            }
        }
        #endregion

        /// <summary>
        /// Restarts the view model's timer with the new interval. The null checks cover events
        /// raised before the constructor has assigned the view model or before the timer exists.
        /// </summary>
        private void RefreshTimeValue_ValueChanged(object sender, RoutedPropertyChangedEventArgs<decimal?> e)
        {
            if (this.situationAnalysisViewModel == null || this.situationAnalysisViewModel.dispatcherTimer == null)
            {
                return;
            }
            HsNumericUpDown temp = sender as HsNumericUpDown;
            if (!temp.Value.HasValue)
            {
                return;
            }
            // The decimal is truncated to whole units and then multiplied by 1000 below. For
            // example, 7.9 becomes 7 and then an interval of 7000.
            var intm = (int)temp.Value.Value;
            // Values under 5 are ignored, and the timer keeps its current interval.
            if (intm >= 5)
            {
                // The timer is stopped before the interval changes and started again after, so the
                // next tick counts from this moment with the new interval.
                this.situationAnalysisViewModel.dispatcherTimer.Stop();
                this.situationAnalysisViewModel.dispatcherTimer.Interval = intm * 1000;
                this.situationAnalysisViewModel.dispatcherTimer.Start();
            }
        }
        /// <summary>
        /// Re-entry flag for the manual refresh button, set only for the duration of the
        /// AsyncMethod call.
        /// </summary>
        private bool processing = false;
        private void RefreshTime_Click(object sender, RoutedEventArgs e)
        {
            // A click that arrives while the flag is set does nothing.
            if (processing) return;
            try
            {
                processing = true;
                situationAnalysisViewModel.AsyncMethod();
            }
            finally
            {
                // Clearing the flag in finally keeps the button usable even if AsyncMethod throws.
                processing = false;
            }
        }
        /// <summary>
        /// Chooses the date mode. Index 0 sets dateModelType to 1, disables the argument button and
        /// shows DispalyWrapPanel. Any other index sets type 2, enables the button and hides the
        /// panel. Every selection ends in a recalculation.
        /// </summary>
        private void DateModels_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            HsComboBox hsComboBox = sender as HsComboBox;
            if (hsComboBox == null)
            {
                return;
            }
            if (hsComboBox.SelectedIndex == 0)
            {
                situationAnalysisViewModel.dateModelType = 1;
                dateArgButton.IsEnabled = false;
                DispalyWrapPanel.Visibility = Visibility.Visible;
            }
            else
            {
                situationAnalysisViewModel.dateModelType = 2;
                dateArgButton.IsEnabled = true;
                // Hidden, unlike Collapsed, keeps the panel's layout space, so the surrounding
                // controls do not shift when the mode changes.
                DispalyWrapPanel.Visibility = Visibility.Hidden;
            }

            situationAnalysisViewModel.AsyncMethod();
        }
        private void dateArgButton_Click(object sender, RoutedEventArgs e)
        {
            // Opens the date-argument dialog modally, owned by the main window and centred on
            // screen. It is seeded from the view model's current DateAmount and DateAmountLimit,
            // with 0 replaced by 1, so an amount of 0 opens as 1 and 3 stays 3. The nested
            // initializer sets properties on the SelectedDateRemainModel object the dialog already
            // holds, so that object must be non-null after the dialog is constructed.
            new DateTypeArgs()
            {
                Owner = CommonFields.currentMainWindow(),
                SelectedDateRemainModel =
                {
                    DateAmount=situationAnalysisViewModel.SelectedDateRemainModel.DateAmount == 0 ? 1 : situationAnalysisViewModel.SelectedDateRemainModel.DateAmount,
                    DateAmountLimit=situationAnalysisViewModel.SelectedDateRemainModel.DateAmountLimit == 0 ? 1 : situationAnalysisViewModel.SelectedDateRemainModel.DateAmountLimit, 
                },
                WindowStartupLocation = WindowStartupLocation.CenterScreen
            }.ShowDialog();
        }
        /// <summary>
        /// When the view closes, the refresh timer is stopped first, so no further timed refresh
        /// starts for this view. Then T2Uint on the shared TradeUtility instance receives the
        /// string "SituationAnalysisViewModel".
        /// </summary>
        private void Analysis_Closed(object sender, EventArgs e)
        {
            situationAnalysisViewModel.dispatcherTimer.Stop();
            TradeUtility.getInstance().T2Uint("SituationAnalysisViewModel");
        }
        #region chart鼠标移动事件
        /// <summary>
        /// Hover handler for the Expire chart, and the pattern the other five charts repeat. The
        /// mouse position is converted to OxyPlot coordinates, anything outside the plot area is
        /// ignored, and the nearest point on series 0 drives the tracker and the X and first-series
        /// readouts. Series 1, if present, supplies only its own Y at the same position.
        /// </summary>
        private void ExpireChart_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // With no series there is nothing to track, and indexing Series[0] below would fail.
            if (situationAnalysisViewModel.ExpireChartModel.Series.Count <= 0)
            {
                return;
            }
            OxyMouseEventArgs moveOxyMouseEventArgs = e.ToMouseEventArgs(ExpireChart);
            PlotModel actualModel = ExpireChart.ActualModel;
            // Moves over the axes or margins, or a chart whose model is not built yet, leave the
            // readouts unchanged.
            if (actualModel == null || !actualModel.PlotArea.Contains(moveOxyMouseEventArgs.Position.X, moveOxyMouseEventArgs.Position.Y))
            {
                return;
            }
            // Passing true asks OxyPlot to interpolate along the line, so X and Y follow the
            // cursor between data points instead of snapping to samples.
            TrackerHitResult result = situationAnalysisViewModel.ExpireChartModel.Series[0].GetNearestPoint(moveOxyMouseEventArgs.Position, true);
            if (result == null)
            {
                return;
            }
            if (situationAnalysisViewModel.ExpireChartModel.Series.Count > 1)
            {
                TrackerHitResult result2 = situationAnalysisViewModel.ExpireChartModel.Series[1].GetNearestPoint(moveOxyMouseEventArgs.Position, true);
                // If the second series yields no point, the whole update is skipped, including the
                // tracker, and the previous readouts stay.
                if (result2 == null)
                {
                    return;
                }
                // The hit result is tied to the chart's ActualModel before ShowTracker, so the
                // tracker is drawn on the model this chart is rendering.
                result.PlotModel = actualModel;
                ExpireChart.ShowTracker(result);
                ExpireChart.ActualModel.RaiseTrackerChanged(result);

                ExpireChartText11.Text = result.DataPoint.X.ToString("0.0000");

                ExpireChartText2.Text = situationAnalysisViewModel.ExpireChartModel.Series[0].Title + ": ";
                // Expire Y values use two decimals, while the other five charts use four.
                // GenerateTextBrushByValue compares this field against "0.00" to pick the neutral
                // colour.
                ExpireChartText21.Text = result.DataPoint.Y.ToString("0.00");

                // Widening the second column here undoes the zero widths that RefreshOxyPlotData
                // or the single-series branch may have set.
                ExpireChartText3.Width = 75D;
                ExpireChartText31.Width = 75D;

                ExpireChartText3.Text = situationAnalysisViewModel.ExpireChartModel.Series[1].Title + ": ";
                ExpireChartText31.Text = result2.DataPoint.Y.ToString("0.00");
            }
            else
            {
                result.PlotModel = actualModel;
                ExpireChart.ShowTracker(result);
                ExpireChart.ActualModel.RaiseTrackerChanged(result);
                ExpireChartText11.Text = result.DataPoint.X.ToString("0.0000");
                ExpireChartText2.Text = situationAnalysisViewModel.ExpireChartModel.Series[0].Title + ": ";
                ExpireChartText21.Text = result.DataPoint.Y.ToString("0.00");

                // With one series, the second column is emptied and collapsed to zero width, as in
                // RefreshOxyPlotData's default mode.
                ExpireChartText3.Width = 0D;
                ExpireChartText31.Width = 0D;

                ExpireChartText3.Text = "";
                ExpireChartText31.Text = "";
            }

            // The readouts have just changed, so the sign colours are recomputed.
            GenerateTextBrushByValue();
        }

        /// <summary>
        /// Restores the Expire readouts when the mouse leaves. The tracker is hidden and X goes
        /// back to STInit, and these two steps run even when the chart has no series. The values
        /// return to the "损益" and "n损益" entries of the view model's dictionary.
        /// </summary>
        private void ExpireChart_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            ExpireChart.HideTracker();
            ExpireChartText11.Text = situationAnalysisViewModel.STInit.ToString("0.0000");
            if (situationAnalysisViewModel.ExpireChartModel.Series.Count <= 0)
            {
                return;
            }
            ExpireChartText2.Text = situationAnalysisViewModel.ExpireChartModel.Series[0].Title + ": ";
            ExpireChartText21.Text = situationAnalysisViewModel.oxyValueConcurrentDictionary["损益"];
            // In the two-series case, only the texts are restored. The widths stay as the last
            // hover or refresh set them.
            if (situationAnalysisViewModel.ExpireChartModel.Series.Count > 1)
            {
                ExpireChartText3.Text = situationAnalysisViewModel.ExpireChartModel.Series[1].Title + ": ";
                ExpireChartText31.Text = situationAnalysisViewModel.oxyValueConcurrentDictionary["n损益"];
            }
            else
            {
                ExpireChartText3.Width = 0D;
                ExpireChartText31.Width = 0D;

                ExpireChartText3.Text = "";
                ExpireChartText31.Text = "";
            }

            GenerateTextBrushByValue();
        }

        /// <summary>
        /// Delta hover follows the Expire pattern, but Y values use four decimals and the
        /// second-series label is 60 wide.
        /// </summary>
        private void DeltaChart_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (situationAnalysisViewModel.DeltaChartModel.Series.Count <= 0)
            {
                return;
            }
            OxyMouseEventArgs moveOxyMouseEventArgs = e.ToMouseEventArgs(DeltaChart);
            PlotModel actualModel = DeltaChart.ActualModel;
            if (actualModel == null || !actualModel.PlotArea.Contains(moveOxyMouseEventArgs.Position.X, moveOxyMouseEventArgs.Position.Y))
            {
                return;
            }
            // Nearest interpolated point on series 0, in the same units as the tracker shows.
            TrackerHitResult result = situationAnalysisViewModel.DeltaChartModel.Series[0].GetNearestPoint(moveOxyMouseEventArgs.Position, true);
            if (result == null)
            {
                return;
            }
            if (situationAnalysisViewModel.DeltaChartModel.Series.Count > 1)
            {
                // Series 1 is sampled at the same screen position. If it yields no point, the
                // hover update is dropped.
                TrackerHitResult result2 = situationAnalysisViewModel.DeltaChartModel.Series[1].GetNearestPoint(moveOxyMouseEventArgs.Position, true);
                if (result2 == null)
                {
                    return;
                }
                result.PlotModel = actualModel;
                DeltaChart.ShowTracker(result);
                DeltaChart.ActualModel.RaiseTrackerChanged(result);

                DeltaChartText11.Text = result.DataPoint.X.ToString("0.0000");
                DeltaChartText2.Text = situationAnalysisViewModel.DeltaChartModel.Series[0].Title + ": ";
                DeltaChartText21.Text = result.DataPoint.Y.ToString("0.0000");

                DeltaChartText3.Width = 60D;
                DeltaChartText31.Width = 75D;

                DeltaChartText3.Text = situationAnalysisViewModel.DeltaChartModel.Series[1].Title + ": ";
                DeltaChartText31.Text = result2.DataPoint.Y.ToString("0.0000");
            }
            else
            {
                result.PlotModel = actualModel;
                DeltaChart.ShowTracker(result);
                DeltaChart.ActualModel.RaiseTrackerChanged(result);

                DeltaChartText11.Text = result.DataPoint.X.ToString("0.0000");
                DeltaChartText2.Text = situationAnalysisViewModel.DeltaChartModel.Series[0].Title + ": ";
                DeltaChartText21.Text = result.DataPoint.Y.ToString("0.0000");

                DeltaChartText3.Width = 0D;
                DeltaChartText31.Width = 0D;

                DeltaChartText3.Text = "";
                DeltaChartText31.Text = "";
            }

            GenerateTextBrushByValue();
        }

        /// <summary>
        /// Restores the Delta readouts from the "Delta" and "nDelta" entries after the mouse
        /// leaves, with X reset to STInit.
        /// </summary>
        private void DeltaChart_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            DeltaChart.HideTracker();
            DeltaChartText11.Text = situationAnalysisViewModel.STInit.ToString("0.0000");
            if (situationAnalysisViewModel.DeltaChartModel.Series.Count <= 0)
            {
                return;
            }
            DeltaChartText2.Text = situationAnalysisViewModel.DeltaChartModel.Series[0].Title + ": ";
            DeltaChartText21.Text = situationAnalysisViewModel.oxyValueConcurrentDictionary["Delta"];
            if (situationAnalysisViewModel.DeltaChartModel.Series.Count > 1)
            {
                DeltaChartText3.Text = situationAnalysisViewModel.DeltaChartModel.Series[1].Title + ": ";
                DeltaChartText31.Text = situationAnalysisViewModel.oxyValueConcurrentDictionary["nDelta"];
            }
            else
            {
                DeltaChartText3.Width = 0D;
                DeltaChartText31.Width = 0D;

                DeltaChartText3.Text = "";
                DeltaChartText31.Text = "";
            }

            GenerateTextBrushByValue();
        }

        /// <summary>
        /// Gamma hover follows the Delta pattern exactly: four-decimal values, a 60-wide second
        /// label and a 75-wide second value.
        /// </summary>
        private void GammaChart_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (situationAnalysisViewModel.GammaChartModel.Series.Count <= 0)
            {
                return;
            }
            OxyMouseEventArgs moveOxyMouseEventArgs = e.ToMouseEventArgs(GammaChart);
            PlotModel actualModel = GammaChart.ActualModel;
            if (actualModel == null || !actualModel.PlotArea.Contains(moveOxyMouseEventArgs.Position.X, moveOxyMouseEventArgs.Position.Y))
            {
                return;
            }
            // The tracker and the X readout always come from series 0. Series 1 contributes only
            // its Y value.
            TrackerHitResult result = situationAnalysisViewModel.GammaChartModel.Series[0].GetNearestPoint(moveOxyMouseEventArgs.Position, true);
            if (result == null)
            {
                return;
            }
            if (situationAnalysisViewModel.GammaChartModel.Series.Count > 1)
            {
                TrackerHitResult result2 = situationAnalysisViewModel.GammaChartModel.Series[1].GetNearestPoint(moveOxyMouseEventArgs.Position, true);
                if (result2 == null)
                {
                    return;
                }
                result.PlotModel = actualModel;
                GammaChart.ShowTracker(result);
                GammaChart.ActualModel.RaiseTrackerChanged(result);

                GammaChartText11.Text = result.DataPoint.X.ToString("0.0000");
                GammaChartText2.Text = situationAnalysisViewModel.GammaChartModel.Series[0].Title + ": ";
                GammaChartText21.Text = result.DataPoint.Y.ToString("0.0000");

                GammaChartText3.Width = 60D;
                GammaChartText31.Width = 75D;

                GammaChartText3.Text = situationAnalysisViewModel.GammaChartModel.Series[1].Title + ": ";
                GammaChartText31.Text = result2.DataPoint.Y.ToString("0.0000");
            }
            else
            {
                result.PlotModel = actualModel;
                GammaChart.ShowTracker(result);
                GammaChart.ActualModel.RaiseTrackerChanged(result);

                GammaChartText11.Text = result.DataPoint.X.ToString("0.0000");
                GammaChartText2.Text = situationAnalysisViewModel.GammaChartModel.Series[0].Title + ": ";
                GammaChartText21.Text = result.DataPoint.Y.ToString("0.0000");

                GammaChartText3.Width = 0D;
                GammaChartText31.Width = 0D;

                GammaChartText3.Text = "";
                GammaChartText31.Text = "";
            }

            GenerateTextBrushByValue();
        }

        /// <summary>
        /// Restores the Gamma readouts from the "Gamma" and "nGamma" entries. Each of these keys
        /// must exist, or the indexer throws.
        /// </summary>
        private void GammaChart_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            GammaChart.HideTracker();
            GammaChartText11.Text = situationAnalysisViewModel.STInit.ToString("0.0000");
            if (situationAnalysisViewModel.GammaChartModel.Series.Count <= 0)
            {
                return;
            }
            GammaChartText2.Text = situationAnalysisViewModel.GammaChartModel.Series[0].Title + ": ";
            GammaChartText21.Text = situationAnalysisViewModel.oxyValueConcurrentDictionary["Gamma"];
            if (situationAnalysisViewModel.GammaChartModel.Series.Count > 1)
            {
                GammaChartText3.Text = situationAnalysisViewModel.GammaChartModel.Series[1].Title + ": ";
                GammaChartText31.Text = situationAnalysisViewModel.oxyValueConcurrentDictionary["nGamma"];
            }
            else
            {
                GammaChartText3.Width = 0D;
                GammaChartText31.Width = 0D;

                GammaChartText3.Text = "";
                GammaChartText31.Text = "";
            }
            GenerateTextBrushByValue();
        }

        /// <summary>
        /// Theta hover follows the Delta pattern, with the same layout widths and four-decimal
        /// formatting.
        /// </summary>
        private void ThetaChart_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (situationAnalysisViewModel.ThetaChartModel.Series.Count <= 0)
            {
                return;
            }
            OxyMouseEventArgs moveOxyMouseEventArgs = e.ToMouseEventArgs(ThetaChart);
            PlotModel actualModel = ThetaChart.ActualModel;
            if (actualModel == null || !actualModel.PlotArea.Contains(moveOxyMouseEventArgs.Position.X, moveOxyMouseEventArgs.Position.Y))
            {
                return;
            }
            TrackerHitResult result = situationAnalysisViewModel.ThetaChartModel.Series[0].GetNearestPoint(moveOxyMouseEventArgs.Position, true);
            if (result == null)
            {
                return;
            }
            // The two-series branch is taken only when the Theta model currently has more than one
            // series.
            if (situationAnalysisViewModel.ThetaChartModel.Series.Count > 1)
            {
                TrackerHitResult result2 = situationAnalysisViewModel.ThetaChartModel.Series[1].GetNearestPoint(moveOxyMouseEventArgs.Position, true);
                if (result2 == null)
                {
                    return;
                }
                result.PlotModel = actualModel;
                ThetaChart.ShowTracker(result);
                ThetaChart.ActualModel.RaiseTrackerChanged(result);

                ThetaChartText11.Text = result.DataPoint.X.ToString("0.0000");
                ThetaChartText2.Text = situationAnalysisViewModel.ThetaChartModel.Series[0].Title + ": ";
                ThetaChartText21.Text = result.DataPoint.Y.ToString("0.0000");

                ThetaChartText3.Width = 60D;
                ThetaChartText31.Width = 75D;

                ThetaChartText3.Text = situationAnalysisViewModel.ThetaChartModel.Series[1].Title + ": ";
                ThetaChartText31.Text = result2.DataPoint.Y.ToString("0.0000");
            }
            else
            {
                result.PlotModel = actualModel;
                ThetaChart.ShowTracker(result);
                ThetaChart.ActualModel.RaiseTrackerChanged(result);

                ThetaChartText11.Text = result.DataPoint.X.ToString("0.0000");
                ThetaChartText2.Text = situationAnalysisViewModel.ThetaChartModel.Series[0].Title + ": ";
                ThetaChartText21.Text = result.DataPoint.Y.ToString("0.0000");

                ThetaChartText3.Width = 0D;
                ThetaChartText31.Width = 0D;

                ThetaChartText3.Text = "";
                ThetaChartText31.Text = "";
            }
            GenerateTextBrushByValue();
        }

        /// <summary>
        /// Restores the Theta readouts from the "Theta" and "nTheta" entries and puts X back to
        /// STInit.
        /// </summary>
        private void ThetaChart_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            ThetaChart.HideTracker();
            ThetaChartText11.Text = situationAnalysisViewModel.STInit.ToString("0.0000");
            if (situationAnalysisViewModel.ThetaChartModel.Series.Count <= 0)
            {
                return;
            }
            ThetaChartText2.Text = situationAnalysisViewModel.ThetaChartModel.Series[0].Title + ": ";
            ThetaChartText21.Text = situationAnalysisViewModel.oxyValueConcurrentDictionary["Theta"];
            if (situationAnalysisViewModel.ThetaChartModel.Series.Count > 1)
            {
                ThetaChartText3.Text = situationAnalysisViewModel.ThetaChartModel.Series[1].Title + ": ";
                ThetaChartText31.Text = situationAnalysisViewModel.oxyValueConcurrentDictionary["nTheta"];
            }
            else
            {
                ThetaChartText3.Width = 0D;
                ThetaChartText31.Width = 0D;

                ThetaChartText3.Text = "";
                ThetaChartText31.Text = "";
            }
            GenerateTextBrushByValue();
        }

        /// <summary>
        /// Vega hover follows the Delta pattern, with the same layout widths and four-decimal
        /// formatting.
        /// </summary>
        private void VegaChart_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (situationAnalysisViewModel.VegaChartModel.Series.Count <= 0)
            {
                return;
            }
            OxyMouseEventArgs moveOxyMouseEventArgs = e.ToMouseEventArgs(VegaChart);
            PlotModel actualModel = VegaChart.ActualModel;
            if (actualModel == null || !actualModel.PlotArea.Contains(moveOxyMouseEventArgs.Position.X, moveOxyMouseEventArgs.Position.Y))
            {
                return;
            }
            TrackerHitResult result = situationAnalysisViewModel.VegaChartModel.Series[0].GetNearestPoint(moveOxyMouseEventArgs.Position, true);
            if (result == null)
            {
                return;
            }
            // The two-series branch is taken only when the Vega model currently has more than one
            // series.
            if (situationAnalysisViewModel.VegaChartModel.Series.Count > 1)
            {
                TrackerHitResult result2 = situationAnalysisViewModel.VegaChartModel.Series[1].GetNearestPoint(moveOxyMouseEventArgs.Position, true);
                if (result2 == null)
                {
                    return;
                }
                result.PlotModel = actualModel;
                VegaChart.ShowTracker(result);
                VegaChart.ActualModel.RaiseTrackerChanged(result);

                VegaChartText11.Text = result.DataPoint.X.ToString("0.0000");
                VegaChartText2.Text = situationAnalysisViewModel.VegaChartModel.Series[0].Title + ": ";
                VegaChartText21.Text = result.DataPoint.Y.ToString("0.0000");

                VegaChartText3.Width = 60D;
                VegaChartText31.Width = 75D;

                VegaChartText3.Text = situationAnalysisViewModel.VegaChartModel.Series[1].Title + ": ";
                VegaChartText31.Text = result2.DataPoint.Y.ToString("0.0000");
            }
            else
            {
                result.PlotModel = actualModel;
                VegaChart.ShowTracker(result);
                VegaChart.ActualModel.RaiseTrackerChanged(result);

                VegaChartText11.Text = result.DataPoint.X.ToString("0.0000");
                VegaChartText2.Text = situationAnalysisViewModel.VegaChartModel.Series[0].Title + ": ";
                VegaChartText21.Text = result.DataPoint.Y.ToString("0.0000");

                VegaChartText3.Width = 0D;
                VegaChartText31.Width = 0D;

                VegaChartText3.Text = "";
                VegaChartText31.Text = "";
            }
            GenerateTextBrushByValue();
        }

        /// <summary>
        /// Restores the Vega readouts from the "Vega" and "nVega" entries and puts X back to
        /// STInit.
        /// </summary>
        private void VegaChart_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            VegaChart.HideTracker();
            VegaChartText11.Text = situationAnalysisViewModel.STInit.ToString("0.0000");
            if (situationAnalysisViewModel.VegaChartModel.Series.Count <= 0)
            {
                return;
            }
            VegaChartText2.Text = situationAnalysisViewModel.VegaChartModel.Series[0].Title + ": ";
            VegaChartText21.Text = situationAnalysisViewModel.oxyValueConcurrentDictionary["Vega"];
            if (situationAnalysisViewModel.VegaChartModel.Series.Count > 1)
            {
                VegaChartText3.Text = situationAnalysisViewModel.VegaChartModel.Series[1].Title + ": ";
                VegaChartText31.Text = situationAnalysisViewModel.oxyValueConcurrentDictionary["nVega"];
            }
            else
            {
                VegaChartText3.Width = 0D;
                VegaChartText31.Width = 0D;

                VegaChartText3.Text = "";
                VegaChartText31.Text = "";
            }
            GenerateTextBrushByValue();
        }

        /// <summary>
        /// Rho hover follows the Delta pattern, with the same layout widths and four-decimal
        /// formatting.
        /// </summary>
        private void RhoChart_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (situationAnalysisViewModel.RhoChartModel.Series.Count <= 0)
            {
                return;
            }
            OxyMouseEventArgs moveOxyMouseEventArgs = e.ToMouseEventArgs(RhoChart);
            PlotModel actualModel = RhoChart.ActualModel;
            if (actualModel == null || !actualModel.PlotArea.Contains(moveOxyMouseEventArgs.Position.X, moveOxyMouseEventArgs.Position.Y))
            {
                return;
            }
            TrackerHitResult result = situationAnalysisViewModel.RhoChartModel.Series[0].GetNearestPoint(moveOxyMouseEventArgs.Position, true);
            if (result == null)
            {
                return;
            }
            // The two-series branch is taken only when the Rho model currently has more than one
            // series.
            if (situationAnalysisViewModel.RhoChartModel.Series.Count > 1)
            {
                TrackerHitResult result2 = situationAnalysisViewModel.RhoChartModel.Series[1].GetNearestPoint(moveOxyMouseEventArgs.Position, true);
                if (result2 == null)
                {
                    return;
                }
                result.PlotModel = actualModel;
                RhoChart.ShowTracker(result);
                RhoChart.ActualModel.RaiseTrackerChanged(result);

                RhoChartText11.Text = result.DataPoint.X.ToString("0.0000");
                RhoChartText2.Text = situationAnalysisViewModel.RhoChartModel.Series[0].Title + ": ";
                RhoChartText21.Text = result.DataPoint.Y.ToString("0.0000");

                RhoChartText3.Width = 60D;
                RhoChartText31.Width = 75D;

                RhoChartText3.Text = situationAnalysisViewModel.RhoChartModel.Series[1].Title + ": ";
                RhoChartText31.Text = result2.DataPoint.Y.ToString("0.0000");
            }
            else
            {
                result.PlotModel = actualModel;
                RhoChart.ShowTracker(result);
                RhoChart.ActualModel.RaiseTrackerChanged(result);

                RhoChartText11.Text = result.DataPoint.X.ToString("0.0000");
                RhoChartText2.Text = situationAnalysisViewModel.RhoChartModel.Series[0].Title + ": ";
                RhoChartText21.Text = result.DataPoint.Y.ToString("0.0000");

                RhoChartText3.Width = 0D;
                RhoChartText31.Width = 0D;

                RhoChartText3.Text = "";
                RhoChartText31.Text = "";
            }
            GenerateTextBrushByValue();
        }

        /// <summary>
        /// Restores the Rho readouts from the "Rho" and "nRho" entries and puts X back to STInit.
        /// </summary>
        private void RhoChart_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            RhoChart.HideTracker();
            RhoChartText11.Text = situationAnalysisViewModel.STInit.ToString("0.0000");
            if (situationAnalysisViewModel.RhoChartModel.Series.Count <= 0)
            {
                return;
            }
            RhoChartText2.Text = situationAnalysisViewModel.RhoChartModel.Series[0].Title + ": ";
            RhoChartText21.Text = situationAnalysisViewModel.oxyValueConcurrentDictionary["Rho"];
            if (situationAnalysisViewModel.RhoChartModel.Series.Count > 1)
            {
                RhoChartText3.Text = situationAnalysisViewModel.RhoChartModel.Series[1].Title + ": ";
                RhoChartText31.Text = situationAnalysisViewModel.oxyValueConcurrentDictionary["nRho"];
            }
            else
            {
                RhoChartText3.Width = 0D;
                RhoChartText31.Width = 0D;

                RhoChartText3.Text = "";
                RhoChartText31.Text = "";
            }
            GenerateTextBrushByValue();
        }
        #endregion
        private void profitAndLossButton_Click(object sender, RoutedEventArgs e)
        {
            // The profit-and-loss table receives this same view model instance, so it works on the
            // data this view shows. ShowDialog blocks this handler until the table closes.
            Window scenariosWindow = new ProfitAndLossTable(situationAnalysisViewModel)
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
            };
            scenariosWindow.ShowDialog();
        }
        /// <summary>
        /// Switches to hold type 2 and copies each row's ChooseHoldAmount into its OrderTotalAmount
        /// before recomputing. With no rows, only the hold type changes.
        /// </summary>
        private void QueryHoldType_Choose(object sender, RoutedEventArgs e)
        {
            situationAnalysisViewModel.currentHoldType = 2;
            if (situationAnalysisViewModel.AnalysisObservableCollection.Count > 0)
            {
                foreach (var temp in situationAnalysisViewModel.AnalysisObservableCollection)
                {
                    // The int cast drops any fractional part of the amount, truncating toward
                    // zero.
                    temp.OrderTotalAmount = (int)temp.ChooseHoldAmount;
                }
                situationAnalysisViewModel.AsyncMethod();
            }
        }
        /// <summary>
        /// Switches to hold type 1 and copies each row's TheoryHoldAmount into its
        /// OrderTotalAmount, then recomputes. With no rows, only the hold type changes.
        /// </summary>
        private void QueryHoldType_Theory(object sender, RoutedEventArgs e)
        {
            situationAnalysisViewModel.currentHoldType = 1;
            if (situationAnalysisViewModel.AnalysisObservableCollection.Count > 0)
            {
                foreach (var temp in situationAnalysisViewModel.AnalysisObservableCollection)
                {
                    temp.OrderTotalAmount = (int)temp.TheoryHoldAmount;
                }
                situationAnalysisViewModel.AsyncMethod();
            }
        }
        /// <summary>
        /// Puts the inputs back to the current strategy's settings when a strategy is loaded. The
        /// date model and radio buttons are reset in every case, matching RefreshOxyPlotData's mode
        /// 100.
        /// </summary>
        private void Button_Reset_Click(object sender, RoutedEventArgs e)
        {
            if (situationAnalysisViewModel.currentStrategicModel != null)
            {
                // RefreshTimeValue takes d_expirationTime. If the box raises ValueChanged, that
                // handler restarts the timer only when the value is at least 5.
                RefreshTimeValue.Value = (decimal)situationAnalysisViewModel.currentStrategicModel.d_expirationTime;
                // self_volatility is scaled by 100 into the same percent units as the displayed
                // volatility, so 0.25 is stored as 25. The box itself is not updated here.
                situationAnalysisViewModel.strategyOwnVolatility = situationAnalysisViewModel.currentStrategicModel.self_volatility * 100;
                if (situationAnalysisViewModel.AnalysisVolatilityModels != null)
                {
                    // volatility_type is used directly as an index, so it must lie within
                    // AnalysisVolatilityModels.
                    situationAnalysisViewModel.SelectedAnalysisVolatilityModel = situationAnalysisViewModel.AnalysisVolatilityModels[situationAnalysisViewModel.currentStrategicModel.volatility_type];
                }
            }
            // As in mode 100, DateModels must be non-empty here.
            situationAnalysisViewModel.SelectedDateModel = situationAnalysisViewModel.DateModels[0];
            HsRadioButton1.IsChecked = true;
            HsRadioButton2.IsChecked = false;
        }

        #region 设置图形数值颜色
        /// <summary>
        /// Colours every first- and second-series readout by the sign of its text. Text containing
        /// "-" gets the negative brush. Text equal to the zero string ("0.00" for the Expire
        /// first-series field, "0.0000" for all others) gets white. Anything else, including an
        /// empty string, gets the positive brush. For example, "-0.0012" is negative, "0.0000" is
        /// white and "1.2500" is positive.
        /// </summary>
        private void GenerateTextBrushByValue()
        {
            // The two sign colours are parsed from hex strings on every call, and new brushes are
            // built each time rather than cached.
            System.Windows.Media.Color negativeColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#32B582");
            System.Windows.Media.Color positiveColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#F7472B");
            System.Windows.Media.SolidColorBrush solidColorBrushNegative = new System.Windows.Media.SolidColorBrush(negativeColor);
            System.Windows.Media.SolidColorBrush solidColorBrushPositive = new System.Windows.Media.SolidColorBrush(positiveColor);
            System.Windows.Media.SolidColorBrush solidColorBrushWhite = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);

            if (ExpireChartText21.Text != null && ExpireChartText21.Text.Contains("-"))
            {
                ExpireChartText21.Foreground = solidColorBrushNegative;
            }
            else
            {
                // Only the Expire first-series readout, which is formatted with two decimals, is
                // compared with "0.00".
                ExpireChartText21.Foreground = "0.00".Equals(ExpireChartText21.Text) ? solidColorBrushWhite : solidColorBrushPositive;
            }
            if (ExpireChartText31.Text != null && ExpireChartText31.Text.Contains("-"))
            {
                ExpireChartText31.Foreground = solidColorBrushNegative;
            }
            else
            {
                // The Expire second-series field is compared with the four-decimal zero string,
                // like the five Greek charts.
                ExpireChartText31.Foreground = "0.0000".Equals(ExpireChartText31.Text) ? solidColorBrushWhite : solidColorBrushPositive;
            }

            // The remaining charts repeat the same rule for their first- and second-series fields.
            if (DeltaChartText21.Text != null && DeltaChartText21.Text.Contains("-"))
            {
                DeltaChartText21.Foreground = solidColorBrushNegative;
            }
            else
            {
                DeltaChartText21.Foreground = "0.0000".Equals(DeltaChartText21.Text) ? solidColorBrushWhite : solidColorBrushPositive;
            }
            if (DeltaChartText31.Text != null && DeltaChartText31.Text.Contains("-"))
            {
                DeltaChartText31.Foreground = solidColorBrushNegative;
            }
            else
            {
                DeltaChartText31.Foreground = "0.0000".Equals(DeltaChartText31.Text) ? solidColorBrushWhite : solidColorBrushPositive;
            }

            if (GammaChartText21.Text != null && GammaChartText21.Text.Contains("-"))
            {
                GammaChartText21.Foreground = solidColorBrushNegative;
            }
            else
            {
                GammaChartText21.Foreground = "0.0000".Equals(GammaChartText21.Text) ? solidColorBrushWhite : solidColorBrushPositive;
            }
            if (GammaChartText31.Text != null && GammaChartText31.Text.Contains("-"))
            {
                GammaChartText31.Foreground = solidColorBrushNegative;
            }
            else
            {
                GammaChartText31.Foreground = "0.0000".Equals(GammaChartText31.Text) ? solidColorBrushWhite : solidColorBrushPositive;
            }

            if (VegaChartText21.Text != null && VegaChartText21.Text.Contains("-"))
            {
                VegaChartText21.Foreground = solidColorBrushNegative;
            }
            else
            {
                VegaChartText21.Foreground = "0.0000".Equals(VegaChartText21.Text) ? solidColorBrushWhite : solidColorBrushPositive;
            }
            if (VegaChartText31.Text != null && VegaChartText31.Text.Contains("-"))
            {
                VegaChartText31.Foreground = solidColorBrushNegative;
            }
            else
            {
                VegaChartText31.Foreground = "0.0000".Equals(VegaChartText31.Text) ? solidColorBrushWhite : solidColorBrushPositive;
            }

            if (RhoChartText21.Text != null && RhoChartText21.Text.Contains("-"))
            {
                RhoChartText21.Foreground = solidColorBrushNegative;
            }
            else
            {
                RhoChartText21.Foreground = "0.0000".Equals(RhoChartText21.Text) ? solidColorBrushWhite : solidColorBrushPositive;
            }
            if (RhoChartText31.Text != null && RhoChartText31.Text.Contains("-"))
            {
                RhoChartText31.Foreground = solidColorBrushNegative;
            }
            else
            {
                RhoChartText31.Foreground = "0.0000".Equals(RhoChartText31.Text) ? solidColorBrushWhite : solidColorBrushPositive;
            }

            if (ThetaChartText21.Text != null && ThetaChartText21.Text.Contains("-"))
            {
                ThetaChartText21.Foreground = solidColorBrushNegative;
            }
            else
            {
                ThetaChartText21.Foreground = "0.0000".Equals(ThetaChartText21.Text) ? solidColorBrushWhite : solidColorBrushPositive;
            }
            if (ThetaChartText31.Text != null && ThetaChartText31.Text.Contains("-"))
            {
                ThetaChartText31.Foreground = solidColorBrushNegative;
            }
            else
            {
                ThetaChartText31.Foreground = "0.0000".Equals(ThetaChartText31.Text) ? solidColorBrushWhite : solidColorBrushPositive;
            }
        }
        #endregion
    }
}
