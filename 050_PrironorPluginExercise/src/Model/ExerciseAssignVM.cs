/*
 * Keeps exercise and assignment records for one option account, together with one summary row per
 * exchange and underlying. The constructor subscribes to the service reply event through a
 * weak-reference wrapper, sends the first query, takes the collection's default view and shows the
 * exercise rows. Each valid reply adds a detail row if its key is new. It then makes sure a
 * summary row exists, marked by InstrumentID ExeList_F_All and '!' in OptionsType and
 * PositionType, and adds the reply's DeliveryVolume to it. ExeAssignShow switches the view filter
 * between detail rows, summary rows and everything, and RecordTip counts only detail rows.
 */
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.Request;
using Prironor.Log;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

namespace Prironor.Plugin.Exercise.Model
{
    public class ExerciseAssignVM : INotifyPropertyChanged
    {

        private string _recordTip;
        private string _recordTipStr;
        /// <summary>
        /// The number of detail rows added since the last query; summary rows are not counted. It
        /// is reset in QueryExerciseAssign.
        /// </summary>
        private int _recordTipCnt;
        private ObservableCollection<RspQryExerciseAssignField> _exerciseAssignList;
        private UserBase _bindUserBase;
        private List<UserBase> _bindUserBases;
        /// <summary>
        /// The last condition passed to ExeAssignShow; it is stored but not read here.
        /// </summary>
        private string _conditionStr;
        /// <summary>
        /// Kept in a field so the finalizer can remove the very same delegate; a new lambda with
        /// the same body would not match and would not be removed.
        /// </summary>
        private Action<RspQryExerciseAssignField> _assignRecv;

        public ExerciseAssignVM(UserBase user)
        {
            _recordTipStr = ResourceUtility.LoadString(PluginConst.ExeList_F_RecordTip);
            this._exerciseAssignList = new ObservableCollection<RspQryExerciseAssignField>();
            this._conditionStr = string.Empty;
            this.RecordTip = string.Format(this._recordTipStr, this.ExerciseAssignList.Count);
            this.BindUserBases = new List<UserBase>(ClientService.GetInstance().GetUserBasesByBusiType(BusiType.Option));
            this.BindUserBase = user == null ? this.BindUserBases.FirstOrDefault() : user;
            // The service event reaches this instance only through a weak reference, so the
            // instance can be collected once nothing else holds it.
            WeakReference weakThis = new WeakReference(this);
            _assignRecv = v => { ExerciseAssignVM vm = weakThis.Target as ExerciseAssignVM; if (vm != null) { vm.RspQryExerciseAssignFieldRecv(v); } };
            ClientService.GetInstance().RspQryExerciseAssignFieldNotify += _assignRecv;
            // 初始查询
            this.QueryExerciseAssign();
            // viewsource must be set before ExeAssignShow, which sets Filter on it. The filter
            // applies to every binding that uses the list's default view.
            this.viewsource = System.Windows.Data.CollectionViewSource.GetDefaultView(this.ExerciseAssignList);
            // Starts with the exercise filter, so only detail rows are shown at first.
            this.ExeAssignShow(PluginConst.ExeList_B_Exe);
        }

        /// <summary>
        /// The finalizer unsubscribes; the service event holds only a weak reference to this
        /// instance, so it can be collected once nothing else holds it.
        /// </summary>
        ~ExerciseAssignVM()
        {
            ClientService.GetInstance().RspQryExerciseAssignFieldNotify -= _assignRecv;
        }

        /// <summary>
        /// 绑定属性变更通知事件
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 属性值变更事件
        /// </summary>
        /// <param name="propertyName">属性名</param>
        private void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public string RecordTip
        {
            get { return _recordTip; }
            set { this._recordTip = value; this.OnPropertyChanged("RecordTip"); }
        }

        public ObservableCollection<RspQryExerciseAssignField> ExerciseAssignList
        {
            get { return _exerciseAssignList; }
            set { this._exerciseAssignList = value; this.OnPropertyChanged("ExerciseAssignList"); }
        }

        public UserBase BindUserBase
        {
            get { return _bindUserBase; }
            set { this._bindUserBase = value; this.OnPropertyChanged("BindUserBase"); }
        }

        public List<UserBase> BindUserBases
        {
            get { return _bindUserBases; }
            set { this._bindUserBases = value; }
        }

        public void QueryExerciseAssign()
        {
            // The counter is reset together with the list, so the tip reflects only the new query.
            // RecordTip itself keeps its old text until the first reply arrives.
            _recordTipCnt = 0;
            this.ExerciseAssignList.Clear();
            ReqQryExerciseAssignField req = new ReqQryExerciseAssignField();
            ClientService.GetInstance().ReqQryExerciseAssign(req, this.BindUserBase, null);
        }

        public ICommand SwitchFundAccountCommand
        {
            get
            {
                return new RelayCommand(this.QueryExerciseAssign);
            }
        }

        public void RspQryExerciseAssignFieldRecv(RspQryExerciseAssignField value)
        {
            if (value == null)
            {
                return;
            }

            if (value.ErrorNo != 0)
            {
                NLogger.LogBusiError(string.Format(PluginConst.Plugin_S_ErrorInfo, ResourceUtility.LoadString(PluginConst.ExeList_F_TitleName), value.ErrorNo, value.ErrorInfo));
                return;
            }

            if (String.IsNullOrWhiteSpace(value.ExchangeID) || String.IsNullOrWhiteSpace(value.UnderlyingInstrID))
            {
                NLogger.LogBusiInfo(string.Format(PluginConst.Plugin_S_ReturnInfo, ResourceUtility.LoadString(PluginConst.ExeList_F_TitleName), ResourceUtility.LoadString(PluginConst.Plugin_S_NoDataInfo)));
                return;
            }

            // Detail rows are keyed by exchange, underlying, instrument, option type and position
            // type; AccountID is not part of the key.
            var dataList = ExerciseAssignList.FirstOrDefault(p => (p.ExchangeID == value.ExchangeID) && (p.UnderlyingInstrID == value.UnderlyingInstrID) &&
                (p.InstrumentID == value.InstrumentID) && (p.OptionsType == value.OptionsType) && (p.PositionType == value.PositionType));

            if (dataList == null)
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    ExerciseAssignList.Add(value);
                    // A reply whose InstrumentID equals the summary marker is added but not
                    // counted.
                    if (value.InstrumentID != PluginConst.ExeList_F_All)
                    {
                        _recordTipCnt += 1;
                    }
                });
            }

            // Looks up the single summary row for this exchange and underlying; '!' in both type
            // fields sets it apart from detail rows.
            var data = ExerciseAssignList.FirstOrDefault(p => (p.ExchangeID == value.ExchangeID) && (p.UnderlyingInstrID == value.UnderlyingInstrID) &&
                (p.InstrumentID == PluginConst.ExeList_F_All) && (p.OptionsType == '!') && (p.PositionType == '!'));
            if (data == null)
            {
                // Example: replies for the same exchange and underlying with DeliveryVolume 100
                // and then 50 create a summary row with 100, which the second reply raises to 150.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    RspQryExerciseAssignField dataAll = new RspQryExerciseAssignField();
                    dataAll.AccountID = value.AccountID;
                    dataAll.ExchangeID = value.ExchangeID;
                    dataAll.UnderlyingInstrID = value.UnderlyingInstrID;
                    dataAll.InstrumentID = PluginConst.ExeList_F_All;
                    dataAll.OptionsType = '!';
                    dataAll.PositionType = '!';

                    // Only DeliveryVolume is totalled on the summary row; the other amounts stay
                    // 0.
                    dataAll.ExercisePrice = 0;
                    dataAll.ExerciseVolume = 0;
                    dataAll.DeliveryVolume = value.DeliveryVolume;
                    dataAll.ExerciseFrozenBalance = 0;
                    dataAll.SettlementBalance = 0;

                    ExerciseAssignList.Add(dataAll);
                });
            }
            else
            {
                // The total grows even when the reply was a duplicate detail row that was not
                // added, and this update runs on the calling thread, not through the Dispatcher.
                data.DeliveryVolume += value.DeliveryVolume;
            }

            // The tip uses _recordTipCnt rather than the list count, so summary rows are left out.
            this.RecordTip = string.Format(this._recordTipStr, this._recordTipCnt);
        }

        /// <summary>
        /// The default view over ExerciseAssignList; ExeAssignShow replaces its Filter.
        /// </summary>
        public ICollectionView viewsource { get; set; }

        public ICommand ShowExeAssignCommand
        {
            get
            {
                // The string command parameter chooses which filter ExeAssignShow applies.
                return new RelayCommand<string>(ExeAssignShow);
            }
        }

        /// <summary>
        /// Each call replaces the view's filter. Any condition other than ExeList_B_Exe or
        /// ExeList_B_Assign shows every record.
        /// </summary>
        private void ExeAssignShow(string conditionStr)
        {
            _conditionStr = conditionStr;

            try
            {
                if (conditionStr == PluginConst.ExeList_B_Exe)
                {
                    this.viewsource.Filter = delegate(object obj)
                    {
                        RspQryExerciseAssignField data = obj as RspQryExerciseAssignField;
                        // Keeps detail rows and hides the summary rows.
                        return data?.InstrumentID != PluginConst.ExeList_F_All;
                    };
                }
                else if (conditionStr == PluginConst.ExeList_B_Assign)
                {
                    this.viewsource.Filter = delegate(object obj)
                    {
                        RspQryExerciseAssignField data = obj as RspQryExerciseAssignField;
                        // Keeps only the per-underlying summary rows.
                        return data?.InstrumentID == PluginConst.ExeList_F_All;
                    };
                }
                else
                {
                    this.viewsource.Filter = delegate(object obj)
                    {
                        return obj is RspQryExerciseAssignField;
                    };
                }
            }
            catch (Exception ex)
            {
                // An exception thrown while setting the filter is logged and not rethrown, so the
                // view keeps its previous filter.
                NLogger.LogSysError(ex, "信号传递异常");
            }

        }
    }
}
