/*
 * A view model that changes the price or quantity of an order that is already working. It copies
 * the selected order into its own properties. On confirm, it takes one of three paths. A strategy
 * order goes to the strategy service. An order on an overseas exchange is changed in place with
 * EntrustChange. Any other order is withdrawn, queued in EntrustList, and entered again when an
 * order notification shows the original has reached a final status. Responses and notifications
 * come back through ClientService events that the constructors subscribe to. A 30-second timer
 * drops queued entries that waited too long.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

using Prironor.Business.Cmd.Services;
using Prironor.Business.Core.Services;
using Prironor.Common;
using Prironor.Common.Extend;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;

using HSUCF.WPF.Core;
using Prironor.DataModel.TradeCmd;
using Prironor.Log;

namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// Holds one order-change session: the copied order fields, the queue of pending
    /// cancel-and-re-enter entries and the event handlers that finish them.
    /// </summary>
    public class PriceChangeModel
    {

        #region 属性字段，初始化

        /// <summary>
        /// The order as it was selected. BtnokCommand compares against it, and CmdModifyOrder reads
        /// its BusinessAmount, so it must be set before either runs.
        /// </summary>
        private RspQryOrder currentOrder;       //当前委托显示信息

        /// <summary>
        /// Static, so it is shared across instances. Each constructor overwrites it, so it points
        /// at the most recently created model.
        /// </summary>
        private static PriceChangeModel _Instance = null;
        /// <summary>
        /// Started only after a withdraw request is accepted. TimerTick then prunes EntrustList on
        /// each tick.
        /// </summary>
        DispatcherTimer timer = new DispatcherTimer();
        readonly string TipPrice = "撤单改价";
        readonly string TipAmount = "撤单改数量";

        /// <summary>
        /// Entries wait here between the withdraw request and the final-state notification that
        /// triggers the new order. NtfEntrustRsp and TimerTick both remove from it.
        /// </summary>
        public ObservableCollection<ModiPriceStruct> EntrustList; //撤单改价时暂时保存的三元组

        /// <summary>
        /// Prefix used in log messages to tell a price change from a quantity change. It is set
        /// from TipPrice or TipAmount by SetOrderInfo and the constructors.
        /// </summary>
        public string PreTip { get; private set; } = "";

        /// <summary>
        /// 委托号
        /// </summary>
        public int EntrustNo { get; set; }

        /// <summary>
        /// 交易账户
        /// </summary>
        public string FundAccount { get; set; }

        /// <summary>
        /// 合约编码
        /// </summary>
        public string Entrustcode { get; set; }

        /// <summary>
        /// 开平方向
        /// </summary>
        public char EntrustKp { get; set; }

        /// <summary>
        /// 买卖方向
        /// </summary>
        public char EntrustBs { get; set; }

        /// <summary>
        /// 委托数量
        /// </summary>
        public int EntrustAmount { get; set; }

        /// <summary>
        /// 委托价格
        /// </summary>
        public double EntrustPrice { get; set; }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 投机保值
        /// </summary>
        public char Hedge { get; set; }

        /// <summary>
        /// 价格最小变动单位
        /// </summary>
        public decimal PriceStep { get; set; }

        /// <summary>
        /// 数量最小变动单位
        /// </summary>
        public double AmountStep { get; set; }

        /// <summary>
        /// 交易系统编号
        /// </summary>
        public string EntrustReference { get; set; }

        /// <summary>
        /// 場次編號
        /// </summary>
        public int SessionNo { get; set; }

        /// <summary>
        /// 台股確認流水號
        /// </summary>
        public string ConfirmId { get; set; }

        /// <summary>
        /// Copied from the selected order. It is sent in the withdraw request and in the overseas
        /// EntrustChange request.
        /// </summary>
        public int InitDate { get; set; }

        /// <summary>
        /// 策略单编号
        /// </summary>
        public string CmdId { get; set; }

        /// <summary>
        /// 子策略单号
        /// </summary>
        public string ChildCmdId { get; set; }

        /// <summary>
        /// 经纪机构号
        /// </summary>
        string BrokerID { get; set; }

        /// <summary>
        /// 访问平台类型
        /// </summary>
        char AccessPlatType { get; set; }

        /// <summary>
        /// 下单端交易员
        /// </summary>
        string TraderID { get; set; }

        /// <summary>
        /// 产品账户
        /// </summary>
        string ProdAccount { get; set; }

        /// <summary>
        /// 策略号
        /// </summary>
        public string CombiNo { get; set; }

        /// <summary>
        /// Order statuses that NtfEntrustRsp treats as final. Only a notification carrying one of
        /// these releases the queued entry and sends the replacement order.
        /// </summary>
        static readonly char[] FinalState = new[] { '5', '6', '8', '9' };
        /// <summary>
        /// Request id stamped on every request built here. The three response handlers ignore
        /// anything carrying a different id. The value is the same for every instance.
        /// </summary>
        public int ReqmodiId = -100001;
        #endregion

        #region 方法

        /// <summary>
        /// Price-change constructor. It copies the order, then attaches the response and
        /// notification handlers and registers itself as the current instance.
        /// </summary>
        public PriceChangeModel(RspQryOrder selectOrder, double newprice)
        {
            SetOrderInfo(selectOrder, newprice);
            EntrustList = new ObservableCollection<ModiPriceStruct>();

            ClientService.GetInstance().RspEntrustNotice += RspEntrustRecv;
            ClientService.GetInstance().RspWithdrawNotice += RspWithdrawRecv;
            ClientService.GetInstance().RspOrderNotify += NtfEntrustRsp;
            // Replaces any earlier instance returned by GetInstance.
            PriceChangeModel._Instance = this;
            PreTip = TipPrice;
        }

        public PriceChangeModel(RspQryOrder selectOrder, int newAmount)
        {
            SetOrderInfo(selectOrder, newAmount);
            EntrustList = new ObservableCollection<ModiPriceStruct>();

            ClientService.GetInstance().RspEntrustNotice += RspEntrustRecv;
            ClientService.GetInstance().RspWithdrawNotice += RspWithdrawRecv;
            ClientService.GetInstance().RspOrderNotify += NtfEntrustRsp;
            PriceChangeModel._Instance = this;
            PreTip = TipAmount;
        }

        /// <summary>
        /// Copies every field needed for the change requests from the selected order, with newprice
        /// replacing its price. PriceStep and AmountStep are not touched here; Settick fills them.
        /// </summary>
        public void SetOrderInfo(RspQryOrder selectOrder, double newprice)
        {
            this.currentOrder = selectOrder;
            this.EntrustPrice = newprice;
            this.EntrustNo = selectOrder.EntrustNo;
            this.Entrustcode = selectOrder.EntrustCode;
            this.EntrustKp = selectOrder.EntrustKp;
            this.EntrustBs = selectOrder.EntrustBs;
            this.EntrustAmount = selectOrder.EntrustAmount;
            this.ExchangeType = selectOrder.ExchangeType;
            this.Hedge = selectOrder.Hedge;
            this.FundAccount = selectOrder.FundAccount;
            this.EntrustReference = selectOrder.EntrustReference;
            this.SessionNo = selectOrder.SessionNo;
            this.ConfirmId = selectOrder.ConfirmId;
            this.InitDate = selectOrder.InitDate;
            this.CmdId = selectOrder.CmdId;
            this.ChildCmdId = selectOrder.ChildCmdId;
            this.TraderID = selectOrder.TraderId;
            this.BrokerID = selectOrder.BrokerId;
            this.AccessPlatType = selectOrder.AccessPlatType;
            this.ProdAccount = selectOrder.ProdAccount;
            this.CombiNo = selectOrder.CombiNo;
            PreTip = TipPrice;
        }

        /// <summary>
        /// Runs the price overload with the order's own price, so the price stays the same, then
        /// swaps in the new quantity. For example, an order for 10 at 3500 with newAmount 6 ends up
        /// as 6 at 3500 with the quantity tip.
        /// </summary>
        public void SetOrderInfo(RspQryOrder selectOrder, int newAmount)
        {
            SetOrderInfo(selectOrder, selectOrder.EntrustPrice);
            EntrustAmount = newAmount;
            PreTip = TipAmount;
        }

        /// <summary>
        /// Returns the last constructed model, or null if none has been created.
        /// </summary>
        public static PriceChangeModel GetInstance()
        {
            return PriceChangeModel._Instance;
        }

        /// <summary>
        /// On finalization, removes this object from the UCF event aggregator.
        /// </summary>
        ~PriceChangeModel()
        {
            UcfContext.EventAggregator.Unsubscribe(this);
        }

        #endregion

        #region Binding对象

        /// <summary>
        /// A new RelayCommand is built on every read of the property.
        /// </summary>
        public ICommand BtnokCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Sends nothing when neither quantity nor price differs from the original
                    // order. OtherAction skips this check.
                    if (currentOrder.EntrustAmount != EntrustAmount 
                        || currentOrder.EntrustPrice != EntrustPrice)
                    {
                        ChangeOrderPrice();
                    }
                });
            }
        }

        /// <summary>
        /// Chooses among the three change paths. Only the overseas branch and the strategy branch
        /// send a request straight away; the domestic branch first withdraws the order.
        /// </summary>
        private void ChangeOrderPrice()
        {
            // Strategy orders take precedence. When the strategy order is found, the new price and
            // the quantity still to fill are sent to the strategy service.
            if (CmdModifyOrder())
            {
                return ;
            }
            ModiPriceStruct info = new ModiPriceStruct
            {
                RequestId = ReqmodiId,
                EntrustNo = this.EntrustNo,
                FundAccount = this.FundAccount,
                BrokerID = this.BrokerID,
                AccessPlatType = this.AccessPlatType,
                ProdAccount = this.ProdAccount,
                CombiNo = this.CombiNo,
                ExchangeType = this.ExchangeType,
                EntrustCode = Entrustcode,
                EntruseBs = EntrustBs,
                EntruseKp = EntrustKp,
                EntrusePrice = EntrustPrice,
                EntruseAmount = EntrustAmount,
                Hedge = Hedge,
                statues = '0',
                Time = DateTime.Now
            };

            // Orders on non-overseas exchanges are cancelled and entered again; the info built
            // above is only used on that path.
            if (!ExchangeConvert.IsOverseasExchange(ExchangeType))
            {
                CancelOrder(info);
                return;
            }

            // The user session is looked up by fund account, broker and platform type.
            var userBase = ClientService.GetInstance().GetUserBaseByStrAcount(FundAccount,
                BrokerID, AccessPlatType);
            ReqEntrustField entrust = new ReqEntrustField
            {
                RequestID = ReqmodiId,
                EntrustNo = this.EntrustNo,
                FundAccount = this.FundAccount,
                ProdAccount = this.ProdAccount,
                CombiNo = this.CombiNo,
                ExchangeType = this.ExchangeType,
                EntrustCode = Entrustcode,
                EntrustBs = EntrustBs,
                EntrustKp = EntrustKp,
                EntrustPrice = EntrustPrice,
                EntrustAmount = EntrustAmount,
                Hedge = Hedge,
                InitDate = InitDate,
            };
            // Overseas orders are modified in place, carrying the original EntrustNo and InitDate.
            ClientService.GetInstance().EntrustChange(entrust, userBase);
        }

        // 撤单改价或改数量
        void CancelOrder(ModiPriceStruct info)
        {
            // The withdraw request names the original order by its number, reference, session,
            // confirm id and init date.
            ReqWithdrawField reqslave = new ReqWithdrawField()
            { 
                RequestID = ReqmodiId,
                EntrustNo = this.EntrustNo,
                ProdAccount = this.ProdAccount,
                FundAccount = this.FundAccount,
                ExchangeType = this.ExchangeType,
                EntrustCode = this.Entrustcode,
                EntrustReference = EntrustReference,
                InitDate = this.InitDate,
                SessionNo = this.SessionNo,
                ConfirmId = this.ConfirmId,
            };
            // Queued before the withdraw is sent, so a final-state notification can find the entry
            // in NtfEntrustRsp by EntrustNo.
            EntrustList.Add(info);
            // Falls back to the default user base when no session matches the account.
            var userBase = ClientService.GetInstance().GetUserBaseByStrAcount(FundAccount,
                BrokerID, AccessPlatType) ?? ClientService.GetInstance().GetUserBase();
            //撤单
            if (ClientService.GetInstance().Withdraw(reqslave, userBase))
            {
                NLogger.LogBusiInfo(string.Format("{0},委托号 {1} 合约 {2} 发出撤单请求", PreTip, reqslave.EntrustNo, reqslave.EntrustCode));
                // The timer is only set up when Withdraw reports the request was sent.
                timer.Interval = new TimeSpan(0, 0, 30);
                timer.Tick += new EventHandler(TimerTick);
                timer.Start();
            }
        }

        /// <summary>
        /// Runs every 30 seconds while pending entries remain. The timer stops on the first tick
        /// that finds the list already empty, which is one tick after the last entry leaves.
        /// </summary>
        private void TimerTick(object sender, EventArgs e)
        {
            if (EntrustList.Count == 0)
            {
                timer.Stop();
            }
            for (int i = 0; i < EntrustList.Count; i++)
            {
                ModiPriceStruct mod = EntrustList[i];
                // The age is measured from the Time stamped when the entry was created in
                // ChangeOrderPrice.
                double timespan = (DateTime.Now - mod.Time).TotalMilliseconds;
                // The cutoff is 10 seconds, but ticks come every 30. So an entry still queued at
                // the first tick, 30 seconds later, is already past the cutoff. Once removed, it
                // gets no replacement order.
                if (timespan > 10 * 1000)
                {
                    NLogger.LogBusiError("["+PreTip+"]等待原委托撤单状态超时，发送新委托取消，请手工查询委托进行相应的委托操作！");
                    EntrustList.Remove(mod);
                }
            }
        }

        /// <summary>
        /// 获取与改价变更相关的参数，例如价格最小变动单位、数量最小变动单位(手数)
        /// </summary>
        /// <param name="Code">合约代码</param>
        /// <param name="ExchangeType">交易所代码</param>
        public void Settick(string Code, string ExchangeType)
        {
            // Tick size for the contract, stored as decimal for price stepping.
            this.PriceStep = (decimal)PublicDataService.GetInstance().GetStepPrice(Code, ExchangeType);
            var hq = PublicDataService.GetInstance().GetLastHQ(Code, ExchangeType);
            // Quantity step comes from the latest quote's shares per hand. It is 1 when there is
            // no quote.
            this.AmountStep = hq !=null ? hq.SharesPerHand : 1;
        }


        /// <summary>
        /// Linear search that returns the first queued entry with this order number, or null when
        /// none is queued.
        /// </summary>
        ModiPriceStruct GetModiInfo(int EntrustNo)
        {
            for (int i = 0; i < EntrustList.Count; i++)
            {
                ModiPriceStruct mod = EntrustList[i];
                if (mod.EntrustNo == EntrustNo)
                {
                    return mod;
                }
            }
            return null;
        }
        #endregion

        #region 实例应答回调

        /// <summary>
        /// 委托回报
        /// </summary>
        /// <param name="rsp"></param>
        public void RspEntrustRecv(RspEntrust rsp)
        {
            // Drops null responses and those for other request ids. Only responses to requests
            // stamped with ReqmodiId are logged here.
            if (rsp == null) return;
            if (rsp.RequestID != ReqmodiId) return;
            if (rsp.ErrorNo == 0)
            {
                // Logs the arbitrage code when one is present, otherwise the single contract code.
                NLogger.LogBusiInfo(string.Format("[{0}委托成功]合约 {1}委托号 {2}", PreTip,
                    string.IsNullOrWhiteSpace(rsp.ArbitCode) ? rsp.EntrustCode : rsp.ArbitCode, rsp.EntrustNo));
            }
            else
            {
                // On a non-zero error number, it plays the failure sound before logging the error
                // text.
                SoundUtility.GetInstance().PlayEntrustFailed();
                //委托失败
                NLogger.LogBusiError(string.Format("[{0}委托失败]合约 {1} 错误信息 {2}", PreTip, string.IsNullOrWhiteSpace(rsp.ArbitCode) ? rsp.EntrustCode : rsp.ArbitCode, rsp.ErrorInfo));
            }
        }
        /// <summary>
        /// Withdraw responses only produce a log entry on failure. Success is handled later through
        /// the order notification in NtfEntrustRsp.
        /// </summary>
        public void RspWithdrawRecv(RspWithdraw value)
        {
            if (value == null) return;
            if (value.RequestID != ReqmodiId) return;
            if (value.ErrorNo != 0)
            {
                NLogger.LogBusiError(string.Format("撤单失败,委托号:{0} 合约:{1} {2} {3}", value.EntrustNo, value.EntrustCode,
                    value.ErrorNo, value.ErrorInfo));
            }
        }
        /// <summary>
        /// Completes the cancel-and-re-enter path. Once the withdrawn order reaches a final status,
        /// it places a new order with the stored price or quantity for whatever was not filled.
        /// </summary>
        public void NtfEntrustRsp(RspQryOrder value)
        {
            if (value == null) return;
            // Notifications for orders not in the queue are ignored.
            ModiPriceStruct info = GetModiInfo(value.EntrustNo);
            if (info == null) return;
            // Non-final statuses leave the entry queued, so later notifications can still complete
            // it.
            if (!FinalState.Contains(value.EntrustStatus)) return;
            // Removed before the new order is built, so a repeated final notification for the same
            // order finds nothing and sends nothing.
            EntrustList.Remove(info);//移除

            // An OrderCommand value outside the OrderCommandExt enum is sent as null rather than
            // cast.
            var orderCommand = Enum.IsDefined(typeof(OrderCommandExt), value.OrderCommand)
                ? (OrderCommandExt?)value.OrderCommand : null;
            // The new quantity is the requested quantity minus what the old order already filled.
            // For example, a requested 10 with 4 filled gives 6. Conditions and order attributes
            // are carried over from the notification; price and direction come from the queued
            // entry.
            ReqEntrustField entrust = new ReqEntrustField
            {
                RequestID = ReqmodiId,      //请求号
                InstructNo = value.InstructNo,      //原指令号
                ExchangeType = value.ExchangeType,  //交易所代码
                EntrustCode = info.EntrustCode,     //合约代码
                EntrustBs = info.EntruseBs,     //买卖方向
                EntrustKp = info.EntruseKp,     //开平方向
                EntrustAmount = info.EntruseAmount - value.BusinessAmount,       //委托数量
                EntrustPrice = info.EntrusePrice,       //委托价格
                Hedge = info.Hedge,     //投机保值
                Weave_type = value.WeaveType,       //报单编码
                OrderCommandExt = orderCommand,    //委托指令
                EntrustProp = value.EntrustProp, //委托属性
                Volume_condition = value.VolumeCondition, //数量条件
                Time_condition = value.TimeCondition, //时间条件
                SpringPrice = value.SpringPrice, //触发价格
                Fex_min_volume = value.FexMinVolume,  //最小成交量
                FundAccount = value.FundAccount,
                ProdAccount = info.ProdAccount,
                CombiNo = info.CombiNo
            };
            // When fills have already reached the requested quantity, for example 10 requested
            // with 10 filled, the result is 0 and no order is sent.
            if (entrust.EntrustAmount <= 0)
            {
                NLogger.LogBusiInfo("已成交数量已达到委托数量，不产生新的委托");
                return;
            }
            var userBase = ClientService.GetInstance().GetUserBaseByStrAcount(value.FundAccount,
                info.BrokerID, info.AccessPlatType);
            // The same session fallback as in CancelOrder.
            if (userBase == null)
            {
                userBase = ClientService.GetInstance().GetUserBase();
            }
            // Logging happens only when Entrust reports the order was sent.
            if (ClientService.GetInstance().Entrust(entrust, userBase))
            {
                NLogger.LogBusiInfo(String.Format("报单,合约: {0} 价格: {1} 数量: {2} 买卖方向: "
                    + "{3} 开平仓方向: {4} 投机套保:{5}", entrust.EntrustCode, entrust.EntrustPrice,
                    entrust.EntrustAmount, entrust.EntrustBs.ToString(), entrust.EntrustKp.ToString(),
                    entrust.Hedge.ToString()));
            }
        }
        #endregion

        #region 处理委托几种方式

        // 直接下单委托 -- //设价批改前的委托下单
        public ICommand OtherAction
        {
            get
            {
                // Runs the change with no check against the original order, unlike BtnokCommand.
                return new RelayCommand<object>((obj) =>
                {
                    ChangeOrderPrice();
                });
            }
        }

        /// <summary>
        /// Returns true only when CmdId is set and the strategy service knows that strategy.
        /// ChangeOrderPrice then stops; otherwise it goes on to the ordinary paths.
        /// </summary>
        bool CmdModifyOrder()
        {
            if (!string.IsNullOrWhiteSpace(CmdId))
            {
                // A non-blank CmdId whose strategy cannot be found falls through and returns
                // false.
                var tradeCmd = CMDCoreDataService.GetInstance().GetTradeCmd(CmdId);
                if (tradeCmd != null)
                {
                    ModifyCmdLegOrder parma = new ModifyCmdLegOrder();
                    parma.CmdId = CmdId;
                    parma.ChildCmdId = ChildCmdId;
                    parma.SessionNo = SessionNo;
                    parma.EntrustRef = EntrustReference;
                    parma.Price = EntrustPrice;
                    // The strategy leg gets the quantity still to fill. For example, a new
                    // quantity of 10 with 4 already filled sends 6.
                    parma.Amount = EntrustAmount - currentOrder.BusinessAmount;
                    // The strategy modification goes out with an empty second argument. It is
                    // reported as handled whatever the service does with the request.
                    CMDService.GetInstance().ModifyOrderPrice(TradeCmdFrameType.ModifyCmdOrder, "", parma);
                    return true;
                }
            }
            return false;
        }

        #endregion
    }

    /// <summary>
    /// 存储撤单的三元组
    /// </summary>
    public class ModiPriceStruct
    {
        #region 请求参数
        //请求的数据集合
        /// <summary>
        /// 请求的ID
        /// </summary>
        public int RequestId { get; set; }
        /// <summary>
        /// 资金账号
        /// </summary>
        public string FundAccount { get; set; }
        /// <summary>
        /// 操作员序列号
        /// </summary>
        public string OperatorNo { get; set; }
        /// <summary>
        /// 操作码
        /// </summary>
        public int OpBranchNo { get; set; }
        /// <summary>
        /// 委托号
        /// </summary>
        public int EntrustNo { get; set; }
        /// <summary>
        /// 投机保值
        /// </summary>
        public char Hedge { get; set; }
        /// <summary>
        /// 密码
        /// </summary>
        public string PassWord { get; set; }
        /// <summary>
        /// 交易所
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 经纪机构号
        /// </summary>
        public string BrokerID { get; set; }
        /// <summary>
        /// 访问平台类型
        /// </summary>
        public char AccessPlatType { get; set; }
        /// <summary>
        /// 产品账户
        /// </summary>
        public string ProdAccount { get; set; }
        /// <summary>
        /// 策略号
        /// </summary>
        public string CombiNo { get; set; }
        /// <summary>
        /// 下单合约
        /// </summary>
        public string EntrustCode { get; set; }
        /// <summary>
        /// 买入卖出
        /// </summary>
        public char EntruseBs { get; set; }
        /// <summary>
        /// 开仓平仓
        /// </summary>
        public char EntruseKp { get; set; }
        /// <summary>
        /// 下单数量
        /// </summary>
        public int EntruseAmount { get; set; }
        /// <summary>
        /// 委托价格
        /// </summary>
        public double EntrusePrice { get; set; }
        /// <summary>
        /// 报单状态
        /// </summary>
        public char statues { get; set; }

        /// <summary>
        /// 请求时间
        /// </summary>
        public DateTime Time { get; set; }
        #endregion

        #region 返回参数
        //返回的数据集合
        /// <summary>
        /// 交易系统编号
        /// </summary>
        public string EntrustReference { get; set; }
        /// <summary>
        /// 場次編號
        /// </summary>
        public int SessionNo { get; set; }
        /// <summary>
        /// 台股確認流水號
        /// </summary>
        public string ConfirmId { get; set; }
        #endregion
    }
}
