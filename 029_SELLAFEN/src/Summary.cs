/*
 * Backs a summary view over a list of T. The UI puts the full data in OriginalDataSource and, when
 * a filter ends, hands the remaining rows to FilterEndingCommand, which stores them in
 * FilteredDataSource. SummaryCommand passes the filtered list, or the original one when no
 * filtered list is set, to the StartSummary handler on the UI dispatcher, and stores the returned
 * DataView in SummaryDataView. FilteredDataSource is the state the two commands share, so a filter
 * has to end before summarising for the summary to reflect it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using HSUCF.WPF.Core;
using System.Data;
using System.Collections.ObjectModel;
using Newtonsoft.Json;

namespace SELLAFEN
{
    public class Summary<T> : Region 
    {
        /// <summary>
        /// 汇总事件处理代理
        /// </summary>
        /// <param name="originalData"></param>
        /// <returns></returns>
        public delegate DataView SummaryEventHandler(IList<T> originalData);

        /// <summary>
        /// 汇总事件
        /// </summary>
        public event SummaryEventHandler StartSummary;

        /// <summary>
        /// 原数据集
        /// </summary>
        public ObservableCollection<T> OriginalDataSource
        {
            get { return GetValue(() => OriginalDataSource); }
            set { SetValue(() => OriginalDataSource, value); }
        }
        /// <summary>
        /// 处理后数据集
        /// </summary>
        public DataView SummaryDataView
        {
            get { return GetValue(() => SummaryDataView); }
            set { SetValue(() => SummaryDataView, value); }
        }

        /// <summary>
        /// 在界面上过滤后剩下的数据集
        /// </summary>
        public IList<T> FilteredDataSource
        {
            get;
            set;
        }


        /// <summary>
        /// 汇总命令
        /// </summary>
        public System.Windows.Input.ICommand SummaryCommand
        {
            get
            {
                // Each read of the property builds a new command instance.
                return new RelayCommand(() =>
                    {
                        // With no subscriber the command returns at once and SummaryDataView keeps
                        // its previous value.
                        if (StartSummary == null)
                            return;
                        try
                        {
                            // Invoke runs the handler synchronously on the UI thread and rethrows
                            // its exceptions here, so a failing handler is logged and
                            // SummaryDataView is left unchanged.
                            Application.Current.Dispatcher.Invoke(new Action(() =>
                                {
                                    //此时若过滤的数据集为空，则采用原数据集，并更换处理后的数据集
                                    SummaryDataView = StartSummary(FilteredDataSource == null ? OriginalDataSource : FilteredDataSource);
                                }));
                        }
                        catch (Exception ex)
                        {
                            SELLAFENUserContext.Logger.LogException(ex);
                        }
                    });
            }
        }

        /// <summary>
        /// 过滤结束命令，
        /// 由于命令绑定时，参数采用out类型接收后进行类型转换报错，
        /// 故只可以用object类型接收，在进行反解析成具体的类型后赋值，解决无法赋值类型不同的问题
        /// </summary>
        public System.Windows.Input.ICommand FilterEndingCommand
        {
            get
            {
                // The rows arrive as objects. A JSON round trip turns them into a new list of T
                // holding copies of the rows. A null argument becomes null, so the summary falls
                // back to the original data. An empty list stays empty, so the summary covers no
                // rows.
                return new RelayCommand<IList<object>>((x) =>
                {
                    string json = JsonConvert.SerializeObject(x);
                    FilteredDataSource = JsonConvert.DeserializeObject<IList<T>>(json);
                });
            }
        }
    }
}
