/*
 * Regresses the daily closes of a selected option combination on three reference series (SW, AM
 * and SHV) and shows one weight per series. Init records the selection and its expiries, then
 * ThreadCalc loads the combination and reference histories in parallel and runs Calc. The shared
 * flag calStatus decides whether the next run reloads history or reuses the cached series. Every
 * run holds lockObj, so a recalculation started by the selection command waits for any run already
 * in progress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using HSUCF.WPF.Core;
using IUV.Common.Models;
using System.Windows.Input;
using IUV.Core;
using IUV.Adapter.Quote;
using System.Windows;
using System.Threading.Tasks;
using MathNet.Numerics;
using SELLAFEN.OptionBase;
using SELLAFEN.CalculateModule;

namespace SELLAFEN.OptionCompositeBuildMonitor
{
    public class OptionComRegressionViewModel : ViewModelBase
    {
        #region private
        /// <summary>
        /// Breed code of the current selection, taken from its first leg in Init and used to look
        /// up every reference series.
        /// </summary>
        private string _bread;
        private RegressionData _regressionData;
        private bool isSingleMonth = true;

        /// <summary>
        /// Expiry of the selection's option legs when they all share one; stays -1 until Init
        /// stores a value.
        /// </summary>
        private int _expireDate = -1;

        private List<OptionCompositeBuildMonitorModel> _OptionCompositeBuildMonitorModelList = new List<OptionCompositeBuildMonitorModel>();
        private object lockObj = new object();
        private bool isChecked = false;
        /// <summary>
        /// Earliest date already requested from the quote adapter; it only moves earlier, so cached
        /// history always covers StartDate.
        /// </summary>
        private DateTime _calStartDate = DateTime.Now.Date.AddYears(-1);
        private DateTime _calEndDate = DateTime.Now.Date;
        /// <summary>
        /// True when the cached histories must be reloaded; the three loaders return at once while
        /// it is false.
        /// </summary>
        private bool calStatus = true;
        #endregion

        #region public
        public DateTime StartDate
        {
            get
            {
                return GetValue(() => StartDate);
            }
            // Moving the start earlier than any loaded history widens the load window and forces a
            // reload; moving it later only narrows the date filter in Calc.
            set
            {
                SetValue(() => StartDate, value);

                if (StartDate < _calStartDate)
                {
                    _calStartDate = StartDate;
                    calStatus = true;
                }

            }
        }

        public DateTime EndDate
        {
            get
            {
                return GetValue(() => EndDate);
            }
            // Whatever end date is chosen, the load window always ends today, and Calc applies
            // EndDate as a filter.
            set
            {
                SetValue(() => EndDate, value);

                _calEndDate = DateTime.Now.Date;
            }
        }
        public string Bread
        {
            get
            {
                return _bread;
            }

            set
            {
                _bread = value;
            }
        }

        /// <summary>
        /// The three reference series in the order Loaded creates them.
        /// </summary>
        public List<RegressionData> DataSource 
        {
            get
            {
                return this.GetValue(() => DataSource);
            }
            set
            {
                this.SetValue(() => DataSource, value);
            }
        }
        /// <summary>
        /// The series used as regressors; their order maps to the fitted coefficients in Calc.
        /// </summary>
        public ObservableCollection<RegressionData> SelectedDataSource
        {
            get
            {
                return this.GetValue(() => SelectedDataSource);
            }
            set
            {
                this.SetValue(() => SelectedDataSource, value);
            } 
        }



        public ICommand DataSourceSelectedCommand 
        {
            get
            { 
                return new RelayCommand(() => Checked());
            } 
        }
        #endregion


        #region Private Method

        /// <summary>
        /// Runs on a worker thread so the UI stays responsive, and reuses the selection Init stored
        /// last; it does nothing before any selection has been made.
        /// </summary>
        private void Checked() 
        {
            Task.Factory.StartNew(() =>
            {
                if (_OptionCompositeBuildMonitorModelList == null || _OptionCompositeBuildMonitorModelList.Count == 0)
                {
                    return;
                }
                Init(_OptionCompositeBuildMonitorModelList);
            });
        }



        /// <summary>
        /// Clears every weight so a failed run shows empty values instead of stale ones.
        /// </summary>
        private void PreCalcData()
        {
            if (this.DataSource != null)
            {
                this.DataSource.ForEach(x => x.Weight = null);
            }
        }

        /// <summary>
        /// Loads the composite and reference histories on three parallel tasks and waits for all of
        /// them. If any loader throws, the fit is skipped, weights are cleared and calStatus stays
        /// true so the next run reloads. On success the fit runs and calStatus becomes false, so
        /// later runs reuse the cached series.
        /// </summary>
        private void ThreadCalc()
        {
            lock (lockObj)
            {
                bool isDataOK = true;
                Task task1 = Task.Factory.StartNew(() => 
                {
                    try
                    {
                        GetRDValue();
                    }
                    catch (Exception ex)
                    {
                        isDataOK = false;
                    } 
                });
                Task task2 = Task.Factory.StartNew(() => 
                {
                    try
                    {
                        GetHVValue();
                    }
                    catch (Exception ex)
                    {
                        isDataOK = false;                         
                    }  
                    
                });
                Task task3 = Task.Factory.StartNew(() =>
                {
                    try
                    {
                        GetINitData();
                    }
                    catch (Exception ex)
                    {
                        isDataOK = false;
                    }
                });
                Task.WaitAll(new Task[] { task1, task2, task3 });
                if (isDataOK)
                {
                    Calc();
                    calStatus = false; 
                    AsynSave();
                }
                else 
                {
                    PreCalcData();
                    calStatus = true;
                }
            }
        }

        /// <summary>
        /// Expects a non-empty list, since it reads the breed from the first element.
        /// </summary>
        public void Init(List<OptionCompositeBuildMonitorModel> selectList)
        {
            lock (lockObj)
            {
                Bread = selectList[0].BreedCode;

                // Collects the expiry dates of the non-underlying legs and stops at the second
                // distinct one, which marks the selection as spanning several months.
                HashSet<int> expireSet = new HashSet<int>();
               
                foreach (var item in selectList)
                {
                    try
                    {
                        QuoteSnapshot qt = IuvContext.QuoteAdapter.GetSnapshot(item.ProdCode, item.MarketCode);
                        if (item.IsUnderlying == false && expireSet.Contains(qt.ExpireDate) == false)
                        {
                            expireSet.Add(qt.ExpireDate);
                            if (expireSet.Count > 1)
                            {
                                isSingleMonth = false;
                                break;
                            }
                        }
                    }
                    catch
                    {
                        PreCalcData();
                        return;
                    }
                }
               

                _OptionCompositeBuildMonitorModelList = selectList.ToList();
                if (isSingleMonth)
                {
                    // FirstOrDefault yields 0 when the set is empty, for example when every leg is
                    // an underlying.
                    _expireDate = expireSet.FirstOrDefault();

                }
                else
                {
                     OptionShotManager.Instance.GetMonthsInfos(selectList[0].BreedCode);
                } 
                calStatus = true;
            }
            // Called after the lock is released; ThreadCalc takes the lock again for the load and
            // fit.
            ThreadCalc();
        }

        /// <summary>
        /// Builds one row per composite date that lies inside StartDate..EndDate and has a value in
        /// every selected series. Dates are compared as yyyyMMdd integers, so 4 May 2023 becomes
        /// 20230504. The composite close is the response, and the selected series values are the
        /// regressors.
        /// </summary>
        public void Calc()
        { 
            int count=SelectedDataSource.Count;

            List<List<double>> input = new List<List<double>>();
            List<double> output = new List<double>();
            foreach (var date in _regressionData.InitData)
            {
                int dateInt = date.Key;
                if (dateInt >= int.Parse(StartDate.ToString("yyyyMMdd"))
                    && dateInt <= int.Parse(EndDate.ToString("yyyyMMdd")))
                {
                    bool isAdd = true;
                    List<double> point = new List<double>();
                    foreach (RegressionData item in SelectedDataSource)
                    {
                        if (item.InitData.ContainsKey(dateInt))
                        {
                            point.Add(item.InitData[dateInt]);
                        }
                        else
                        {
                            isAdd = false;
                            break;
                        }
                    }
                    if (isAdd)
                    {
                        input.Add(point);
                        output.Add(date.Value);
                    }
                }
            }
            // input and output grow together, so both have the same length.
            double[][] inputData = new double[output.Count][];
            for (int i = 0; i < input.Count; i++)
            {
                inputData[i] = input[i].ToArray();
            }

          try
            {
                // With the intercept enabled, result[0] is the intercept and result[i + 1] is the
                // coefficient of selected series i. With SW, AM and SHV selected, result[1..3]
                // become their weights.
                var result = MathNet.Numerics.LinearRegression.MultipleRegression.QR(inputData, output.ToArray(), true);
                for (int i = 0; i < SelectedDataSource.Count; i++)
                {
                    SelectedDataSource[i].Weight = result[i + 1];
                }
            }
            catch (Exception ex)
            {
                foreach (RegressionData item in SelectedDataSource)
                {
                    item.Weight = null;
                }
            }


        }

        /// <summary>
        /// Loads daily closes of the whole combination as the regression response, keyed by date.
        /// </summary>
        private void GetINitData()
        {
            if (!calStatus)
            {
                return;
            }
            DateTime end = DateTime.Now;
            // Counts the days from the load start to now, rounded up. Half a day past ten days
            // gives 11.
            int days = (int)(Math.Ceiling((end - _calStartDate.Date).TotalDays));
            //BM
            IList<KLineInfo> list = IuvContext.QuoteAdapter.GetOptionCompositeBuildMonitorKLineByOffset(_OptionCompositeBuildMonitorModelList, KLinePeriod.DAY, 0, -1, days, SearchDirection.Forward, RightRecoveryMode.BackwardAdjust);
            // A new instance replaces the old response series, so dates left over from earlier
            // loads are dropped.
            this._regressionData = new RegressionData();
            foreach (var item in list)
            {
                _regressionData.InitData.Add(item.Date, (double)item.ClosePrice);
            }
        }

        /// <summary>
        /// Loads forward-adjusted daily closes for the breed's SW code over the load window and
        /// attaches them to the series named SW.
        /// </summary>
        private void GetRDValue()
        {
            if (!calStatus)
            {
                return;
            }
            var cnqm = OptionShotManager.GetSWCode(Bread);
            var list1 = IuvContext.QuoteAdapter.GetKLineByRange(cnqm.ProdCode, cnqm.MarketCode, int.Parse(_calStartDate.ToString("yyyyMMdd")), int.Parse(_calEndDate.ToString("yyyyMMdd")), KLinePeriod.DAY, RightRecoveryMode.ForwardAdjust);
            var swData = new SortedList<int, double>();
            list1.ToList().ForEach(x => swData.Add(x.Date, (double)x.ClosePrice));

            var regressionData = DataSource.FirstOrDefault(x => x.DataName == "SW");
            if (regressionData != null)
            {
                regressionData.InitData = swData;
            }
        }

        /// <summary>
        /// Fills two series. AM receives the raw closes of a derived contract code, and SHV
        /// receives the AM-code closes minus a volatility estimate computed from that contract's
        /// OHLC bars over a window of n days.
        /// </summary>
        private void GetHVValue(int n = 5)
        {
            if (!calStatus)
            {
                return;
            }
            var cnqm = OptionShotManager.GetAMCode(Bread);
            var list1 = IuvContext.QuoteAdapter.GetKLineByRange(cnqm.ProdCode, cnqm.MarketCode, int.Parse(_calStartDate.ToString("yyyyMMdd")), int.Parse(_calEndDate.ToString("yyyyMMdd")), KLinePeriod.DAY, RightRecoveryMode.ForwardAdjust);


            var ovement = OptionShotManager.Instance.GetMonthsInfos(Bread).FirstOrDefault().Underlying;
            // Derives the contract code from the breed. One letter gets "2012" appended, and
            // longer codes are upper-cased and padded with '8' to six characters, so "ab" becomes
            // "AB8888".
            string lowLevelQm = Bread;
            if (Bread.Length == 1)
            {
                lowLevelQm = lowLevelQm.ToUpper() + "2012";
            }
            else
            {
                lowLevelQm = lowLevelQm.ToUpper().PadRight(6,'8');
            }

            // Starts 20 days before the load window so the estimator has earlier bars to fill its
            // window.
            var lowList = IuvContext.QuoteAdapter.GetKLineByRange(lowLevelQm, ovement.MarketCode, int.Parse(_calStartDate.AddDays(-20).ToString("yyyyMMdd")), int.Parse(_calEndDate.ToString("yyyyMMdd")), KLinePeriod.DAY, RightRecoveryMode.NoAdjust);


            // The final argument, 245, is passed to the estimator exactly as written here.
            var hvestArray = new YangZhangHVEstimator().CalcRV(lowList.Select(x=>(double)x.OpenPrice).ToList(), lowList.Select(x => (double)x.ClosePrice).ToList(), lowList.Select(x => (double)x.HighPrice).ToList(), lowList.Select(x => (double)x.LowPrice).ToList(), n, 245);

            var swData = new SortedList<int, double>();
            var amData = new SortedList<int, double>();
            var hvData = new SortedList<int, double>();




            // Aligns the estimates with the last bars. For example, 100 bars and 96 estimates skip
            // the first 4 bars, so estimate i belongs to hkList[i].
            var hkList = lowList.Skip(lowList.Count - hvestArray.Count).ToList();

            for (int i = 0; i < hkList.Count(); i++)
            {

                hvData.Add(hkList[i].Date, hvestArray[i]);
            }



            var xCount = lowList.Count;
            var yCount = hvestArray.Count;

            for (int i = 0; i < lowList.Count; i++)
            {
                amData.Add(lowList[i].Date, (double)lowList[i].ClosePrice);
            }
            for (int i = 0; i < list1.Count; i++)
            {
                // Only dates that have a volatility estimate produce an SHV value; other dates are
                // left out.
                if (hvData.ContainsKey(list1[i].Date))
                {
                    swData.Add(list1[i].Date, (double)list1[i].ClosePrice - hvData[list1[i].Date]);
                }
            }


            var amDataObj = DataSource.FirstOrDefault(x => x.DataName == "AM");
            if (amDataObj != null)
            {
                amDataObj.InitData = amData;
            }

            var sHVObj = DataSource.FirstOrDefault(x => x.DataName == "SHV");
            if (sHVObj != null)
            {
                sHVObj.InitData = swData;
            }
        }

        private void AsynSave()
        {
        }

        /// <summary>
        /// Sets the default range from 366 days ago to yesterday, then creates the three reference
        /// series and selects all of them. Their order (SW, AM, SHV) is the coefficient order used
        /// in Calc.
        /// </summary>
        public void Loaded()
        {
            EndDate = DateTime.Now.Date.AddDays(-1);
            StartDate = DateTime.Now.Date.AddDays(-366);

            try
            {

                SelectedDataSource = new ObservableCollection<RegressionData>();
                DataSource = new List<RegressionData>();
                DataSource.Add(new RegressionData
                {
                    DataName = "SW"
                });
                DataSource.Add(new RegressionData
                {
                    DataName = "AM"
                });
                DataSource.Add(new RegressionData
                {
                    DataName = "SHV"
                });
                DataSource.ForEach(x => SelectedDataSource.Add(x));
            }
            catch (Exception ex)
            {
            }

        }

        /// <summary>
        /// One named series of date-keyed values together with its fitted weight.
        /// </summary>
        public class RegressionData : ViewModelBase
        {
            public RegressionData()
            {
                InitData = new SortedList<int, double>();
            }
            public double[] Datas { get; set; } 
            public string DataName { get { return GetValue(() => DataName); } set { SetValue(() => DataName, value); } }

            /// <summary>
            /// Keys are dates written as yyyyMMdd integers, and a SortedList keeps them in
            /// ascending order.
            /// </summary>
            public SortedList<int, double> InitData { get; set; }

            public bool IsChecked { get; set; }
            /// <summary>
            /// Null until a fit succeeds, and reset to null whenever a load or fit fails.
            /// </summary>
            public double? Weight { get { return GetValue(() => Weight); } set { SetValue(() => Weight, value); } }
        }
 
        #endregion
    }
}
