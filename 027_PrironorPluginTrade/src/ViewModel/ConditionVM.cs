/*
 * Holds conditional orders and sends them when incoming market snapshots meet their price rules.
 * Snapshot notifications from ClientService reach HQSnapshotRecv, which hands them to Addqueue
 * only while ConditionList has items; Addqueue enqueues each one and signals the event that wakes
 * the background thread started in the constructor. That thread's Run loop drains the queue into
 * HQSnapshot_Recv, which checks every waiting item with the snapshot's code, counts touches,
 * prices and clamps the order, then calls ConditionSend. Every order carries the shared requestid,
 * which RspEntrustRecv uses to pick out responses. ConditionList is read by the worker thread and
 * changed by the UI commands.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.CustomControls;
using Prironor.DataModel;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace Prironor.Plugin.Trade.ViewModel
{
    public class ConditionVM : ViewModelBase
    {
       
        /// <summary>
        /// Instance returned by GetConditionVm; the constructor is public, so each direct
        /// construction still starts its own worker thread and adds its own ClientService
        /// subscriptions.
        /// </summary>
        private static ConditionVM instance;
        public List<String> Reference = new List<String>();
        /// <summary>
        /// Keeps the loop in Run going while true; the constructor sets it before the worker thread
        /// starts.
        /// </summary>
        private bool IsRunTrade { get; set; }
        /// <summary>
        /// Snapshots waiting for the worker thread, filled by Addqueue and drained in first-in,
        /// first-out order by Run.
        /// </summary>
        public ConcurrentQueue<RspQryHQSnapshot> ConditionQueue = new ConcurrentQueue<RspQryHQSnapshot>();
        /// <summary>
        /// Background worker thread that runs Run; Run also uses this object as its lock.
        /// </summary>
        private Thread conditionrunning = null;
        /// <summary>
        /// Created unsignaled, so Run blocks until the first Addqueue call; each Set releases one
        /// WaitOne and then resets automatically.
        /// </summary>
        private AutoResetEvent autoResetEvent = null;
        /// <summary>
        /// Fixed RequestID put on every order built in ConditionSend, so RspEntrustRecv can tell
        /// condition-order responses from others.
        /// </summary>
        private int requestid = -9999;
        public int StopReqFlag { get; set; }
        /// <summary>
        /// 初始化ConditionVm
        /// </summary>
        /// <returns></returns>
        public static ConditionVM GetConditionVm()
        {
            // Creates the instance on the first call and returns that same object on later calls.
            if (instance == null)
            {
                instance = new ConditionVM();
            }
            return instance;
        }
        /// <summary>
        /// 初始化ConditionVM
        /// </summary>
        public ConditionVM()
        {
            StopReqFlag = -9998;
            StopItemList = new ObservableCollection<StopItem>();
            ConditionList = new ObservableCollection<ConditionItem>();
            SelectCondition = new ConditionItem();
            AccountList = new ObservableCollection<TradeAcc>();
            // Must be true before the thread starts, otherwise Run would exit at once.
            IsRunTrade = true;    
            autoResetEvent = new AutoResetEvent(false);
            // Marked as a background thread so that it does not keep the process alive when the
            // foreground threads end.
            conditionrunning = new Thread(Run);
            conditionrunning.IsBackground = true;
            conditionrunning.Start();
            // Subscribes to snapshot data and order responses; each constructed instance adds one
            // more handler for both events.
            ClientService.GetInstance().RspQryHQSnapshotNotify += HQSnapshotRecv;
            ClientService.GetInstance().RspEntrustNotice += RspEntrustRecv;
        }
        public string Code
        {
            get { return GetValue(() => this.Code); }
            set { SetValue(() => this.Code, value); }
        }
        public string CodeName
        {
            get { return GetValue(() => this.CodeName); }
            set { SetValue(() => this.CodeName, value); }
        }
        private string _exchange;
        /// <summary>
        /// Unlike the neighbouring properties, this one is kept in a plain field and does not go
        /// through SetValue.
        /// </summary>
        public string Exchange
        {
            get { return this._exchange; }
            set
            {
                this._exchange = value;
            }
        }
        public string EnableAmount
        {
            get { return GetValue(() => this.EnableAmount); }
            set { SetValue(() => this.EnableAmount, value); }
        }
        /// <summary>
        /// Item that the Send and Cancel commands act on, matched against ConditionList by ItemId.
        /// </summary>
        public ConditionItem SelectCondition
        {
            get { return GetValue(() => this.SelectCondition); }
            set { SetValue(() => this.SelectCondition, value); }
        }
       /// <summary>
       ///  线程处理单独提出到另外一个函数中
       /// </summary>
        public void Run()
        {
            while (IsRunTrade)
            {
                 // Within this class, only Run takes this lock, and it holds the lock while it
                 // waits.
                 lock(conditionrunning)
                 {
                        RspQryHQSnapshot e;
                        // Each successful dequeue goes straight back to the top of the loop, so
                        // several snapshots queued behind one Set are all processed before the
                        // next wait.
                        if (ConditionQueue.TryDequeue(out e))
                        {
                            HQSnapshot_Recv(e);
                            continue;
                        }
                        // A Set that arrives between a failed TryDequeue and this call leaves the
                        // event signaled, so WaitOne returns at once and the new snapshot is not
                        // missed.
                        autoResetEvent.WaitOne();
                 }
            }
        }
        /// <summary>
        /// 判断是否需要发送
        /// </summary>
        /// <param name="k"></param>
        /// <returns>0:成功， -1：条件失败</returns>
        private Int32 IsConditionSend(ConditionItem k)
        {
            int Result = 0;
            // An empty EntrustCode returns -1, which is the only value ConditionSend treats as a
            // rejection.
            if (string.IsNullOrEmpty(k.EntrustCode))
            {
                NLogger.LogBusiError("数据请刷新重新选择条件.", "");
                return -1 ;
            }
            if (k == null)
            {
                NLogger.LogBusiError("选择发送条件数据为空", "");
                return 1;
            }
            return Result;
        }

        /// <summary>
        /// 发送
        /// </summary>
        /// <param name="e"></param>
        /// <returns>true when the order was sent</returns>
        private bool ConditionSend(ConditionItem e)
        {
            // Only -1 aborts the send; any other result from IsConditionSend lets the send
            // continue.
            if (IsConditionSend(e ) == -1)
            {
                return false;
            }
            // Zero or negative amounts are dropped without a log entry.
            if (e.EntrustAmount <= 0)
            {
                return false;
            }
            // Needs both a current user manager and at least one user in the list; if either is
            // missing, the order is logged as impossible and nothing is sent.
            IUserMgrBase baseUserMgr = ClientService.GetInstance().CurUserMgrBase;
            if (baseUserMgr == null 
                || ClientService.GetInstance().GetAllUsers().Count == 0)
            {
                NLogger.LogBusiError("无交易用户，条件单任何无法触发.", "");
                return false;
            }
            // The price comes from e.EntrustPrice, which HQSnapshot_Recv may already have
            // rewritten and clamped; Hedge is always '0'.
            ReqEntrustField entrustField = new ReqEntrustField
            {
                RequestID = requestid,
                OperatorNo = baseUserMgr.MainOperatorNo,
                EntrustCode = e.EntrustCode,
                EntrustBs = e.EntrustBS,
                EntrustKp = e.EntrustKP,
                EntrustAmount = e.EntrustAmount,
                EntrustPrice = e.EntrustPrice,
                ExchangeType = e.FutuExchType,
                Hedge = '0'
            };
            // The order is tagged with OrderRefSource.eFromTrigger and sent for the current user.
            UserBase user = ClientService.GetInstance().CurUserBase;
            ClientService.GetInstance().Entrust(entrustField, user, OrderRefSource.eFromTrigger);           
            NLogger.LogBusiBasic("合约:" + entrustField.EntrustCode
            + "价格:" + e.EntrustPrice
            + "数量:" + e.EntrustAmount
            + "买卖:" + e.EntrustBS.ToString()
            + "开平:" + e.EntrustKP.ToString(), "");
            // A true result only means that Entrust was called; whether the order was accepted is
            // reported later through RspEntrustRecv.
            return true;
        }      
        /// <summary>
        /// Manual send for the selected item: the type and status checks read SelectCondition,
        /// while the send and the change to '1' apply to the list item with the same ItemId. Only
        /// items with iConditionPriceType 3 and Status '0' are sent.
        /// </summary>
        private void ConditionItemSend()
        {
          for (int i = 0; i < ConditionList.Count; i++)
          {
               ConditionItem e = ConditionList[i];
               if (e.ItemId == SelectCondition.ItemId)
               {
                   if (SelectCondition.iConditionPriceType == 3)
                   {
                       if (SelectCondition.Status == '0')
                       {
                           if (ConditionSend(e))
                           {
                               e.Status = '1';
                           }
                       }
                       else if (HsMessageBox.Show("条件单不为未触发无法暂停", "提示", MessageBoxButton.OK) != MessageBoxResult.None)
                       {
                           // Ends the scan once the message box reports any result other than
                           // None.
                           return;
                       }
                   }
                   else if (HsMessageBox.Show("已触发的条件单不能暂停", "提示", MessageBoxButton.OK) != MessageBoxResult.None)
                   {
                       return;
                   }
               }             
           
          }     

        }
        /// <summary>
        /// 撤销条件单
        /// </summary>
        private void ConditionItemCancel()
        {
            // Cancellation sets Status to '2'. HQSnapshot_Recv only looks at items whose Status is
            // '0', so a cancelled item never triggers again.
            for (int i = 0; i < ConditionList.Count; i++)
            {
                ConditionItem e = ConditionList[i];
                if (e.ItemId == SelectCondition.ItemId)
                {
                    if (SelectCondition.Status == '0')
                    {
                        e.Status = '2';
                    }
                    else if (HsMessageBox.Show("已触发或已撤销条件单无法再次撤销", "提示", MessageBoxButton.OK) != MessageBoxResult.None)
                    {
                        return;
                    }
                }
            }

        }
        /// <summary>
        /// 得到单子的文字描述
        /// </summary>
        /// <param name="itype"></param>
        /// <returns></returns>
        public string GetTypeInfo(char itype)
        {
            // Maps the iType code to a text used in the trigger log; any character outside '0' to
            // '9' gives an empty string.
            string ss="";
            switch (itype)
            {
                case '0': ss = "最新价";break;               
                case '1': ss = "买价";break;               
                case '2': ss = "卖价"; break;
                case '3': ss = "主动跟最新价"; break;
                case '4': ss = "主动跟买卖价"; break;
                case '5': ss = "条件价格"; break;
                case '6': ss = "调价触发"; break;
                case '7': ss = "止损条件单"; break;
                case '8': ss = "成交量触发"; break;
                case '9': ss = "暂停触发条件"; break;
            }
            return ss;
        }
        /// <summary>
        /// Runs on the worker thread for each dequeued snapshot and checks every item in
        /// ConditionList against it.
        /// </summary>
        private void HQSnapshot_Recv(RspQryHQSnapshot e)
        {
            // Declared outside the loop, so it keeps the last side price chosen for any item; it
            // is only set when that price is above 0.000001.
            double price = 0.0;
            for (int i = 0; i < ConditionList.Count; i++)
            {   
                bool TriggerOk = false;
                ConditionItem k = ConditionList[i];
                // Only items that are still waiting ('0') and have the same code as the snapshot
                // are checked.
                if (k.Status == '0'
                    && k.EntrustCode == e.Code)
                {
                    // Only types 0, 1 and 2 can set TriggerOk, using the last, buy or sell price.
                    // For any other type TriggerOk stays false, and the touch count is reset at
                    // the else branch below.
                    switch(k.iConditionPriceType)
                    {
                        case 0:
                            {
                                // A zero quote, such as one where no trade has taken place yet,
                                // never triggers; TriggerOk stays false and the touch count
                                // resets.
                                if( e.LastPx> 0.000001)
                                {
                                    // iEqualType 0 means >, 1 means >=, 2 means < and 3 means <=.
                                    // With a ConditionPrice of 100 and a LastPx of 100, type 0
                                    // does not fire and type 1 does. Other values never fire.
                                    switch(k.iEqualType)
                                    {
                                        case 0:
                                            {
                                                if( e.LastPx >k.ConditionPrice)
                                                {
                                                    TriggerOk = true;
                                                }
                                                break;
                                            }
                                        case 1:
                                           {
                                                if(e.LastPx >=k.ConditionPrice)
                                                {
                                                    TriggerOk = true;
                                               }
                                               break;
                                            }
                                        case 2:
                                            {
                                                if (e.LastPx < k.ConditionPrice)
                                                {
                                                    TriggerOk = true;
                                                }
                                                break;
                                            }
                                        case 3:
                                            {
                                                if (e.LastPx <= k.ConditionPrice)
                                                {
                                                    TriggerOk = true;
                                                }
                                                break;
                                            }
                                    }
                                    price = e.LastPx;
                                }                                
                            }
                            break;
                        // Applies the same four comparisons as type 0, but to the best buy price.
                        case 1:
                            {
                                if( e.BuyPx>0.000001)
                                {
                                    switch(k.iEqualType)
                                    {
                                        case 0:
                                            {
                                                if (e.BuyPx > k.ConditionPrice)
                                                {
                                                    TriggerOk = true;
                                                }
                                                break;
                                            }
                                        case 1:
                                            {
                                                if( e.BuyPx>=k.ConditionPrice)
                                                {
                                                    TriggerOk = true;
                                                }
                                                break;
                                            }
                                        case 2:
                                            {
                                                if (e.BuyPx < k.ConditionPrice)
                                                {
                                                    TriggerOk = true;
                                                }
                                                break;
                                            }
                                        case 3:
                                            {
                                                if (e.BuyPx <= k.ConditionPrice)
                                                {
                                                    TriggerOk = true;
                                                }
                                                break;
                                            }
                                    }
                                     price = e.BuyPx;
                                }
                            }
                           
                            break;
                        // Applies the same four comparisons again, this time to the best sell
                        // price.
                        case 2:
                            {
                                if( e.SalePx >0.000001)
                                {
                                    switch (k.iEqualType)
                                    {
                                        case 0:
                                            {
                                                if (e.SalePx > k.ConditionPrice)
                                                {
                                                    TriggerOk = true;
                                                }
                                                break;
                                            }
                                        case 1:
                                            {
                                                if (e.SalePx >= k.ConditionPrice)
                                                {
                                                    TriggerOk = true;
                                                }
                                                break;
                                            }
                                        case 2:
                                            {
                                                if (e.SalePx < k.ConditionPrice)
                                                {
                                                    TriggerOk = true;
                                                }
                                                break;
                                            }
                                        case 3:
                                            {
                                                if (e.SalePx <= k.ConditionPrice)
                                                {
                                                    TriggerOk = true;
                                                }
                                                break;
                                            }
                                    }
                                     price = e.SalePx;
                                }
                               
                            }
                            break;
                    }
                    // Resets to zero for each item, so a price from one item never carries over to
                    // the next.
                    double sendprice = 0.0;
                    if (TriggerOk)
                    {
                        // The first triggering snapshot starts the count at one, whatever price it
                        // has.
                        if (k.AlreadyTouchCount == 0)
                        {
                            k.AlreadyTouchCount = 1;
                        }
                        else
                        {
                            // The count only grows when the triggering price differs from the last
                            // touching price by more than 0.000001, so repeated quotes at the same
                            // price do not count again. Each distinct touch adds one, so
                            // successive distinct touches give 1, 2, 3, 4.
                            if ((Math.Abs(price - k.LastTouchPrice) > 0.000001))
                            {
                                k.AlreadyTouchCount += 1;
                            }           
                        }
                        // Updated on every triggering snapshot, even when the count did not
                        // change.
                        k.LastTouchPrice = price;
                       
                        NLogger.LogBusiBasic("已触发次数:" + k.AlreadyTouchCount + "次", "");
                        // With a TouchCount of 3 and triggering prices of 101, 101, 102 and 103,
                        // the count goes 1, 1, 2, 3 and the order fires on 103. A snapshot that
                        // does not trigger in between resets the count to 0.
                        if (k.AlreadyTouchCount >= k.TouchCount)
                        {
                            #region 根据策略进行
                            // Sets the order price by type. Types not listed here keep the
                            // EntrustPrice already stored on the item.
                            switch (k.iConditionPriceType)
                            {
                                case 2:
                                    {
                                       // On FutuExchType "0" or "2", a buy ('1') is priced at the
                                       // upper limit and any other side at the lower limit; other
                                       // exchange types send 0.0.
                                       if (String.Compare(k.FutuExchType, "0") ==0 || String.Compare(k.FutuExchType, "2") ==0)
                                        {
                                            if (k.EntrustBS == '1')                                   {
                                                 k.EntrustPrice = e.UpPx;//买
                                            }

                                            else
                                            {
                                                k.EntrustPrice = e.DownPx; ;
                                            }
                                        }
                                       else
                                        {
                                            k.EntrustPrice = 0.0;       
                                        }
                                    }
                                    break;
                                case 3:
                                    {
                                        // Last price plus EntrustFloatPrice for a buy, minus it
                                        // otherwise. If the last price is zero, EntrustPrice is
                                        // left unchanged.
                                        if (e.LastPx >= 0.0000001)
                                        {
                                            if (k.EntrustBS == '1')
                                            {
                                                sendprice = e.LastPx + k.EntrustFloatPrice;//买
                                            }

                                            else
                                            {
                                                sendprice = e.LastPx - k.EntrustFloatPrice;
                                            }
                                            k.EntrustPrice = sendprice;
                                        }
                                    }                                 
                                    break;
                                case 4:
                                    {
                                        // Uses the buy price, or the last price when the buy price
                                        // is zero, for both sides: plus EntrustFloatPrice for '1',
                                        // minus it for '2'.
                                        if (k.EntrustBS == '1')//买
                                        {//买
                                            if (e.BuyPx >= 0.0000001)
                                            {
                                                sendprice = e.BuyPx + k.EntrustFloatPrice;
                                            }
                                            else
                                            {
                                                if (e.LastPx >= 0.0000001)
                                                {
                                                    sendprice = e.LastPx + k.EntrustFloatPrice;
                                                }
                                                else
                                                {
                                                    // This break leaves case 4 entirely, so the sell
                                                    // branch and the assignment below are skipped and
                                                    // EntrustPrice keeps its earlier value.
                                                    break;
                                                }
                                            }
                                        }//买
                                        // When EntrustBS is neither '1' nor '2', sendprice stays 0
                                        // and the price is set to 0.
                                        if (k.EntrustBS == '2')
                                        {
                                            if (e.BuyPx >= 0.0000001)
                                            {
                                                sendprice = e.BuyPx - k.EntrustFloatPrice;
                                            }
                                            else
                                            {
                                                if (e.LastPx >= 0.0000001)
                                                {
                                                    sendprice = e.LastPx - k.EntrustFloatPrice;
                                                }
                                                else
                                                {
                                                    break;
                                                }
                                            }                                          
                                        }                                      
                                        k.EntrustPrice = sendprice;
                                    }
                                    break;
                                    
                            }
                            // Caps the price at the upper limit: with an UpPx of 105 and a
                            // computed price of 106, the order goes out at 105.
                            if(k.EntrustPrice >e.UpPx)                            
                            {
                                k.EntrustPrice = e.UpPx;
                            }
                            // Raises a positive price to the lower limit (a DownPx of 95 turns 93
                            // into 95); a price of zero is left at zero.
                            if( k.EntrustPrice<e.DownPx && k.EntrustPrice>0.0000001)
                            {
                                k.EntrustPrice = e.DownPx;
                            }
                            #endregion
                            // On a failed send the item stays at '0' with its count intact, so the
                            // next triggering snapshot tries again.
                            if (!ConditionSend(k))
                            {
                                continue;
                            }
                            // ConnectID is a 1-based position in ConditionList: a ConnectID of 3
                            // cancels ConditionList[2], but only while it is still waiting. The
                            // Count check keeps the index in range.
                            if (k.ConnectID > 0 && ConditionList.Count >= k.ConnectID)
                            {
                                if( ConditionList[k.ConnectID - 1].Status =='0')
                                {
                                    ConditionList[k.ConnectID - 1].Status = '2'; ;
                                }
                            }
                            // Marks the item as sent, so later snapshots skip it.
                            k.Status = '1';
                            // The send time is recorded as hours:minutes:seconds:milliseconds.
                            k.dSendTime = System.DateTime.Now.ToString("HH:mm:ss:fff");
                            string str = "";
                            str += "条件中止，类型:" + GetTypeInfo(k.iType);
                            str += "组号:" + Convert.ToString(k.ItemId);                           
                            str += "合约" + k.EntrustCode
                                + "价格:" + Convert.ToString(k.EntrustPrice)
                                + "数量:" + Convert.ToString(k.EntrustAmount)
                                + "买卖:" + k.EntrustBS.ToString()
                                + "开平:" + k.EntrustKP.ToString();
                            NLogger.LogBusiBasic(str, "");
                            NLogger.LogBusiBasic(string.Format("合约：{0}LastPx{1}BuyPx:{2}BuyAmount:{3}SalePx:{4}SaleAmount:{5}",
                                e.Code,
                                e.LastPx,
                                e.BuyPx,
                                e.BuyAmount,
                                e.SalePx,
                                e.SaleAmount), "");
                          
                        }
                    }
                    else
                    {
                        // Any snapshot for this code that does not meet the condition clears the
                        // count, so touches must come from consecutive triggering snapshots.
                        k.AlreadyTouchCount = 0;
                    }
                            
                }        
            }
        }
        /// <summary>
        /// 获取参考合约的数据信息
        /// </summary>
        /// <param name="value"></param>
        public void Addqueue(RspQryHQSnapshot value)
        {
            // A null snapshot is ignored and does not wake the worker thread.
            if (value == null)
            {
                return;
            }
            //将元素添加到队列尾部
            ConditionQueue.Enqueue(value);
            //通知业务线程作相应处理
            autoResetEvent.Set();
        }
        public ICommand SendCommand
        {
            // Each read creates a new RelayCommand bound to ConditionItemSend.
            get { return new RelayCommand(ConditionItemSend); }
        }
        public ICommand CancelCommand
        {
            get
            {
                return new RelayCommand(ConditionItemCancel);
            }
        }
        public static PriceType SelectedType { get; set; }
        public Symbol Selectedsymbol { get; set; }
        private RspQryHQSnapshot SelectedDepth { get; set; }
        public ObservableCollection<TradeAcc> AccountList { get; set; }

        /// <summary>
        /// Items are read by the worker thread in HQSnapshot_Recv and changed by the Send and
        /// Cancel commands on the UI side.
        /// </summary>
        public ObservableCollection<ConditionItem> ConditionList { get; set; }
        public ObservableCollection<StopItem> StopItemList { get; set; }

        private SendCondition _SelectedSendType;
        public SendCondition SelectedSendType
        {
            get
            {                
                return this._SelectedSendType;
            }

            set
            {
                this._SelectedSendType = value;
            }
        }

        /// <summary>
        /// 获取参考合约行情快照
        /// </summary>
        /// <param name="value">行情数据</param>
        /// <param name="isPush">是否为订阅推送</param>
        public void HQSnapshotRecv(RspQryHQSnapshot value, bool isPush)
        {

            // isPush is not used. Snapshots that arrive while the list is empty are dropped and
            // are not replayed when items are added later.
            if (ConditionList.Count != 0)
            {
                Addqueue(value);
            }
        }

        /// <summary>
        /// 接收报单回报,交易响应回调，响应处理函数函数
        /// </summary>
        /// <param name="value">报价响应结构体</param>
        public void RspEntrustRecv(RspEntrust value)
        {
            // A null response is ignored.
            if (value == null)
            {
                return;
            }
            // All condition orders share one requestid, so a response can be matched to condition
            // orders as a group but not to a single item.
            if (value.RequestID != requestid)
            {
                return;
            }
            // An ErrorNo of 0 is logged as success with the order number; any other value is
            // logged with its ErrorInfo.
            if (value.ErrorNo == 0)
            {
                NLogger.LogBusiInfo("条件下单成功，Code:" + value.EntrustCode + "报单编号 :" + value.EntrustNo, "");
            }
            else
            {
                NLogger.LogBusiError("条件下单失败，Code:" + value.EntrustCode + "错误原因 :" + value.ErrorInfo, "");
            }
        }
    }
}
