/*
 * Records and sends one-key orders built from the rows of OneKeyETFDataDetailColletcion, where
 * each row's EntrustOc marks it O or C. UpdateStrategies runs first: each checked O row becomes a
 * new StrategyRecord, and each checked C row adds to or creates a StrategyRecordHedge. Both kinds
 * of row get an entrust token written back to them. sendT2Strategy then sends every checked row
 * with a positive total in one option batch, taking the open/close flag from EntrustOc. From the
 * send result, UpdateBackOStrategies and UpdateBackCStrategies take back the recorded amounts of
 * failed O and C rows respectively. LoadedCommand sets stock visibility and, on first load only,
 * the order-type list.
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
    public class StrategiesReplaceViewModel : ViewModelBase
    {
        public ObservableCollection<OneKeyStrategyModel> oneKeyETFDataColletcion = new ObservableCollection<OneKeyStrategyModel>();

        public ObservableCollection<OneKeyStrategyModel> OneKeyETFDataColletcion
        {
            get
            {
                return oneKeyETFDataColletcion;
            }
            set { oneKeyETFDataColletcion = value; }
        }

        public TotalNum OneKeyTotalNumInfo
        {
            get { return GetValue(() => OneKeyTotalNumInfo); }
            set { SetValue(() => OneKeyTotalNumInfo, value); }
        }

        /// <summary>
        /// Every update and send method in this class walks this detail collection; its setter only
        /// assigns the field, so replacing the whole collection raises no change notice from that
        /// setter.
        /// </summary>
        public ObservableCollection<OneKeyStrategyModel> oneKeyETFDataDetailColletcion = new ObservableCollection<OneKeyStrategyModel>();

        public ObservableCollection<OneKeyStrategyModel> OneKeyETFDataDetailColletcion
        {
            get
            {
                return oneKeyETFDataDetailColletcion;
            }
            set { oneKeyETFDataDetailColletcion = value; }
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

        //是否开启穿透
        public bool IsEnableTrace
        {
            get { return GetValue(() => IsEnableTrace); }
            set { SetValue(() => IsEnableTrace, value); }
        }

        /// <summary>
        /// Becomes 2 after the first load, so a repeated Loaded leaves the chosen order type and
        /// IsEnableTrace as they are.
        /// </summary>
        private int initPageFlag = 1;
        /// <summary>
        /// A new command is built on each get; visibility is re-read from config every load,
        /// order-type setup only once.
        /// </summary>
        public ICommand LoadedCommand
        {
            get
            {

                return new RelayCommand(() =>
                {
                    // Only FALSE, in any letter case, hides the stock controls; any other value
                    // shows them.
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
        /// 刷新行情信息
        /// </summary>
        public RefreashMarketInfo RefreashMarketInfo
        {
            get { return GetValue(() => RefreashMarketInfo); }
            set { SetValue(() => RefreashMarketInfo, value); }
        }

        /// <summary>
        /// 参考买一价
        /// </summary>
        public Dictionary<String, String> compitPriceDic = new Dictionary<String, String>();
        /// <summary>
        /// 参考最新价
        /// </summary>
        public Dictionary<String, String> lastPriceDic = new Dictionary<String, String>();

        public StrategiesReplaceViewModel()
        {

        }

        /// <summary>
        /// Fills three fixed order types, selects the first and turns tracing off; sendT2Strategy
        /// passes IsEnableTrace to sendEntrust.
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
        /// Records both legs before sending and writes each record's token back to its row. No
        /// amount filter applies here, unlike the put screen, so checked rows with zero amount are
        /// recorded too, though sendT2Strategy later skips them.
        /// </summary>
        public void UpdateStrategies(int strategyNo)
        {
            String time = System.DateTime.Now.ToString("yyMMddHHmmss");
            // One counter serves O and C rows, so tokens stay distinct across both tables in a
            // call, e.g. an O row then a C row get suffixes 1001 and 1002 after the strategy id
            // and the shared timestamp.
            int strategyCount = 1000;
            Strategy strategy = ClientStrategyCRUD.SelectStrategyByStrategyId(strategyNo);
            //更新m_strategy_record， 增加开仓
            //更新m_strategy_record_hedge， 增加平仓
            //查询原有保值明细
            List<StrategyRecordHedge> strategyRecordHedges = ClientStrategyCRUD.SelectStrategyRecordsHedgeByStrategyId(strategyNo);
            Dictionary<string, StrategyRecordHedge> strategyRecordHedgeDic = new Dictionary<string, StrategyRecordHedge>();
            foreach (StrategyRecordHedge myStrategyRecordHedge in strategyRecordHedges)
            {
                // Key is strategy id, code and direction joined by '-', e.g. 12-10000001-1; Add
                // throws on a repeated key, so hedge records must be unique on these three.
                strategyRecordHedgeDic.Add(myStrategyRecordHedge.strategy_id + "-" + myStrategyRecordHedge.option_code + "-" + myStrategyRecordHedge.entrust_bs, myStrategyRecordHedge);
            }
            foreach (OneKeyStrategyModel myOneKeyStrategyModel in this.OneKeyETFDataDetailColletcion)
            {
                // Rows whose EntrustOc is neither O nor C are skipped and take no counter value;
                // Equals is case-sensitive, so a lowercase o is skipped too.
                if (myOneKeyStrategyModel.IsCheck && myOneKeyStrategyModel.EntrustOc.Equals("O"))
                {
                    strategyCount++;
                    // 开仓
                    StrategyRecord myStrategyRecord = new StrategyRecord();
                    // An opening row always makes a new record; no existing one is looked up or
                    // added to, unlike the closing branch.
                    myStrategyRecord.strategy_id = strategy.strategy_id;
                    myStrategyRecord.strategy_name = strategy.strategy_name;
                    myStrategyRecord.entrust_price_type = strategy.entrust_price_type;
                    // int.Parse throws unless DirectionType's text is a whole number.
                    myStrategyRecord.entrust_bs = int.Parse(myOneKeyStrategyModel.DirectionType.ToString());
                    myStrategyRecord.option_code = myOneKeyStrategyModel.OptionCode;
                    myStrategyRecord.option_month = myOneKeyStrategyModel.OptionMonth;
                    myStrategyRecord.option_name = myOneKeyStrategyModel.OptionName;
                    myStrategyRecord.order_quantity = strategy.order_quantity;
                    myStrategyRecord.theory_hold_amount = (int)(myOneKeyStrategyModel.OrderTotalAmount);
                    myStrategyRecord.choose_hold_amount = 0;
                    myStrategyRecord.opt_cost_price = 0.0;
                    myStrategyRecord.category_code = myOneKeyStrategyModel.CategoryCode;
                    myStrategyRecord.category_name = myOneKeyStrategyModel.CategoryName;
                    myStrategyRecord.entrust_token = strategy.strategy_id + time + strategyCount;
                    myOneKeyStrategyModel.EntrustToken = myStrategyRecord.entrust_token;
                    myStrategyRecord.is_deleted = 0;
                    ClientStrategyCRUD.saveStrategyRecord(myStrategyRecord);
                }
                if (myOneKeyStrategyModel.IsCheck && myOneKeyStrategyModel.EntrustOc.Equals("C"))
                {
                    strategyCount++;
                    // 平仓
                    if (strategyRecordHedgeDic.ContainsKey(strategy.strategy_id + "-" + myOneKeyStrategyModel.OptionCode + "-" + myOneKeyStrategyModel.DirectionType.ToString()))
                    {
                        StrategyRecordHedge myStrategyRecordHedge = strategyRecordHedgeDic[strategy.strategy_id + "-" + myOneKeyStrategyModel.OptionCode + "-" + myOneKeyStrategyModel.DirectionType.ToString()];
                        myStrategyRecordHedge.theory_hold_amount = myStrategyRecordHedge.theory_hold_amount + (int)(myOneKeyStrategyModel.OrderTotalAmount);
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
                        myStrategyRecordHedge.entrust_bs = int.Parse(myOneKeyStrategyModel.DirectionType.ToString());
                        myStrategyRecordHedge.option_code = myOneKeyStrategyModel.OptionCode;
                        myStrategyRecordHedge.option_month = myOneKeyStrategyModel.OptionMonth;
                        myStrategyRecordHedge.option_name = myOneKeyStrategyModel.OptionName;
                        myStrategyRecordHedge.order_quantity = strategy.order_quantity;
                        myStrategyRecordHedge.theory_hold_amount = (int)(myOneKeyStrategyModel.OrderTotalAmount);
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

            // Published once after all rows are saved, under a different event name from the put
            // screen.
            UcfContext.EventAggregator.Publish("-1", true, "StrategyOneKeyOrder", StrategicManagementViewModel.currentHandleId);
        }

        /// <summary>
        /// 通知客户端委托返回结果
        /// </summary>
        public void UpdateBackOStrategies(Dictionary<String, CommonEntrustReturn> t2Info, int strategyNo)
        {
            List<StrategyRecord> updateStrategyRecords = new List<StrategyRecord>();
            // 开仓
            //更新m_strategy_record， 增加开仓
            List<StrategyRecord> strategyRecords = ClientStrategyCRUD.SelectStrategyRecordsByStrategyId(strategyNo);
            Dictionary<string, StrategyRecord> strategyRecordDic = new Dictionary<string, StrategyRecord>();
            foreach (StrategyRecord strategyRecord in strategyRecords)
            {
                // Keys here leave out direction, e.g. 12-10000001, so a strategy may hold one
                // record per option code in this table; a second one makes Add throw.
                strategyRecordDic.Add(strategyRecord.strategy_id + "-" + strategyRecord.option_code, strategyRecord);
            }
            // A null or empty result changes nothing and writes nothing.
            if (t2Info != null && t2Info.Count > 0)
            {
                foreach (OneKeyStrategyModel myOneKeyStrategyModel in this.OneKeyETFDataDetailColletcion)
                {
                    if (t2Info.ContainsKey(myOneKeyStrategyModel.OptionCode) && myOneKeyStrategyModel.IsCheck && myOneKeyStrategyModel.EntrustOc.Equals("O") && myOneKeyStrategyModel.OrderAmount > 0)
                    {
                        if (!t2Info.ContainsKey(myOneKeyStrategyModel.OptionCode) || t2Info[myOneKeyStrategyModel.OptionCode].ErroNo != 0)
                        {
                            // The lookup uses strategyNo, so it matches only records whose
                            // strategy_id has the same text.
                            if (strategyRecordDic.ContainsKey(strategyNo + "-" + myOneKeyStrategyModel.OptionCode))
                            {
                                StrategyRecord myStrategyRecord = strategyRecordDic[strategyNo + "-" + myOneKeyStrategyModel.OptionCode];
                                // A failed order equal to the whole recorded amount zeroes it and
                                // sets is_deleted to -1, e.g. 200 and 200; otherwise it is
                                // reduced, e.g. 500 and a failed 200 leaves 300.
                                if (myStrategyRecord.theory_hold_amount == myOneKeyStrategyModel.OrderTotalAmount)
                                {
                                    myStrategyRecord.theory_hold_amount = 0;
                                    myStrategyRecord.is_deleted = -1;
                                }
                                else
                                {
                                    myStrategyRecord.theory_hold_amount = myStrategyRecord.theory_hold_amount - (int)(myOneKeyStrategyModel.OrderTotalAmount);
                                }
                                updateStrategyRecords.Add(myStrategyRecord);
                            }

                        }

                    }

                }
                if (updateStrategyRecords.Count > 0)
                {
                    // Only the last list carries changed records; the two before it are passed
                    // empty.
                    ClientStrategyCRUD.updateStrategyRecordsByStrategyId(strategyNo, new List<StrategyRecord>(), new List<StrategyRecord>(), updateStrategyRecords);
                }
            }
        }

        /// <summary>
        /// 通知客户端委托返回结果
        /// </summary>
        public void UpdateBackCStrategies(Dictionary<String, CommonEntrustReturn> t2Info, int strategyNo)
        {
            List<StrategyRecordHedge> updateStrategyRecords = new List<StrategyRecordHedge>();
            // 平仓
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
                foreach (OneKeyStrategyModel myOneKeyStrategyModel in this.OneKeyETFDataDetailColletcion)
                {
                    if (t2Info.ContainsKey(myOneKeyStrategyModel.OptionCode) && myOneKeyStrategyModel.IsCheck && myOneKeyStrategyModel.EntrustOc.Equals("C") && myOneKeyStrategyModel.OrderAmount > 0)
                    {
                        if (t2Info[myOneKeyStrategyModel.OptionCode].ErroNo != 0)
                        {
                            if (strategyRecordHedgeDic.ContainsKey(strategyNo + "-" + myOneKeyStrategyModel.OptionCode + "-" + myOneKeyStrategyModel.DirectionType.ToString()))
                            {
                                StrategyRecordHedge myStrategyRecordHedge = strategyRecordHedgeDic[strategyNo + "-" + myOneKeyStrategyModel.OptionCode + "-" + myOneKeyStrategyModel.DirectionType.ToString()];
                                // Equal amounts zero the hedge record and set is_deleted to -1;
                                // otherwise the failed amount is subtracted, e.g. 400 less a
                                // failed 100 leaves 300.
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
                if (updateStrategyRecords.Count > 0)
                {
                    // One write for all changed hedge records, skipped when none failed.
                    ClientStrategyCRUD.updateStrategyRecordHedgesByStrategyId(strategyNo, updateStrategyRecords);
                }
            }
        }

        /// <summary>
        /// Sends every checked row with OrderTotalAmount above zero as an option order in one
        /// batch, O and C rows together; unlike the put screen there is no split for stock rows.
        /// </summary>
        public Dictionary<String, CommonEntrustReturn> sendT2Strategy(String currentHandleIdAndstrategyId)
        {
            Dictionary<String, CommonOptionInfo> optionData = TradeUtility.getInstance().GetOptionData();
            List<CommonEntrustInfo> commonEntrustInfos = new List<CommonEntrustInfo>();
            foreach (OneKeyStrategyModel myOneKeyStrategyModel in this.OneKeyETFDataDetailColletcion)
            {
                if (myOneKeyStrategyModel.IsCheck && myOneKeyStrategyModel.OrderTotalAmount > 0)
                {
                    String exchangeType = "";
                    // Codes not in the option data are sent with exchange type "1".
                    if (optionData.ContainsKey(myOneKeyStrategyModel.OptionCode))
                    {
                        exchangeType = optionData[myOneKeyStrategyModel.OptionCode].exchange_type;
                    }
                    else
                    {
                        exchangeType = "1";
                    }
                    // The flag is EntrustOc's first character, so O rows send 'O' and C rows 'C';
                    // EntrustOc must not be empty or ss[0] throws.
                    char[] ss = myOneKeyStrategyModel.EntrustOc.ToCharArray();
                    // Account is the trade login's operator number or empty without one; price is
                    // the CompetitorsOnePrice text as a number; Convert.ToChar needs
                    // DirectionType's text to be a single character.
                    commonEntrustInfos.Add(new CommonEntrustInfo(CommonFields.currentTradeLoginOperator() == null ? "" : CommonFields.currentTradeLoginOperator().OperatorNo,
                        myOneKeyStrategyModel.OptionCode,
                        Convert.ToInt32(myOneKeyStrategyModel.OrderTotalAmount),
                        ObvaVelUtils.StringToDouble(myOneKeyStrategyModel.CompetitorsOnePrice),
                         Convert.ToChar(myOneKeyStrategyModel.DirectionType.ToString()),
                        ss[0],
                        exchangeType,
                        myOneKeyStrategyModel.EntrustToken,
                        false,
                        ' ',
                        "0"
                        ));

                }

            }
            // IsEnableTrace and the caller's handle-and-strategy id go with the batch; the
            // update-back methods read the result by option code.
            return TradeUtility.getInstance().sendEntrust(commonEntrustInfos, null, IsEnableTrace, currentHandleIdAndstrategyId);
        }
    }

}
