/*
 * Records and sends the one-key orders for the checked rows of OneKeyETFDataColletcion, all with
 * open/close flag 'C'. UpdateStrategies runs first: it adds each qualifying row's amount to a
 * matching hedge record or creates one, and stamps the row with an entrust token. sendT2Strategy
 * then sends the option rows and sendT2SecStrategy the stock rows, which are the ones whose
 * CategoryCode equals OptionCode; both pass that token as the order reference.
 * UpdateBackStrategies takes a result dictionary keyed by option code and subtracts the recorded
 * amount again for each row whose return carries a non-zero error number. LoadedCommand sets stock
 * visibility and, on first load only, the order-type list.
 */
using CommonDataInterfaceCenter;
using GALRONOR.DBAccess;
using StrategicPortfolioTrading;
using HSUCF.WPF.Controls.Legacy;
using HSUCF.WPF.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;

namespace StrategicPortfolioManagement
{
    public class StrategiesPutViewModel : ViewModelBase
    {

        public TotalNum OneKeyTotalNumInfo
        {
            get { return GetValue(() => OneKeyTotalNumInfo); }
            set { SetValue(() => OneKeyTotalNumInfo, value); }
        }

        //报单方式
        public ObservableCollection<OrderTypeModel> OrderTypeModels
        {
            get { return GetValue(() => OrderTypeModels); }
            set { SetValue(() => OrderTypeModels, value); }
        }

        public OrderTypeModel SelectedOrderTypeModel
        {
            get { return GetValue(() => SelectedOrderTypeModel); }
            set { SetValue(() => SelectedOrderTypeModel, value); }
        }

        /// <summary>
        /// 刷新行情信息
        /// </summary>
        public RefreashMarketInfo RefreashMarketInfo
        {
            get { return GetValue(() => RefreashMarketInfo); }
            set { SetValue(() => RefreashMarketInfo, value); }
        }

        //是否开启穿透
        public bool IsEnableTrace
        {
            get { return GetValue(() => IsEnableTrace); }
            set { SetValue(() => IsEnableTrace, value); }
        }

        /// <summary>
        /// Starts at 1 and becomes 2 after the first load, so InitOrderTypeModels runs once per
        /// instance and a later Loaded does not reset the chosen order type or IsEnableTrace.
        /// </summary>
        private int initPageFlag = 1;
        /// <summary>
        /// A new command is built on every get; stock visibility is re-read from config on each
        /// load, while order-type setup is guarded by initPageFlag.
        /// </summary>
        public ICommand LoadedCommand
        {
            get
            {

                return new RelayCommand(() =>
                {
                    // Only the text FALSE, in any letter case, hides the stock controls; any other
                    // value shows them.
                    if (CommonFields.ReadConfig("SurportStock").ToUpper() == "FALSE")
                    {
                        StockVisibility = Visibility.Collapsed;
                    }
                    else
                    {
                        StockVisibility = Visibility.Visible;
                    }
                    if (initPageFlag == 1)
                    {
                        InitOrderTypeModels();
                        initPageFlag = 2;

                    }
                });
            }
        }

        public Visibility StockVisibility
        {
            get { return GetValue(() => StockVisibility); }
            set { SetValue(() => StockVisibility, value); }
        }

        /// <summary>
        /// Public field behind OneKeyETFDataColletcion; the property setter below only assigns it,
        /// so swapping the whole collection raises no change notice from that setter, though item
        /// changes still come through the ObservableCollection.
        /// </summary>
        public ObservableCollection<OneKeyStrategyModel> oneKeyETFDataColletcion = new ObservableCollection<OneKeyStrategyModel>();

        public ObservableCollection<OneKeyStrategyModel> OneKeyETFDataColletcion
        {
            get
            {
                return oneKeyETFDataColletcion;
            }
            set { oneKeyETFDataColletcion = value; }
        }

        /// <summary>
        /// 参考买一价
        /// </summary>
        public Dictionary<String, String> compitPriceDic = new Dictionary<String, String>();
        /// <summary>
        /// 参考最新价
        /// </summary>
        public Dictionary<String, String> lastPriceDic = new Dictionary<String, String>();

        /// <summary>
        /// Replaces OrderTypeModels with three fixed entries and selects the first, so
        /// SelectedOrderTypeModel is set after load; it also turns tracing off, and sendT2Strategy
        /// passes that flag to sendEntrust.
        /// </summary>
        private void InitOrderTypeModels()
        {
            IsEnableTrace = false;
            OrderTypeModels = new ObservableCollection<OrderTypeModel>();
            OrderTypeModels.Add(new OrderTypeModel() { OrderTypeName = "对手价" });
            OrderTypeModels.Add(new OrderTypeModel() { OrderTypeName = "最新价" });
            OrderTypeModels.Add(new OrderTypeModel() { OrderTypeName = "挂单价" });
            SelectedOrderTypeModel = OrderTypeModels[0];
        }


        /// <summary>
        /// For each checked row with OrderAmount above zero, either adds OrderTotalAmount to the
        /// hedge record with the same strategy, code and direction or creates one, and writes the
        /// record's entrust token back to the row so the later send carries it.
        /// </summary>
        public void UpdateStrategies(int strategyNo)
        {
            Strategy strategy = ClientStrategyCRUD.SelectStrategyByStrategyId(strategyNo);
            //更新m_strategy_record_hedge， 增加平仓
            List<StrategyRecordHedge> strategyRecordHedges = ClientStrategyCRUD.SelectStrategyRecordsHedgeByStrategyId(strategyNo);
            // Key is strategy id, option code and direction joined by '-', e.g. strategy 12, code
            // 10000001, direction 1 gives 12-10000001-1; Add throws on a repeated key, so stored
            // records must be unique on these three.
            Dictionary<string, StrategyRecordHedge> strategyRecordHedgeDic = new Dictionary<string, StrategyRecordHedge>();
            foreach (StrategyRecordHedge myStrategyRecordHedge in strategyRecordHedges)
            {
                strategyRecordHedgeDic.Add(myStrategyRecordHedge.strategy_id + "-" + myStrategyRecordHedge.option_code + "-" + myStrategyRecordHedge.entrust_bs, myStrategyRecordHedge);
            }
            // Bumped before use, so the first qualifying row gets suffix 1001, the second 1002,
            // and skipped rows leave no gap.
            int strategyCount = 1000;
            // One timestamp to the second is shared by every token in this call; the counter keeps
            // them apart, e.g. strategy 12 yields 12, then the twelve timestamp digits, then 1001.
            String time = System.DateTime.Now.ToString("yyMMddHHmmss");
            foreach (OneKeyStrategyModel myOneKeyStrategyModel in this.OneKeyETFDataColletcion)
            {
                if (myOneKeyStrategyModel.IsCheck && myOneKeyStrategyModel.OrderAmount > 0)
                {
                    strategyCount++;
                    // The key is rebuilt from the row in the same form, so DirectionType's text
                    // must match the stored entrust_bs number.
                    if (strategyRecordHedgeDic.ContainsKey(strategy.strategy_id + "-" + myOneKeyStrategyModel.OptionCode + "-" + myOneKeyStrategyModel.DirectionType.ToString()))
                    {
                        StrategyRecordHedge myStrategyRecordHedge = strategyRecordHedgeDic[strategy.strategy_id + "-" + myOneKeyStrategyModel.OptionCode + "-" + myOneKeyStrategyModel.DirectionType.ToString()];
                        // Adds to what is already recorded rather than replacing it, e.g. 300 on
                        // record plus an order of 100 gives 400; UpdateBackStrategies subtracts
                        // the same figure if the order fails.
                        myStrategyRecordHedge.theory_hold_amount = myStrategyRecordHedge.theory_hold_amount + (int)(myOneKeyStrategyModel.OrderTotalAmount);
                        // The record keeps only the newest token, so an earlier one on the same
                        // key is overwritten.
                        myStrategyRecordHedge.entrust_token = strategy.strategy_id + time + strategyCount;
                        myOneKeyStrategyModel.EntrustToken = myStrategyRecordHedge.entrust_token;
                        ClientStrategyCRUD.updateStrategyRecordHedgeByRecordId(myStrategyRecordHedge);
                    }
                    else
                    {
                        StrategyRecordHedge myStrategyRecordHedge = new StrategyRecordHedge();
                        myStrategyRecordHedge.strategy_id = strategy.strategy_id;
                        myStrategyRecordHedge.strategy_name = strategy.strategy_name;
                        myStrategyRecordHedge.entrust_price_type = strategy.entrust_price_type;
                        // int.Parse throws unless DirectionType's text is a whole number.
                        myStrategyRecordHedge.entrust_bs = int.Parse(myOneKeyStrategyModel.DirectionType.ToString());
                        myStrategyRecordHedge.option_code = myOneKeyStrategyModel.OptionCode;
                        myStrategyRecordHedge.option_month = myOneKeyStrategyModel.OptionMonth;
                        myStrategyRecordHedge.option_name = myOneKeyStrategyModel.OptionName;
                        myStrategyRecordHedge.order_quantity = strategy.order_quantity;
                        myStrategyRecordHedge.theory_hold_amount = (int)(myOneKeyStrategyModel.OrderTotalAmount);
                        // A new record starts with chosen amount and cost price at zero.
                        myStrategyRecordHedge.choose_hold_amount = 0;
                        myStrategyRecordHedge.opt_cost_price = 0.0;
                        myStrategyRecordHedge.category_code = myOneKeyStrategyModel.CategoryCode;
                        myStrategyRecordHedge.category_name = myOneKeyStrategyModel.CategoryName;
                        myStrategyRecordHedge.entrust_token = strategy.strategy_id + time + strategyCount;
                        myOneKeyStrategyModel.EntrustToken = myStrategyRecordHedge.entrust_token;
                        myStrategyRecordHedge.is_deleted = 0;

                        ClientStrategyCRUD.saveStrategyRecordHedge(myStrategyRecordHedge);
                    }
                }

            }
            // Published once, after every qualifying row has been saved.
            UcfContext.EventAggregator.Publish("-1", true, "LoginSuccess", StrategicManagementViewModel.currentHandleId);
        }

        /// <summary>
        /// 通知客户端委托返回结果
        /// </summary>
        public void UpdateBackStrategies(Dictionary<String, CommonEntrustReturn> t2Info, int strategyNo)
        {
            List<StrategyRecordHedge> updateStrategyRecords = new List<StrategyRecordHedge>();
            //更新m_strategy_record_hedge， 增加平仓
            List<StrategyRecordHedge> strategyRecordHedges = ClientStrategyCRUD.SelectStrategyRecordsHedgeByStrategyId(strategyNo);
            Dictionary<string, StrategyRecordHedge> strategyRecordHedgeDic = new Dictionary<string, StrategyRecordHedge>();
            foreach (StrategyRecordHedge myStrategyRecordHedge in strategyRecordHedges)
            {
                strategyRecordHedgeDic.Add(myStrategyRecordHedge.strategy_id + "-" + myStrategyRecordHedge.option_code + "-" + myStrategyRecordHedge.entrust_bs, myStrategyRecordHedge);
            }
            // A null or empty result changes nothing and writes nothing.
            if (t2Info != null && t2Info.Count > 0)
            {
                foreach (OneKeyStrategyModel myOneKeyStrategyModel in this.OneKeyETFDataColletcion)
                {
                    if (t2Info.ContainsKey(myOneKeyStrategyModel.OptionCode) && myOneKeyStrategyModel.IsCheck && myOneKeyStrategyModel.OrderAmount > 0)
                    {
                        if (t2Info[myOneKeyStrategyModel.OptionCode].ErroNo != 0)
                        {
                            // The lookup uses the strategyNo argument, so it finds a record only
                            // when that number's text matches the stored strategy_id used in the
                            // keys.
                            if (strategyRecordHedgeDic.ContainsKey(strategyNo + "-" + myOneKeyStrategyModel.OptionCode + "-" + myOneKeyStrategyModel.DirectionType.ToString()))
                            {
                                StrategyRecordHedge myStrategyRecordHedge = strategyRecordHedgeDic[strategyNo + "-" + myOneKeyStrategyModel.OptionCode + "-" + myOneKeyStrategyModel.DirectionType.ToString()];
                                // A failed order equal to the whole recorded amount zeroes it and
                                // sets is_deleted to -1; otherwise the amount is reduced, e.g. 400
                                // recorded and a failed 100 leaves 300.
                                if (myStrategyRecordHedge.theory_hold_amount == myOneKeyStrategyModel.OrderTotalAmount)
                                {
                                    myStrategyRecordHedge.theory_hold_amount = 0;
                                    myStrategyRecordHedge.is_deleted = -1;
                                }
                                else
                                {
                                    myStrategyRecordHedge.theory_hold_amount = myStrategyRecordHedge.theory_hold_amount - (int)(myOneKeyStrategyModel.OrderTotalAmount);
                                }
                                updateStrategyRecords.Add(myStrategyRecordHedge);
                            }

                        }

                    }

                }
                // All changed records are written in one call, and no call is made when nothing
                // failed.
                if (updateStrategyRecords.Count > 0)
                {
                    ClientStrategyCRUD.updateStrategyRecordHedgesByStrategyId(strategyNo, updateStrategyRecords);
                }
            }
        }

        /// <summary>
        /// Builds one order per checked row with OrderTotalAmount above zero, skipping stock rows,
        /// and sends them as one batch; UpdateBackStrategies later reads the returned dictionary by
        /// option code.
        /// </summary>
        public Dictionary<String, CommonEntrustReturn> sendT2Strategy(String currentHandleIdAndstrategyId)
        {
            Dictionary<String, CommonOptionInfo> optionData = TradeUtility.getInstance().GetOptionData();
            List<CommonEntrustInfo> commonEntrustInfos = new List<CommonEntrustInfo>();
            foreach (OneKeyStrategyModel myOneKeyStrategyModel in this.OneKeyETFDataColletcion)
            {
                if (myOneKeyStrategyModel.IsCheck && myOneKeyStrategyModel.OrderTotalAmount > 0 && myOneKeyStrategyModel.CategoryCode != myOneKeyStrategyModel.OptionCode)
                {
                    String exchangeType = "";
                    // Option codes not in the option data are sent with exchange type "1".
                    if (optionData.ContainsKey(myOneKeyStrategyModel.OptionCode))
                    {
                        exchangeType = optionData[myOneKeyStrategyModel.OptionCode].exchange_type;
                    }
                    else
                    {
                        exchangeType = "1";
                    }
                    // Account is the trade login's operator number, or empty with no login; price
                    // is the row's CompetitorsOnePrice text as a number; Convert.ToChar needs a
                    // one-character string, so DirectionType's text must be a single character.
                    commonEntrustInfos.Add(new CommonEntrustInfo(CommonFields.currentTradeLoginOperator() == null ? "" : CommonFields.currentTradeLoginOperator().OperatorNo,
myOneKeyStrategyModel.OptionCode,
Convert.ToInt32(myOneKeyStrategyModel.OrderTotalAmount),
ObvaVelUtils.StringToDouble(myOneKeyStrategyModel.CompetitorsOnePrice),
 Convert.ToChar(myOneKeyStrategyModel.DirectionType.ToString()),
'C',
exchangeType,
myOneKeyStrategyModel.EntrustToken,
false,
' ',
"0"));

                }

            }
            // IsEnableTrace and the caller's handle-and-strategy id go along with the batch.
            return TradeUtility.getInstance().sendEntrust(commonEntrustInfos, null, IsEnableTrace, currentHandleIdAndstrategyId);
        }

        /// <summary>
        /// Takes only rows whose CategoryCode equals OptionCode and sends each with fixed direction
        /// '2' and flag 'C', whatever the row's DirectionType, through the stock trade instance as
        /// one batch.
        /// </summary>
        public Dictionary<String, CommonEntrustReturn> sendT2SecStrategy()
        {
            Dictionary<String, CommonSecMarketInfo> MarketData = TradeUtility.getInstance().GetMarketSecData();
            List<CommonEntrustInfo> commonEntrustInfos = new List<CommonEntrustInfo>();
            foreach (OneKeyStrategyModel myOneKeyStrategyModel in this.OneKeyETFDataColletcion)
            {
                if (myOneKeyStrategyModel.IsCheck && myOneKeyStrategyModel.OrderTotalAmount > 0 && myOneKeyStrategyModel.CategoryCode == myOneKeyStrategyModel.OptionCode)
                {
                    // A stock with no market data is sent with exchange type "1", as an option is.
                    String exchangeType = MarketData.ContainsKey(myOneKeyStrategyModel.OptionCode) ? MarketData[myOneKeyStrategyModel.OptionCode].exchange_type : "1";
                    // Uses the securities login rather than the options login, and the row's
                    // EntrustToken from UpdateStrategies as the reference.
                    CommonEntrustInfo commonEntrustInfo = new CommonEntrustInfo()
                    {
                        AccountID = CommonFields.currentSecTradeLoginOperator() == null ? "" : CommonFields.currentSecTradeLoginOperator().OperatorNo,
                        OptionCode = myOneKeyStrategyModel.OptionCode,
                        EntrustAmount = Convert.ToInt32(myOneKeyStrategyModel.OrderTotalAmount),
                        EntrustPrice = ObvaVelUtils.StringToDouble(myOneKeyStrategyModel.CompetitorsOnePrice),
                        EntrustBs = '2',
                        EntrustOc = 'C',
                        ExchangeType = exchangeType,
                        EntrustReference = myOneKeyStrategyModel.EntrustToken
                    };
                    commonEntrustInfos.Add(commonEntrustInfo);
                }

            }
            // Unlike the option path, no trace flag or handle id is passed.
            return TradeUtility.getStockInstance().SendEntrustByBatch(commonEntrustInfos);
        }
    }
}
