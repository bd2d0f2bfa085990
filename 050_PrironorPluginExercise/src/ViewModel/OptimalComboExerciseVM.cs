/*
 * Builds a WPF screen for exercising option holdings in pairs, where each pair is a call leg and a
 * put leg on the same underlying and contract unit, and the call's strike is below the put's. Held
 * options (EntrustBs '1') that are inside their exercise window become ExeHoldInfo rows in
 * ExerciseHoldDictionary. Those rows are paired in one of two ways: automatically per exchange in
 * best mode (GetComboPreviews), or around one selected hold in greedy mode. CombExeCommand sends
 * the chosen pairs as "code1&code2" insert requests, and ClientService callbacks and quote pushes
 * are posted to the dispatcher so that order rows and in/out-of-the-money flags stay current. One
 * TimerTask drives both the periodic rebuild through AllReset and the countdown that disables the
 * execute button after a submission, and UnLoading must run to stop it and detach every handler.
 */
using HSUCF.WPF.Core;
using HSUCF.WPF.Controls;
using Prironor.Business.Core.Services;
using Prironor.Common.Converters;
using Prironor.Common.Extend;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.CustomControls;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using Prironor.Plugin.Exercise.Model;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Prironor.Plugin.Exercise.ViewModel
{
    public class OptimalComboExerciseVM : INotifyPropertyChanged
    {
        #region 绑定属性
        
        /// <summary>
        /// 行情订阅
        /// </summary>
        QuoteSubscriber QuoteSubscriber { get; set; }

        /// <summary>
        /// 绑定账号
        /// </summary>
        UserBase userBase;

        /// <summary>
        /// Account used by every hold query, exercise insert and cancel request in this class.
        /// Changing it only notifies the view; positions and orders are reloaded when the view also
        /// fires SwitchFundAccountCommand.
        /// </summary>
        public UserBase BindUserBase
        {
            get
            {
                return userBase;
            }
            set
            {
                if (userBase != value)
                {
                    userBase = value;
                    Notify("BindUserBase");
                }
            }
        }

        ObservableCollection<UserBase> userBases;
        
        /// <summary>
        /// Filled once by InitializeFundAccount from ClientService; nothing else in this class adds
        /// to or removes from it.
        /// </summary>
        public ObservableCollection<UserBase> BindUserBases
        {
            get
            {
                return userBases;
            }
            set
            {
                if (userBases != value)
                {
                    userBases = value;
                    Notify("BindUserBases");
                }
            }
        }

        /// <summary>
        /// 最优组合
        /// </summary>
        bool isBestModel;

        /// <summary>
        /// CombExeCommand tests this flag before IsGreelyModel, so if both were true the best-mode
        /// path would run and the greedy selection would be ignored.
        /// </summary>
        public bool IsBestModel
        {
            get
            {
                return isBestModel;
            }
            set
            {
                if (isBestModel != value)
                {
                    isBestModel = value;
                    Notify("IsBestModel");
                }
            }
        }

        /// <summary>
        /// 贪心组合
        /// </summary>
        bool isGreelyModel;

        /// <summary>
        /// While true, selecting a hold in GreedyCombinePreviewSelectionChanged pauses the refresh
        /// task, so the periodic AllReset doesn't wipe the greedy preview the user is looking at.
        /// </summary>
        public bool IsGreelyModel
        {
            get
            {
                return isGreelyModel;
            }
            set
            {
                if (isGreelyModel != value)
                {
                    isGreelyModel = value;
                    Notify("IsGreelyModel");
                }
            }
        }

        bool isExeEnable;

        /// <summary>
        /// 执行按钮可用
        /// </summary>
        public bool IsExeEnable
        {
            get
            {
                return isExeEnable;
            }
            set
            {
                // Setting false starts the post-submission countdown. The label shows 3,
                // isExeComboTimerNotifyEnabled marks the countdown as running so selection and
                // timer handlers won't stop the task, auto refresh is forced on, and the task is
                // started. mergeExeTimerTask must exist before this runs, which is why the
                // constructor creates it before InitializeData. Setting true only notifies;
                // MergeExeTimerClick does that at tick 0.
                if (isExeEnable != value)
                {
                    isExeEnable = value;
                    if (!isExeEnable)
                    {
                        MergeExeTxt = ResourceUtility.LoadString("SI_WAIT_TIP") + "( 3 )";
                        isExeComboTimerNotifyEnabled = true;
                        IsCheckedTimer = true;
                        mergeExeTimerTask.Start();

                    }

                    Notify("IsExeEnable");
                }
            }
        }

        string mergeExeTxt;

        /// <summary>
        /// 执行合并按钮Content
        /// </summary>
        public string MergeExeTxt
        {
            get
            {
                return mergeExeTxt;
            }
            set
            {
                if (mergeExeTxt != value)
                {
                    mergeExeTxt = value;
                    Notify("MergeExeTxt");
                }
            }
        }

        ObservableCollection<Exchange> exchs;
        
        /// <summary>
        /// 交易所
        /// </summary>
        public ObservableCollection<Exchange> ExchangeList
        {
            get
            {
                return exchs;
            }
            set
            {
                if (exchs != value)
                {
                    exchs = value;
                    Notify("ExchangeList");
                }
            }
        }

        Exchange exch;

        public Exchange Exch
        {
            get
            {
                return exch;
            }
            set
            {
                if (exch != value)
                {
                    exch = value;
                    Notify("Exch");
                }
            }
        }

        ObservableCollection<ExeHoldInfo> holds;

        public ObservableCollection<ExeHoldInfo> ExeHolds
        {
            get
            {
                return holds;
            }
            set
            {
                if (holds != value)
                {
                    holds = value;
                    Notify("ExeHolds");
                }
            }
        }

        /// <summary>
        /// Index of the ExeHolds rows by hold key. upHoldToComboPreview adds to and removes from
        /// both stores together so each hold appears once. The pairing, greedy and quote code read
        /// this dictionary rather than the observable list.
        /// </summary>
        ConcurrentDictionary<string, ExeHoldInfo> ExerciseHoldDictionary;

        bool isC;
        
        /// <summary>
        /// 全选
        /// </summary>
        public bool IsAllChecked
        {
            get
            {
                return isC;
            }
            set
            {
                if (isC != value)
                {
                    isC = value;
                    Notify("IsAllChecked");
                }
            }
        }

        string firstDispInfo;

        /// <summary>
        /// 最优组合预览--选中第一个合约代码
        /// </summary>
        public string FirstDisplayInfo
        {
            get
            {
                return firstDispInfo;
            }
            set
            {
                if (firstDispInfo != value)
                {
                    firstDispInfo = value;
                    Notify("FirstDisplayInfo");
                }
            }
        }

        string secondDispInfo;

        /// <summary>
        /// 最优组合预览--选中第二个合约代码
        /// </summary>
        public string SecondDisplayInfo
        {
            get
            {
                return secondDispInfo;
            }
            set
            {
                if (secondDispInfo != value)
                {
                    secondDispInfo = value;
                    Notify("SecondDisplayInfo");
                }
            }
        }

        string maxAm;

        /// <summary>
        /// 最优组合预览--最多执行数量
        /// </summary>
        public string MaxAmount
        {
            get
            {
                return maxAm;
            }
            set
            {
                if (maxAm != value)
                {
                    maxAm = value;
                    Notify("MaxAmount");
                }
            }
        }

        /// <summary>
        /// Quantity typed by the user. CombExeCommand converts it with Convert.ToInt32, which
        /// rounds to nearest with ties to even, so 1.5 becomes 2 while 0.5 becomes 0 and is then
        /// rejected as below 1.
        /// </summary>
        decimal entrustAmount;


        /// <summary>
        /// 执行数量
        /// </summary>
        public decimal EntrustAmount
        {
            get
            {
                return entrustAmount;
            }
            set
            {
                if (entrustAmount != value)
                {
                    entrustAmount = value;
                    Notify("EntrustAmount");
                }
            }
        }

        ObservableCollection<ExpireSerialModel> orders;

        /// <summary>
        /// 组合执行委托列表
        /// </summary>
        public ObservableCollection<ExpireSerialModel> ExpireSerialInsertList
        {
            get
            {
                return orders;
            }
            set
            {
                if (orders != value)
                {
                    orders = value;
                    Notify("ExpireSerialInsertList");
                }
            }
        }

        /// <summary>
        /// Lookup of ExpireSerialInsertList rows by BrokerOrderID. A row enters the list only when
        /// TryAdd here succeeds, so a repeated push for the same order updates the existing row
        /// instead of adding a second one. It is cleared together with the list on an account
        /// switch.
        /// </summary>
        ConcurrentDictionary<string, ExpireSerialModel> dAndOrdersRefs;

        #region 定时刷新
        /// <summary>
        /// 实值过滤
        /// </summary>
        bool isInCheckEx;

        /// <summary>
        /// The in/out filters take effect only when holds are rebuilt; toggling them here does
        /// nothing until InOutClickCommand calls AllReset. See upHoldToComboPreview for how the two
        /// flags combine.
        /// </summary>
        public bool IsCheckedIn
        {
            get
            {
                return isInCheckEx;
            }
            set
            {
                if (isInCheckEx != value)
                {
                    isInCheckEx = value;

                    Notify("IsCheckedIn");
                }
            }
        }

        /// <summary>
        /// 虚值过滤
        /// </summary>
        bool isOutCheckEx;

        public bool IsCheckedOut
        {
            get
            {
                return isOutCheckEx;
            }
            set
            {
                if (isOutCheckEx != value)
                {
                    isOutCheckEx = value;
                    Notify("IsCheckedOut");

                }
            }
        }

        /// <summary>
        /// 定时刷新
        /// </summary>
        bool isTimerEx;

        /// <summary>
        /// Records whether the refresh task is meant to run. The setter never touches the task
        /// itself; callers pair each assignment with their own Start or Stop call.
        /// </summary>
        public bool IsCheckedTimer
        {
            get
            {
                return isTimerEx;
            }
            set
            {
                if (isTimerEx != value)
                {
                    isTimerEx = value;
                    Notify("IsCheckedTimer");
                }
            }
        }

        #endregion
        /// <summary>
        /// True from the moment IsExeEnable turns false until tick 0 of MergeExeTimerClick. While
        /// it is true, the only Stop call that still runs is UnLoading's, so the countdown always
        /// completes and re-enables the button.
        /// </summary>
        private bool isExeComboTimerNotifyEnabled;//组合执行页面触发倒计时

        /// <summary>
        /// A single task shared by the periodic refresh and the countdown; InitializeData sets its
        /// callback to MergeExeTimerClick once.
        /// </summary>
        TimerTask mergeExeTimerTask;

        #region 最优组合

        /// <summary>
        /// 最优组合
        /// </summary>
        ObservableCollection<ComboPreviewItem> combPrevNs;

        /// <summary>
        /// Pairs built by GetComboPreviews for best mode. Each item's IsChecked is what
        /// RealComboPrev and CombExeCommand read to decide what to preview and send.
        /// </summary>
        public ObservableCollection<ComboPreviewItem> ComboPreviewItems
        {
            get
            {
                return combPrevNs;
            }
            set
            {
                if (combPrevNs != value)
                {
                    combPrevNs = value;
                    Notify("ComboPreviewItems");
                }
            }
        }

        ComboPreviewItem gridSelectedItem;

        public ComboPreviewItem GridCombinePreviewSelectedItem
        {
            get
            {
                return gridSelectedItem;
            }
            set
            {
                if (gridSelectedItem != value)
                {
                    gridSelectedItem = value;
                    Notify("GridCombinePreviewSelectedItem");
                }
            }
        }

        ExeHoldInfo mergeSelectedExeHold;

        public ExeHoldInfo GridSelectedExeHoldInfo
        {
            get
            {
                return mergeSelectedExeHold;
            }
            set
            {
                if (mergeSelectedExeHold != value)
                {
                    mergeSelectedExeHold = value;
                    Notify("GridSelectedExeHoldInfo");
                }
            }
        }
        #endregion
        #region 贪心组合

        /// <summary>
        /// 贪心组合
        /// </summary>
        ObservableCollection<ComboPreviewItem> greName;

        /// <summary>
        /// Rebuilt from scratch by GreedyCombinePreviewSelectionChanged every time the selected
        /// hold changes.
        /// </summary>
        public ObservableCollection<ComboPreviewItem> GreelyComboPreviewItems
        {
            get
            {
                return greName;
            }
            set
            {
                if (greName != value)
                {
                    greName = value;
                    Notify("GreelyComboPreviewItems");
                }
            }
        }

        ComboPreviewItem greedyGridSelectedItem;

        public ComboPreviewItem GreedyGridCombinePreviewSelectedItem
        {
            get
            {
                return greedyGridSelectedItem;
            }
            set
            {
                if (greedyGridSelectedItem != value)
                {
                    greedyGridSelectedItem = value;
                    Notify("GreedyGridCombinePreviewSelectedItem");
                }
            }
        }
        #endregion

        /// <summary>
        /// Serialises the look-up-then-add on dAndOrdersRefs and the insert into
        /// ExpireSerialInsertList inside SpeedExerciseFieldRecv.
        /// </summary>
        object orderLocker;
        #endregion

        #region Command

        /// <summary>
        /// Each command getter creates a new RelayCommand on every read. The commands keep no state
        /// of their own, so all behaviour lives in the methods they wrap.
        /// </summary>
        public ICommand BestModelClickCommand
        {
            get { return new RelayCommand(BestModelClickCommand_Executed); }
        }

        public ICommand GreelyModelClickCommand
        {
            get { return new RelayCommand(GreelyModelClickCommand_Executed); }
        }

        /// <summary>
        /// 组合预览CheckBox Checked 命令 
        /// </summary>
        public ICommand CombPreviewsCheckedCommand
        {
            get
            {
                return new RelayCommand(AllCombPreviewsCheckedClick);
            }
        }
        /// <summary>
        /// 组合预览CheckBox UnChecked 命令 
        /// </summary>
        public ICommand CombPreviewsUnCheckedCommand
        {
            get
            {
                return new RelayCommand(AllCombPreviewsUnCheckedClick);
            }
        }

        public ICommand PreviewsRefreshCommand
        {
            get
            {
                return new RelayCommand(RefreshPreviews);
            }
        }
        /// <summary>
        /// 最优组合单选按钮 command
        /// </summary>
        public ICommand CheckBoxClickCommand
        {
            get
            {
                return new RelayCommand<object>(CheckBoxClickCommand_Executed);
            }
        }

        public ICommand GridCombinePreviewSelectedChangeCmd
        {
            get
            {
                return new RelayCommand<object>((obj) => { });
            }
        }

        public ICommand GridPositionSelectedChangeCmd
        {
            get
            {
                return new RelayCommand<object>(GridPositionSelectedChangeCmd_Executed);
            }
        }

        /// <summary>
        /// 贪心组合预览命令
        /// </summary>
        public ICommand GreedyGridCombinePreviewSelectedChangeCmd
        {
            get
            {
                return new RelayCommand<object>(GreedyGridCombinePreviewSelectedChangeCmd_Executed);
            }
        }

        public ICommand PositionsRefreshCommand
        {
            get
            {
                return new RelayCommand<object>(PositionsRefreshCommand_Executed);
            }
        }

        public ICommand SwitchFundAccountCommand
        {
            get
            {
                return new RelayCommand(SwitchFundAccountCommand_Executed);
            }
        }

        public ICommand CombExeCommand
        {
            get
            {
                return new RelayCommand(CombExeCommand_Executed);
            }
        }

        public ICommand IOptWithdrawal
        {
            get
            {
                return new RelayCommand<object>(IOptWithdrawal_Executed);
            }
        }

        public ICommand CancelAllCommand
        {
            get
            {
                return new RelayCommand(CancelAllCommand_Executed);
            }
        }
        public ICommand RefreshExpireSerialCommand
        {
            get
            {
                return new RelayCommand(RefreshExpireSerialCommand_Executed);
            }
        }

        public ICommand SwitchExchangeCommand
        {
            get
            {
                return new RelayCommand(SwitchExchangeCommand_Executed);
            }
        }

        public ICommand InOutClickCommand
        {
            get
            {
                return new RelayCommand(InOutClickCommand_Executed);
            }
        }

        /// <summary>
        ///  定时刷新 单击事件
        /// </summary>
        public ICommand TimerClickCommand
        {
            get
            {
                return new RelayCommand(TimerClickCommand_Executed);
            }
        }
        #endregion

        #region method

        /// <summary>
        /// 加载检测
        /// </summary>
        public void Loading()
        {
            // Used here for its AllReset, which loads positions and builds the previews; the
            // exercise order list is requested afterwards.
            SwitchExchangeCommand_Executed();

            RefreshExpireSerialCommand_Executed();
        }

        /// <summary>
        /// 组合执行刷新用时控制器
        /// </summary>
        /// <param name="timerTask"></param>
        void MergeExeTimerClick(int timerTask)
        {
            // The tick value counts the label down. Tick 1 shows "( 2 )" and tick 2 shows "( 1 )",
            // so the text matches the "( 3 )" that the IsExeEnable setter shows at the start.
            if (isExeComboTimerNotifyEnabled)
            {
                MergeExeTxt = ResourceUtility.LoadString("SI_WAIT_TIP") + "( " + (3 - timerTask).ToString() + " )";
                Console.WriteLine(string.Concat("MergeExeTimerClick ", timerTask, "   MergeExeTxt: ", MergeExeTxt));
            }
            // At tick 2 holds and exercise orders are queried again, whether or not a countdown is
            // running, so a fresh snapshot is requested before the rebuild at tick 0.
            if (timerTask == 2) //刷新持仓
            {
                var req = new ReqQryField();
                ClientService.GetInstance().QryHold(req, BindUserBase);
                RefreshExpireSerialCommand_Executed();
            }
            else if (timerTask == 0)//恢复可用
            {
                //排除组合合并请求中的状态
                if (isExeComboTimerNotifyEnabled)
                {
                    // Clearing the flag first lets the Stop calls elsewhere work again once the
                    // button is back.
                    isExeComboTimerNotifyEnabled = false;
                    IsExeEnable = true;
                    IsCheckedTimer = true;
                    MergeExeTxt = ResourceUtility.LoadString("SI_WAIT_TIP");
                }
                // AllReset runs at every tick 0, countdown or not. With the task running, holds
                // and previews are therefore rebuilt once per cycle, after the hold query issued
                // at tick 2.
                AllReset();
            }
        }

        /// <summary>
        /// 页面重置
        /// </summary>
        void AllReset()
        {
            // GetPositions only adds rows and preview items, so the old ones have to be cleared
            // first or ComboPreviewItems would build up across refreshes. Selections are nulled
            // because the rows they pointed at are gone.
            IsAllChecked = false;
            FirstDisplayInfo = "";
            SecondDisplayInfo = "";
            MaxAmount = "数量";
            ComboPreviewItems.Clear();
            ExeHolds.Clear();
            ExerciseHoldDictionary.Clear();
            GridSelectedExeHoldInfo = null;
            GreedyGridCombinePreviewSelectedItem = null;
            GetPositions();
        }

        /// <summary>
        /// 退出
        /// </summary>
        public void UnLoading()
        {
            // Stops the task unconditionally, even during a countdown, then detaches from the
            // quote subscriber and from the ClientService singleton. Without this the singleton's
            // events would keep this view model reachable and keep calling its handlers after the
            // view has closed.
            mergeExeTimerTask.Stop();
            ComboPreviewItems.Clear();
            ExeHolds.Clear();
            ExerciseHoldDictionary.Clear();

            var quote = QuoteSubscriber;
            quote.QuotePushReceived -= new Action<Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot, bool>(QuoteSubscriber_QuotePushReceived);
            ClientService.GetInstance().SpeedExerciseFieldNotify -= SpeedExerciseFieldRecv;
            ClientService.GetInstance().RspExerciseOrderInsertFieldNotify -= SpeedRspExerciseOrderInsertFieldRecv;
            ClientService.GetInstance().RspExerciseOrderActionFieldNotify -= SpeedRspExerciseOrderActionFieldRecv;

        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public OptimalComboExerciseVM()
        {
            // The account must be chosen before InitializeData, because the timer started there
            // ends up calling GetPositions and the query methods with BindUserBase.
            InitializeFundAccount();

            mergeExeTimerTask = new TimerTask();
            orderLocker = new object();

            InitializeData();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        void InitializeData()
        {
            #region ui
            IsCheckedIn = false;
            IsCheckedOut = false;
            IsCheckedTimer = true;
            IsBestModel = true;
            IsGreelyModel = false;
            // The field starts as false, so this assignment notifies the view but takes the true
            // branch of the setter and does not start a countdown.
            IsExeEnable = true;
            isExeComboTimerNotifyEnabled = false;
            MergeExeTxt = ResourceUtility.LoadString("SI_WAIT_TIP");
            ExchangeList = new ObservableCollection<Exchange>();
            // The first entry uses the localized "all" string as both ID and name. GetPositions
            // recognises it by comparing against the same resource string and then skips exchange
            // filtering.
            ExchangeList.Add(new Exchange() { ExchangeID = ResourceUtility.LoadString("SI_ALL"), ExchangeName = ResourceUtility.LoadString("SI_ALL") });
            ExchangeList.Add(new Exchange() { ExchangeID = EntrustConverter.GetExcType('0'), ExchangeName = ResourceUtility.LoadString("SI_SHANG_HAI_EXC") });
            ExchangeList.Add(new Exchange() { ExchangeID = EntrustConverter.GetExcType('1'), ExchangeName = ResourceUtility.LoadString("SI_SHEN_ZHEN_EXC") });
            Exch = ExchangeList.FirstOrDefault();
            ExeHolds = new ObservableCollection<ExeHoldInfo>();
            ExerciseHoldDictionary = new ConcurrentDictionary<string, ExeHoldInfo>();
            ComboPreviewItems = new ObservableCollection<ComboPreviewItem>();

            //执行单状态
            ExpireSerialInsertList = new ObservableCollection<ExpireSerialModel>();
            dAndOrdersRefs = new ConcurrentDictionary<string, ExpireSerialModel>();
            GreelyComboPreviewItems = new ObservableCollection<ComboPreviewItem>();
            #endregion

            // The subscriber is named after this type; ReqSubHq in upHoldToComboPreview registers
            // underlying quotes against it so that pushes reach QuoteSubscriber_QuotePushReceived.
            QuoteSubscriber = new QuoteSubscriber()
            {
                Subscriber = this.GetType().Name,
            };

            QuoteSubscriber.QuotePushReceived += new Action<Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot, bool>(QuoteSubscriber_QuotePushReceived);
            ClientService.GetInstance().SpeedExerciseFieldNotify += SpeedExerciseFieldRecv;
            ClientService.GetInstance().RspExerciseOrderInsertFieldNotify += SpeedRspExerciseOrderInsertFieldRecv;
            ClientService.GetInstance().RspExerciseOrderActionFieldNotify += SpeedRspExerciseOrderActionFieldRecv;

            // The task starts at construction, so periodic refreshing runs as soon as the view
            // model exists, even before Loading is called.
            mergeExeTimerTask.SetTask(MergeExeTimerClick);
            mergeExeTimerTask.Start();
        }

        /// <summary>
        /// 账号初始化
        /// </summary>
        void InitializeFundAccount()
        {
            BindUserBases = new ObservableCollection<UserBase>();

            // When GetOprUsers returns null, the list is made of stock accounts followed by
            // futures accounts; otherwise every user from GetAllUsers is listed. In both cases the
            // first entry, or null if there is none, becomes the bound account.
            if ( Prironor.Business.Core.Services.ClientService.GetInstance().GetOprUsers() == null)
            {
                var allStockUserBases = Prironor.Business.Core.Services.ClientService.GetInstance().GetUserBasesByBusiType(BusiType.Stock);
                var allFutureUserBases = Prironor.Business.Core.Services.ClientService.GetInstance(). GetUserBasesByBusiType(BusiType.Futures);
                foreach (var a in allStockUserBases)
                {
                    BindUserBases.Add(a);
                }
                foreach (var a in allFutureUserBases)
                {
                    BindUserBases.Add(a);
                }
                BindUserBase = BindUserBases.FirstOrDefault();
            }
            else
            {
                Prironor.Business.Core.Services.ClientService.GetInstance().GetAllUsers().ForEach((a) => { BindUserBases.Add(a); }); ;
                BindUserBase = BindUserBases.FirstOrDefault();
            }
        }

        /// <summary>
        /// 获取组合持仓
        /// </summary>
        void GetPositions()
        {
            // Without an account nothing is loaded, and the hold and preview collections stay as
            // AllReset left them.
            if (BindUserBase == null) return;

            var a = ClientService.GetInstance().GetHoldByUserBase(BindUserBase, BindUserBase.TraderID);

            // Exchange filtering happens before upHoldToComboPreview, so holds of other exchanges
            // never enter ExerciseHoldDictionary, and the preview pass for that other exchange
            // then finds nothing to pair.
            if (Exch != null && Exch.ExchangeID != ResourceUtility.LoadString("SI_ALL"))      //交易所过滤
                a = a.Where((b) => { return b.ExchangeType == Exch.ExchangeID; }).ToList();
            foreach (var h in a)
            {
                upHoldToComboPreview(h);
            }

            //preview_showSh
            GetComboPreviews(EntrustConverter.GetExcType('0')).ForEach((item) => { ComboPreviewItems.Add(item); });
            //preview_showSz
            GetComboPreviews(EntrustConverter.GetExcType('1')).ForEach((item) => { ComboPreviewItems.Add(item); });

            // Newly built preview items are unchecked, so the select-all box is cleared to match
            // them.
            IsAllChecked = false;
        }

        /// <summary>
        /// 切换账户
        /// </summary>
        void SwitchFundAccountCommand_Executed()
        {
            // Besides the reset, the order list and its index are emptied because they belong to
            // the previous account, and then the new account's exercise orders are requested.
            AllReset();
            IsCheckedTimer = true;
            ExpireSerialInsertList.Clear();
            dAndOrdersRefs.Clear();
            RefreshExpireSerialCommand_Executed();
        }

        void SwitchExchangeCommand_Executed()
        {
            AllReset();
        }

        void InOutClickCommand_Executed()
        {
            AllReset();
        }

        /// <summary>
        /// 用户是否要取消/勾选，自动刷新
        /// </summary>
        void TimerClickCommand_Executed()
        {
            // Unchecking only stops the task when no countdown is running; otherwise it keeps
            // ticking until tick 0 restores the execute button.
            if (IsCheckedTimer)
            {
                mergeExeTimerTask.Start();
            }
            else
            {
                if (!isExeComboTimerNotifyEnabled) mergeExeTimerTask.Stop();//延时任务优先级
            }
        }

        void RefreshPreviews()
        {
            AllReset();
        }

        /// <summary>
        /// 贪心组合预览
        /// </summary>
        void GreedyCombinePreviewSelectionChanged()
        {
            // The list is cleared up front, so every early return below leaves the greedy preview
            // empty.
            GreelyComboPreviewItems.Clear();
            if (GridSelectedExeHoldInfo != null)
            {
                if (IsGreelyModel)
                {
                    // The refresh is paused so that AllReset doesn't clear the selection. During a
                    // countdown the method returns with an empty list instead of stopping the
                    // task.
                    IsCheckedTimer = false;
                    if (!isExeComboTimerNotifyEnabled) mergeExeTimerTask.Stop();//延时任务优先级
                    else return;
                }

                var a = GridSelectedExeHoldInfo;
                // A hold whose net amount is used up can't form a pair.
                if (a.NetAmount <= 0) return;

                var exeCodes = ExerciseHoldDictionary.Values.ToList();
                if (a.OptType == OptionType.Call)
                {
                    // For a selected call, the candidates are puts with a strike above the call's
                    // and the same unit, underlying and exchange. They are listed from the highest
                    // strike down, and the selected call is always leg 1.
                    foreach (var item in exeCodes.Where((b) => { return b.OptType == OptionType.Put && b.NetAmount > 0 && b.ExercisePrice > GridSelectedExeHoldInfo.ExercisePrice && b.ContractUnit == GridSelectedExeHoldInfo.ContractUnit && b.UnderlyingCode == GridSelectedExeHoldInfo.UnderlyingCode && b.ExchangeType == GridSelectedExeHoldInfo.ExchangeType; }).OrderByDescending((c) => { return c.ExercisePrice; }).ToList())
                    {
                        if (item.NetAmount > 0)
                        {
                            var rs = new ComboPreviewItem();

                            rs.IsChecked = false;
                            rs.ExchangeID = GridSelectedExeHoldInfo.ExchangeType;
                            rs.InstrumentID1 = GridSelectedExeHoldInfo.EntrustCode;
                            rs.InstrumentName1 = GridSelectedExeHoldInfo.CodeName;
                            rs.InstrumentID2 = item.EntrustCode;
                            rs.InstrumentName2 = item.CodeName;
                            rs.HoldAmount1 = GridSelectedExeHoldInfo.HoldAmount;
                            rs.HoldAmount2 = item.HoldAmount;
                            rs.EnableAmount1 = GridSelectedExeHoldInfo.EnableAmount;
                            rs.EnableAmount2 = item.EnableAmount;
                            rs.NetAmount1 = GridSelectedExeHoldInfo.NetAmount;
                            rs.NetAmount2 = item.NetAmount;
                            rs.InValue1 = GridSelectedExeHoldInfo.InValue;
                            rs.InValue2 = item.InValue;

                            // Greedy pairs use each hold's full net amount with no freezing across
                            // pairs. For example, with a call netting 10 and puts netting 4 and 8,
                            // the two rows offer 4 and 8, which together exceed the call.
                            rs.CombEnableAmount = Math.Min(rs.NetAmount1, rs.NetAmount2);

                            GreelyComboPreviewItems.Add(rs);
                        }
                    }
                }
                else if (GridSelectedExeHoldInfo.OptType == OptionType.Put)
                {
                    // For a selected put, the candidates are calls with a lower strike, listed
                    // from the lowest strike up. The call still goes in leg 1 and the selected put
                    // in leg 2, so leg order matches the best-mode pairs.
                    foreach (var item in exeCodes.Where((b) => { return b.OptType == OptionType.Call && b.NetAmount > 0 && b.ExercisePrice < GridSelectedExeHoldInfo.ExercisePrice && b.ContractUnit == GridSelectedExeHoldInfo.ContractUnit && b.UnderlyingCode == GridSelectedExeHoldInfo.UnderlyingCode && b.ExchangeType == GridSelectedExeHoldInfo.ExchangeType; }).OrderBy((c) => { return c.ExercisePrice; }).ToList())
                    {
                        if (item.NetAmount > 0)
                        {
                            var rs = new ComboPreviewItem();

                            rs.IsChecked = false;
                            rs.ExchangeID = item.ExchangeType;
                            rs.InstrumentID1 = item.EntrustCode;
                            rs.InstrumentName1 = item.CodeName;
                            rs.InstrumentID2 = GridSelectedExeHoldInfo.EntrustCode;
                            rs.InstrumentName2 = GridSelectedExeHoldInfo.CodeName;
                            rs.HoldAmount1 = item.HoldAmount;
                            rs.HoldAmount2 = GridSelectedExeHoldInfo.HoldAmount;
                            rs.EnableAmount1 = item.EnableAmount;
                            rs.EnableAmount2 = GridSelectedExeHoldInfo.EnableAmount;
                            rs.NetAmount1 = item.NetAmount;
                            rs.NetAmount2 = GridSelectedExeHoldInfo.NetAmount;
                            rs.InValue1 = item.InValue;
                            rs.InValue2 = GridSelectedExeHoldInfo.InValue;

                            rs.CombEnableAmount = Math.Min(rs.NetAmount1, rs.NetAmount2);

                            GreelyComboPreviewItems.Add(rs);
                        }
                    }
                }
            }
            else
            {
                // When the selection is cleared in greedy mode, auto refresh is turned back on and
                // the task restarted.
                if (IsGreelyModel)
                {
                    IsCheckedTimer = true;
                    mergeExeTimerTask.Start();
                }
            }
        }

        /// <summary>
        /// 贪心组合预设项切换，更新界面预览数据
        /// </summary>
        void UpdateDataWhenSelChanged()
        {
            // With no greedy pair selected, the preview falls back to empty codes and the
            // placeholder quantity text also used by AllReset.
            if (GreedyGridCombinePreviewSelectedItem == null)
            {
                FirstDisplayInfo = "";
                SecondDisplayInfo = "";
                MaxAmount = "数量";
                return;
            }
            FirstDisplayInfo = GreedyGridCombinePreviewSelectedItem.InstrumentID1;
            SecondDisplayInfo = GreedyGridCombinePreviewSelectedItem.InstrumentID2;
            MaxAmount = string.Format("{0}", GreedyGridCombinePreviewSelectedItem.CombEnableAmount);
        }

        /// <summary>
        /// 最优组合预览
        /// </summary>
        void RealComboPrev()
        {
            // In best mode, checking any item pauses the refresh (unless a countdown is running)
            // so the checks survive, and unchecking everything restarts it if it was off.
            var exeCodes = ComboPreviewItems.Where((a) => { return a.IsChecked; });
            var im = exeCodes.Count();
            if (IsBestModel)
            {
                if (im > 0)
                {
                    IsCheckedTimer = false;
                    if (!isExeComboTimerNotifyEnabled) mergeExeTimerTask.Stop();//延时任务优先级
                }
                else
                {
                    if (!IsCheckedTimer)
                    {
                        IsCheckedTimer = true;
                        mergeExeTimerTask.Start();
                    }
                }
            }

            // Leg codes and the maximum quantity are shown only when exactly one pair is checked;
            // with two or more checked, each pair is sent with its own CombEnableAmount, so a
            // single figure is not shown.
            if (im == 1)
            {
                var su = ComboPreviewItems.FirstOrDefault((a) => { return a.IsChecked; });
                FirstDisplayInfo = su?.InstrumentID1;
                SecondDisplayInfo = su?.InstrumentID2;
                MaxAmount = string.Format("{0}", su.CombEnableAmount);
            }
            else
            {
                FirstDisplayInfo = "";
                SecondDisplayInfo = "";
                MaxAmount = "数量";
            }
        }

        /// <summary>
        /// Sets every item's check and then re-runs the preview logic, so the timer pauses just as
        /// it would for individual clicks.
        /// </summary>
        void AllCombPreviewsCheckedClick()
        {
            foreach (var a in ComboPreviewItems)
            {
                a.IsChecked = true;
            }
            CheckBoxClickCommand_Executed(null);
        }

        void AllCombPreviewsUnCheckedClick()
        {
            foreach (var a in ComboPreviewItems)
            {
                a.IsChecked = false;
            }
            CheckBoxClickCommand_Executed(null);
        }

        #region trigger command 

        /// <summary>
        /// 组合最优预览checkbox
        /// </summary>
        /// <param name="obj"></param>
        void CheckBoxClickCommand_Executed(object obj)
        {
            RealComboPrev();
        }

        /// <summary>
        /// 贪心组合预览
        /// </summary>
        /// <param name="obj"></param>
        void GridPositionSelectedChangeCmd_Executed(object obj)
        {
            GreedyCombinePreviewSelectionChanged();
        }

        /// <summary>
        /// 贪心模式下，预设组合改变命令
        /// </summary>
        /// <param name="obj"></param>
        void GreedyGridCombinePreviewSelectedChangeCmd_Executed(object obj)
        {
            UpdateDataWhenSelChanged();
        }

        #region BestModel

        /// <summary>
        /// Switching to best mode re-evaluates the checked items so that the timer state and
        /// preview text follow the best-mode grid.
        /// </summary>
        void BestModelClickCommand_Executed()
        {
            CheckBoxClickCommand_Executed(null);
        }

        #endregion
        #region GreelyModel

        /// <summary>
        /// Switching to greedy mode only refreshes the preview text from the greedy selection; the
        /// timer is left as it is.
        /// </summary>
        void GreelyModelClickCommand_Executed()
        {
            UpdateDataWhenSelChanged();
        }

        #endregion
        #endregion
        void PositionsRefreshCommand_Executed(object obj)
        {
            RefreshPreviews();
        }

        /// <summary>
        /// 组合执行
        /// </summary>
        void CombExeCommand_Executed()
        {
            // The method sends exercise requests for the checked pairs in best mode, or for the
            // selected pair in greedy mode. It shows a message and stops when nothing is checked
            // or when the quantity is too small.
            if (IsBestModel)
            {
                var a = ComboPreviewItems.Where((b) => { return b.IsChecked; });
                int im = a.Count();
                if (im == 0)
                {
                    HsMessageBox.Show(ResourceUtility.LoadString("SI_PLEASE_FIRST_TIP"), ResourceUtility.LoadString("SI_INFORMATION_TIP"), MessageBoxButton.OK);
                    return;
                }

                // The typed amount is read once here, before the loop. See EntrustAmount for how
                // it is rounded.
                int am = Convert.ToInt32(EntrustAmount);

                foreach (var item in a)
                {
                    // The amount check runs only when a single pair is checked, because with
                    // several pairs the typed amount isn't used.
                    if (im == 1 && am < 1)
                    {
                        HsMessageBox.Show(ResourceUtility.LoadString("SI_THE_EXECUTION_QTY_ERR_TIP") + ResourceUtility.LoadString("SI_AT_LEAST_INPUT_ITEM_INFO"));
                        return;
                    }

                    var req = new ReqExecOrderInsert();
                    req.ExchangeType = item.ExchangeID;
                    // One checked pair sends the typed amount; several checked pairs each send
                    // their own CombEnableAmount. For example, with pairs offering 4 and 6
                    // checked, two requests go out for 4 and 6 whatever is typed.
                    req.ApplyAmount = im == 1 ? am : item.CombEnableAmount;
                    req.RequestID = PublicDataService.GetInstance().Scaler.RequestID;
                    // The combined code joins leg 1 (call) and leg 2 (put) with '&'.
                    // SpeedExerciseFieldRecv relies on the same separator to pick combination
                    // orders out of the order pushes.
                    req.Code = item.InstrumentID1 + "&" + item.InstrumentID2;
                    req.ApplyFlag = '1';

                    // A return value of 0 counts as sent and is logged with the request's fields;
                    // any other value is logged as a failure, and the loop continues with the next
                    // pair either way.
                    if (ClientService.GetInstance().ReqExerciseOrderInsert(req, BindUserBase) == 0)
                    {
                        NLogger.LogBusiBasic(String.Format("{0}:{1}\t{2}:{3}\t{4}：{5}合计份数:{6}\t{7}:{8}\t{9}:{10}\r",
                  ResourceUtility.LoadString("SI_REFERENCE"),
                  ResourceUtility.LoadString("SI_CODE"),
                  req.Code,
                  ResourceUtility.LoadString("SI_QUANRITY"), req.ApplyAmount,
                  ResourceUtility.LoadString("SI_BS_FLAG"),
                  EntrustConverter.GetKp(req.FuturesDirection),
                  ResourceUtility.LoadString("SI_HEDGEFLAG"),
                  EntrustConverter.GetHedge(req.HedgeType),
                  ResourceUtility.LoadString("SI_EFLAG"),
                  EntrustConverter.GetExerciseType(req.ApplyFlag)),
                  "");
                    }
                    else
                    {
                        NLogger.LogBusiError(ResourceUtility.LoadString("SI_EORR") +
                        ResourceUtility.LoadString("SI_0_TREATMENT_APPLICATION") +
                        ResourceUtility.LoadString("SI_FAILED") +
                        "," + ResourceUtility.LoadString("SI_CODE") + ":" + req.Code, "");
                    }
                }
                // The button is disabled and the countdown started after the loop, whatever each
                // send returned.
                IsExeEnable = false;
            }
            else if (IsGreelyModel)
            {
                // In greedy mode no pair is selected means nothing happens, without a message.
                if (GreedyGridCombinePreviewSelectedItem == null) return;

                int am = Convert.ToInt32(EntrustAmount);
                if (am < 1)
                {
                    HsMessageBox.Show(ResourceUtility.LoadString("SI_THE_EXECUTION_QTY_ERR_TIP") + ResourceUtility.LoadString("SI_AT_LEAST_INPUT_ITEM_INFO"));
                    return;
                }

                var req = new ReqExecOrderInsert();
                req.ExchangeType = GreedyGridCombinePreviewSelectedItem.ExchangeID;

                req.ApplyAmount = am;
                req.RequestID = PublicDataService.GetInstance().Scaler.RequestID;
                req.Code = GreedyGridCombinePreviewSelectedItem.InstrumentID1 + "&" + GreedyGridCombinePreviewSelectedItem.InstrumentID2;
                req.ApplyFlag = '1';

                if (ClientService.GetInstance().ReqExerciseOrderInsert(req, BindUserBase) == 0)
                {
                    NLogger.LogBusiBasic(String.Format("{0}:{1}\t{2}:{3}\t{4}：{5}合计份数:{6}\t{7}:{8}\t{9}:{10}\r",
              ResourceUtility.LoadString("SI_REFERENCE"),
              ResourceUtility.LoadString("SI_CODE"),
              req.Code,
              ResourceUtility.LoadString("SI_QUANRITY"), req.ApplyAmount,
              ResourceUtility.LoadString("SI_BS_FLAG"),
              EntrustConverter.GetKp(req.FuturesDirection),
              ResourceUtility.LoadString("SI_HEDGEFLAG"),
              EntrustConverter.GetHedge(req.HedgeType),
              ResourceUtility.LoadString("SI_EFLAG"),
              EntrustConverter.GetExerciseType(req.ApplyFlag)),
              "");

                    // Unlike best mode, greedy mode disables the button and starts the countdown
                    // only when the send returned 0.
                    IsExeEnable = false;
                }
                else
                {
                    NLogger.LogBusiError(ResourceUtility.LoadString("SI_EORR") +
                    ResourceUtility.LoadString("SI_0_TREATMENT_APPLICATION") +
                    ResourceUtility.LoadString("SI_FAILED") +
                    "," + ResourceUtility.LoadString("SI_CODE") + ":" + req.Code, "");
                }
            }
        }

        /// <summary>
        /// 执行委托刷新事件
        /// </summary>
        public void SpeedExerciseFieldRecv(RspExpireSerialQry value, bool isPush, bool isEnd)
        {
            // The push handler drops rows without an order ID or instrument, and keeps only
            // combination codes containing '&'.
            if (value == null || string.IsNullOrWhiteSpace(value.BrokerOrderID) || string.IsNullOrWhiteSpace(value.InstrumentID)) return;
            if (!value.InstrumentID.Contains("&"))// 只显示组合标的
                return;
            // A pushed change (as opposed to a query reply) asks for holds again, because an
            // exercise order changes what is available to pair.
            if (isPush)
            {
                var req = new ReqQryField();
                ClientService.GetInstance().QryHold(req, BindUserBase);
            }
            // The update is posted to the dispatcher because ExpireSerialInsertList is bound to
            // the view and has to be changed on the UI thread; any exception is logged instead of
            // escaping the dispatcher callback.
            InvokeOnDispatcher(() =>
            {
                try
                {
                    lock (orderLocker)
                    {
                        if (dAndOrdersRefs.TryGetValue(value.BrokerOrderID, out var model))
                        {
                            // An existing row is overwritten only when RspQryOrder.IsNewStatus
                            // accepts the move from its current status, so a late, older push
                            // can't roll the status back.
                            if (RspQryOrder.IsNewStatus(model.OrderStatus, value.OrderStatus))
                            {
                                model.ExerciseOrderSysID = value.ExerciseOrderSysID;
                                model.UnderlyingInstrID = value.UnderlyingInstrID;
                                model.OrderStatus = value.OrderStatus;
                                model.FrozenMargin = value.FrozenMargin;
                                model.FrozenCommission = value.FrozenCommission;
                            }
                        }
                        else
                        {
                            var instName = "";
                            // When the push has no name, one is built from the last quotes. Two
                            // legs give "name1&name2"; any other split uses the first part's name
                            // alone. If a quote is missing the name stays empty.
                            if (value.InstrumentID.Contains("&") && string.IsNullOrWhiteSpace(value.InstrumentName))
                            {
                                var codes = value.InstrumentID.Split('&');
                                if (codes.Count() == 2)
                                {
                                    var res = PublicDataService.GetInstance().GetLastHQ(codes[0].ToString(), "");
                                    var res2 = PublicDataService.GetInstance().GetLastHQ(codes[1].ToString(), "");
                                    if (res != null && res2 != null)
                                    {
                                        instName = res.CodeName + "&" + res2.CodeName;
                                    }
                                }
                                else //一键组合单腿 持仓不存在的处理
                                {
                                    var res = PublicDataService.GetInstance().GetLastHQ(codes[0].ToString(), "");
                                    if (res != null)
                                    {
                                        instName = res.CodeName;
                                    }
                                }
                                value.InstrumentName = instName;
                            }
                            else
                            {
                                var res = PublicDataService.GetInstance().GetLastHQ(value.InstrumentID, "");
                                if (res != null)
                                {
                                    // Option type '1' or 'C' sets PositionDirection '1', and '2'
                                    // or 'P' sets it to '2'; any other value leaves it unchanged.
                                    if (res.OptionsType == '1' || res.OptionsType == 'C') value.PositionDirection = '1';
                                    if (res.OptionsType == '2' || res.OptionsType == 'P') value.PositionDirection = '2';
                                    value.InstrumentName = res.CodeName;
                                }
                            }

                            model = new ExpireSerialModel(value);
                            if (dAndOrdersRefs.TryAdd(model.BrokerOrderID, model))
                            {
                                // New rows go to index 0 so the latest order is shown on top, and
                                // only after TryAdd succeeds, which keeps the list and the index
                                // in step.
                                ExpireSerialInsertList.Insert(0, model);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    NLogger.LogSysError(e, "Exercise_SpeedForm_SpeedExerciseFieldRecv");
                }
            });
        }

        /// <summary>
        /// 执行委托撤单回报
        /// </summary>
        public void SpeedRspExerciseOrderActionFieldRecv(RspExerciseOrderActionField value)
        {
            if (value == null) return;

            // A nonzero ErrorNo is logged, but processing continues, so a status carried in the
            // reply is still applied.
            if (value.ErrorNo != 0)
            {
                NLogger.LogBusiError(ResourceUtility.LoadString("SI_EORR") +
                        ResourceUtility.LoadString("SI_0_TREATMENT_WITHDRAWAL") +
                        "," + string.Format("{0}{1}{2}", ResourceUtility.LoadString("SI_MAN_NO"), ":", value.ErrorInfo), "");
            }

            // Only orders already present in dAndOrdersRefs are updated; the lookup runs on the
            // calling thread and the status change on the dispatcher.
            if (string.IsNullOrWhiteSpace(value.BrokerOrderID)) return;

            ExpireSerialModel model;
            if (!dAndOrdersRefs.TryGetValue(value.BrokerOrderID, out model)) return;
            InvokeOnDispatcher(() =>
            {
                if (RspQryOrder.IsNewStatus(model.OrderStatus, value.OrderStatus))
                {
                    model.OrderStatus = value.OrderStatus;
                }
            });
        }

        /// <summary>
        /// 执行委托回报（仅作日志记录）
        /// </summary>
        public void SpeedRspExerciseOrderInsertFieldRecv(RspExerciseOrderInsertField value)
        {
            // Insert replies only write to the log: an error line on a nonzero ErrorNo, otherwise
            // the reply's order ID, code, volume, time and flags. Rows themselves arrive through
            // SpeedExerciseFieldRecv.
            if (value == null) return;

            if (value.ErrorNo != 0)
            {
                NLogger.LogBusiError(String.Format("{0}:{1}\t{2:D}:{3}\r",
                    ResourceUtility.LoadString("SI_REFERENCE"),
                    ResourceUtility.LoadString("SI_0_TREATMENT_APPLICATION"),
                    value.ErrorNo, value.ErrorInfo), "");
                return;
            }

            NLogger.LogBusiBasic(String.Format("{0}:{1}\t{2}:{3}\t{4}:{5}\t{6}:{7}\t{8}:{9}\t{10}:{11}\t{12}:{13}\r",
                ResourceUtility.LoadString("SI_REFERENCE"),
                ResourceUtility.LoadString("SI_0_TREATMENT_APPLICATION"),
                ResourceUtility.LoadString("SI_DAILY_NUMBER"), value.BrokerOrderID,
                ResourceUtility.LoadString("SI_CODE"),
                value.InstrumentID,
                ResourceUtility.LoadString("SI_QUANRITY"),
                value.OrderVolume,
                ResourceUtility.LoadString("SI_INSERTTIME"),
                value.InsertTime,
                ResourceUtility.LoadString("SI_HEDGEFLAG"),
                EntrustConverter.GetHedge(value.HedgeType),
                ResourceUtility.LoadString("SI_EFLAG"),
                EntrustConverter.GetExerciseType(value.ExerciseType)), "");
        }

        /// <summary>
        /// 撤销执行委托
        /// </summary>
        void IOptWithdrawal_Executed(object obj)
        {
            // The view passes an ExCommandParameter wrapping the routed event; the clicked
            // DataGrid row is found from it, and the row's DataContext is the order to cancel.
            var args = obj as ExCommandParameter;

            if (args == null) return;

            var ev = (RoutedEventArgs)args.EventArgs;
            DataGridRow dr = null;
            if (ev != null) dr = DataGridPlus.GetDataGridRowByRoutedEventArgs(ev);
            if (dr == null) return;

            var item = (dr).DataContext as ExpireSerialModel;
            OrderWithdrawal(item);
        }

        void OrderWithdrawal(ExpireSerialModel model)
        {
            // Orders with status '6' are not cancelled, and a null model is ignored.
            if (model == null || model.OrderStatus == '6') return;
            // A cancel needs a real account: null, an unknown business type, or an account whose
            // ID is "all" in any case shows an information message instead.
            if (BindUserBase == null || BindUserBase.BusiType == BusiType.Unknown || BindUserBase.AccountID.ToLower() == "all")
            {
                HsMessageBox.Show(ResourceUtility.LoadString("SI_INFORMATION"), ResourceUtility.LoadString("SI_INFORMATION_TIP"));
                return;
            }

            // The user has to confirm with the order ID shown; Cancel aborts before any request is
            // built.
            if (HsMessageBox.Show(ResourceUtility.LoadString("SI_UPDATE_WITHDRAWL_SURE") +
                          Environment.NewLine + ResourceUtility.LoadString("SI_DAILY_NUMBER") + ":" + model.BrokerOrderID, ResourceUtility.LoadString("SI_INFORMATION_TIP"),
                          MessageBoxButton.OKCancel) == MessageBoxResult.Cancel) return;

            // The cancel request copies the IDs that the order row received from its pushes,
            // including ExerciseOrderSysID and SessionID. Only success is logged here; the status
            // change comes later through SpeedRspExerciseOrderActionFieldRecv.
            var req = new ReqExerciseOrderActionField();
            req.ExchangeType = model.ExchangeID;
            req.RequestID = PublicDataService.GetInstance().Scaler.RequestID;
            req.BrokerOrderID = model.BrokerOrderID;
            req.ExerciseOrderSysID = model.ExerciseOrderSysID;
            req.ExerciseReference = model.ExerciseRef;
            req.SessionNo = model.SessionID;

            if (ClientService.GetInstance().ReqExerciseOrderAction(req, BindUserBase) == 0)
            {
                NLogger.LogBusiInfo(ResourceUtility.LoadString("SI_UPDATE_WITHDRAWL_SEND_SUCCESS") + ResourceUtility.LoadString("SI_DAILY_NUMBER") + ":" + model.BrokerOrderID, "");
            }
        }

        /// <summary>
        /// 全部撤单指令
        /// </summary>
        void CancelAllCommand_Executed()
        {
            // Works on a snapshot of the index so that dispatcher updates can't change the
            // collection mid-loop. Unlike a single cancel there is no confirmation and no account
            // check, and only statuses '0', '2' and 'D' are sent.
            foreach (var model in dAndOrdersRefs.Values.ToList())
            {
                if (model.OrderStatus == '0' || model.OrderStatus == '2' || model.OrderStatus == 'D')  //可以处理部成，已报，待生效
                {
                    var req = new ReqExerciseOrderActionField();
                    req.ExchangeType = model.ExchangeID;
                    req.RequestID = PublicDataService.GetInstance().Scaler.RequestID;
                    req.BrokerOrderID = model.BrokerOrderID;
                    req.ExerciseOrderSysID = model.ExerciseOrderSysID;
                    req.ExerciseReference = model.ExerciseRef;
                    req.SessionNo = model.SessionID;

                    if (ClientService.GetInstance().ReqExerciseOrderAction(req, BindUserBase) == 0)
                    {
                        NLogger.LogBusiInfo(ResourceUtility.LoadString("SI_UPDATE_WITHDRAWL_SEND_SUCCESS") + ResourceUtility.LoadString("SI_DAILY_NUMBER") + ":" + model.BrokerOrderID, "");
                    }
                }
            }
        }

        /// <summary>
        /// 刷新按钮执行
        /// </summary>
        void RefreshExpireSerialCommand_Executed()
        {
            var req = new ReqExpireSerialQry();
            // Asks for up to 1000 exercise orders for the bound account; the reply is not handled
            // in this method.
            req.RequestNum = 1000;
            ClientService.GetInstance().QryExercise(req, BindUserBase);
        }

        /// <summary>
        /// 行情推送
        /// </summary>
        void QuoteSubscriber_QuotePushReceived(RspQryHQSnapshot hq, bool finished)
        {
            // Each push re-evaluates every hold on the dispatcher, over a snapshot of the
            // dictionary values. UpdateCallOrPutInValue ignores holds whose underlying isn't the
            // pushed code, so only the matching ones change.
            InvokeOnDispatcher(() =>
            {
                foreach (var h in ExerciseHoldDictionary.Values.ToList())
                {
                    UpdateCallOrPutInValue(h, hq);
                }
            });
        }

        /// <summary>
        /// 判断实/虚值
        /// </summary>
        /// <param name="codeTemp">期权行情</param>
        /// <param name="upCode">标的行情</param>
        /// <returns>实/虚值 0 虚值 1 实值 2 未知 3 平值</returns>
        char CalInValue(RspQryHQSnapshot codeTemp, RspQryHQSnapshot upCode)
        {
            // Returns '2' (unknown) when either quote is missing, when no usable underlying price
            // exists, or when the option's underlying isn't this quote.
            if (upCode == null || codeTemp == null) return '2';

            // The underlying price falls back in order: last price, then for ProductType '6'
            // straight to the previous close, otherwise the previous settlement and then the
            // previous close. Values below 1e-06 count as missing.
            double settle = upCode.LastPx;
            if (upCode.ProductType == '6')
            {
                if (settle < 1e-06) settle = upCode.PreClosePx;
            }
            else
            {
                if (settle < 1e-06)
                    settle = upCode.PrevSettlement;
                if (settle < 1e-06)
                    settle = upCode.PreClosePx;
            }

            if (settle < 1e-06)
                return '2';

            // Worked example: a call with strike 2.5 against a price of 2.7 returns '1', and the
            // same strike as a put returns '0'. Exact equality gives '3'.
            if (codeTemp.UnderlyingCode == upCode.Code)
            {
                if (codeTemp.GetOptionType() == OptionType.Call)
                {
                    if (codeTemp.ExePrice < settle)
                        return '1';
                    else if (codeTemp.ExePrice > settle)
                        return '0';
                    else if (codeTemp.ExePrice == settle)
                        return '3';
                }
                else if (codeTemp.GetOptionType() == OptionType.Put)
                {
                    if (codeTemp.ExePrice > settle)
                        return '1';
                    else if (codeTemp.ExePrice < settle)
                        return '0';
                    else if (codeTemp.ExePrice == settle)
                        return '3';
                }
            }
            return '2';
        }

        void UpdateCallOrPutInValue(ExeHoldInfo model, RspQryHQSnapshot hq)
        {
            // Uses the same price fallback and strike comparison as CalInValue, but writes the
            // result into model.InValue. When the underlying doesn't match, the existing flag is
            // left unchanged.
            if (hq == null) return;

            double settle = hq.LastPx;
            if (hq.ProductType == '6')
            {
                if (settle < 1e-06) settle = hq.PreClosePx;
            }
            else
            {
                if (settle < 1e-06)
                    settle = hq.PrevSettlement;
                if (settle < 1e-06)
                    settle = hq.PreClosePx;
            }

            // Quotes for other underlyings are ignored, which is what lets
            // QuoteSubscriber_QuotePushReceived pass every push to every hold.
            if (model.UnderlyingCode == hq.Code)
            {
                if (model.OptType == OptionType.Call)
                {
                    if (model.ExercisePrice < settle)
                    {
                        model.InValue = '1';
                        return;
                    }
                    else if (model.ExercisePrice > settle)
                    {
                        model.InValue = '0';
                        return;
                    }
                    else if (model.ExercisePrice == settle)
                    {
                        model.InValue = '3';
                        return;
                    }
                }
                else if (model.OptType == OptionType.Put)
                {
                    if (model.ExercisePrice > settle)
                    {
                        model.InValue = '1';
                        return;
                    }
                    else if (model.ExercisePrice < settle)
                    {
                        model.InValue = '0';
                        return;
                    }
                    else if (model.ExercisePrice == settle)
                    {
                        model.InValue = '3';
                    }
                }
            }
        }

        void upHoldToComboPreview(RspQryHold a)
        {
            // Only holds with EntrustBs '1' are considered, and a hold with no option quote is
            // skipped.
            if (a.EntrustBs == '1')
            {
                var hq = PublicDataService.GetInstance().GetLastHQ(a.EntrustCode, a.ExchangeType);
                if (hq == null)
                {
                    return;
                }

                var optionType = hq.GetOptionType();

                char inValue = '2';
                // The underlying quote is looked up with the option's exchange converted to its
                // server form; when it is found, its quotes are subscribed so that later pushes
                // keep InValue current.
                var udHq = PublicDataService.GetInstance().GetLastHQ(hq.UnderlyingCode, Util.ExchangeIdToServer(hq.ExchangeType));
                if (udHq != null)
                {
                    //0 虚值 1 实值 2 未知 3 平值
                    inValue = CalInValue(hq, udHq);
                    ClientService.GetInstance().ReqSubHq(QuoteSubscriber, udHq);
                }
                // Filter rules: with both boxes checked only '0' and '1' pass, dropping unknown
                // and at-the-money; with only in checked only '1' passes; with only out checked
                // only '0' passes; with neither checked every hold passes.
                if (IsCheckedIn && IsCheckedOut && inValue != '0' && inValue != '1') return;
                if (IsCheckedIn && !IsCheckedOut && inValue != '1') return;
                if (!IsCheckedIn && IsCheckedOut && inValue != '0') return;

                // Only options whose exercise window contains the current trade date become rows.
                if (PBoxContext.TradeDate >= hq.ExeBeginDate && PBoxContext.TradeDate <= hq.ExeEndDate)
                {

                    var exe = new ExeHoldInfo(a, hq);
                    // The net amount is the enable amount minus the hold amounts of the same code
                    // with EntrustBs '2'. For example, an enable amount of 10 with two such holds
                    // of 3 and 2 gives a net of 5.
                    var pos = ClientService.GetInstance().GetHoldByUserBase(BindUserBase, BindUserBase.TraderID).Where((b) => { return b.EntrustCode == a.EntrustCode && b.EntrustBs == '2'; }).ToList();
                    if (pos != null)
                    {
                        exe.NetAmount = a.EnableAmount - pos.Sum((p) => p.HoldAmount);
                    }

                    // An existing row is updated in place and removed from both stores once its
                    // net falls to zero or below.
                    if (ExerciseHoldDictionary.TryGetValue(RspQryHoldEx.GetHoldKey(a), out var u))
                    {
                        u.Updata(exe);
                        u.InValue = inValue;
                        if (u.NetAmount <= 0)
                        {
                            ExeHolds.Remove(u);
                            ExerciseHoldDictionary.TryRemove(u.GetKeyInfo(), out u);
                        }
                    }
                    else
                    {
                        // A new hold is added only when it has a positive net, and goes into
                        // ExeHolds only when TryAdd succeeds, so the list and the dictionary stay
                        // in step.
                        if (exe.NetAmount <= 0) return;
                        exe.InValue = inValue;
                        if (ExerciseHoldDictionary.TryAdd(exe.GetKeyInfo(), exe))
                        {
                            ExeHolds.Add(exe);
                        }
                    }
                }
            }
        }

        List<ComboPreviewItem> GetComboPreviews(string ExchangeID)
        {
            var exeCodesAlls = ExerciseHoldDictionary.Values.ToList();
            // Frozen amounts are reset on all holds before pairing, so amounts allocated by the
            // previous build don't shrink the new pairs.
            exeCodesAlls.ForEach((b) => { b.ComboFrozenAmount = 0; });

            // Calls are sorted by unit and then by ascending strike, and puts by unit and then by
            // descending strike, so each call is first matched against the highest-strike put.
            var exeCodes = exeCodesAlls.Where((b) => { return b.ExchangeType == ExchangeID && b.OptType == OptionType.Call; }).OrderBy((a) => { return a.ContractUnit; }).ThenBy((a) => { return a.ExercisePrice; }).ToList();
            var exeCodes1 = exeCodesAlls.Where((b) => { return b.ExchangeType == ExchangeID && b.OptType == OptionType.Put; }).OrderBy((a) => { return a.ContractUnit; }).ThenByDescending((a) => { return a.ExercisePrice; }).ToList();
            var gg = new List<ComboPreviewItem>();

            foreach (var a in exeCodes)
            {
                if (a.NetAmount > 0)
                {
                    foreach (var b in exeCodes1)
                    {
                        // A pair needs the call's strike below the put's, the same underlying and
                        // unit, a positive net on the put, and unallocated quantity left on both
                        // legs.
                        if (a.ExercisePrice < b.ExercisePrice && a.UnderlyingCode == b.UnderlyingCode && a.ContractUnit == b.ContractUnit && b.NetAmount > 0 && a.ComboFrozenAmount < a.NetAmount && b.ComboFrozenAmount < b.NetAmount)
                        {
                            var rs = new ComboPreviewItem();

                            rs.IsChecked = false;
                            rs.ExchangeID = a.ExchangeType;
                            rs.InstrumentID1 = a.EntrustCode;
                            rs.InstrumentName1 = a.CodeName;
                            rs.InstrumentID2 = b.EntrustCode;
                            rs.InstrumentName2 = b.CodeName;
                            rs.HoldAmount1 = a.HoldAmount;
                            rs.HoldAmount2 = b.HoldAmount;
                            rs.EnableAmount1 = a.EnableAmount;
                            rs.EnableAmount2 = b.EnableAmount;
                            rs.InValue1 = a.InValue;
                            rs.InValue2 = b.InValue;
                            // Each leg offers only what earlier pairs haven't frozen. Example:
                            // call C (strike 2.5, net 10) with put P1 (3.0, net 4) gives 4, then
                            // with put P2 (2.8, net 8) gives min(6, 8) = 6; a later call with net
                            // 5 then gets min(5, 2) = 2 from P2, and P1 is skipped.
                            rs.NetAmount1 = a.NetAmount - a.ComboFrozenAmount;
                            rs.NetAmount2 = b.NetAmount - b.ComboFrozenAmount;

                            rs.CombEnableAmount = Math.Min(rs.NetAmount1, rs.NetAmount2);
                            // Freezing the allocated quantity on both legs stops the same
                            // contracts from being promised to more than one pair within one
                            // build.
                            a.ComboFrozenAmount += rs.CombEnableAmount;
                            b.ComboFrozenAmount += rs.CombEnableAmount;

                            gg.Add(rs);
                        }
                    }
                }
            }
            return gg;
        }

        void InvokeOnDispatcher(Action action)
        {
            // BeginInvoke queues the action and returns at once, so callers don't wait for the UI
            // update, and actions run in the order they were posted.
            Application.Current.Dispatcher.BeginInvoke(action, new object[0]);
        }
        #endregion
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises change notification for the named property; property names are passed as literal
        /// strings and must match the property names exactly for bindings to update.
        /// </summary>
        void Notify(string proName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(proName));
        }
    }
}
