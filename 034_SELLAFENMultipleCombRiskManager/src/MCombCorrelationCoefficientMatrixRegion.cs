/*
 * Loads one year of daily forward-adjusted K-lines for each underlying held by the owning
 * MultipleCombRiskManager, turns them into close-price series and a derived volatility series, and
 * computes a correlation matrix from each. SetContainer stores the container and calls UpdateData,
 * which reloads only when the market date read from a quote snapshot moves forward. A reload runs
 * GetHistKLine, CreateCloseData, CreateVolData and Calculation in that order. The correlation work
 * runs on a background task: it hands both tables to the container's grids, assigns the DataViews
 * on the WPF dispatcher, and passes a flattened row_col dictionary to InitResult. ReAppend resends
 * that dictionary without recomputing.
 */
using SELLAFEN.CalculateModule;
using HSUCF.Log;
using HSUCF.WPF.Core;
using IUV.Analyzer;
using IUV.Common.Models;
using IUV.Core;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;

namespace SELLAFEN.MultipleCombRiskManager
{
    /// <summary>
    /// 相关系数矩阵
    /// </summary>
    public class MCombCorrelationCoefficientMatrixRegion : Region
    {
        /// <summary>
        /// Set once history has been loaded for the current market date; UpdateData clears it when
        /// a newer date appears, so the next call reloads.
        /// </summary>
        private bool _isSave;
        /// <summary>
        /// Market date of the last reload check; starting at -1 makes the first snapshot with a
        /// non-negative date count as newer.
        /// </summary>
        private int _updateDate;

        public MCombCorrelationCoefficientMatrixRegion() : base()
        {
            this._updateDate = -1;
            this.CorrelationHelper = new CorrelationHelper();
            // Starts empty, so ReAppend sends nothing until a calculation has produced values.
            this.TableValueDitc = new Dictionary<string, double>();
        }

        /// <summary>
        /// 相关系数视图
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public System.Data.DataView CorrelationDataView
        {
            get { return this.GetValue(() => this.CorrelationDataView); }
            set { this.SetValue(() => this.CorrelationDataView, value); }
        }

        /// <summary>
        /// 相关系数集合
        /// </summary>
        public Dictionary<string, double> TableValueDitc { get; set; }

        /// <summary>
        /// 波动率视图
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public System.Data.DataView VolCorrelationDataView {
            get { return this.GetValue(() => this.VolCorrelationDataView); }
            set { this.SetValue(() => this.VolCorrelationDataView, value); }
        }

        /// <summary>
        /// 存储相关系数结果 
        /// </summary>
        private CorrelationHelper CorrelationHelper { get; set; }

        /// <summary>
        /// 输入的产品容器
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        private MultipleCombRiskManager MultipleCombRiskManager { get; set; }

        /// <summary>
        /// 标的物代码对应的价格数组集合
        /// </summary>
        private Dictionary<string, decimal[]> CloseLst { get; set; }

        /// <summary>
        /// 标的物代码对应的波动率数组集合
        /// </summary>
        private Dictionary<string, decimal[]> VolLst { get; set; }

        /// <summary>
        /// 标的物历史K线
        /// Key: Name
        /// </summary>
        private Dictionary<string, List<KLineInfo>> KlineDic { get; set; }

        /// <summary>
        /// 填充波动率
        /// </summary>
        private void CreateVolData() {
            // Rebuilt from scratch on every load and keyed like KlineDic, so its keys match
            // CloseLst.
            VolLst = new Dictionary<string, decimal[]>();
            foreach (var item in this.KlineDic) {
                // A fresh estimator per underlying, constructed with 10, is fed every close in
                // list order; the length of the stored series comes from the estimator's output,
                // not from the number of K-lines.
                var tvr = new TVREstimatorValue<double>(10);
                this.KlineDic[item.Key].ForEach(e => {
                    tvr.Add((double)(e.ClosePrice));
                });
                var estimateLst = tvr.GetValueList();
                var len = estimateLst.Count();

                decimal[] dLst = new decimal[len];
                for (var i = 0; i < len; i++) {
                    // Each estimate is square-rooted before storing, e.g. an estimate of 0.04
                    // becomes 0.2.
                    dLst[i] = (decimal)Math.Sqrt(estimateLst[i]);
                }
                this.VolLst.Add(item.Key, dLst);
            }
        }

        /// <summary>
        /// 填充close数组
        /// </summary>
        private void CreateCloseData() {
            // One array per KlineDic entry, holding each K-line's ClosePrice in list order.
            CloseLst = new Dictionary<string, decimal[]>();

            foreach (var item in this.KlineDic) {
                var len = item.Value.Count;
                decimal[] dLst = new decimal[len];
                var klines = item.Value;
                for (var i = 0; i < len; i++) {
                    dLst[i] = klines[i].ClosePrice;
                }
                CloseLst.Add(item.Key, dLst);
            }

            // Order matters: CreateVolData reads KlineDic, and Calculation needs both CloseLst and
            // VolLst filled before its task starts.
            CreateVolData();
            this.Calculation();
        }

        /// <summary>
        /// 计算
        /// </summary>
        private void Calculation() {
            // Starts a background task and returns at once, so UpdateData marks the data saved
            // before the matrices exist; results come back through the dispatcher and InitResult.
            Task.Factory.StartNew(CalculationTask);            
        }

        /// <summary>
        /// 计算相关系数并刷新视图
        /// </summary>
        private void CalculationTask()
        {
            // Both matrices use the same helper; the close-price result is also the source of
            // TableValueDitc below.
            var correlationResult = this.CorrelationHelper.CalcGroupCorrelationCoefficient(this.CloseLst);
            var volCorrelationResult = this.CorrelationHelper.CalcGroupCorrelationCoefficient(this.VolLst);
            DataTable correlationDT = this.CorrelationHelper.CreateDataTableStructure(this.CloseLst);
            DataTable volCorrelationDT = this.CorrelationHelper.CreateDataTableStructure(this.VolLst);
            // Each table is filled with the key list of the same dictionary that produced its
            // result, so row and column labels line up with the matrix.
            this.CorrelationHelper.FillDataTable<decimal?>(ref correlationDT, this.CloseLst.Keys.ToList(), correlationResult);
            this.CorrelationHelper.FillDataTable<decimal?>(ref volCorrelationDT, this.VolLst.Keys.ToList(), volCorrelationResult);
            ((MultipleCombRiskManager)this.Container)?.InitCorrelationGrid(correlationDT);
            ((MultipleCombRiskManager)this.Container)?.InitVolCorrelationGrid(volCorrelationDT);

            // Keys come from correlationResult itself, so the row counter advanced in the foreach
            // matches keys[row], and each row's value array is read by column in that same key
            // order.
            var keys = correlationResult.Keys.ToList();
            int count = keys.Count;
            int row = 0;
            // A new dictionary replaces the previous one instead of clearing it.
            this.TableValueDitc = new Dictionary<string, double>();
            foreach (var pair in correlationResult) {
                string rowKey = keys[row];
                for (int col = 0; col < count; col++) {
                    if (pair.Value[col].HasValue) {
                        string colKey = keys[col];
                        // Only cells that have a value are kept, under the key row_col; for keys A
                        // and B a full matrix yields A_A, A_B, B_A and B_B.
                        this.TableValueDitc.Add(rowKey + "_" + colKey, (double)pair.Value[col].Value);
                    }
                }
                row++;
            }

            // The views are assigned on the WPF dispatcher thread; Invoke blocks this task until
            // that finishes, and any exception raised there is swallowed.
            Application.Current.Dispatcher.Invoke(new Action(() => {
                try {
                    this.CorrelationDataView = correlationDT.DefaultView;
                    this.VolCorrelationDataView = volCorrelationDT.DefaultView;
                } catch {
                }
            }));
            // Called on the background task's thread, after the views have been assigned.
            InitResult?.Invoke(TableValueDitc);
        }

        /// <summary>
        /// 赋值Action
        /// </summary>
        public Action<Dictionary<string, double>> InitResult { get; set; }
        /// <summary>
        /// 重新生成gridControl数据项
        /// </summary>
        public void ReAppend()
        {
            // Nothing is resent before a calculation has stored at least one value.
            if (this.TableValueDitc.Count > 0) {
                InitResult?.Invoke(TableValueDitc);
            }
        }

        /// <summary>
        /// 获取历史K线
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, List<KLineInfo>> GetHistKLine()
        {
            Dictionary<string, List<KLineInfo>> dic = new Dictionary<string, List<KLineInfo>>();
            List<KLineInfo> kInfo;

            // One entry per underlying product, keyed by Name, so two products with the same Name
            // make Add throw; each request covers one year back to now, daily, forward-adjusted.
            foreach (MCombUnderlyingProduct item in MultipleCombRiskManager.AllUnderlyingProducts) {
                if (item.MarketType == HSConstants.STOCK) {
                    kInfo = IuvContext.QuoteAdapter.GetKLineByRange(item.Underlying, item.MarketType, DateTimeHelper.DateTimeToLongDate(DateTime.Now.AddYears(-1)), DateTimeHelper.DateTimeToLongDate(DateTime.Now), KLinePeriod.DAY, RightRecoveryMode.FORWARD, null).ToList();
                } else {
                    // Non-stock codes get a suffix chosen by length: a one-character code such as
                    // x becomes X.HF, anything longer is upper-cased and gets .IF.
                    if (item.Underlying.Count() == 1) {
                        kInfo = IuvContext.QuoteAdapter.GetKLineByRange(item.Underlying.ToUpper() + ".HF", item.MarketType, DateTimeHelper.DateTimeToLongDate(DateTime.Now.AddYears(-1)), DateTimeHelper.DateTimeToLongDate(DateTime.Now), KLinePeriod.DAY, RightRecoveryMode.FORWARD, null).ToList();
                    } else {
                        kInfo = IuvContext.QuoteAdapter.GetKLineByRange(item.Underlying.ToUpper() + ".IF", item.MarketType, DateTimeHelper.DateTimeToLongDate(DateTime.Now.AddYears(-1)), DateTimeHelper.DateTimeToLongDate(DateTime.Now), KLinePeriod.DAY, RightRecoveryMode.FORWARD, null).ToList();
                    }
                }

                dic.Add(item.Name, kInfo);
            }
            return dic;
        }

        private void CreateDataTable(string underlying, List<KLineInfo> kInfo)
        {
        }

        /// <summary>
        /// 填充
        /// 更新数据
        /// </summary>
        public void UpdateData()
        {
            try {
                // The snapshot of 000001.SH is used only for its MarketDate, to detect a new
                // trading day.
                QuoteSnapshot qs = IuvContext.QuoteAdapter.GetSnapshot("000001.SH", HSConstants.STOCK);
                if (_updateDate < qs.MarketDate) {
                    _isSave = false;
                    _updateDate = qs.MarketDate;
                }

            } catch (System.TimeoutException ex) {
                (this.Container as QCControl)?.LogRegion.AddLog("授权故障，加载历史K线数据失败" + ex.ToString(), HSLogLevel.Debug);
                // On a timeout the load is skipped and _isSave keeps its value.
                return;
            }

            // Already loaded for this market date, so nothing is fetched again.
            if (_isSave) {
                return;
            }

            try {
                this.KlineDic = this.GetHistKLine();
                //创建数据视图，后期产品分为多个计算，因此所有产品的价格无法填充在一个dataTable里
                this.CreateCloseData();
                // Only reached when loading and starting the calculation did not throw; after a
                // failure the next UpdateData call tries again.
                this._isSave = true;
            } catch (System.TimeoutException ex) {
                (this.Container as QCControl)?.LogRegion.AddLog("授权故障，加载历史K线数据失败" + ex.ToString(), HSLogLevel.Debug);
            } catch (Exception ex) {
                (this.Container as QCControl)?.LogRegion.AddLog("数据生成失败，请检查", HSLogLevel.Debug);
                SELLAFENUserContext.Logger.LogException(ex);
            }
        }

        /// <summary>
        /// 注入
        /// </summary>
        /// <param name="container"></param>
        public override void SetContainer(IContainer container)
        {
            base.SetContainer(container);
            // Stored before UpdateData because GetHistKLine reads AllUnderlyingProducts from it.
            this.MultipleCombRiskManager = (MultipleCombRiskManager)container;
            this.UpdateData();
        }
    }
}
