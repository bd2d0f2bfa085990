/*
 * Backs an option exercise screen: it lists the bound account's option holds inside their exercise
 * window, classes each against its underlying's price, and sends exercise, abandon and cancel
 * requests through ClientService. The constructor picks the account and builds the collections,
 * then subscribes to hold, order, code-info and quote events that the finalizer and UnLoadCommand
 * detach. RspRightHold rebuilds the single-leg rows and pairs calls with puts into combination
 * rows; LoadHoldList also starts the order query whose replies fill InsertList. ReqInsert reads
 * TabIndex, the checkboxes, OcDir and VActualNum to build requests, and callbacks change bound
 * collections through the Dispatcher.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;
using System.Windows.Input;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Common.Extend;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.Common.Converters;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.External.UserOperateInfoCollect;
using Prironor.Business.Core.Services;
using Prironor.CustomControls;
using Prironor.Log;
namespace Prironor.Plugin.Exercise
{
    /// <summary>
    /// Receives UserSwitch messages through IHandle once the constructor has subscribed it to the
    /// event aggregator; MsgHandle handles them.
    /// </summary>
    public class ExerciseModel : ViewModelBase, IHandle<UserSwitch>
    {
        public ExerciseModel()
        {
            // The three directions are kept in a fixed order. BindUserBase's setter takes the
            // first one, '2', for a null or overseas account, so Dirs must exist before any
            // account is bound below.
            Dirs = new List<OpenCloseDir>();
            Dirs.Add(new OpenCloseDir { Direction = '2', DirName = ResourceUtility.LoadString("String_ExerciseDir2") });
            Dirs.Add(new OpenCloseDir { Direction = '4', DirName = ResourceUtility.LoadString("String_ExerciseDir4") });
            Dirs.Add(new OpenCloseDir { Direction = '5', DirName = ResourceUtility.LoadString("String_ExerciseDir5") });
            OcDir = Dirs.FirstOrDefault(p => p.Direction == '2');
            IsCheckedIn = false;
            IsCheckedOut = false;
            HqSubscriber = new QuoteSubscriber { Subscriber = "ExerciseModel" };
            BindUserBases = new List<UserBase>();
            // When GetOprUsers returns null, the selectable accounts are the overseas ones
            // followed by the Cn ones. Otherwise every user from GetAllUsers is offered and the
            // first is bound.
            if (ClientService.GetInstance().GetOprUsers() == null)
            {
                var overSeaUsers = ClientService.GetInstance().GetUserBasesByBusiType(BusiType.OverSeas);
                var cnUsers = ClientService.GetInstance().GetUserBasesByBusiType(BusiType.Cn);
                foreach (var user in overSeaUsers)
                {
                    BindUserBases.Add(user);
                }
                foreach (var user in cnUsers)
                {
                    BindUserBases.Add(user);
                }
                var currUser = ClientService.GetInstance().CurUserBase;
                // The current user is kept only when it is not the aggregate "all" account
                // (compared case-insensitively) and its AccountID appears in the list. Otherwise
                // the first account is bound, which is null for an empty list.
                if (currUser != null && currUser.AccountID.ToUpper() != "all".ToUpper() && BindUserBases.FirstOrDefault(p => p.AccountID == currUser.AccountID) != null)
                {
                    BindUserBase = currUser;
                }
                else
                {
                    BindUserBase = BindUserBases.FirstOrDefault();
                }
            }
            else
            {
                BindUserBases = ClientService.GetInstance().GetAllUsers();
                BindUserBase = BindUserBases.FirstOrDefault();
            }
            // The account combo is shown when any selectable account is overseas and collapsed
            // otherwise.
            if (BindUserBases.Any(x => x.BusiType == BusiType.OverSeas))
            {
                ComboVisibility = Visibility.Visible;
            }
            else
            {
                ComboVisibility = Visibility.Collapsed;
            }
            // UpdateAbandonVisibility and the hold query both dereference BindUserBase, so
            // construction needs at least one selectable account.
            UpdateAbandonVisibility();
            AllHold = ClientService.GetInstance().GetHoldByUserBase(BindUserBase, BindUserBase.TraderID);
            HoldList = new ObservableCollection<RspQryHold>();
            HoldList2 = new ObservableCollection<RspQryHold>();
            ExerHoldList = new ObservableCollection<ExerciseHold>();
            CallExerHoldList = new ObservableCollection<ExerciseHold>();
            PutExerHoldList = new ObservableCollection<ExerciseHold>();
            CombExerHoldList = new ObservableCollection<CombExerciseHold>();
            InsertList = new ObservableCollection<RspExpireSerialQry>();
            // InsertCache maps BrokerOrderID to the record shown in InsertList, so a later update
            // for the same order edits that record in place instead of adding a row.
            InsertCache = new ConcurrentDictionary<string, RspExpireSerialQry>();
            // In WPF, GetDefaultView returns one shared view per collection, so this is the same
            // view that Loaded later stores in insertView.
            viewsourceInsert = CollectionViewSource.GetDefaultView(InsertList);
            // The filter reads BindUserBase each time it is evaluated, so re-applying it after an
            // account switch is enough to re-filter the order list.
            FilterInsertByAccount();
            // SelectedCode is still null here, so this call only sets VActualNum to "0" through
            // the Dispatcher.
            SetMaxAmount(0, true);
            ExchangeList = new ObservableCollection<Exchange>();
            // Fills the exchange list for the bound account's business type and selects its first
            // entry. RspRightHold below returns early while Exch is null, so this must run first.
            InitExchangeList();
            // The same method groups are detached by UnLoadCommand and the finalizer. Removing a
            // newly built delegate works because delegates compare equal by target and method.
            ClientService.GetInstance().SpeedExerciseFieldNotify += new Action<RspExpireSerialQry, bool, bool>(SpeedExerciseFieldRecv);
            ClientService.GetInstance().RspQryHoldNotify += new Action<RspQryHold>(RspQryHoldRecv);
            ClientService.GetInstance().CodeInfoInitNotify += new Action<CodeInfoInit>(CodeInfoInitRecv);
            ClientService.GetInstance().RspExerciseOrderInsertFieldNotify += new Action<RspExerciseOrderInsertField>(SpeedRspExerciseOrderInsertFieldRecv);
            ClientService.GetInstance().RspExerciseOrderActionFieldNotify += new Action<RspExerciseOrderActionField>(SpeedRspExerciseOrderActionFieldRecv);
            // LoadHoldList refreshes AllHold and HoldList and asks for up to 1000 exercise orders.
            // RspRightHold then builds the exercise and combination rows from the same account's
            // holds.
            LoadHoldList();
            RspRightHold();
            // SetContract also subscribes quotes for the underlying of every hold across all
            // selectable accounts. The next statement attaches the handler that re-classes rows on
            // those pushes.
            SetContract();
            HqSubscriber.QuotePushReceived += OnQuotePushReceived;
            viewsource = CollectionViewSource.GetDefaultView(ExerHoldList);
            FilterExerHoldByName();
            IsAfterExShift = false;
            // Registers for UserSwitch messages, which arrive in MsgHandle.
            UcfContext.EventAggregator.Subscribe(this, null);
        }

        /// <summary>
        /// Detaches the same handlers as UnLoadCommand and also unsubscribes from the event
        /// aggregator.
        /// </summary>
        ~ExerciseModel()
        {
            ClientService.GetInstance().SpeedExerciseFieldNotify -= new Action<RspExpireSerialQry, bool, bool>(SpeedExerciseFieldRecv);
            ClientService.GetInstance().RspQryHoldNotify -= new Action<RspQryHold>(RspQryHoldRecv);
            ClientService.GetInstance().CodeInfoInitNotify -= new Action<CodeInfoInit>(CodeInfoInitRecv);
            ClientService.GetInstance().RspExerciseOrderInsertFieldNotify -= new Action<RspExerciseOrderInsertField>(SpeedRspExerciseOrderInsertFieldRecv);
            ClientService.GetInstance().RspExerciseOrderActionFieldNotify -= new Action<RspExerciseOrderActionField>(SpeedRspExerciseOrderActionFieldRecv);
            HqSubscriber.QuotePushReceived -= OnQuotePushReceived;
            UcfContext.EventAggregator.Unsubscribe(this);
        }

        //买卖方向
        private List<OpenCloseDir> _dirs;
        public List<OpenCloseDir> Dirs
        {
            get { return _dirs; }
            set { _dirs = value; OnPropertyChanged("Dirs"); }
        }
        /// <summary>
        /// The selected direction. SetMaxAmount and BatchSubmit branch on its Direction code, and
        /// OpenButtonCheck, BindUserBase and HoldItemSelectionChanged move it.
        /// </summary>
        public OpenCloseDir OcDir
        {
            get { return GetValue(() => OcDir); }
            set { SetValue(() => OcDir, value); }
        }
        /// <summary>
        /// Whether the direction choice is editable. It is turned on for accounts that are not
        /// overseas, for an empty selection, and when every checked hold is on an exchange that
        /// IsSupportCloseToday accepts. The same methods turn it off in the other cases.
        /// </summary>
        public bool OCIsEnable
        {
            get { return GetValue(() => OCIsEnable); }
            set { SetValue(() => OCIsEnable, value); }
        }
        public ObservableCollection<Exchange> ExchangeList
        {
            get { return GetValue(() => ExchangeList); }
            set { SetValue(() => ExchangeList, value); }
        }
        /// <summary>
        /// The selected exchange filter. Its ExchangeID is compared with Util.ExchangeIdToServer of
        /// each hold, and an entry whose ID is the "all" resource string admits every exchange.
        /// </summary>
        public Exchange Exch
        {
            get { return GetValue(() => Exch); }
            set { SetValue(() => Exch, value); }
        }
        private Visibility _cvisibility;
        public Visibility ComboVisibility
        {
            get { return _cvisibility; }
            set { if (_cvisibility != value) { _cvisibility = value; OnPropertyChanged("ComboVisibility"); } }
        }
        private Visibility _fvisibility;
        /// <summary>
        /// FutuVisi and SoptVisi are set as a pair by UpdateVisibilityByBusiType, one Visible and
        /// the other Hidden.
        /// </summary>
        public Visibility FutuVisi
        {
            get { return _fvisibility; }
            set { if (_fvisibility != value) { _fvisibility = value; OnPropertyChanged("FutuVisi"); } }
        }
        private Visibility _svisibility;
        public Visibility SoptVisi
        {
            get { return _svisibility; }
            set { if (_svisibility != value) { _svisibility = value; OnPropertyChanged("SoptVisi"); } }
        }
        private Visibility _abandonVisibility;
        /// <summary>
        /// UpdateAbandonVisibility sets this to Visible with an exercise width of 70 for Cn
        /// accounts, and to Collapsed with 140 otherwise.
        /// </summary>
        public Visibility AbandonVisibility
        {
            get { return _abandonVisibility; }
            set { _abandonVisibility = value; OnPropertyChanged("AbandonVisibility"); }
        }
        private int _exerciseWidth;
        public int ExerciseWidth
        {
            get { return _exerciseWidth; }
            set { _exerciseWidth = value; OnPropertyChanged("ExerciseWidth"); }
        }
        /// <summary>
        /// These three views stay null until Loaded runs. The Refresh calls on them use ?. and do
        /// nothing before the view has loaded.
        /// </summary>
        private ICollectionView insertView;
        private ICollectionView holdView;
        private ICollectionView combHoldView;
        /// <summary>
        /// Called by the view after load. insertView and holdView are the same default views that
        /// the constructor stored in viewsourceInsert and viewsource.
        /// </summary>
        public void Loaded()
        {
            insertView = CollectionViewSource.GetDefaultView(InsertList);
            holdView = CollectionViewSource.GetDefaultView(ExerHoldList);
            combHoldView = CollectionViewSource.GetDefaultView(CombExerHoldList);
        }

        private bool _isCheckedIn;
        /// <summary>
        /// IsCheckedIn and IsCheckedOut filter rows by InValue in FilterExerHoldByName, and they
        /// narrow the selection again inside ReqInsert.
        /// </summary>
        public bool IsCheckedIn
        {
            get { return _isCheckedIn; }
            set { _isCheckedIn = value; OnPropertyChanged("IsCheckedIn"); }
        }
        private bool _isCheckedOut;
        public bool IsCheckedOut
        {
            get { return _isCheckedOut; }
            set { _isCheckedOut = value; OnPropertyChanged("IsCheckedOut"); }
        }
        private bool _isAfterExShift;
        /// <summary>
        /// When true, every exercise request carries AutoDropFlag '1', otherwise '0'. It starts
        /// false.
        /// </summary>
        public bool IsAfterExShift
        {
            get { return _isAfterExShift; }
            set { if (_isAfterExShift != value) { _isAfterExShift = value; OnPropertyChanged("IsAfterExShift"); } }
        }

        bool _allchecked;
        /// <summary>
        /// 行权全选
        /// </summary>
        public bool AllChecked
        {
            get { return _allchecked; }
            set { _allchecked = value; OnPropertyChanged("AllChecked"); }
        }
        bool _comboallchecked;
        /// <summary>
        /// 组合行权全选
        /// </summary>
        public bool ComboAllChecked
        {
            get { return _comboallchecked; }
            set { _comboallchecked = value; OnPropertyChanged("ComboAllChecked"); }
        }
        /// <summary>
        /// 行权持仓列表
        /// </summary>
        public ObservableCollection<ExerciseHold> ExerHoldList
        {
            get { return GetValue(() => ExerHoldList); }
            set { SetValue(() => ExerHoldList, value); }
        }
        /// <summary>
        /// 看涨
        /// </summary>
        public ObservableCollection<ExerciseHold> CallExerHoldList
        {
            get { return GetValue(() => CallExerHoldList); }
            set { SetValue(() => CallExerHoldList, value); }
        }
        /// <summary>
        /// 看跌
        /// </summary>
        public ObservableCollection<ExerciseHold> PutExerHoldList
        {
            get { return GetValue(() => PutExerHoldList); }
            set { SetValue(() => PutExerHoldList, value); }
        }
        /// <summary>
        /// 行权持仓选择
        /// </summary>
        public ExerciseHold ExerHold
        {
            get { return GetValue(() => ExerHold); }
            set { SetValue(() => ExerHold, value); }
        }
        /// <summary>
        /// 组合行权列表
        /// </summary>
        public ObservableCollection<CombExerciseHold> CombExerHoldList
        {
            get { return GetValue(() => CombExerHoldList); }
            set { SetValue(() => CombExerHoldList, value); }
        }
        /// <summary>
        /// 组合行权持仓选择
        /// </summary>
        public CombExerciseHold CombExerHold
        {
            get { return GetValue(() => CombExerHold); }
            set { SetValue(() => CombExerHold, value); }
        }
        /// <summary>
        /// 期权行权
        /// </summary>
        public ICommand OptExe
        {
            get
            {
                // A new command object is built on every get. The RspQryHold parameter is ignored,
                // and ReqInsert reads the selection from the model instead.
                return new RelayCommand<RspQryHold>(p =>
                {
                    UserOperateInfoService.GetInstance().AddOperateRecord("ExerciseAction");
                    // Passes '1' for exercise. OptDrop passes '0', which ReqInsert uses for the
                    // abandon wording and to skip some exchange types.
                    ReqInsert('1');
                });
            }
        }
        /// <summary>
        /// 合约放弃
        /// </summary>
        public ICommand OptDrop
        {
            get
            {
                return new RelayCommand<RspQryHold>(p =>
                {
                    UserOperateInfoService.GetInstance().AddOperateRecord("AbandonAction");
                    ReqInsert('0');
                });
            }
        }


        /// <summary>
        /// Builds one ReqExecOrderInsert and reuses it for every request, overwriting its fields
        /// per row. On tab 0 it sends single-leg requests for checked ExerHoldList rows; on other
        /// tabs it sends one request per checked combination row. VActualNum is used only when
        /// exactly one row is selected. A missing or non-positive value then stops with a prompt,
        /// except for a single-leg row of exchange type "&amp;&amp;" or "44".
        /// </summary>
        private void ReqInsert(char exType)
        {
            int ret;
            int applyAmout = 0;
            // ret stays 0 when VActualNum is not a number, and ra records whether parsing
            // succeeded.
            bool ra = int.TryParse(VActualNum, out ret);
            var exeRequest = new ReqExecOrderInsert();
            exeRequest.ApplyFlag = exType;
            if (TabIndex == 0)
            {
                // Unchecked rows never get a request. The in and out checkboxes then narrow this
                // list by InValue, and with neither box ticked every checked row stays.
                var exerSelectList = ExerHoldList.Where(p => p.Checked).ToList();
                //选择的时候可以显示可行权和不可行权的合约，但是点行权时，需要进行一个判断
                if (IsCheckedIn && !IsCheckedOut)
                    exerSelectList = exerSelectList.Where(p => p.InValue == '1').ToList();
                else if (!IsCheckedIn && IsCheckedOut)
                    exerSelectList = exerSelectList.Where(p => p.InValue == '0').ToList();
                else if (IsCheckedIn && IsCheckedOut)
                    exerSelectList = exerSelectList.Where(p => (p.InValue == '1') || (p.InValue == '0')).ToList();
                var exerNotSupport = exerSelectList.Where(p => p.ExchangeType != "&&" && p.ExchangeType != "44").ToList();
                // applyAmout counts the selected rows, not lots. A count of 1 switches to the
                // typed quantity below, and 0 ends with a prompt naming the action.
                applyAmout = exerSelectList.Count;
                if (applyAmout == 0)
                {
                    HsMessageBox.Show("您当前没有选定任何要" + (exType == '0' ? "放弃" : "行权") + "的合约！",
                                    ResourceUtility.LoadString("String_Prompt"), MessageBoxButton.OK);
                    return;
                }
                if (ra && 0 < ret) { }
                else if (applyAmout == 1 && exerNotSupport.Count > 0)
                {
                    HsMessageBox.Show(ResourceUtility.LoadString("String_EnableAmountZero") + ",如果需要指定数量行权请修改行权数量文本框");
                    return;
                }
                // Rows whose InValue is '0' are listed in a Yes/No prompt, and answering No drops
                // only those rows. For example, three checked rows of which one has InValue '0'
                // leave two rows to send after No.
                var exerInValue = exerSelectList.Where(p => p.InValue == '0').ToList();
                string askInfo = ResourceUtility.LoadString("String_ContinueExeQuery");
                string alert = ResourceUtility.LoadString("String_Cancel");
                string after = ResourceUtility.LoadString("String_ContinueExeQuery2");
                var sb = new StringBuilder();
                sb.Append(ResourceUtility.LoadString("String_ExeQuery"));

                sb.Append("?\r\n");
                foreach (var inValueExe in exerInValue)
                {
                    sb.Append(askInfo);
                    sb.Append("<は");
                    sb.Append(inValueExe.EntrustCode);
                    sb.Append(">");
                    sb.Append(alert);
                    sb.Append("<は");
                    sb.Append(inValueExe.CodeName);
                    sb.Append(">、");
                }
                sb.Append(after);
                var exerSelect = exerSelectList.ToList();
                if (exerInValue.Count > 0 && MessageBoxResult.No == HsMessageBox.Show(sb.ToString(), ResourceUtility.LoadString("String_Note"), MessageBoxButton.YesNo))
                {
                    exerSelect = exerSelectList.Except(exerInValue).ToList();
                }
                // If answering No removed every row, nothing is sent.
                if (exerSelect.Count == 0) return;
                foreach (var exerPosition in exerSelect)
                {
                    // Abandon requests skip rows of exchange type "&&" or "44"; exercise requests
                    // still send them.
                    if (exType == '0' && (exerPosition.ExchangeType == "&&" || exerPosition.ExchangeType == "44"))
                        continue;
                    exeRequest.ExchangeType = exerPosition.ExchangeType;
                    exeRequest.Code = exerPosition.EntrustCode;
                    // With one selected row, the typed quantity is sent and must not exceed
                    // EnableAmount. Typing 12 against an EnableAmount of 10 shows the too-much
                    // message and returns before any request. With several rows, each row sends
                    // its whole EnableAmount and rows below 1 are skipped.
                    if (applyAmout == 1)
                    {
                        exeRequest.ApplyAmount = ret;
                        if (exerPosition.EnableAmount < ret)
                        {
                            string mes = ResourceUtility.LoadString("String_ApplyAmountTooMuch");
                            HsMessageBox.Show(PBoxContext.MainWindow, string.Format(mes, ret, exerPosition.EnableAmount));
                            return;
                        }
                    }
                    else
                    {
                        //默认行权数量
                        if (exerPosition.EnableAmount < 1)
                            continue;

                        exeRequest.ApplyAmount = exerPosition.EnableAmount;
                    }

                    // Exchanges that IsSupportCloseToday rejects always use direction '2'. The
                    // others take OcDir's code, which BatchSubmit may then split.
                    if (!ExchangeConvert.IsSupportCloseToday(exeRequest.ExchangeType))
                    {
                        exeRequest.FuturesDirection = '2';
                    }
                    else
                    {
                        exeRequest.FuturesDirection = OcDir.Direction;
                    }
                    // A fresh RequestID is read from Scaler for each row, and the other reused
                    // fields are rewritten here before sending.
                    exeRequest.RequestID = PublicDataService.GetInstance().Scaler.RequestID;
                    exeRequest.HedgeType = exerPosition.HedgeType;
                    if (this.IsAfterExShift)
                        exeRequest.AutoDropFlag = '1';
                    else
                        exeRequest.AutoDropFlag = '0';
                    // Rows on close-today exchanges go through BatchSubmit, which may send two
                    // requests. The rest send once, and LogResult records the outcome by return
                    // code.
                    if (ExchangeConvert.IsSupportCloseToday(exerPosition.ExchangeType))
                    {
                        BatchSubmit(exerPosition, exeRequest);
                    }
                    else
                    {
                        int ret3 = ClientService.GetInstance().ReqExerciseOrderInsert(exeRequest, BindUserBase);
                        LogResult(exeRequest, ret3, exeRequest.ApplyFlag);
                    }
                }
                if (exerSelect.Count > 1)
                {
                    if (!exerSelect.Any(p => p.EnableAmount > 1))
                    {
                        HsMessageBox.Show("本次有截止日买卖方向只能在下一个行权月勾选", ResourceUtility.LoadString("String_Note"), MessageBoxButton.OK);
                        return;
                    }
                }
            }
            else 
            {
                // 组合行权
                foreach (var combSelectList in CombExerHoldList)
                {
                    // Counts the checked combination rows. As on tab 0, exactly one checked row
                    // makes the typed quantity required.
                    if (combSelectList.Checked)
                        applyAmout += 1;
                }
                if (ra && 0 < ret) { }
                else if (applyAmout == 1)
                {
                    HsMessageBox.Show(ResourceUtility.LoadString("String_EnableAmountZero") + ",如果需要指定数量行权请修改行权数量文本框");
                    return;
                }
                foreach (var combSelectList in CombExerHoldList)
                {
                    // Rows with a NetAmount of 0 or less are skipped. The two leg codes are joined
                    // with '&', so legs A and B are sent as "A&B".
                    if (combSelectList.Checked && combSelectList.NetAmount > 0)
                    {
                        exeRequest.ExchangeType = combSelectList.ExchangeType;
                        exeRequest.Code = combSelectList.EntrustCode1 + "&" + combSelectList.EntrustCode2;
                        // With one checked row, the typed quantity is capped by NetAmount: typing
                        // 5 against a NetAmount of 3 sends 3. With several rows, each row sends
                        // its full NetAmount.
                        if (applyAmout == 1)
                        {
                            exeRequest.ApplyAmount = ret;
                            if (combSelectList.NetAmount < ret)
                            {
                                exeRequest.ApplyAmount = combSelectList.NetAmount;
                            }
                        }
                        else
                        {
                            exeRequest.ApplyAmount = combSelectList.NetAmount;
                        }
                        exeRequest.RequestID = PublicDataService.GetInstance().Scaler.RequestID;
                        if (this.IsAfterExShift)
                            exeRequest.AutoDropFlag = '1';
                        else
                            exeRequest.AutoDropFlag = '0';
                        // A zero return code means success. The log line matches LogResult's
                        // format and uses exType for the exercise type.
                        if (ClientService.GetInstance().ReqExerciseOrderInsert(exeRequest, BindUserBase) == 0)
                        {
                            NLogger.LogBusiBasic(string.Format(ResourceUtility.LoadString("String_OrderTag1"),
                ResourceUtility.LoadString("String_No"), //序号
                    ResourceUtility.LoadString("String_Code"),
                    exeRequest.Code,
                    ResourceUtility.LoadString("String_Lots"), //手数
                     exeRequest.ApplyAmount,
                     ResourceUtility.LoadString("String_DirectionTitle"), EntrustConverter.GetKp(exeRequest.FuturesDirection),
                          ResourceUtility.LoadString("Trade_Hedge"), EntrustConverter.GetHedge(exeRequest.HedgeType),
                     ResourceUtility.LoadString("String_Type"), EntrustConverter.GetExerciseType(exType)), "");
                        }
                        else
                        {
                            NLogger.LogBusiError("ExerciseModel->" + ResourceUtility.LoadString("Trade_Order") + ResourceUtility.LoadString("String_Failure") + ":" + ResourceUtility.LoadString("String_Code") + ":" + exeRequest.Code, "");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 批量提交行权
        /// </summary>
        /// <param name="exerPosition"></param>
        /// <param name="exeRequest"></param>
        /// <returns></returns>
        private int BatchSubmit(ExerciseHold exerPosition, ReqExecOrderInsert exeRequest)
        {
            // Splits a close-today row's quantity between two pools: RealEnableAmount feeds
            // direction '4', and EnableAmount minus RealEnableAmount feeds direction '2'. It
            // returns 0 when a single-direction choice finds its pool empty and 1 otherwise,
            // whether or not the requests succeeded.
            int remainingAmount = 0;
            int retInsert = 0;
            int realEnableAmount = exerPosition.RealEnableAmount;
            int applyAmount = exeRequest.ApplyAmount;
            int enableAmount = exerPosition.EnableAmount;
            int kPenableAmount = exerPosition.EnableAmount - exerPosition.RealEnableAmount;
            // Direction '5' fills the '4' pool first and sends the rest as '2'. Example: an apply
            // of 10 with RealEnableAmount 6 and EnableAmount 15 sends 6 as '4', then the remaining
            // 4 as '2'. An apply of 5 sends a single request of 5 as '4'.
            if (OcDir.Direction == '5')
            {
                //如果输入数量比截止日大
                if (applyAmount > realEnableAmount)
                {
                    exeRequest.ApplyAmount = realEnableAmount;
                    exeRequest.FuturesDirection = '4';
                    retInsert = ClientService.GetInstance().ReqExerciseOrderInsert(exeRequest, BindUserBase);
                    LogResult(exeRequest, retInsert, exeRequest.ApplyFlag);
                    remainingAmount = applyAmount - realEnableAmount;
                }
                else
                {
                    remainingAmount = 0;
                    exeRequest.FuturesDirection = '4';
                    retInsert = ClientService.GetInstance().ReqExerciseOrderInsert(exeRequest, BindUserBase);
                    LogResult(exeRequest, retInsert, exeRequest.ApplyFlag);
                }
                // The second request needs both a non-empty '2' pool and a remainder. When the
                // apply exceeds RealEnableAmount but EnableAmount equals RealEnableAmount, the
                // remainder is not sent.
                if (enableAmount - realEnableAmount > 0 && remainingAmount > 0)
                {
                    exeRequest.ApplyAmount = remainingAmount;
                    exeRequest.FuturesDirection = '2';
                    retInsert = ClientService.GetInstance().ReqExerciseOrderInsert(exeRequest, BindUserBase);
                    LogResult(exeRequest, retInsert, exeRequest.ApplyFlag);
                }
            }
            else
            {
                if (OcDir.Direction == '4')
                {
                    // A single direction sends the smaller of the apply and its pool. An apply of
                    // 10 with RealEnableAmount 6 sends 6, and an empty pool returns before any
                    // request is made.
                    exeRequest.ApplyAmount = Math.Min(applyAmount, realEnableAmount);
                    exeRequest.FuturesDirection = '4';
                    if (realEnableAmount == 0) return 0;
                }
                else if (OcDir.Direction == '2')
                {
                    // Direction '2' uses kPenableAmount, the part of EnableAmount not counted in
                    // RealEnableAmount. EnableAmount 15 and RealEnableAmount 6 cap the request at
                    // 9.
                    exeRequest.ApplyAmount = Math.Min(applyAmount, kPenableAmount);
                    exeRequest.FuturesDirection = '2';
                    if (kPenableAmount == 0) return 0;
                }
                retInsert = ClientService.GetInstance().ReqExerciseOrderInsert(exeRequest, BindUserBase);
                LogResult(exeRequest, retInsert, exeRequest.ApplyFlag);
            }

            return 1;
        }
        /// <summary>
        /// 增加行权操作日志
        /// </summary>
        /// <param name="request"></param>
        /// <param name="result"></param>
        /// <param name="applyFlag"></param>
        private void LogResult(ReqExecOrderInsert request, int result, char applyFlag)
        {
            // Zero means the send succeeded and is logged as a business record with code, lots,
            // direction, hedge and exercise type. Any other code logs an error naming only the
            // contract code.
            if (result == 0)
            {
                NLogger.LogBusiBasic(string.Format(ResourceUtility.LoadString("String_OrderTag1"),
                                       ResourceUtility.LoadString("String_No"), //序号
                                       ResourceUtility.LoadString("String_Code"),
                                       request.Code,
                                       ResourceUtility.LoadString("String_Lots"), //手数
                                       request.ApplyAmount,
                                       ResourceUtility.LoadString("String_DirectionTitle"), EntrustConverter.GetKp(request.FuturesDirection),
                                       ResourceUtility.LoadString("Trade_Hedge"), EntrustConverter.GetHedge(request.HedgeType),
                                       ResourceUtility.LoadString("String_Type"), EntrustConverter.GetExerciseType(applyFlag)), "");
            }
            else
            {
                NLogger.LogBusiError("ExerciseModel->" + ResourceUtility.LoadString("Trade_Order") + ResourceUtility.LoadString("String_Failure") + ":" + ResourceUtility.LoadString("String_Code") + ":" + request.Code, "");
            }
        }

        private char tradingModel = '0';
        public char TradeModel
        {
            get { return tradingModel; }
            set
            {
                tradingModel = value;
                OnPropertyChanged("TradeModel");
            }
        }
        /// <summary>
        /// 全部撤销
        /// </summary>
        public ICommand CancelAllCommand
        {
            get
            {
                // HasCancelAccount runs once before the loop, so an unusable account gives one
                // prompt and sends no requests.
                return new RelayCommand(() =>
                {
                    if (!HasCancelAccount())
                    {
                        return;
                    }
                    foreach (var item in InsertList)
                    {
                        if (!IsCurrentAccountRecord(item))
                            continue;
                        // Only statuses '0', '2' and 'D' are sent for cancellation. The loop asks
                        // for no confirmation and sends only the bound account's orders.
                        if (item.OrderStatus == '0'
                        || item.OrderStatus == '2'
                        || item.OrderStatus == 'D')
                        {
                            // The cancel request copies the order's exchange, broker order ID,
                            // system ID, reference and session from the InsertList record. Only a
                            // zero return code is logged.
                            var exerciseActionReq = new ReqExerciseOrderActionField();
                            exerciseActionReq.ExchangeType = item.ExchangeID;
                            exerciseActionReq.RequestID = PublicDataService.GetInstance().Scaler.RequestID;
                            exerciseActionReq.BrokerOrderID = item.BrokerOrderID;
                            exerciseActionReq.ExerciseOrderSysID = item.ExerciseOrderSysID;
                            exerciseActionReq.ExerciseReference = item.ExerciseRef;
                            exerciseActionReq.SessionNo = item.SessionID;
                            var ret = ClientService.GetInstance().ReqExerciseOrderAction(exerciseActionReq, BindUserBase);
                            if (ret == 0)
                            {
                                NLogger.LogBusiInfo(string.Format(ResourceUtility.LoadString("String_ExerciseTag6"), ResourceUtility.LoadString("String_Exercise"), ResourceUtility.LoadString("Trade_WithdrawalorderNo"), item.BrokerOrderID), "");
                            }
                        }
                    }
                });
            }
        }
        /// <summary>
        /// 刷新
        /// </summary>
        public ICommand RefreshCommand
        {
            get
            {
                // Reloads HoldList and the exercise-order query, then rebuilds the exercise and
                // combination rows.
                return new RelayCommand(
                    () =>
                    {
                        LoadHoldList();
                        RspRightHold();
                    });
            }
        }
        /// <summary>
        /// 刷新 
        /// </summary>
        public ICommand RefreshInsertListCommand
        {
            get
            {
                return new RelayCommand(
                    () =>
                    {
                        // Queries up to 1000 exercise orders for the bound account. Replies arrive
                        // through SpeedExerciseFieldRecv and merge into InsertCache.
                        var exeRequest = new ReqExpireSerialQry { RequestNum = 1000 };
                        ClientService.GetInstance().QryExercise(exeRequest, BindUserBase);
                    });
            }
        }

        //关闭此页
        public ICommand UnLoadCommand
        {
            get
            {
                // Detaches the ClientService and quote handlers so the closed page stops receiving
                // updates. Unlike the finalizer, it leaves the UserSwitch subscription in place.
                return new RelayCommand(() =>
                {
                    ClientService.GetInstance().SpeedExerciseFieldNotify -= new Action<RspExpireSerialQry, bool, bool>(SpeedExerciseFieldRecv);
                    ClientService.GetInstance().RspQryHoldNotify -= new Action<RspQryHold>(RspQryHoldRecv);
                    ClientService.GetInstance().CodeInfoInitNotify -= new Action<CodeInfoInit>(CodeInfoInitRecv);
                    ClientService.GetInstance().RspExerciseOrderInsertFieldNotify -= new Action<RspExerciseOrderInsertField>(SpeedRspExerciseOrderInsertFieldRecv);
                    ClientService.GetInstance().RspExerciseOrderActionFieldNotify -= new Action<RspExerciseOrderActionField>(SpeedRspExerciseOrderActionFieldRecv);
                    HqSubscriber.QuotePushReceived -= OnQuotePushReceived;
                });
            }
        }

        public ICommand CheckedCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // When operType is "0", only rows with InValue '1' are ticked; "1" ticks only
                    // rows with InValue '0'; any other value ticks every row. OpenButtonCheck then
                    // resets direction and quantity for the new selection.
                    foreach (var hold in this.ExerHoldList)
                    {
                        switch (operType)
                        {
                            case "0":
                                {
                                    if (hold.InValue != '1') continue; hold.Checked = true;
                                    break;
                                }
                            case "1":
                                {
                                    if (hold.InValue != '0') continue; hold.Checked = true;
                                    break;
                                }
                            default:
                                {
                                    hold.Checked = true; break;
                                }
                        }
                    }
                    OpenButtonCheck();
                });
            }
        }
        public ICommand UnCheckedCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Unticks rows using the same operType rules as CheckedCommand.
                    foreach (var hold in this.ExerHoldList)
                    {
                        switch (operType)
                        {
                            case "0":
                                {
                                    if (hold.InValue != '1') continue; hold.Checked = false;
                                    break;
                                }
                            case "1":
                                {
                                    if (hold.InValue != '0') continue; hold.Checked = false;
                                    break;
                                }
                            default:
                                {
                                    hold.Checked = false; break;
                                }
                        }
                    }
                });
            }
        }

        /// <summary>
        /// 全选组合行权
        /// </summary>
        public ICommand CombCheckedCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Ticks every combination row and leaves the amount fields as they are.
                    foreach (var hold in this.CombExerHoldList)
                    {
                        hold.Checked = true;
                    }
                });
            }
        }

        public ICommand CombUnCheckedCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    foreach (var hold in this.CombExerHoldList)
                    {
                        hold.Checked = false;
                    }
                });
            }
        }


        public ICommand ClickCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Runs after a checkbox click so that direction and quantity follow the new
                    // selection.
                    OpenButtonCheck();
                });
            }
        }
        /// <summary>
        /// Re-derives direction and quantity from the ticked rows. Any ticked close-today row
        /// selects direction '5', which is editable only when all ticked rows are close-today; with
        /// none, '2' is selected and locked. Then no ticks clear the selection and quantity, one
        /// tick selects that row and recomputes its maximum under the new direction, and several
        /// ticks clear the single selection.
        /// </summary>
        void OpenButtonCheck()
        {
            // LazyCheckList is a deferred query, so each Count call re-runs it over the current
            // ticks.
            IEnumerable<ExerciseHold> LazyCheckList = ExerHoldList.Where(c => c.Checked);
            int CheckCount = LazyCheckList.Count();
            int CountToday = LazyCheckList.Count(x => ExchangeConvert.IsSupportCloseToday(x.ExchangeType));// 有今日的
            if (CountToday > 0)//// 有今日
            {
                OcDir = Dirs.FirstOrDefault(p => p.Direction == '5');
                if (CountToday == CheckCount)// 全部是今日
                {
                    OCIsEnable = true;
                }
                else
                {
                    OCIsEnable = false;
                }
            }
            else//// 没有今日
            {
                OCIsEnable = false;
                OcDir = Dirs.FirstOrDefault(p => p.Direction == '2');
            }
            // OcDir is set above before SetMaxAmount runs, because the maximum depends on the
            // direction.
            if (CheckCount == 0)// 没有选中
            {
                // An empty selection re-enables the direction choice, and SetMaxAmount(-1) blanks
                // MaxAmount.
                OCIsEnable = true;
                SelectedCode = null;
                VCode = null;
                VActualNum = "0";
                SetMaxAmount(-1, true);
            }
            else if (CheckCount == 1)// 单选一个
            {
                SelectedCode = ExerHoldList.FirstOrDefault(p => p.Checked);
                VCode = SelectedCode.EntrustCode;
                SetMaxAmount(0, true);
            }
            else// 多选
            {
                VCode = null;
                SelectedCode = null;
                VActualNum = "" + 8;
                SetMaxAmount(-1, true);
            }
        }
        public ICommand ComboClickCommand
        {
            get
            {
                // With exactly one ticked combination row, it looks up both legs in ExerHoldList
                // by exchange and code, then shows and pre-fills that row's EnableAmount. Any
                // other count clears both legs and sets the quantity to "0". A leg that is not in
                // ExerHoldList leaves SelectedFirst or SelectedSecond null.
                return new RelayCommand(() =>
                {
                    IEnumerable<CombExerciseHold> CombOptCheckList = CombExerHoldList.Where(c => c.Checked);
                    int CheckCount = CombOptCheckList.Count();
                    if (CheckCount == 1)
                    {
                        CombExerciseHold checkItem = CombOptCheckList.FirstOrDefault();
                        SelectedFirst = ExerHoldList.FirstOrDefault(x => x.ExchangeType == checkItem.ExchangeType && x.EntrustCode == checkItem.EntrustCode1);
                        SelectedSecond = ExerHoldList.FirstOrDefault(x => x.ExchangeType == checkItem.ExchangeType && x.EntrustCode == checkItem.EntrustCode2);
                        MaxAmount = string.Format("{0}{1}", ResourceUtility.LoadString("String_CanExerriseSum2"), checkItem.EnableAmount);
                        VActualNum = string.Format("{0}", checkItem.EnableAmount);
                    }
                    else
                    {
                        SelectedFirst = null;
                        SelectedSecond = null;
                        MaxAmount = ResourceUtility.LoadString("String_CanExerriseSum1");
                        VActualNum = "0";
                    }
                });
            }
        }
        /// <summary>
        /// A flag of -1 blanks MaxAmount; any other flag computes the maximum for SelectedCode from
        /// OcDir. Without a quote for SelectedCode nothing changes, and a null SelectedCode only
        /// resets VActualNum to "0".
        /// </summary>
        public void SetMaxAmount(int flag, bool updateVActualNum = true)
        {
            if (flag == -1)
                MaxAmount = "";
            else if (SelectedCode != null)
            {
                RspQryHQSnapshot QuotationInfo = PublicDataService.GetInstance().GetLastHQ(SelectedCode.EntrustCode, SelectedCode.ExchangeType);
                if (QuotationInfo != null)
                {
                    string ActualNum = "";
                    // The maximum mirrors BatchSubmit's pools. With EnableAmount 10 and
                    // RealEnableAmount 6 on a close-today exchange, '2' gives 4, '4' gives 6 and
                    // '5' gives 10; on other exchanges, '2' gives 10.
                    if (this.OcDir.Direction == '2')
                    {
                        if (ExchangeConvert.IsSupportCloseToday(QuotationInfo.ExchangeType))
                            ActualNum = (SelectedCode.EnableAmount - SelectedCode.RealEnableAmount).ToString();
                        else
                            ActualNum = (SelectedCode.EnableAmount).ToString();
                    }
                    else if (this.OcDir.Direction == '4')
                        ActualNum = (SelectedCode.RealEnableAmount).ToString();
                    else if (this.OcDir.Direction == '5')
                        ActualNum = (SelectedCode.EnableAmount).ToString();
                    // Applied through the Dispatcher. Passing updateVActualNum as false refreshes
                    // only the label, which RspQryHoldRecv relies on so that a typed quantity
                    // survives a hold update.
                    InvokeOnUI(() =>
                    {
                        if (updateVActualNum)
                        {
                            VActualNum = ActualNum;
                        }
                        MaxAmount = ResourceUtility.LoadString("String_CanExerriseSum") + ActualNum;
                    });
                }
            }
            else
                InvokeOnUI(() => VActualNum = "0");
        }
        /// <summary>
        /// Shows a combination row's EnableAmount as the maximum and, optionally, as the quantity.
        /// It runs on the calling thread. A null row only resets the quantity to "0" and leaves
        /// MaxAmount as it was.
        /// </summary>
        public void SetCombMaxAmount(CombExerciseHold code, bool updateVActualNum = true)
        {
            if (code != null)
            {
                string ActualNum = "";
                ActualNum = code.EnableAmount.ToString();
                if (updateVActualNum)
                {
                    VActualNum = ActualNum;
                }
                MaxAmount = ResourceUtility.LoadString("String_CanExerriseSum") + ActualNum;
            }
            else
                VActualNum = "0";
        }

        /// <summary>
        /// 得到行权持仓
        /// </summary>
        private void RspRightHold()
        {
            // Starts from an empty state: both select-all flags are off, and the single-leg, call
            // and put lists are cleared before AllHold is reloaded. If no exchange is selected, it
            // stops here with those lists empty and CombExerHoldList unchanged.
            AllChecked = ComboAllChecked = false;
            ExerHoldList.Clear();
            CallExerHoldList.Clear();
            PutExerHoldList.Clear();
            AllHold.Clear();
            AllHold = ClientService.GetInstance().GetHoldByUserBase(BindUserBase, BindUserBase.TraderID);
            if (Exch == null) return;
            lock (AllHold)
            {
                foreach (var hold in AllHold)
                {
                    // Keeps holds of the bound account on the selected exchange, or on any
                    // exchange when the "all" entry is selected. The type, side and date checks
                    // repeat those in GetExerciseHoldByRspHold.
                    if (hold.FundAccount == BindUserBase?.AccountID && (Exch.ExchangeID == Util.ExchangeIdToServer(hold.ExchangeType) || Exch.ExchangeID == ResourceUtility.LoadString("String_All")))
                    {
                        if (hold.ExchangeType != "&&" && hold.EntrustBs == '1')
                        {
                            var quotation = PublicDataService.GetInstance().GetLastHQ(hold.EntrustCode, hold.ExchangeType);
                            if (quotation != null && (quotation.ProductType == '7' || quotation.ProductType == '2'))
                            {
                                if (PBoxContext.TradeDate >= quotation.ExeBeginDate && PBoxContext.TradeDate <= quotation.ExeEndDate)
                                {
                                    ExerciseHold exerciseHoldPosition = GetExerciseHoldByRspHold(hold);
                                    // Rows with no net quantity are dropped. NetAmountBak and
                                    // EnableAmountBak are working copies that the pairing below
                                    // draws down, so NetAmount itself stays intact.
                                    if (exerciseHoldPosition != null && exerciseHoldPosition.NetAmount > 0)
                                    {
                                        exerciseHoldPosition.NetAmountBak = exerciseHoldPosition.NetAmount;
                                        exerciseHoldPosition.EnableAmountBak = exerciseHoldPosition.EnableAmount;
                                        ExerHoldList.Add(exerciseHoldPosition);
                                        // Option type 'C' goes to the call list and 'P' to the put
                                        // list. Rows with other codes stay only in ExerHoldList
                                        // and never enter an automatic pair.
                                        if (exerciseHoldPosition.OptionType == 'C')
                                        {
                                            CallExerHoldList.Add(exerciseHoldPosition);
                                        }
                                        if (exerciseHoldPosition.OptionType == 'P')
                                        {
                                            PutExerHoldList.Add(exerciseHoldPosition);
                                        }

                                    }
                                }
                            }
                        }
                    }
                }
            }
            CombExerHoldList.Clear();
            // Calls are sorted ascending and puts descending by exercise price, so each call meets
            // the highest-priced puts first.
            IOrderedEnumerable<ExerciseHold> CallExerHoldL = CallExerHoldList.OrderBy(r => r.ExercisePrice);//看涨上升
            IOrderedEnumerable<ExerciseHold> PutExerHoldL = PutExerHoldList.OrderByDescending(r => r.ExercisePrice);//看跌下降

            // Pairing is greedy. A call and a put form a row when they share an underlying and
            // contract unit, the call's price is below the put's, and both have quantity left. The
            // row gets the smaller NetAmountBak, which is then taken from both legs. Example: a
            // call at 2.8 with 10 and puts at 3.2 with 4 and 3.0 with 8 give rows of 4 and 6,
            // leaving the call at 0 and the 3.0 put at 2.
            foreach (var call in CallExerHoldL)
            {
                foreach (var put in PutExerHoldL)
                {
                    if (call.ExercisePrice < put.ExercisePrice && call.UnderlyingCode == put.UnderlyingCode && call.ContractUnit == put.ContractUnit && call.NetAmountBak > 0 && put.NetAmountBak > 0)
                    {
                        CombExerciseHold tmp = new CombExerciseHold();

                        tmp.ExchangeType = call.ExchangeType;
                        tmp.EntrustCode1 = call.EntrustCode;
                        tmp.CodeName1 = call.CodeName;
                        tmp.EntrustCode2 = put.EntrustCode;
                        tmp.CodeName2 = put.CodeName;
                        tmp.Checked = false;
                        tmp.NetAmount = call.NetAmountBak;
                        // EnableAmount takes the smaller of the two legs' EnableAmountBak values,
                        // which the loop does not draw down.
                        tmp.EnableAmount = call.EnableAmountBak;
                        if (put.NetAmountBak < call.NetAmountBak)
                        {
                            tmp.NetAmount = put.NetAmountBak;
                        }
                        if (put.EnableAmountBak < call.EnableAmountBak)
                        {
                            tmp.EnableAmount = put.EnableAmountBak;
                        }
                        CombExerHoldList.Add(tmp);

                        call.NetAmountBak = call.NetAmountBak - tmp.NetAmount;
                        put.NetAmountBak = put.NetAmountBak - tmp.NetAmount;
                    }
                }
            }
        }

        /// <summary>
        /// Returns null for a hold that has exchange type "&amp;&amp;", is not EntrustBs '1', has
        /// no quote, is not product type '7' or '2', or is outside its exercise dates. Otherwise it
        /// builds a row from the hold and its quote. NetAmount starts as HoldAmount, and InValue is
        /// derived from the underlying's price.
        /// </summary>
        private ExerciseHold GetExerciseHoldByRspHold(RspQryHold hold)
        {
            if (hold.ExchangeType == "&&")
            {
                return null;
            }
            if (hold.EntrustBs != '1')
            {
                return null;
            }
            var quotation = PublicDataService.GetInstance().GetLastHQ(hold.EntrustCode, hold.ExchangeType);
            if (quotation == null)
            {
                return null;
            }
            if (quotation.ProductType != '7' && quotation.ProductType != '2')
            {
                return null;
            }
            if (PBoxContext.TradeDate < quotation.ExeBeginDate || PBoxContext.TradeDate > quotation.ExeEndDate)
            {
                return null;
            }
            var exerciseHoldPosition = new ExerciseHold();
            exerciseHoldPosition.ExchangeType = hold.ExchangeType;
            exerciseHoldPosition.EntrustCode = hold.EntrustCode;
            exerciseHoldPosition.CodeName = hold.CodeName;
            exerciseHoldPosition.OptionType = quotation.OptionsType;
            exerciseHoldPosition.UnderlyingCode = quotation.UnderlyingCode;
            exerciseHoldPosition.ExercisePrice = quotation.ExePrice;
            exerciseHoldPosition.ContractUnit = quotation.ContractUnit;
            exerciseHoldPosition.Checked = false;
            exerciseHoldPosition.HoldAmount = hold.HoldAmount;
            exerciseHoldPosition.EnableAmount = hold.EnableAmount;
            exerciseHoldPosition.HedgeType = hold.Hedge;
            exerciseHoldPosition.FundAccount = hold.FundAccount;
            exerciseHoldPosition.NetAmount = hold.HoldAmount;
            exerciseHoldPosition.RealEnableAmount = hold.RealEnableAmount;
            // For product type '7', the hold's EnableAmount is reduced by the HoldAmount of every
            // EntrustBs '2' hold in the same code, and both NetAmount and EnableAmount take the
            // result. Example: an EnableAmount of 10 against such holds of 3 and 2 gives 5.
            if (quotation.ProductType == '7')
            {
                IEnumerable<RspQryHold> restOptionHoldList = ClientService.GetInstance().GetHoldByUserBase(BindUserBase, BindUserBase.TraderID).Where(p => p.EntrustCode == hold.EntrustCode && p.EntrustBs == '2');
                if (restOptionHoldList != null)
                {
                    exerciseHoldPosition.NetAmount = hold.EnableAmount - restOptionHoldList.Sum(x => x.HoldAmount);
                    exerciseHoldPosition.EnableAmount = exerciseHoldPosition.NetAmount;
                }
                else
                {
                    exerciseHoldPosition.NetAmount = hold.EnableAmount;
                    exerciseHoldPosition.EnableAmount = exerciseHoldPosition.NetAmount;
                }
            }
            // InValue stays '2' when the underlying has no quote or no positive price. Product
            // type '2' falls back to PrevSettlement when LastPx is not positive.
            exerciseHoldPosition.InValue = '2';
            var minRspQh = PublicDataService.GetInstance().GetLastHQ(exerciseHoldPosition.UnderlyingCode);
            double lastPrice = 0;
            if (minRspQh != null)
            {
                lastPrice = minRspQh.LastPx;
                if (quotation.ProductType == '2' && !(lastPrice > 0))
                {
                    lastPrice = minRspQh.PrevSettlement;
                }
            }
            // With a price, the put codes 'P' or '2' get '1' when the exercise price is above the
            // price, and calls get '1' when it is below; equality gives '3', and anything else
            // '0'. Example: a strike of 3.0 with a price of 2.8 gives '1' for a put and '0' for a
            // call.
            if (minRspQh != null && lastPrice > 0)
            {
                exerciseHoldPosition.InValue = '0';
                if (exerciseHoldPosition.OptionType == 'P' || exerciseHoldPosition.OptionType == '2')//看跌
                {
                    if (exerciseHoldPosition.ExercisePrice > lastPrice)
                    {
                        exerciseHoldPosition.InValue = '1';
                    }

                    else if (exerciseHoldPosition.ExercisePrice == lastPrice)
                    {
                        exerciseHoldPosition.InValue = '3';
                    }
                }
                else
                {
                    if (exerciseHoldPosition.ExercisePrice < lastPrice)
                    {
                        exerciseHoldPosition.InValue = '1';
                    }

                    else if (exerciseHoldPosition.ExercisePrice == lastPrice)
                    {
                        exerciseHoldPosition.InValue = '3';
                    }
                }
            }

            return exerciseHoldPosition;
        }

        /// <summary>
        /// Bound to SwitchkPCommand, so changing the direction recomputes the maximum and
        /// overwrites the quantity.
        /// </summary>
        private void RefreshMaxAmount()
        {
            SetMaxAmount(0, true);
        }

        /// <summary>
        /// Rebuilds HoldList, and on the combination tab also HoldList2, from the bound account's
        /// non-zero holds. Tab 0 keeps product types '7' and '2'; other tabs keep only '7' and
        /// mirror each row into HoldList2. Both branches require EntrustBs '1', an exchange type
        /// other than "&amp;&amp;" and today inside the exercise dates. They set PositionDirection
        /// to '1' for option types '1' or 'C' and to '2' otherwise.
        /// </summary>
        public void SetContract()
        {
            if (TabIndex == 0)
            {
                HoldList.Clear();
                HoldList2.Clear();

                AllHold.Clear();
                AllHold = ClientService.GetInstance().GetHoldByUserBase(BindUserBase, BindUserBase.TraderID);
                foreach (var hold in AllHold)
                {
                    if (hold.HoldAmount != 0 && hold.FundAccount == BindUserBase?.AccountID)
                    {
                        var quotation = PublicDataService.GetInstance().GetLastHQ(hold.EntrustCode, hold.ExchangeType);
                        if (quotation != null && (quotation.ProductType == '7' || quotation.ProductType == '2'))
                        {
                            if (quotation.ExchangeType != "&&" && hold.EntrustBs == '1')
                            {
                                hold.PositionDirection = '2';
                                if (quotation.OptionsType == '1' || quotation.OptionsType == 'C')
                                {
                                    hold.PositionDirection = '1';
                                }

                                if (PBoxContext.TradeDate >= quotation.ExeBeginDate && PBoxContext.TradeDate <= quotation.ExeEndDate)
                                {
                                    HoldList.Add(hold);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                HoldList.Clear();
                HoldList2.Clear();
                AllHold.Clear();
                AllHold = ClientService.GetInstance().GetHoldByUserBase(BindUserBase, BindUserBase.TraderID);
                foreach (var hold in AllHold)
                {
                    if (hold.HoldAmount != 0 && hold.FundAccount == BindUserBase?.AccountID)
                    {
                        var quotation = PublicDataService.GetInstance().GetLastHQ(hold.EntrustCode, hold.ExchangeType);
                        if (quotation != null && quotation.ExchangeType != "&&" && hold.EntrustBs == '1')
                        {
                            hold.PositionDirection = '2';
                            if (quotation.OptionsType == '1' || quotation.OptionsType == 'C')
                            {
                                hold.PositionDirection = '1';
                            }
                            if (quotation.ProductType == '7' && PBoxContext.TradeDate >= quotation.ExeBeginDate && PBoxContext.TradeDate <= quotation.ExeEndDate)
                            {
                                HoldList.Add(hold);
                                HoldList2.Add(hold); 
                            }
                        }
                    }
                }
            }

            // Subscribes HqSubscriber to the underlying of every hold of every selectable account,
            // so that OnQuotePushReceived can re-class rows. A null account or a null hold list
            // ends the whole loop, not just that account.
            foreach (var userBase in BindUserBases)
            {
                if (userBase == null)
                {
                    return;
                }
                var holdList = ClientService.GetInstance().GetHoldByUserBase(userBase, userBase.TraderID);
                if (holdList == null)
                {
                    return;
                }
                foreach (var hold in holdList)
                {
                    var quotation = PublicDataService.GetInstance().GetLastHQ(hold.EntrustCode, hold.ExchangeType);
                    if (quotation == null) continue;
                    ClientService.GetInstance().ReqSubHq(HqSubscriber, quotation.UnderlyingCode, "");
                }
            }
        }

        /// <summary>
        /// 查询第二合约设置组合策略数量
        /// </summary>
        public ICommand CheckCombExeHoldCommand
        {
            get
            {
                return new RelayCommand(CheckCombExeHold);
            }
        }
        /// <summary>
        /// Validates a manual pair made from SelectedFirst and SelectedSecond. The option types
        /// must differ, the underlying and contract unit must match, and a 'P' leg's exercise price
        /// must be above the other leg's. Example: a call at 3.0 with a put at 3.2 passes, while a
        /// put at 3.0 with a call at 3.2 fails. A failed check shows a prompt and resets the
        /// quantity.
        /// </summary>
        public void CheckCombExeHold()
        {
            if (SelectedFirst != null && SelectedSecond != null)
            {
                if (SelectedSecond.OptionType == SelectedFirst.OptionType || SelectedSecond.UnderlyingCode != SelectedFirst.UnderlyingCode
                    || SelectedSecond.ContractUnit != SelectedFirst.ContractUnit || (SelectedSecond.OptionType == 'P' && (SelectedSecond.ExercisePrice <= SelectedFirst.ExercisePrice))
                    || (SelectedFirst.OptionType == 'P' && (SelectedFirst.ExercisePrice <= SelectedSecond.ExercisePrice)))
                {
                    HsMessageBox.Show(ResourceUtility.LoadString("String_Invalid"), ResourceUtility.LoadString("String_Prompt"));
                    SetCombMaxAmount(null);
                    return;
                }

                // An existing row with the same two codes is ticked and reused instead of adding a
                // duplicate. Order matters, so the reversed pair is not matched.
                var han = CombExerHoldList.FirstOrDefault(x => x.EntrustCode1 == SelectedFirst.EntrustCode && x.EntrustCode2 == SelectedSecond.EntrustCode);
                if (han != null)
                {
                    han.Checked = true;
                    SetCombMaxAmount(han);
                    return;
                }
                var item = new CombExerciseHold();
                item.ExchangeType = SelectedFirst.ExchangeType;
                item.EntrustCode1 = SelectedFirst.EntrustCode;
                item.CodeName1 = SelectedFirst.CodeName;
                item.EntrustCode2 = SelectedSecond.EntrustCode;
                item.CodeName2 = SelectedSecond.CodeName;
                item.Checked = true;
                // A manual pair takes the smaller NetAmount and the smaller EnableAmount of the two
                // legs. SetCombMaxAmount reads EnableAmount.
                item.EnableAmount = SelectedFirst.EnableAmount;
                if (SelectedSecond.EnableAmount < SelectedFirst.EnableAmount)
                {
                    item.EnableAmount = SelectedSecond.EnableAmount;
                }
                item.NetAmount = SelectedFirst.NetAmount;
                if (SelectedSecond.NetAmount < SelectedFirst.NetAmount)
                {
                    item.NetAmount = SelectedSecond.NetAmount;
                }
                SetCombMaxAmount(item);
                CombExerHoldList.Add(item);

            }
        }
        /// <summary>
        /// 查询当前选中的标的物是否存在第二个C，P期权合约选项（排除在第一行选中的合约 买看涨可卖看跌）
        /// </summary>
        public void SetSecondContract()
        {
            // Fills HoldList2 with candidate second legs for SelectedFirst. A candidate has the
            // same underlying, expiry date and contract unit, is product type '7' and is within
            // its exercise dates. It must be the opposite type: a put priced above a first call,
            // or a call priced below a first put. SelectedFirst and its quote must exist, since
            // both are dereferenced.
            var firstQuotation = PublicDataService.GetInstance().GetLastHQ(SelectedFirst.EntrustCode, SelectedFirst.ExchangeType);
            HoldList2.Clear();
            AllHold.Clear();
            AllHold = ClientService.GetInstance().GetHoldByUserBase(BindUserBase, BindUserBase.TraderID);
            foreach (var hold in AllHold)
            {
                if (hold.HoldAmount != 0 && hold.FundAccount == BindUserBase?.AccountID)
                {
                    var quotation = PublicDataService.GetInstance().GetLastHQ(hold.EntrustCode, hold.ExchangeType);
                    if (quotation != null && quotation.ExchangeType != "&&" && hold.EntrustBs == '1')
                    {
                        hold.PositionDirection = '2';
                        if (quotation.OptionsType == '1' || quotation.OptionsType == 'C')
                        {
                            hold.PositionDirection = '1';
                        }

                        if (quotation.ProductType == '7' && PBoxContext.TradeDate >= quotation.ExeBeginDate
                                    && PBoxContext.TradeDate <= quotation.ExeEndDate
                                    && quotation.UnderlyingCode == firstQuotation.UnderlyingCode
                                    && quotation.ExeEndDate == firstQuotation.ExeEndDate && quotation.ContractUnit == firstQuotation.ContractUnit)
                        {
                            if (((firstQuotation.OptionsType == 'C') && (quotation.OptionsType == 'P') && (quotation.ExePrice > firstQuotation.ExePrice))//买入看涨 卖出看跌   
                                 || ((firstQuotation.OptionsType == 'P') && (quotation.OptionsType == 'C') && (quotation.ExePrice < firstQuotation.ExePrice))// 买入看跌 卖出看涨
                                )
                            {
                                HoldList2.Add(hold);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 查询组合行权依赖被选中的行
        /// </summary>
        public ICommand ICombHoldSelected
        {
            get { return new RelayCommand<CombExerciseHold>(holdItem => HoldItemSelectionChanged(holdItem)); }
        }


        /// <summary>
        /// Ticks the chosen combination row and reuses ComboClickCommand to fill the legs and
        /// amounts. If other rows are already ticked, the count exceeds one and the fields are
        /// cleared.
        /// </summary>
        private void HoldItemSelectionChanged(CombExerciseHold holdItem)
        {
            if (holdItem == null)
            {
                return;
            }
            holdItem.Checked = true;
            ComboClickCommand.Execute(null);
        }
        /// <summary>
        /// 查询行权依赖被选中的行
        /// </summary>
        public ICommand IHoldSelected
        {
            get { return new RelayCommand<ExerciseHold>(holdItem => HoldItemSelectionChanged(holdItem)); }
        }


        /// <summary>
        /// On tab 0, the clicked row becomes SelectedCode, its maximum and quantity are shown and
        /// it is ticked; other tabs only clear the quantity. OpenButtonCheck then recomputes from
        /// all ticks. The last step overrides its lock: a close-today row re-enables the direction
        /// choice, and any other row forces '2' and locks it.
        /// </summary>
        private void HoldItemSelectionChanged(ExerciseHold holdItem)
        {
            if (holdItem == null)
            {
                return;
            }

            VCode = holdItem.EntrustCode;
            if (this.TabIndex == 0)
            {
                SelectedCode = ExerHoldList.FirstOrDefault(p => p.EntrustCode == holdItem.EntrustCode);
                SetMaxAmount(0);
                holdItem.Checked = true;
            }
            else
            {
                VActualNum = "";
            }
            OpenButtonCheck();
            if (ExchangeConvert.IsSupportCloseToday(holdItem.ExchangeType))
            {
                OCIsEnable = true;
            }
            else
            {
                this.OcDir = this.Dirs.FirstOrDefault(c => c.Direction == '2');
                OCIsEnable = false;
            }
        }
        public ICommand IOptWithdrawal
        {
            get { return new RelayCommand<object>(a => window_OptWithdrawal(a)); }
        }
        /// <summary>
        /// Reads the DataGrid row from the routed event, then cancels the exercise order bound to
        /// that row through StopOpt.
        /// </summary>
        private void window_OptWithdrawal(object obj)
        {
            var commandParameter = obj as ExCommandParameter;
            if (commandParameter == null)
            {
                return;
            }
            var routedEventArgs = (RoutedEventArgs)commandParameter.EventArgs;
            DataGridRow dr = null;
            if (routedEventArgs != null)
            {
                dr = DataGridPlus.GetDataGridRowByRoutedEventArgs(routedEventArgs);
            }
            if (dr == null)
            {
                return;
            }
            var hold = dr.DataContext as RspExpireSerialQry;
            StopOpt(hold);
        }
        /// <summary>
        /// Cancelling needs a concrete account. The "all" account or an empty business type is
        /// refused with a prompt.
        /// </summary>
        private bool HasCancelAccount()
        {
            if (BindUserBase == null || BindUserBase.BusiType == BusiType.Empty || BindUserBase.AccountID.ToLower() == "all")
            {
                HsMessageBox.Show(ResourceUtility.LoadString("String_NoAccount"), ResourceUtility.LoadString("String_Prompt"));
                return false;
            }
            return true;
        }
        //撤销行权委托单
        private void StopOpt(RspExpireSerialQry item)
        {
            // Orders with status '6' are not cancelled, and the user must confirm with OK before
            // the request is sent.
            if (item == null || item.OrderStatus == '6')
                return;
            if (!HasCancelAccount())
            {
                return;
            }
            else
            {
                var result = HsMessageBox.Show(ResourceUtility.LoadString("TipInfo_CancelCotract") + "\r\n" + ResourceUtility.LoadString("Trade_WithdrawalorderNo") + "<は" + item.BrokerOrderID, ResourceUtility.LoadString("String_Prompt"), MessageBoxButton.OKCancel);
                if (result == MessageBoxResult.Cancel)
                {
                    return;
                }
            }
            var exerciseActionReq = new ReqExerciseOrderActionField();
            exerciseActionReq.ExchangeType = item.ExchangeID;
            exerciseActionReq.RequestID = PublicDataService.GetInstance().Scaler.RequestID;
            exerciseActionReq.BrokerOrderID = item.BrokerOrderID;
            exerciseActionReq.ExerciseOrderSysID = item.ExerciseOrderSysID;
            exerciseActionReq.ExerciseReference = item.ExerciseRef;
            exerciseActionReq.SessionNo = item.SessionID;
            var ret = ClientService.GetInstance().ReqExerciseOrderAction(exerciseActionReq, BindUserBase);
            if (ret == 0)
            {
                NLogger.LogBusiInfo(string.Format(ResourceUtility.LoadString("String_ExerciseTag6"), ResourceUtility.LoadString("String_Exercise"), ResourceUtility.LoadString("Trade_WithdrawalorderNo"), item.BrokerOrderID), "");
            }

        }

        /// <summary>
        /// These contract lists are bound by the view. SetContract rebuilds both, and CheckOSSopt
        /// adds and removes HoldList entries on the UI thread.
        /// </summary>
        public ObservableCollection<RspQryHold> HoldList
        {
            get { return GetValue(() => HoldList); }
            set { SetValue(() => HoldList, value); }
        }
        public ObservableCollection<RspQryHold> HoldList2
        {
            get { return GetValue(() => HoldList2); }
            set { SetValue(() => HoldList2, value); }
        }
        ObservableCollection<RspExpireSerialQry> insertList;
        /// <summary>
        /// Exercise orders, newest first, are added only through UpdateExereInsertCache. The setter
        /// raises no change notification.
        /// </summary>
        public ObservableCollection<RspExpireSerialQry> InsertList
        {
            get { return insertList; }
            set { insertList = value; }
        }
        private ConcurrentDictionary<string, RspExpireSerialQry> InsertCache;
        private ExerciseHold selectedCode;
        /// <summary>
        /// The single selected exercise row whose maximum SetMaxAmount shows. It is null when zero
        /// or several rows are ticked.
        /// </summary>
        public ExerciseHold SelectedCode
        {
            get { return selectedCode; }
            set { selectedCode = value; OnPropertyChanged("SelectedCode"); }
        }
        private ExerciseHold selectedFirst;
        /// <summary>
        /// SelectedFirst and SelectedSecond are the legs of a manual combination, which
        /// CheckCombExeHold validates.
        /// </summary>
        public ExerciseHold SelectedFirst
        {
            get { return selectedFirst; }
            set { selectedFirst = value; OnPropertyChanged("SelectedFirst"); }
        }
        private ExerciseHold selectedSecond;
        public ExerciseHold SelectedSecond
        {
            get { return selectedSecond; }
            set { selectedSecond = value; OnPropertyChanged("SelectedSecond"); }
        }
        private string maxAmount;
        public string MaxAmount
        {
            get { return maxAmount; }
            set {
                if (maxAmount != value) {
                maxAmount = value;
                OnPropertyChanged("MaxAmount");
                }
            }
        }
        private QuoteSubscriber _quoteSubscriber;
        /// <summary>
        /// The named subscriber passed to ReqSubHq. Its QuotePushReceived event drives
        /// OnQuotePushReceived.
        /// </summary>
        private QuoteSubscriber HqSubscriber
        {
            get { return this._quoteSubscriber; }
            set
            {
                this._quoteSubscriber = value;
            }
        }
        /// <summary>
        /// A value of 0 selects the single-leg path in ReqInsert, SetContract and
        /// HoldItemSelectionChanged; any other value selects the combination path.
        /// </summary>
        public int TabIndex
        {
            get { return GetValue(() => TabIndex); }
            set { SetValue(() => TabIndex, value); }
        }
        public string VCode
        {
            get { return GetValue(() => VCode); }
            set { SetValue(() => VCode, value); }
        }
        /// <summary>
        /// The quantity text, typed or pre-filled. ReqInsert parses it and uses it only when
        /// exactly one row is selected.
        /// </summary>
        public string VActualNum
        {
            get { return GetValue(() => VActualNum); }
            set { SetValue(() => VActualNum, value); }
        }
        #region 多账户
        private UserBase bindUserBase;
        public UserBase BindUserBase
        {
            get { return bindUserBase; }
            set
            {
                // Acts only when a different object is assigned. A null or overseas account resets
                // the direction to the list's first entry, '2', and locks it; other accounts
                // unlock it. Lists are not reloaded here; SwitchFundAccount does that.
                if (!ReferenceEquals(bindUserBase, value))
                {
                    bindUserBase = value;
                    if (bindUserBase == null || bindUserBase.BusiType == BusiType.OverSeas)
                    {
                        OcDir = Dirs.FirstOrDefault();
                        OCIsEnable = false;
                    }
                    else
                    {
                        OCIsEnable = true;
                    }
                    OnPropertyChanged("BindUserBase");
                }
            }
        }
        private List<UserBase> bindUserBases;
        public List<UserBase> BindUserBases
        {
            get { return bindUserBases; }
            set { bindUserBases = value; }
        }
        public ICommand SwitchFundAccountCommand
        {
            get
            {
                return new RelayCommand(SwitchFundAccount);
            }
        }
        public ICommand SwitchExchangeCommand
        {
            get
            {
                // Changing the exchange rebuilds only the exercise and combination rows. HoldList
                // is not filtered by exchange.
                return new RelayCommand(RspRightHold);
            }
        }
        public ICommand SwitchkPCommand
        {
            get
            {
                return new RelayCommand(RefreshMaxAmount);
            }
        }

        /// <summary>
        /// insertLock serializes edits to InsertCache and InsertList, and holdRecvLock serializes
        /// RspQryHoldRecv calls.
        /// </summary>
        private object insertLock = new object();
        private object holdRecvLock = new object();

        /// <summary>
        /// Rebuilds everything that depends on the account, in this order: visibility, the abandon
        /// column, the exchange list (which resets Exch), HoldList with the order query, the
        /// exercise rows that read Exch, and finally the order filter.
        /// </summary>
        private void SwitchFundAccount()
        {
            if (this.BindUserBase == null)
            {
                return;
            }
            this.UpdateVisibilityByBusiType();
            this.UpdateAbandonVisibility();
            this.InitExchangeList();
            this.LoadHoldList();
            this.RspRightHold();
            this.FilterInsertByAccount();
        }

        internal void UpdateVisibilityByBusiType()
        {
            // Overseas accounts show the FutuVisi parts and hide SoptVisi, and every other account
            // gets the reverse. Hidden keeps the layout space, unlike Collapsed.
            if (BindUserBase.BusiType == BusiType.OverSeas)
            {
                FutuVisi = Visibility.Visible;
                SoptVisi = Visibility.Hidden;
            }
            else
            {
                SoptVisi = Visibility.Visible;
                FutuVisi = Visibility.Hidden;
            }
        }

        private void UpdateAbandonVisibility()
        {
            if (this.BindUserBase.BusiType == BusiType.Cn)
            {
                this.AbandonVisibility = Visibility.Visible;
                this.ExerciseWidth = 70;
            }
            else
            {
                this.AbandonVisibility = Visibility.Collapsed;
                this.ExerciseWidth = 140;
            }
        }

        private void InitExchangeList()
        {
            ExchangeList.Clear();
            // Overseas and Cn accounts each get their own exchange list headed by an "all" entry,
            // which is selected. Any other business type leaves the list empty and Exch null, so
            // RspRightHold returns early.
            if (this.BindUserBase.BusiType == BusiType.OverSeas)
            {
                ExchangeList.Add(new Exchange { ExchangeID = ResourceUtility.LoadString("String_All"), ExchangeName = ResourceUtility.LoadString("String_All") });
                ExchangeList.Add(new Exchange { ExchangeID = "7", ExchangeName = ResourceUtility.LoadString("String_SHSE") });
                ExchangeList.Add(new Exchange { ExchangeID = "111", ExchangeName = ResourceUtility.LoadString("String_HKE") });
            }
            if (this.BindUserBase.BusiType == BusiType.Cn)
            {
                ExchangeList.Add(new Exchange { ExchangeID = ResourceUtility.LoadString("String_All"), ExchangeName = ResourceUtility.LoadString("String_All") });
                ExchangeList.Add(new Exchange { ExchangeID = "-1", ExchangeName = ResourceUtility.LoadString("String_CFFEX") });
                ExchangeList.Add(new Exchange { ExchangeID = "8", ExchangeName = ResourceUtility.LoadString("String_SHFE") });
                ExchangeList.Add(new Exchange { ExchangeID = "9", ExchangeName = ResourceUtility.LoadString("String_DCE") });
                ExchangeList.Add(new Exchange { ExchangeID = "10", ExchangeName = ResourceUtility.LoadString("String_CZCE") });
                ExchangeList.Add(new Exchange { ExchangeID = "26", ExchangeName = ResourceUtility.LoadString("String_INE") });
            }
            Exch = ExchangeList.FirstOrDefault();
        }

        private void LoadHoldList()
        {
            // HoldList is cleared synchronously, but CheckOSSopt queues each hold on the
            // Dispatcher, so rows reappear after this method returns.
            AllHold.Clear();
            AllHold = ClientService.GetInstance().GetHoldByUserBase(BindUserBase, BindUserBase.TraderID);
            // The list object is replaced on each reload. A lock
            // taken on the old list does not block one taken on the new list.
            lock (AllHold)
            {
                HoldList.Clear();
                foreach (var hold in AllHold)
                {
                    CheckOSSopt(hold);
                }
            }
            //查询行权委托
            ReqExpireSerialQry reqExpireSerialQry = new ReqExpireSerialQry();
            reqExpireSerialQry.RequestNum = 1000;
            ClientService.GetInstance().QryExercise(reqExpireSerialQry, BindUserBase);
        }


        #endregion

        /// <summary>
        /// Starts empty, which makes the select-all commands act on every row.
        /// </summary>
        string operType = String.Empty;

        /// <summary>
        /// The latest hold list for the bound account. Each reload method replaces it before
        /// scanning it.
        /// </summary>
        public List<RspQryHold> AllHold = new List<RspQryHold>();
        private ICollectionView _viewsource;
        public ICollectionView viewsource
        {
            get { return _viewsource; }
            set { _viewsource = value; }
        }
        private ICollectionView _viewsourceInsert;
        public ICollectionView viewsourceInsert
        {
            get { return _viewsourceInsert; }
            set { _viewsourceInsert = value; }
        }

        public ICommand ShowExerHoldCommand
        {
            get
            {
                return new RelayCommand<string>(p =>
                {
                    RspRightHold();
                });
            }
        }
        /// <summary>
        /// FilterExerHoldByName
        /// </summary>
        public void FilterExerHoldByName()
        {
            // The checks run in order, and the last matching one sets the filter. Only "in" ticked
            // shows InValue '1', only "out" shows '0', both show either, and neither shows every
            // row.
            try
            {
                if (IsCheckedIn)
                {
                    viewsource.Filter = (obj) => (obj as ExerciseHold)?.InValue == '1';
                }
                if (IsCheckedOut)
                {
                    viewsource.Filter = (obj) => (obj as ExerciseHold)?.InValue == '0';
                }
                if (IsCheckedOut && IsCheckedIn)
                {
                    viewsource.Filter = (obj) => (obj as ExerciseHold)?.InValue == '0' || (obj as ExerciseHold)?.InValue == '1';
                }
                if (!IsCheckedOut && !IsCheckedIn)
                {
                    viewsource.Filter = (obj) => (obj as ExerciseHold) != null;
                }
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, "FilterExerHoldByName");
            }
        }
        /// <summary>
        /// FilterInsertByAccount
        /// </summary>
        public void FilterInsertByAccount()
        {
            try
            {
                // Assigning Filter makes the view re-evaluate every record, which is how an
                // account switch or a finished query refreshes the list. Errors are logged and
                // swallowed.
                viewsourceInsert.Filter = new Predicate<object>(IsCurrentAccountRecord);
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, "FilterInsertByAccount");
            }
        }

        private bool IsCurrentAccountRecord(object record)
        {
            // Used both as the view filter and by CancelAllCommand, so cancel-all sends only
            // orders of the account the list shows.
            var exercise = record as RspExpireSerialQry;
            return exercise?.AccountID == BindUserBase.AccountID;
        }
        /// <summary>
        /// 行权持仓响应
        /// </summary>
        /// <param name="value"></param>        
        public void RspQryHoldRecv(RspQryHold value)
        {
            // Calls are serialized by holdRecvLock. A pushed hold is ignored unless it is for the
            // bound account, on the selected exchange or under "all", not of type "&&", quoted as
            // product type '7' or '2', and inside its exercise dates.
            lock (holdRecvLock)
            {
                if (value.FundAccount != BindUserBase?.AccountID) return;
                if (Util.ExchangeIdToServer(value.ExchangeType) != Exch.ExchangeID && Exch.ExchangeID != ResourceUtility.LoadString("String_All")) return;
                if (value.ExchangeType == "&&") return;

                var quotation = PublicDataService.GetInstance().GetLastHQ(value.EntrustCode, value.ExchangeType);
                if (quotation == null) return;
                if (quotation.ProductType != '7' && quotation.ProductType != '2') return;
                if (PBoxContext.TradeDate < quotation.ExeBeginDate || PBoxContext.TradeDate > quotation.ExeEndDate) return;


                // The fresh copy is taken from ClientService's list by code, hedge and EntrustBs
                // '1', so the row reflects the stored totals rather than the pushed record alone.
                var allHold = ClientService.GetInstance().GetHoldByUserBase(BindUserBase, BindUserBase.TraderID);
                var RspNewHold = allHold.FirstOrDefault(p => p.EntrustCode == value.EntrustCode && p.Hedge == value.Hedge && p.EntrustBs == '1');
                if (RspNewHold == null) return;
                var hold = ExerHoldList.FirstOrDefault(p => p.EntrustCode == value.EntrustCode && p.HedgeType == value.Hedge);
                if (hold != null)
                {
                    // Updates run synchronously on the UI thread. For a pushed product type of
                    // '7', the net is recomputed as in GetExerciseHoldByRspHold, and a row with
                    // nothing left is removed. Other types copy EnableAmount and RealEnableAmount.
                    // A row whose HoldAmount has reached 0 is also removed.
                    InvokeOnUI(() =>
                    {
                        hold.HoldAmount = RspNewHold.HoldAmount;
                        if (value.ProductType == '7')
                        {
                            var restOptionHoldList = allHold.Where(p => p.EntrustCode == hold.EntrustCode && p.EntrustBs == '2').ToList();
                            if (restOptionHoldList != null)
                            {
                                hold.NetAmount = RspNewHold.EnableAmount - restOptionHoldList.Sum(x => x.HoldAmount);
                                hold.EnableAmount = hold.NetAmount;
                            }
                            else
                            {
                                hold.NetAmount = RspNewHold.EnableAmount;
                                hold.EnableAmount = hold.NetAmount;
                            }
                            if (hold.EnableAmount <= 0)
                            {
                                ExerHoldList.Remove(hold);
                            }
                        }
                        else
                        {
                            hold.EnableAmount = RspNewHold.EnableAmount;
                            hold.RealEnableAmount = RspNewHold.RealEnableAmount;
                        }
                        //防止持仓为0还保留在列表里
                        if (hold.HoldAmount == 0) 
                            ExerHoldList.Remove(hold);
                    });
                }
                else
                {
                    // A hold not yet shown is built as in RspRightHold and added only with a
                    // positive EnableAmount. The call, put and combination lists are left as they
                    // are.
                    var exeHold = this.GetExerciseHoldByRspHold(RspNewHold);
                    if (exeHold != null)
                    {
                        InvokeOnUI(() =>
                        {
                            if (exeHold.EnableAmount > 0)
                            {
                                ExerHoldList.Add(exeHold);
                            }
                        });
                    }
                }
                // Refreshes MaxAmount for SelectedCode without overwriting a typed quantity.
                SetMaxAmount(0, false);
            }
        }
        public void CodeInfoInitRecv(CodeInfoInit value)
        {
            // Once IsFutuCodeFinish or IsSoptCodeFinish is set, holds and exercise rows are
            // rebuilt on the UI thread and both hold views are refreshed, since the rows depend on
            // GetLastHQ lookups.
            if (value.IsFutuCodeFinish || value.IsSoptCodeFinish)
            {
                InvokeOnUI(() =>
                {
                    LoadHoldList();
                    RspRightHold();
                    combHoldView?.Refresh(); holdView?.Refresh();
                });
            }
        }
        public void CheckOSSopt(RspQryHold hold)
        {
            // Runs queued on the Dispatcher. It skips other accounts and holds without a quote of
            // product type '7' or '2', then sets PositionDirection. It matches entries by
            // GetHoldKey: a listed entry is removed once its HoldAmount is 0, and an unlisted one
            // is added when it is non-zero, not "&&", EntrustBs '1' and within its exercise dates.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                lock (this.HoldList)
                {
                    if (hold.FundAccount != BindUserBase?.AccountID)
                        return;
                    var quotation = PublicDataService.GetInstance().GetLastHQ(hold.EntrustCode, hold.ExchangeType);
                    if (quotation == null) return;
                    if (quotation.ProductType != '7' && quotation.ProductType != '2') return;
                    if (hold.EntrustBs == '1')
                    {
                        hold.PositionDirection = '2';
                        if (quotation.OptionsType == '1' || quotation.OptionsType == 'C')
                        {
                            hold.PositionDirection = '1';
                        }
                    }
                    var holdl = HoldList.FirstOrDefault(p => RspQryHoldEx.GetHoldKey(p) == RspQryHoldEx.GetHoldKey(hold));
                    if (holdl != null)
                    {
                        if (holdl.HoldAmount == 0)
                            HoldList.Remove(holdl);
                    }
                    else
                    {
                        if (hold.HoldAmount == 0) return;
                        if (quotation.ExchangeType == "&&") return;
                        if (hold.EntrustBs == '1' && PBoxContext.TradeDate >= quotation.ExeBeginDate && PBoxContext.TradeDate <= quotation.ExeEndDate)
                            HoldList.Add(hold);
                    }
                }
            }));
        }

        private void InvokeOnUI(Action action)
        {
            // Dispatcher.Invoke blocks the caller until the action has run on the UI thread. When
            // called on the UI thread, the action runs at once.
            Application.Current.Dispatcher.Invoke(action);
        }
       
        /// <summary>
        /// 查询行权回报响应
        /// </summary>
        /// <param name="value">行权应答</param>        
        public void SpeedRspExerciseOrderActionFieldRecv(RspExerciseOrderActionField value)
        {
            // An error is logged but does not stop the status update below. Replies without a
            // BrokerOrderID, or for orders not in InsertCache, are dropped.
            if (value == null) return;
            if (value.ErrorNo != 0)
            {
                NLogger.LogBusiError("ExerciseModel->" + ResourceUtility.LoadString("String_RealFailed") + ResourceUtility.LoadString("String_Withdraw") + "," + ResourceUtility.LoadString("String_Error") + ":" + value.ErrorInfo, "");
            }
            if (string.IsNullOrWhiteSpace(value.BrokerOrderID)) return;
            if (!InsertCache.ContainsKey(value.BrokerOrderID)) return;
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Only a status that RspQryOrder.IsNewStatus accepts as newer replaces the cached
                // one, and the order view is then refreshed.
                if (RspQryOrder.IsNewStatus(InsertCache[value.BrokerOrderID].OrderStatus, value.OrderStatus))
                {
                    InsertCache[value.BrokerOrderID].OrderStatus = value.OrderStatus;
                    insertView?.Refresh();
                }
            }));
        }

        public void SpeedRspExerciseOrderInsertFieldRecv(RspExerciseOrderInsertField value)
        {
            // Failed inserts are logged and stop here. Successful ones refresh the hold view
            // asynchronously and log the order's details.
            if (value == null) return;
            if (value.ErrorNo != 0)
            {
                NLogger.LogBusiError(string.Format(ResourceUtility.LoadString("String_RealExerciseTag3"), ResourceUtility.LoadString("String_Exercise"), ResourceUtility.LoadString("Trade_Entrust"),
                    value.ErrorNo, value.ErrorInfo), "");

                return;
            }
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                holdView?.Refresh();
            }));
            NLogger.LogBusiBasic(string.Format(ResourceUtility.LoadString("String_RealExerciseTag14"), ResourceUtility.LoadString("String_Exercise"), ResourceUtility.LoadString("Trade_Entrust"),
                            ResourceUtility.LoadString("Trade_WithdrawalorderNo"), value.BrokerOrderID,
                            ResourceUtility.LoadString("String_Code"), value.InstrumentID,
                            ResourceUtility.LoadString("String_Lots"), value.OrderVolume,
                            ResourceUtility.LoadString("String_Time"), value.InsertTime,
                            ResourceUtility.LoadString("Trade_Hedge"), EntrustConverter.GetHedge(value.HedgeType),
                            ResourceUtility.LoadString("String_Type"), EntrustConverter.GetExerciseType(value.ExerciseType),
                            ResourceUtility.LoadString("String_Coverage"), EntrustConverter.GetYesOrNo(value.CloseFlag)), "");

        }
        public void SpeedExerciseFieldRecv(RspExpireSerialQry value, bool isPush, bool isEnd)
        {

            // Drops records without a broker order ID or an instrument, and combination orders
            // whose instrument contains "&". A pushed record also asks ClientService for a hold
            // query on the bound account. When isEnd is set, the account filter is re-applied on
            // the UI thread.
            if (value == null) return;
            if (string.IsNullOrWhiteSpace(value.BrokerOrderID)) return;
            if (string.IsNullOrWhiteSpace(value.InstrumentID)) return;
            if (value.InstrumentID.Contains("&"))
            {
                return;
            }
            if (isPush)
            {
                var exeRequest = new ReqQryField();
                ClientService.GetInstance().QryHold(exeRequest, BindUserBase);
            }
            UpdateExereInsertCache(value);
            if (isEnd)
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    FilterInsertByAccount();
                }));
            }
        }

        /// <summary>
        /// 添加内存中的行权持仓插入记录
        /// </summary>
        /// <param name="value"></param>
        private void UpdateExereInsertCache(RspExpireSerialQry value)
        {

            // Runs synchronously on the UI thread under insertLock. A new BrokerOrderID gets its
            // display name and direction from its quote and is inserted at index 0, so the list
            // stays newest first. TryAdd prevents a second add of the same key.
            if (value?.BrokerOrderID == null || value.BrokerOrderID.Length < 1) return;

            InvokeOnUI(() =>
            {
                try
                {
                    lock (insertLock)
                    {
                        RspExpireSerialQry hq = null;
                        if (!InsertCache.TryGetValue(value.BrokerOrderID, out hq))
                        {
                            var instrumentName = "";
                            // For a combination instrument without a name, an ID with exactly two
                            // parts after splitting on '&' is named "first&second" from both
                            // quotes, and one missing quote leaves the name empty. Any other split
                            // uses only the first part's name.
                            if (value.InstrumentID.Contains("&") && string.IsNullOrWhiteSpace(value.InstrumentName))
                            {
                                var sburArr = value.InstrumentID.Split('&');
                                if (sburArr.Count() == 2)
                                {
                                    var firstHq = PublicDataService.GetInstance().GetLastHQ(sburArr[0].ToString());
                                    var secondHq = PublicDataService.GetInstance().GetLastHQ(sburArr[1].ToString());
                                    if (firstHq != null && secondHq != null)
                                    {
                                        instrumentName = firstHq.CodeName + "&" + secondHq.CodeName;
                                    }
                                }
                                else
                                {
                                    var hq1 = PublicDataService.GetInstance().GetLastHQ(sburArr[0].ToString());
                                    if (hq1 != null)
                                    {
                                        instrumentName = hq1.CodeName;
                                    }
                                }
                                value.InstrumentName = instrumentName;
                            }
                            else
                            {
                                var securityRsp = PublicDataService.GetInstance().GetLastHQ(value.InstrumentID);
                                if (securityRsp != null)
                                {
                                    // Option types '1' or 'C' set PositionDirection '1', and '2'
                                    // or 'P' set '2', matching the rule used for the hold lists.
                                    if (securityRsp.OptionsType == '1' || securityRsp.OptionsType == 'C') value.PositionDirection = '1';
                                    if (securityRsp.OptionsType == '2' || securityRsp.OptionsType == 'P') value.PositionDirection = '2';
                                    value.InstrumentName = securityRsp.CodeName;
                                }
                            }

                            if (InsertCache.TryAdd(value.BrokerOrderID, value))
                            {
                                InsertList.Insert(0, value);
                            }
                        }
                        else
                        {
                            // An existing order only gains a missing system ID. It takes the
                            // status, underlying and frozen amounts only from a newer status, and
                            // it always takes CloseFlag.
                            if (string.IsNullOrWhiteSpace(hq.ExerciseOrderSysID) && !string.IsNullOrWhiteSpace(value.ExerciseOrderSysID))
                                hq.ExerciseOrderSysID = value.ExerciseOrderSysID;
                            if (RspQryOrder.IsNewStatus(hq.OrderStatus, value.OrderStatus))
                            {
                                hq.UnderlyingInstrID = value.UnderlyingInstrID;
                                hq.OrderStatus = value.OrderStatus;
                                hq.FrozenMargin = value.FrozenMargin;
                                hq.FrozenCommission = value.FrozenCommission;
                            }
                            hq.CloseFlag = value.CloseFlag;
                        }
                    }
                }
                catch (Exception ex)
                {
                    NLogger.LogSysError(ex, "ExerciseModel");
                }
            });
            // The -= before += keeps a single Tick handler however often this runs. The timer
            // fires after 100 ms and refreshes both views once.
            refreshTimer.Interval = new TimeSpan(0, 0, 0, 0, 100);
            refreshTimer.Tick -= RefreshTimer_Tick;
            refreshTimer.Tick += RefreshTimer_Tick;
            refreshTimer.Start();
        }
        /// <summary>
        /// A DispatcherTimer raises Tick on the Dispatcher of the thread that created it, here the
        /// thread constructing the model.
        /// </summary>
        DispatcherTimer refreshTimer = new DispatcherTimer();
        void RefreshTimer_Tick(object a, EventArgs o)
        {
            // The timer stops itself, so each arming causes one refresh.
            refreshTimer.Stop();
            insertView?.Refresh();
            holdView?.Refresh();
        }
        /// <summary>
        /// 接收行情数据
        /// </summary>
        /// <param name="value"></param>
        /// <param name="CodeStrWithMAc"></param>
        private void OnQuotePushReceived(RspQryHQSnapshot value, bool CodeStrWithMAc)
        {
            // Re-classes every exercise row whose underlying is the pushed code, using the same
            // rules as GetExerciseHoldByRspHold, except that the PrevSettlement fallback depends
            // on the pushed product type '1'. The price is read from GetLastHQ, not from the
            // pushed snapshot.
            if (value != null)
            {
                bool isRefresh = false;
                foreach (var item in ExerHoldList)
                {
                    if (value.Code == item.UnderlyingCode)
                    {
                        char inValue = item.InValue;
                        item.InValue = '2';
                        var minRspQh = PublicDataService.GetInstance().GetLastHQ(item.UnderlyingCode);
                        double lastPrice = 0;
                        if (minRspQh != null)
                        {
                            lastPrice = minRspQh.LastPx;
                            if (value.ProductType == '1' && !(lastPrice > 0))
                            {
                                lastPrice = minRspQh.PrevSettlement;
                            }
                        }
                        if (minRspQh != null && lastPrice > 0)
                        {
                            item.InValue = '0';
                            if (item.OptionType == 'P' || item.OptionType == '2')//看跌
                            {
                                if (item.ExercisePrice > lastPrice)
                                {
                                    item.InValue = '1';
                                }

                                else if (item.ExercisePrice == lastPrice)
                                {
                                    item.InValue = '3';
                                }
                            }
                            else
                            {
                                if (item.ExercisePrice < lastPrice)
                                {
                                    item.InValue = '1';
                                }

                                else if (item.ExercisePrice == lastPrice)
                                {
                                    item.InValue = '3';
                                }
                            }
                        }
                        // The filter is re-applied only when some row's InValue changed, so rows
                        // entering or leaving the in and out classes appear or disappear.
                        if (inValue != item.InValue)
                        {
                            isRefresh = true;
                        }
                    }
                }
                if (isRefresh)
                {
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        FilterExerHoldByName();
                    }));
                }
            }
        }
        public void MsgHandle(UserSwitch value, string srcHandleID = null)
        {
            // Runs later on the UI thread and rebinds to the newly current account when that
            // account is in the selectable list. If a row is selected, the switch happens only
            // when the account's overseas flag matches whether that row's exchange is overseas.
            // Only BindUserBase changes here.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                var user = ClientService.GetInstance().CurUserBase;

                // This ignores a switch with no current user or to the account already bound.
                if (user == null || this.BindUserBase?.AccountID == user.AccountID)
                {
                    return;
                }
                var userBase = BindUserBases.FirstOrDefault(p => p.AccountID == user.AccountID);
                if (userBase != null)
                {
                    if (SelectedCode == null || userBase.IsOverSeaAccount() == ExchangeConvert.IsOverseasExchange(SelectedCode.ExchangeType))
                    {
                        BindUserBase = userBase;
                    }
                }
            }));
        }
    }
}
