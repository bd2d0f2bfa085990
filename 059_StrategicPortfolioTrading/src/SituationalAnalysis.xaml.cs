/*
 * Feeds an analysis view model from a startup argument dictionary and shows six OxyPlot charts
 * (Expire, Delta, Gamma, Theta, Vega, Rho), each with text readouts beside it. Control handlers
 * write the user's choices into the shared view model and call its AsyncMethod. The view model
 * calls back through RefreshOxyPlotData, which posts readout updates to the UI thread. Moving the
 * mouse over a chart replaces the readouts with the point nearest the cursor, and leaving the
 * chart restores the values held in oxyValueConcurrentDictionary. After every readout change
 * GenerateTextBrushByValue recolors the values, and the argument-taking constructor must run
 * before any handler.
 */
using CommonDataInterfaceCenter;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using OxyPlot;
using OxyPlot.Wpf;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace StrategicPortfolioTrading
{
    /// <summary>
    /// SituationalAnalysis.xaml 的交互逻辑
    /// </summary>
    public partial class SituationalAnalysis : HsWindow, IHandle<Dictionary<string, List<string>>>
    {
        /// <summary>
        /// Identifier given to the event aggregator both when subscribing in the constructor and as
        /// an argument when publishing "PleaseSend", so both uses stay tied to one value.
        /// </summary>
        public static readonly string currentHandleId = "SituationalAnalysis";
        /// <summary>
        /// Shared by every handler and bound as DataContext; only the argument-taking constructor
        /// creates it, so the handlers that dereference it rely on that constructor having run.
        /// </summary>
        public SituationAnalysisViewModel situationAnalysisViewModel;
        /// <summary>
        /// Set while RefreshTime_Click runs so that a re-entrant call returns at once; the finally
        /// block there clears it on every exit path, including the early return.
        /// </summary>
        bool processing = false;

        /// <summary>
        /// Builds only the XAML; no view model, DataContext or aggregator subscription is set up,
        /// so handlers that read situationAnalysisViewModel need the other constructor.
        /// </summary>
        public SituationalAnalysis()
        {
            InitializeComponent();
        }

        /// <summary>
        /// argsDic must hold every key read below with exactly the stored type. A missing key
        /// throws KeyNotFoundException, and a wrong type throws InvalidCastException, because
        /// casting object to a value type such as int or double unboxes and needs that exact boxed
        /// type (a boxed long under "orderNum" fails).
        /// </summary>
        public SituationalAnalysis(Dictionary<string, object> argsDic)
        {
            InitializeComponent();
            // Subscribes this window under currentHandleId; the window implements IHandle for
            // strike-price dictionaries through MsgHandle.
            UcfContext.EventAggregator.Subscribe(this, currentHandleId);
            situationAnalysisViewModel = new SituationAnalysisViewModel();
            DataContext = situationAnalysisViewModel;
            // Gives the view model a callback into this window; the view model decides when to
            // call it and which num to pass.
            situationAnalysisViewModel.RefreshOxyPlotData = RefreshOxyPlotData;
            // SelectedAnalysisModel must exist before the ExpireDate and AnalysisVolatility
            // assignments below write into it.
            situationAnalysisViewModel.SelectedAnalysisModel = new AnalysisModel();
            situationAnalysisViewModel.AnalysisResultModel = new SituationAnalysisReslut();
            situationAnalysisViewModel.SelectedAnalysisModel.ExpireDate = (DateTime)argsDic["ExpireDate"];
            situationAnalysisViewModel.allStrikePriceDic = (Dictionary<string, List<string>>)argsDic["allStrikePriceDic"];
            situationAnalysisViewModel.orderNum = (int)argsDic["orderNum"];
            // currentShowChartType is the key used both into the market data returned by
            // GetMarketSecData and into ETFModelDic, so it has to be set before the volatility
            // lookup below.
            situationAnalysisViewModel.currentShowChartType = (string)argsDic["currentShowChartType"];
            situationAnalysisViewModel.dRiskFreeRate = (double)argsDic["dRiskFreeRate"];
            situationAnalysisViewModel.dDividend = (double)argsDic["dDividend"];
            situationAnalysisViewModel.xMinIndex = (string)argsDic["xMinIndex"];
            situationAnalysisViewModel.ETFModelDic = (Dictionary<string, ETFModel>)argsDic["ETFModelDic"];
            // Market data is fetched here only to seed the starting volatility;
            // AnalysisVolatility_SelectionChanged fetches it again when historical mode is chosen.
            var secData = TradeUtility.getInstance().GetMarketSecData();
            // Scales HistoryVolatility by 100, formats it with two decimals and parses it back,
            // which rounds the stored value: 0.23456 becomes 23.456, then "23.46", then 23.46.
            situationAnalysisViewModel.SelectedAnalysisModel.AnalysisVolatility = ObvaVelUtils.StringToDouble((secData[situationAnalysisViewModel.currentShowChartType].HistoryVolatility * 100).ToString("0.00"));
        }
        /// <summary>
        /// Callback the view model invokes after it recalculates. num == 2 selects the two-series
        /// layout with second-series labels and values, and any other value hides those columns.
        /// All work is posted to the UI dispatcher with BeginInvoke, so the call returns at once,
        /// the text boxes change later on the UI thread, and the caller may be on any thread.
        /// </summary>
        private void RefreshOxyPlotData(int num)
        {
            Application.Current.Dispatcher.BeginInvoke(
                new Action(() =>
                    {
                        // Every chart's X readout is reset to STInit of the current ETFModelDic
                        // entry with four decimals, the same value the MouseLeave handlers
                        // restore.
                        ExpireChartText11.Text = situationAnalysisViewModel.ETFModelDic[situationAnalysisViewModel.currentShowChartType].STInit.ToString("0.0000");
                        DeltaChartText11.Text = situationAnalysisViewModel.ETFModelDic[situationAnalysisViewModel.currentShowChartType].STInit.ToString("0.0000");
                        GammaChartText11.Text = situationAnalysisViewModel.ETFModelDic[situationAnalysisViewModel.currentShowChartType].STInit.ToString("0.0000");
                        ThetaChartText11.Text = situationAnalysisViewModel.ETFModelDic[situationAnalysisViewModel.currentShowChartType].STInit.ToString("0.0000");
                        VegaChartText11.Text = situationAnalysisViewModel.ETFModelDic[situationAnalysisViewModel.currentShowChartType].STInit.ToString("0.0000");
                        RhoChartText11.Text = situationAnalysisViewModel.ETFModelDic[situationAnalysisViewModel.currentShowChartType].STInit.ToString("0.0000");
                        // Values come from oxyValueConcurrentDictionary as ready-made strings.
                        // Each key read here must already be present, otherwise the indexer throws
                        // inside the dispatched action rather than in the caller.
                        ExpireChartText21.Text = situationAnalysisViewModel.oxyValueConcurrentDictionary["损益"];
                        DeltaChartText21.Text = situationAnalysisViewModel.oxyValueConcurrentDictionary["Delta"];
                        GammaChartText21.Text = situationAnalysisViewModel.oxyValueConcurrentDictionary["Gamma"];
                        ThetaChartText21.Text = situationAnalysisViewModel.oxyValueConcurrentDictionary["Theta"];
                        VegaChartText21.Text = situationAnalysisViewModel.oxyValueConcurrentDictionary["Vega"];
                        RhoChartText21.Text = situationAnalysisViewModel.oxyValueConcurrentDictionary["Rho"];
                        
                        if (num == 2) //双图表情况
                        {
                            // Each label is guarded by Count > 1, so a chart with only one series
                            // keeps its previous label text while the value texts below are still
                            // filled.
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
                            // Second-series keys are the first-series key with an "n" prefix, e.g.
                            // "nDelta" beside "Delta" and "n损益" beside "损益".
                            ExpireChartText31.Text = situationAnalysisViewModel.oxyValueConcurrentDictionary["n损益"];
                            DeltaChartText31.Text = situationAnalysisViewModel.oxyValueConcurrentDictionary["nDelta"];
                            GammaChartText31.Text = situationAnalysisViewModel.oxyValueConcurrentDictionary["nGamma"];
                            ThetaChartText31.Text = situationAnalysisViewModel.oxyValueConcurrentDictionary["nTheta"];
                            VegaChartText31.Text = situationAnalysisViewModel.oxyValueConcurrentDictionary["nVega"];
                            RhoChartText31.Text = situationAnalysisViewModel.oxyValueConcurrentDictionary["nRho"];
                            // Widths are restored here because the single-series branch and the
                            // MouseMove handlers set them to 0. The Expire label gets 75, while
                            // the other labels get 60, matching the MouseMove handlers.
                            ExpireChartText3.Width=75;
                            ExpireChartText31.Width=75;
                            DeltaChartText3.Width=60;
                            DeltaChartText31.Width = 75;
                            GammaChartText3.Width=60;
                            GammaChartText31.Width = 75;
                            ThetaChartText3.Width=60;
                            ThetaChartText31.Width = 75;
                            VegaChartText3.Width=60;
                            VegaChartText31.Width = 75;
                            RhoChartText3.Width=60;
                            RhoChartText31.Width = 75;
                        }
                        else
                        {
                            // Single-series layout: clearing the text and setting width 0 hides
                            // the second label and value without touching Visibility, so the
                            // two-series branch only has to restore the widths.
                            ExpireChartText3.Text ="";
                            ExpireChartText3.Width=0;
                            DeltaChartText3.Text ="";
                            DeltaChartText3.Width=0;
                            GammaChartText3.Text ="";
                            GammaChartText3.Width=0;
                            ThetaChartText3.Text ="";
                            ThetaChartText3.Width=0;
                            VegaChartText3.Text ="";
                            VegaChartText3.Width=0;
                            RhoChartText3.Text ="";
                            RhoChartText3.Width=0;
                            ExpireChartText31.Text ="";
                            ExpireChartText31.Width=0;
                            DeltaChartText31.Text ="";
                            DeltaChartText31.Width = 0;
                            GammaChartText31.Text ="";
                            GammaChartText31.Width = 0;
                            ThetaChartText31.Text ="";
                            ThetaChartText31.Width = 0;
                            VegaChartText31.Text ="";
                            VegaChartText31.Width = 0;
                            RhoChartText31.Text ="";
                            RhoChartText31.Width = 0;
                        }
                        // Runs after every text is set, since the chosen brush depends on the
                        // final strings.
                        GenerateTextBrushByValue();
                    })
                );
        }
        /// <summary>
        /// Index 0 switches to historical volatility, which is read from market data and shown
        /// read-only. Any other index switches to a user-chosen value, which is loaded from the
        /// "SceneOwnVolatility" config entry and made editable.
        /// </summary>
        private void AnalysisVolatility_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // AnalysisVolatilityValue can still be null when this runs, such as during
            // InitializeComponent, and everything below dereferences it.
            if (AnalysisVolatilityValue == null)
            {
                return;
            }
            var hsComboBox = sender as HsComboBox;
            if (hsComboBox == null)
            {
                return;
            }
            if (hsComboBox.SelectedIndex == 0)
            {
                // The flag is set before Value is assigned below. If that assignment raises
                // ValueChanged, AnalysisVolatilityValue_ValueChanged sees the flag as true and
                // does not save the historical value into the config.
                situationAnalysisViewModel.UseAnalysisVolatility = true;
                var secData = TradeUtility.getInstance().GetMarketSecData();
                situationAnalysisViewModel.SelectedAnalysisModel.AnalysisVolatility = ObvaVelUtils.StringToDouble(
                    (secData[situationAnalysisViewModel.currentShowChartType].HistoryVolatility * 100).ToString("0.00"));
                // Round-trips the double through its string form into a decimal: 23.46 becomes
                // "23.46" and then 23.46m.
                AnalysisVolatilityValue.Value =
                    decimal.Parse(situationAnalysisViewModel.SelectedAnalysisModel.AnalysisVolatility.ToString());
                // The numeric control is disabled and collapsed while
                // AnalysisVolatilityValueHistory is shown in its place.
                AnalysisVolatilityValue.IsEnabled = false;
                AnalysisVolatilityValueHistory.Visibility = Visibility.Visible;
                AnalysisVolatilityValue.Visibility = Visibility.Collapsed;
            }
            else
            {
                // decimal.Parse throws if the stored "SceneOwnVolatility" text is not a number in
                // the current culture. Value is assigned while UseAnalysisVolatility still holds
                // its old value, so if this raises ValueChanged, whether that handler saves
                // depends on the previous mode.
                AnalysisVolatilityValue.Value =
                    decimal.Parse(CommonFields.ReadConfig("SceneOwnVolatility"));
                situationAnalysisViewModel.UseAnalysisVolatility = false;
                AnalysisVolatilityValue.IsEnabled = true;
                AnalysisVolatilityValue.Visibility = Visibility.Visible;
                AnalysisVolatilityValueHistory.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Copies the control's value into the analysis model, starts a recalculation and, only in
        /// user-chosen mode, persists the value. A null Value (a cleared control) is ignored, so
        /// the model keeps its previous volatility.
        /// </summary>
        private void AnalysisVolatilityValue_ValueChanged(object sender, RoutedPropertyChangedEventArgs<decimal?> e)
        {
            var hsNumericUpDown = sender as HsNumericUpDown;
            if (hsNumericUpDown == null || !hsNumericUpDown.Value.HasValue)
            {
                return;
            }
            situationAnalysisViewModel.SelectedAnalysisModel.AnalysisVolatility = (double)hsNumericUpDown.Value.Value;
            situationAnalysisViewModel.AsyncMethod();
            if (!situationAnalysisViewModel.UseAnalysisVolatility)
            {
                // "0.##" keeps at most two decimals and drops trailing zeros: 23.456 is saved as
                // "23.46" and 20 as "20".
                CommonFields.SaveConfig("SceneOwnVolatility",
                    situationAnalysisViewModel.SelectedAnalysisModel.AnalysisVolatility.ToString("0.##"));
            }
        }

        /// <summary>
        /// Changes the period of the view model's refresh timer in whole seconds. It returns while
        /// the view model or its timer does not exist yet, which covers a ValueChanged raised
        /// before the constructor has created them.
        /// </summary>
        private void RefreshTimeValue_ValueChanged(object sender, RoutedPropertyChangedEventArgs<decimal?> e)
        {
            if (situationAnalysisViewModel == null || situationAnalysisViewModel.dispatcherTimer == null)
            {
                return;
            }
            var hsNumericUpDown = sender as HsNumericUpDown;
            if (hsNumericUpDown == null || !hsNumericUpDown.Value.HasValue)
            {
                return;
            }
            // The cast truncates the decimal toward zero, so 7.9 becomes 7.
            var time = (int)hsNumericUpDown.Value.Value;
            // Values below 5 are ignored, and the timer keeps its current interval. For example,
            // entering 3 changes nothing, while entering 7 gives TimeSpan(0, 0, 0, 7), which is
            // seven seconds.
            if (time >= 5)
            {
                // The timer is stopped, given the new interval and started again, so it counts the
                // new period from this moment.
                situationAnalysisViewModel.dispatcherTimer.Stop();
                situationAnalysisViewModel.dispatcherTimer.Interval = new TimeSpan(0, 0, 0, time);
                situationAnalysisViewModel.dispatcherTimer.Start();
            }
        }

        /// <summary>
        /// Manual refresh. With no strike prices yet, it publishes a "PleaseSend" message through
        /// the event aggregator and stops; otherwise it starts the view model's recalculation.
        /// </summary>
        private void RefreshTime_Click(object sender, RoutedEventArgs e)
        {
            if (processing)
            {
                return;
            }
            try
            {
                processing = true;
                // An empty allStrikePriceDic leaves nothing to analyse, so a message with false,
                // currentHandleId and "Trade" is published instead. MsgHandle is where a non-empty
                // dictionary is later stored and recalculated.
                if (situationAnalysisViewModel.allStrikePriceDic.Count <= 0)
                {
                    UcfContext.EventAggregator.Publish(
                        "PleaseSend", false, currentHandleId, "Trade"
                    );
                    return;
                }
                situationAnalysisViewModel.AsyncMethod();
            }
            finally
            {
                // Runs after the early return as well, so the flag is cleared whichever way the
                // try block exits.
                processing = false;
            }
        }

        /// <summary>
        /// Index 0 selects dateModelType 1, disables dateArgButton and shows DispalyWrapPanel. Any
        /// other index selects type 2, enables the button and hides the panel; Hidden keeps the
        /// panel's layout space, unlike Collapsed. Either way the analysis is recalculated.
        /// </summary>
        private void DateModels_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var hsComboBox = sender as HsComboBox;
            if (hsComboBox == null)
            {
                return;
            }
            if (hsComboBox.SelectedIndex == 0)
            {
                situationAnalysisViewModel.dateModelType = 1;
                dateArgButton.IsEnabled = false;
                DispalyWrapPanel.Visibility=Visibility.Visible;
            }
            else
            {
                situationAnalysisViewModel.dateModelType = 2;
                dateArgButton.IsEnabled = true;
                DispalyWrapPanel.Visibility = Visibility.Hidden;
            }
            situationAnalysisViewModel.AsyncMethod();
        }

        /// <summary>
        /// Opens the modal DateTypeArgs dialog centred over this window, seeded from the view
        /// model's SelectedDateRemainModel. Zeros are replaced by 1, so DateAmount 0 opens as 1
        /// while 3 stays 3, and DateAmountLimit follows the same rule.
        /// </summary>
        private void dateArgButton_Click(object sender, RoutedEventArgs e)
        {
            // The nested initializer without new sets properties on the SelectedDateRemainModel
            // the dialog already holds, so DateTypeArgs must create that object itself; if it is
            // null, this line throws NullReferenceException.
            var dateTypeArgs = new DateTypeArgs
            {
                SelectedDateRemainModel =
                {
                    DateAmount = situationAnalysisViewModel.SelectedDateRemainModel.DateAmount==0?1:situationAnalysisViewModel.SelectedDateRemainModel.DateAmount,
                    DateAmountLimit = situationAnalysisViewModel.SelectedDateRemainModel.DateAmountLimit == 0 ? 1 : situationAnalysisViewModel.SelectedDateRemainModel.DateAmountLimit
                },
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                Owner = this
            };
            // ShowDialog blocks until the dialog closes, and its return value is not read here.
            dateTypeArgs.ShowDialog();
        }

        /// <summary>
        /// The five risk-value handlers share one shape: a cleared control (null Value) is ignored,
        /// otherwise the view model recomputes that Greek's risk value. Nothing from the control is
        /// passed to the call.
        /// </summary>
        private void DeltaChangeValue_ValueChanged(object sender, RoutedPropertyChangedEventArgs<decimal?> e)
        {
            var hsNumericUpDown = sender as HsNumericUpDown;
            if (hsNumericUpDown == null || !hsNumericUpDown.Value.HasValue)
            {
                return;
            }
            situationAnalysisViewModel.UpdateDeltaRiskValue();
        }

        private void GammaChangeValue_ValueChanged(object sender, RoutedPropertyChangedEventArgs<decimal?> e)
        {
            var hsNumericUpDown = sender as HsNumericUpDown;
            if (hsNumericUpDown == null || !hsNumericUpDown.Value.HasValue)
            {
                return;
            }
            situationAnalysisViewModel.UpdateGammaRiskValue();
        }

        private void VegaChangeValue_ValueChanged(object sender, RoutedPropertyChangedEventArgs<decimal?> e)
        {
            var hsNumericUpDown = sender as HsNumericUpDown;
            if (hsNumericUpDown == null || !hsNumericUpDown.Value.HasValue)
            {
                return;
            }
            situationAnalysisViewModel.UpdateVegaRiskValue();
        }

        private void ThetaChangeValue_ValueChanged(object sender, RoutedPropertyChangedEventArgs<decimal?> e)
        {
            var hsNumericUpDown = sender as HsNumericUpDown;
            if (hsNumericUpDown == null || !hsNumericUpDown.Value.HasValue)
            {
                return;
            }
            situationAnalysisViewModel.UpdateThetaRiskValue();
        }

        private void RhoChangeValue_ValueChanged(object sender, RoutedPropertyChangedEventArgs<decimal?> e)
        {
            var hsNumericUpDown = sender as HsNumericUpDown;
            if (hsNumericUpDown == null || !hsNumericUpDown.Value.HasValue)
            {
                return;
            }
            situationAnalysisViewModel.UpdateRhoRiskValue();
        }

        /// <summary>
        /// Stops the refresh timer so it no longer fires for a closed window, then calls T2Uint
        /// with the view model's name.
        /// </summary>
        private void Analysis_Closed(object sender, EventArgs e)
        {
            situationAnalysisViewModel.dispatcherTimer.Stop();
            TradeUtility.getInstance().T2Uint("SituationAnalysisViewModel");
        }

        /// <summary>
        /// Shows the tracker at the first series' point nearest the cursor and writes its X and Y
        /// to the readouts; with a second series it also shows that series' nearest Y. Y values use
        /// two decimals here, matching the "0.00" check in GenerateTextBrushByValue, while the
        /// other charts use four.
        /// </summary>
        private void ExpireChart_MouseMove(object sender, MouseEventArgs e)
        {
            // A chart with no series has nothing to track, and Series[0] below needs at least one.
            if (situationAnalysisViewModel.ExpireChartModel.Series.Count <= 0) return;
            // Converts the WPF mouse event into OxyPlot mouse arguments relative to ExpireChart,
            // so Position is in that control's coordinates.
            var args = e.ToMouseEventArgs(ExpireChart);
            var model = ExpireChart.ActualModel;
            // Positions outside the plot area, such as over the axes, leave the readouts
            // unchanged.
            if (model == null || !model.PlotArea.Contains(args.Position.X, args.Position.Y))
            {
                return;
            }
            TrackerHitResult result = null;
            // Only this chart wraps the lookup: any exception from GetNearestPoint is swallowed,
            // and that move is ignored.
            try
            {
                // With interpolate set to true, the hit can lie between data points along the
                // line, not only on a stored point.
                result = situationAnalysisViewModel.ExpireChartModel.Series[0].GetNearestPoint(args.Position, true);
            }
            catch (Exception)
            {
                return;
            }
            if (result == null)
            {
                return;
            }
            if (situationAnalysisViewModel.ExpireChartModel.Series.Count > 1)  //双图表情况
            {
                // The second series is searched at the same position; if it yields nothing, the
                // whole update is skipped even though the first series had a hit.
                TrackerHitResult result2 = situationAnalysisViewModel.ExpireChartModel.Series[1].GetNearestPoint(args.Position, true);
                if (result2 == null)
                {
                    return;
                }
                // The tracker shows only the first series' hit, attached to the displayed model
                // before it is shown and announced to tracker listeners.
                result.PlotModel = model;
                ExpireChart.ShowTracker(result);
                ExpireChart.ActualModel.RaiseTrackerChanged(result);

                // Both readouts share the first series' X; the second series contributes only its
                // Y.
                ExpireChartText11.Text = result.DataPoint.X.ToString("0.0000");
                ExpireChartText2.Text = situationAnalysisViewModel.ExpireChartModel.Series[0].Title + ": ";
                
                ExpireChartText21.Text = result.DataPoint.Y.ToString("0.00");
                // Widths are restored because the single-series branch and the MouseLeave handler
                // set them to 0; the Expire label is 75 wide where the other charts use 60.
                ExpireChartText3.Width=75;
                ExpireChartText31.Width = 75;
                ExpireChartText3.Text = situationAnalysisViewModel.ExpireChartModel.Series[1].Title + ": ";
                ExpireChartText31.Text = result2.DataPoint.Y.ToString("0.00");
            }
            else
            {
                result.PlotModel = model;
                ExpireChart.ShowTracker(result);
                ExpireChart.ActualModel.RaiseTrackerChanged(result);

                ExpireChartText11.Text = result.DataPoint.X.ToString("0.0000");
                ExpireChartText2.Text = situationAnalysisViewModel.ExpireChartModel.Series[0].Title + ": ";
                ExpireChartText21.Text = result.DataPoint.Y.ToString("0.00");

                // Zero width plus empty text hides the second readout while a single series is
                // tracked.
                ExpireChartText3.Width = 0;
                ExpireChartText31.Width = 0;
                ExpireChartText3.Text = "";
                ExpireChartText31.Text = "";
            }
            GenerateTextBrushByValue();
        }

        /// <summary>
        /// Hides the tracker and restores the readouts to the view model's current values: X to
        /// STInit of the current ETF model, the first series to "损益" and a second series to "n损益".
        /// X is reset before the series check, so even a chart without series shows STInit.
        /// </summary>
        private void ExpireChart_MouseLeave(object sender, MouseEventArgs e)
        {
            ExpireChart.HideTracker();
            ExpireChartText11.Text = situationAnalysisViewModel.ETFModelDic[situationAnalysisViewModel.currentShowChartType].STInit.ToString("0.0000");
            if (situationAnalysisViewModel.ExpireChartModel.Series.Count <= 0) return;
            ExpireChartText2.Text = situationAnalysisViewModel.ExpireChartModel.Series[0].Title + ": ";
            ExpireChartText21.Text = situationAnalysisViewModel.oxyValueConcurrentDictionary["损益"];
            // Only the texts are set in this branch; the widths stay as the last MouseMove or
            // RefreshOxyPlotData left them.
            if (situationAnalysisViewModel.ExpireChartModel.Series.Count > 1)//双图表情况
            {
                ExpireChartText3.Text = situationAnalysisViewModel.ExpireChartModel.Series[1].Title + ": ";
                ExpireChartText31.Text = situationAnalysisViewModel.oxyValueConcurrentDictionary["n损益"];
            }
            else
            {
                ExpireChartText3.Width = 0;
                ExpireChartText31.Width = 0;
                ExpireChartText3.Text = "";
                ExpireChartText31.Text = "";
            }
            GenerateTextBrushByValue();
        }
        /// <summary>
        /// Same flow as ExpireChart_MouseMove, but GetNearestPoint is called without a try/catch,
        /// and Y values use four decimals to match the "0.0000" zero check in
        /// GenerateTextBrushByValue.
        /// </summary>
        private void DeltaChart_MouseMove(object sender, MouseEventArgs e)
        {
            if (situationAnalysisViewModel.DeltaChartModel.Series.Count <= 0) return;
            var args = e.ToMouseEventArgs(DeltaChart);
            var model = DeltaChart.ActualModel;
            if (model == null || !model.PlotArea.Contains(args.Position.X, args.Position.Y))
            {
                return;
            }
            var result = situationAnalysisViewModel.DeltaChartModel.Series[0].GetNearestPoint(args.Position, true);
            if (result == null)
            {
                return;
            }
            if (situationAnalysisViewModel.DeltaChartModel.Series.Count > 1)//双图表情况
            {
                TrackerHitResult result2 = situationAnalysisViewModel.DeltaChartModel.Series[1].GetNearestPoint(args.Position, true);
                if (result2 == null)
                {
                    return;
                }
                result.PlotModel = model;
                DeltaChart.ShowTracker(result);
                DeltaChart.ActualModel.RaiseTrackerChanged(result);

                DeltaChartText11.Text = result.DataPoint.X.ToString("0.0000");
                DeltaChartText2.Text = situationAnalysisViewModel.DeltaChartModel.Series[0].Title + ": ";
                DeltaChartText21.Text = result.DataPoint.Y.ToString("0.0000");
                // In the two-series layout the label is 60 wide and the value 75.
                DeltaChartText3.Width = 60;
                DeltaChartText31.Width = 75;
                DeltaChartText3.Text = situationAnalysisViewModel.DeltaChartModel.Series[1].Title + ": ";
                DeltaChartText31.Text = result2.DataPoint.Y.ToString("0.0000");
            }
            else
            {
                result.PlotModel = model;
                DeltaChart.ShowTracker(result);
                DeltaChart.ActualModel.RaiseTrackerChanged(result);
                DeltaChartText11.Text = result.DataPoint.X.ToString("0.0000");
                DeltaChartText2.Text = situationAnalysisViewModel.DeltaChartModel.Series[0].Title + ": ";
                DeltaChartText21.Text = result.DataPoint.Y.ToString("0.0000");
                DeltaChartText3.Width = 0;
                DeltaChartText31.Width = 0;
                DeltaChartText3.Text = "";
                DeltaChartText31.Text = "";
            }
            GenerateTextBrushByValue();
        }

        /// <summary>
        /// Same restore as ExpireChart_MouseLeave for the Delta chart, reading the "Delta" and
        /// "nDelta" keys.
        /// </summary>
        private void DeltaChart_MouseLeave(object sender, MouseEventArgs e)
        {
            DeltaChart.HideTracker();
            DeltaChartText11.Text = situationAnalysisViewModel.ETFModelDic[situationAnalysisViewModel.currentShowChartType].STInit.ToString("0.0000");
            if (situationAnalysisViewModel.DeltaChartModel.Series.Count <= 0) return;
            DeltaChartText2.Text = situationAnalysisViewModel.DeltaChartModel.Series[0].Title + ": ";
            DeltaChartText21.Text = situationAnalysisViewModel.oxyValueConcurrentDictionary["Delta"];
            if (situationAnalysisViewModel.DeltaChartModel.Series.Count > 1)//双图表情况
            {
                DeltaChartText3.Text = situationAnalysisViewModel.DeltaChartModel.Series[1].Title + ": ";
                DeltaChartText31.Text = situationAnalysisViewModel.oxyValueConcurrentDictionary["nDelta"];
            }
            else
            {
                DeltaChartText3.Width = 0;
                DeltaChartText31.Width = 0;
                DeltaChartText3.Text = "";
                DeltaChartText31.Text = "";
            }
            GenerateTextBrushByValue();
        }
        /// <summary>
        /// Gamma variant of the tracking flow in DeltaChart_MouseMove; only the chart, its model
        /// and its text boxes differ.
        /// </summary>
        private void GammaChart_MouseMove(object sender, MouseEventArgs e)
        {
            if (situationAnalysisViewModel.GammaChartModel.Series.Count <= 0) return;
            var args = e.ToMouseEventArgs(GammaChart);

            var model = GammaChart.ActualModel;
            if (model == null || !model.PlotArea.Contains(args.Position.X, args.Position.Y))
            {
                return;
            }
            var result = situationAnalysisViewModel.GammaChartModel.Series[0].GetNearestPoint(args.Position, true);
            if (result == null)
            {
                return;
            }
            if (situationAnalysisViewModel.GammaChartModel.Series.Count > 1)//双图表情况
            {
                TrackerHitResult result2 = situationAnalysisViewModel.GammaChartModel.Series[1].GetNearestPoint(args.Position, true);
                if (result2 == null)
                {
                    return;
                }
                result.PlotModel = model;
                GammaChart.ShowTracker(result);
                GammaChart.ActualModel.RaiseTrackerChanged(result);

                GammaChartText11.Text = result.DataPoint.X.ToString("0.0000");
                GammaChartText2.Text = situationAnalysisViewModel.GammaChartModel.Series[0].Title + ": ";
                GammaChartText21.Text = result.DataPoint.Y.ToString("0.0000");
                GammaChartText3.Width = 60;
                GammaChartText31.Width = 75;
                GammaChartText3.Text = situationAnalysisViewModel.GammaChartModel.Series[1].Title + ": ";
                GammaChartText31.Text = result2.DataPoint.Y.ToString("0.0000");
            }
            else
            {
                result.PlotModel = model;
                GammaChart.ShowTracker(result);
                GammaChart.ActualModel.RaiseTrackerChanged(result);
                GammaChartText11.Text = result.DataPoint.X.ToString("0.0000");
                GammaChartText2.Text = situationAnalysisViewModel.GammaChartModel.Series[0].Title + ": ";
                GammaChartText21.Text = result.DataPoint.Y.ToString("0.0000");
                GammaChartText3.Width = 0;
                GammaChartText31.Width = 0;
                GammaChartText3.Text = "";
                GammaChartText31.Text = "";
            }
            GenerateTextBrushByValue();
        }

        /// <summary>
        /// Restores the Gamma readouts from the "Gamma" and "nGamma" keys after hiding the tracker.
        /// </summary>
        private void GammaChart_MouseLeave(object sender, MouseEventArgs e)
        {
            GammaChart.HideTracker();
            GammaChartText11.Text = situationAnalysisViewModel.ETFModelDic[situationAnalysisViewModel.currentShowChartType].STInit.ToString("0.0000");
            if (situationAnalysisViewModel.GammaChartModel.Series.Count <= 0) return;
            GammaChartText2.Text = situationAnalysisViewModel.GammaChartModel.Series[0].Title + ": ";
            GammaChartText21.Text = situationAnalysisViewModel.oxyValueConcurrentDictionary["Gamma"];
            if (situationAnalysisViewModel.GammaChartModel.Series.Count > 1)//双图表情况
            {
                GammaChartText3.Text = situationAnalysisViewModel.GammaChartModel.Series[1].Title + ": ";
                GammaChartText31.Text = situationAnalysisViewModel.oxyValueConcurrentDictionary["nGamma"];
            }
            else
            {
                GammaChartText3.Width = 0;
                GammaChartText31.Width = 0;
                GammaChartText3.Text = "";
                GammaChartText31.Text = "";
            }
            GenerateTextBrushByValue();
        }
        /// <summary>
        /// Theta variant of the same tracking flow, with four-decimal Y values.
        /// </summary>
        private void ThetaChart_MouseMove(object sender, MouseEventArgs e)
        {
            if (situationAnalysisViewModel.ThetaChartModel.Series.Count <= 0) return;
            var args = e.ToMouseEventArgs(ThetaChart);
            var model = ThetaChart.ActualModel;
            if (model == null || !model.PlotArea.Contains(args.Position.X, args.Position.Y))
            {
                return;
            }
            var result = situationAnalysisViewModel.ThetaChartModel.Series[0].GetNearestPoint(args.Position, true);
            if (result == null)
            {
                return;
            }
            if (situationAnalysisViewModel.ThetaChartModel.Series.Count > 1)//双图表情况
            {
                TrackerHitResult result2 = situationAnalysisViewModel.ThetaChartModel.Series[1].GetNearestPoint(args.Position, true);
                if (result2 == null)
                {
                    return;
                }
                result.PlotModel = model;
                ThetaChart.ShowTracker(result);
                ThetaChart.ActualModel.RaiseTrackerChanged(result);
                ThetaChartText11.Text = result.DataPoint.X.ToString("0.0000");
                ThetaChartText2.Text = situationAnalysisViewModel.ThetaChartModel.Series[0].Title + ": ";
                ThetaChartText21.Text = result.DataPoint.Y.ToString("0.0000");
                ThetaChartText3.Width = 60;
                ThetaChartText31.Width = 75;
                ThetaChartText3.Text = situationAnalysisViewModel.ThetaChartModel.Series[1].Title + ": ";
                ThetaChartText31.Text = result2.DataPoint.Y.ToString("0.0000");
            }
            else
            {
                result.PlotModel = model;
                ThetaChart.ShowTracker(result);
                ThetaChart.ActualModel.RaiseTrackerChanged(result);
                ThetaChartText11.Text = result.DataPoint.X.ToString("0.0000");
                ThetaChartText2.Text = situationAnalysisViewModel.ThetaChartModel.Series[0].Title + ": ";
                ThetaChartText21.Text = result.DataPoint.Y.ToString("0.0000");
                ThetaChartText3.Width = 0;
                ThetaChartText31.Width = 0;
                ThetaChartText3.Text = "";
                ThetaChartText31.Text = "";
            }
            GenerateTextBrushByValue();
        }

        /// <summary>
        /// Restores the Theta readouts from the "Theta" and "nTheta" keys after hiding the tracker.
        /// </summary>
        private void ThetaChart_MouseLeave(object sender, MouseEventArgs e)
        {
            ThetaChart.HideTracker();
            ThetaChartText11.Text = situationAnalysisViewModel.ETFModelDic[situationAnalysisViewModel.currentShowChartType].STInit.ToString("0.0000");
            if (situationAnalysisViewModel.ThetaChartModel.Series.Count <= 0) return;
            ThetaChartText2.Text = situationAnalysisViewModel.ThetaChartModel.Series[0].Title + ": ";
            ThetaChartText21.Text = situationAnalysisViewModel.oxyValueConcurrentDictionary["Theta"];
            if (situationAnalysisViewModel.ThetaChartModel.Series.Count > 1)//双图表情况
            {
                ThetaChartText3.Text = situationAnalysisViewModel.ThetaChartModel.Series[1].Title + ": ";
                ThetaChartText31.Text = situationAnalysisViewModel.oxyValueConcurrentDictionary["nTheta"];
            }
            else
            {
                ThetaChartText3.Width = 0;
                ThetaChartText31.Width = 0;
                ThetaChartText3.Text = "";
                ThetaChartText31.Text = "";
            }
            GenerateTextBrushByValue();
        }

        /// <summary>
        /// Vega variant of the same tracking flow, with four-decimal Y values.
        /// </summary>
        private void VegaChart_MouseMove(object sender, MouseEventArgs e)
        {
            if (situationAnalysisViewModel.VegaChartModel.Series.Count <= 0) return;
            var args = e.ToMouseEventArgs(VegaChart);
            var model = VegaChart.ActualModel;
            if (model == null || !model.PlotArea.Contains(args.Position.X, args.Position.Y))
            {
                return;
            }
            var result = situationAnalysisViewModel.VegaChartModel.Series[0].GetNearestPoint(args.Position, true);
            if (result == null)
            {
                return;
            }
            if (situationAnalysisViewModel.VegaChartModel.Series.Count > 1)//双图表情况
            {
                TrackerHitResult result2 = situationAnalysisViewModel.VegaChartModel.Series[1].GetNearestPoint(args.Position, true);
                if (result2 == null)
                {
                    return;
                }
                result.PlotModel = model;
                VegaChart.ShowTracker(result);
                VegaChart.ActualModel.RaiseTrackerChanged(result);
                VegaChartText11.Text = result.DataPoint.X.ToString("0.0000");
                VegaChartText2.Text = situationAnalysisViewModel.VegaChartModel.Series[0].Title + ": ";
                VegaChartText21.Text = result.DataPoint.Y.ToString("0.0000");
                VegaChartText3.Width = 60;
                VegaChartText31.Width = 75;
                VegaChartText3.Text = situationAnalysisViewModel.VegaChartModel.Series[1].Title + ": ";
                VegaChartText31.Text = result2.DataPoint.Y.ToString("0.0000");
            }
            else
            {
                result.PlotModel = model;
                VegaChart.ShowTracker(result);
                VegaChart.ActualModel.RaiseTrackerChanged(result);
                VegaChartText11.Text = result.DataPoint.X.ToString("0.0000");
                VegaChartText2.Text = situationAnalysisViewModel.VegaChartModel.Series[0].Title + ": ";
                VegaChartText21.Text = result.DataPoint.Y.ToString("0.0000");
                VegaChartText3.Width = 0;
                VegaChartText31.Width = 0;
                VegaChartText3.Text = "";
                VegaChartText31.Text = "";
            }
            GenerateTextBrushByValue();
        }

        /// <summary>
        /// Restores the Vega readouts from the "Vega" and "nVega" keys after hiding the tracker.
        /// </summary>
        private void VegaChart_MouseLeave(object sender, MouseEventArgs e)
        {
            VegaChart.HideTracker();
            VegaChartText11.Text = situationAnalysisViewModel.ETFModelDic[situationAnalysisViewModel.currentShowChartType].STInit.ToString("0.0000");
            if (situationAnalysisViewModel.VegaChartModel.Series.Count <= 0) return;
            VegaChartText2.Text = situationAnalysisViewModel.VegaChartModel.Series[0].Title + ": ";
            VegaChartText21.Text = situationAnalysisViewModel.oxyValueConcurrentDictionary["Vega"];
            if (situationAnalysisViewModel.VegaChartModel.Series.Count > 1)//双图表情况
            {
                VegaChartText3.Text = situationAnalysisViewModel.VegaChartModel.Series[1].Title + ": ";
                VegaChartText31.Text = situationAnalysisViewModel.oxyValueConcurrentDictionary["nVega"];
            }
            else
            {
                VegaChartText3.Width = 0;
                VegaChartText31.Width = 0;
                VegaChartText3.Text = "";
                VegaChartText31.Text = "";
            }
            GenerateTextBrushByValue();
        }
        /// <summary>
        /// Rho variant of the same tracking flow, with four-decimal Y values.
        /// </summary>
        private void RhoChart_MouseMove(object sender, MouseEventArgs e)
        {
            if (situationAnalysisViewModel.RhoChartModel.Series.Count <= 0) return;
            var args = e.ToMouseEventArgs(RhoChart);
            var model = RhoChart.ActualModel;
            if (model == null || !model.PlotArea.Contains(args.Position.X, args.Position.Y))
            {
                return;
            }
            var result = situationAnalysisViewModel.RhoChartModel.Series[0].GetNearestPoint(args.Position, true);
            if (result == null)
            {
                return;
            }
            if (situationAnalysisViewModel.RhoChartModel.Series.Count > 1)//双图表情况
            {
                TrackerHitResult result2 = situationAnalysisViewModel.RhoChartModel.Series[1].GetNearestPoint(args.Position, true);
                if (result2 == null)
                {
                    return;
                }
                result.PlotModel = model;
                RhoChart.ShowTracker(result);
                RhoChart.ActualModel.RaiseTrackerChanged(result);

                RhoChartText11.Text = result.DataPoint.X.ToString("0.0000");
                RhoChartText2.Text = situationAnalysisViewModel.RhoChartModel.Series[0].Title + ": ";
                RhoChartText21.Text = result.DataPoint.Y.ToString("0.0000");

                RhoChartText3.Width = 60;
                RhoChartText31.Width = 75;

                RhoChartText3.Text = situationAnalysisViewModel.RhoChartModel.Series[1].Title + ": ";
                RhoChartText31.Text = result2.DataPoint.Y.ToString("0.0000");
            }
            else
            {
                result.PlotModel = model;
                RhoChart.ShowTracker(result);
                RhoChart.ActualModel.RaiseTrackerChanged(result);
                RhoChartText11.Text = result.DataPoint.X.ToString("0.0000");
                RhoChartText2.Text = situationAnalysisViewModel.RhoChartModel.Series[0].Title + ": ";
                RhoChartText21.Text = result.DataPoint.Y.ToString("0.0000");

                RhoChartText3.Width = 0;
                RhoChartText31.Width = 0;
                RhoChartText3.Text = "";
                RhoChartText31.Text = "";
            }
            GenerateTextBrushByValue();
        }

        /// <summary>
        /// Restores the Rho readouts from the "Rho" and "nRho" keys after hiding the tracker.
        /// </summary>
        private void RhoChart_MouseLeave(object sender, MouseEventArgs e)
        {
            RhoChart.HideTracker();
            RhoChartText11.Text = situationAnalysisViewModel.ETFModelDic[situationAnalysisViewModel.currentShowChartType].STInit.ToString("0.0000");
            if (situationAnalysisViewModel.RhoChartModel.Series.Count <= 0) return;
            RhoChartText2.Text = situationAnalysisViewModel.RhoChartModel.Series[0].Title + ": ";
            RhoChartText21.Text = situationAnalysisViewModel.oxyValueConcurrentDictionary["Rho"];
            if (situationAnalysisViewModel.RhoChartModel.Series.Count > 1)//双图表情况
            {
                RhoChartText3.Text = situationAnalysisViewModel.RhoChartModel.Series[1].Title + ": ";
                RhoChartText31.Text = situationAnalysisViewModel.oxyValueConcurrentDictionary["nRho"];
            }
            else
            {
                RhoChartText3.Width = 0;
                RhoChartText31.Width = 0;
                RhoChartText3.Text = "";
                RhoChartText31.Text = "";
            }
            GenerateTextBrushByValue();
        }

        /// <summary>
        /// Receives a strike-price dictionary from the event aggregator. A null or empty one is
        /// ignored, so the previous strike prices stay in use; otherwise it replaces
        /// allStrikePriceDic as a whole, without merging, and recalculates.
        /// </summary>
        public void MsgHandle(Dictionary<string,List<string>> value, string srcHandleID = null)
        {
            if (value != null && value.Count > 0)
            {
                situationAnalysisViewModel.allStrikePriceDic = value;
                situationAnalysisViewModel.AsyncMethod();
            }
        }

        /// <summary>
        /// Colors each value readout by its text. Text containing "-" gets the first brush, text
        /// exactly equal to the zero string gets white ("0.00" for Expire, "0.0000" for the
        /// Greeks), and anything else gets the second brush, including empty or null text. For
        /// example, "-1.5000" gets the first brush, "0.0000" gets white and "2.0000" gets the
        /// second brush.
        /// </summary>
        private void GenerateTextBrushByValue()
        {
            // New brushes are built on every call, and this runs after each readout change.
            Color outputColor1 = (Color)ColorConverter.ConvertFromString("#32B582");
            Color outputColor2 = (Color)ColorConverter.ConvertFromString("#F7472B");
            var solidColorBrush1 = new SolidColorBrush(outputColor1);
            var solidColorBrush2 = new SolidColorBrush(outputColor2);
            var solidColorBrush3 = new SolidColorBrush(Colors.White);
            // The test is textual, so a minus sign anywhere in the string counts. A zero written
            // with other precision, such as "0.0000" in the Expire readout, gets the second brush
            // rather than white.
            if (ExpireChartText21.Text != null && ExpireChartText21.Text.Contains("-"))
            {
                ExpireChartText21.Foreground = solidColorBrush1;
            }
            else
            {
                ExpireChartText21.Foreground = ("0.00".Equals(ExpireChartText21.Text) ? solidColorBrush3 : solidColorBrush2);
            }
            if (ExpireChartText31.Text != null && ExpireChartText31.Text.Contains("-"))
            {
                ExpireChartText31.Foreground = solidColorBrush1;
            }
            else
            {
                ExpireChartText31.Foreground = ("0.00".Equals(ExpireChartText31.Text) ? solidColorBrush3 : solidColorBrush2);
            }

            // The Greek readouts compare against "0.0000", the four-decimal format their MouseMove
            // handlers write.
            if (DeltaChartText21.Text != null && DeltaChartText21.Text.Contains("-"))
            {
                DeltaChartText21.Foreground = solidColorBrush1;
            }
            else
            {
                DeltaChartText21.Foreground = ("0.0000".Equals(DeltaChartText21.Text) ? solidColorBrush3 : solidColorBrush2);
            }
            if (DeltaChartText31.Text != null && DeltaChartText31.Text.Contains("-"))
            {
                DeltaChartText31.Foreground = solidColorBrush1;
            }
            else
            {
                DeltaChartText31.Foreground = ("0.0000".Equals(DeltaChartText31.Text) ? solidColorBrush3 : solidColorBrush2);
            }

            if (GammaChartText21.Text != null && GammaChartText21.Text.Contains("-"))
            {
                GammaChartText21.Foreground = solidColorBrush1;
            }
            else
            {
                GammaChartText21.Foreground = ("0.0000".Equals(GammaChartText21.Text) ? solidColorBrush3 : solidColorBrush2);
            }
            if (GammaChartText31.Text != null && GammaChartText31.Text.Contains("-"))
            {
                GammaChartText31.Foreground = solidColorBrush1;
            }
            else
            {
                GammaChartText31.Foreground = ("0.0000".Equals(GammaChartText31.Text) ? solidColorBrush3 : solidColorBrush2);
            }

            if (VegaChartText21.Text != null && VegaChartText21.Text.Contains("-"))
            {
                VegaChartText21.Foreground = solidColorBrush1;
            }
            else
            {
                VegaChartText21.Foreground = ("0.0000".Equals(VegaChartText21.Text) ? solidColorBrush3 : solidColorBrush2);
            }
            if (VegaChartText31.Text != null && VegaChartText31.Text.Contains("-"))
            {
                VegaChartText31.Foreground = solidColorBrush1;
            }
            else
            {
                VegaChartText31.Foreground = ("0.0000".Equals(VegaChartText31.Text) ? solidColorBrush3 : solidColorBrush2);
            }

            if (RhoChartText21.Text != null && RhoChartText21.Text.Contains("-"))
            {
                RhoChartText21.Foreground = solidColorBrush1;
            }
            else
            {
                RhoChartText21.Foreground = ("0.0000".Equals(RhoChartText21.Text) ? solidColorBrush3 : solidColorBrush2);
            }
            if (RhoChartText31.Text != null && RhoChartText31.Text.Contains("-"))
            {
                RhoChartText31.Foreground = solidColorBrush1;
            }
            else
            {
                RhoChartText31.Foreground = ("0.0000".Equals(RhoChartText31.Text) ? solidColorBrush3 : solidColorBrush2);
            }

            // Theta comes last; the order of these blocks does not matter because each sets only
            // its own Foreground.
            if (ThetaChartText21.Text != null && ThetaChartText21.Text.Contains("-"))
            {
                ThetaChartText21.Foreground = solidColorBrush1;
            }
            else
            {
                ThetaChartText21.Foreground = ("0.0000".Equals(ThetaChartText21.Text) ? solidColorBrush3 : solidColorBrush2);
            }
            if (ThetaChartText31.Text != null && ThetaChartText31.Text.Contains("-"))
            {
                ThetaChartText31.Foreground = solidColorBrush1;
            }
            else
            {
                ThetaChartText31.Foreground = ("0.0000".Equals(ThetaChartText31.Text) ? solidColorBrush3 : solidColorBrush2);
            }
        }
    }
}
