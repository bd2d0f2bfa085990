/*
 * Backs the one-key order panel for a strategy made of the checked legs in
 * OneKeyETFDataColletcion. On the first load, LoadedCommand sets trace visibility and the three
 * order types. saveStrategy stores a strategy header and one record per checked leg, and writes a
 * generated entrust token onto each of those legs. sendT2Strategy then sends the checked option
 * legs and sendT2SecStrategy the checked stock legs, a stock leg being one whose CategoryCode
 * equals its OptionCode. Both send the token as the order reference, so saving has to happen
 * before sending.
 */
using CommonDataInterfaceCenter;
using GALRONOR.DBAccess;
using HSUCF.WPF.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace StrategicPortfolioTrading
{
    public class StrategyOneKeyOrderViewModel : ViewModelBase
    {
        public TotalNum OneKeyTotalNumInfo
        {
            get { return GetValue<TotalNum>(() => OneKeyTotalNumInfo); }
            set { SetValue<TotalNum>(() => OneKeyTotalNumInfo, value); }
        }

        public ObservableCollection<OrderTypeModel> OrderTypeModels
        {
            get { return GetValue<ObservableCollection<OrderTypeModel>>(() => OrderTypeModels); }
            set { SetValue<ObservableCollection<OrderTypeModel>>(() => OrderTypeModels, value); }
        }

        public OrderTypeModel SelectedOrderTypeModel
        {
            get { return GetValue<OrderTypeModel>(() => SelectedOrderTypeModel); }
            set { SetValue<OrderTypeModel>(() => SelectedOrderTypeModel, value); }
        }

        public bool IsEnableTrace
        {
            get { return GetValue<bool>(() => IsEnableTrace); }
            set { SetValue<bool>(() => IsEnableTrace, value); }
        }

        public Visibility TraceVisibility
        {
            get { return GetValue<Visibility>(() => TraceVisibility); }
            set { SetValue<Visibility>(() => TraceVisibility, value); }
        }

        public RefreashMarketInfo RefreashMarketInfo
        {
            get { return GetValue<RefreashMarketInfo>(() => RefreashMarketInfo); }
            set { SetValue<RefreashMarketInfo>(() => RefreashMarketInfo, value); }
        }
        /// <summary>
        /// This public field backs the property below, whose setter raises no change notification,
        /// so replacing the collection does not refresh bindings.
        /// </summary>
        public ObservableCollection<OneKeyStrategyModel> oneKeyETFDataColletcion = new ObservableCollection<OneKeyStrategyModel>();
        public ObservableCollection<OneKeyStrategyModel> OneKeyETFDataColletcion
        {
            get { return oneKeyETFDataColletcion; }
            set { oneKeyETFDataColletcion = value; }
        }

        public Dictionary<string, string> compitPriceDic = new Dictionary<string, string>();
        public Dictionary<string, string> lastPriceDic = new Dictionary<string, string>();
        /// <summary>
        /// Stays 1 until the first load and is then set to 2, so later Loaded events do not reset
        /// the trace switch or the chosen order type.
        /// </summary>
        int initPageFlag = 1;

        public System.Windows.Input.ICommand LoadedCommand
        {
            get
            {
                return new HSUCF.WPF.Core.RelayCommand(() =>
                {
                    if(initPageFlag==1)
                    {
                        //支持成交回报开关设置
                        if (CommonDataInterfaceCenter.CommonFields.ReadConfig("SurportTrace").ToUpper() == "FALSE")
                        {
                            // When the setting is "FALSE" in any letter case, trace is hidden and
                            // switched off.
                            TraceVisibility = Visibility.Hidden;
                            IsEnableTrace = false;
                        }
                        else
                        {
                            TraceVisibility = Visibility.Visible;
                        }

                        // InitOrderTypeModels also sets IsEnableTrace to false, so trace starts
                        // off in both branches.
                        InitOrderTypeModels();

                        initPageFlag = 2;
                    }
                });
            }
        }
        private void InitOrderTypeModels()
        {
            IsEnableTrace = false;
            OrderTypeModels = new ObservableCollection<OrderTypeModel>();
            // The list order fixes each type's position, and the first entry is selected by
            // default.
            OrderTypeModels.Add(new OrderTypeModel() { OrderTypeName = "对手价" });
            OrderTypeModels.Add(new OrderTypeModel() { OrderTypeName = "最新价" });
            OrderTypeModels.Add(new OrderTypeModel() { OrderTypeName = "挂单价" });
            SelectedOrderTypeModel = OrderTypeModels[0];
        }

        /// <summary>
        /// 存储组合
        /// </summary>
        /// <param name="strategyName"></param>
        /// <param name="oneKeyTotalValue"></param>
        /// <param name="selectedIndex"></param>
        /// <returns></returns>
        public int saveStrategy(String strategyName, int oneKeyTotalValue, int selectedIndex)
        {
            // s holds the new strategy id. It stays 0 until the header is saved, which the catch
            // block uses to decide whether anything needs deleting.
            int s = 0;
            try
            {
                Strategy strategy = new Strategy();
                List<Strategy> allSorts = ClientStrategyCRUD.LoadStrategyList(CommonFields.currentTradeLoginOperator().OperatorNo);
                // The new sort value is the first loaded strategy's sort plus one, for example 5
                // gives 6, or 1 when the operator has none.
                strategy.sort = (allSorts.Count > 0 ? allSorts[0].sort + 1 : 1);
                strategy.client_id = CommonFields.currentTradeLoginOperator().OperatorNo;
                DateTime time = DateTime.Now;
                // This 12-digit timestamp goes into every leg's entrust token.
                String allToken = time.ToString("yyMMddHHmmss");
                strategy.strategy_name = strategyName;
                // A zero-based selectedIndex is stored one-based, so index 0 is saved as 1.
                strategy.entrust_price_type = selectedIndex + 1;
                strategy.entrust_oc = 1;//开仓
                strategy.order_quantity = oneKeyTotalValue;
                strategy.is_deleted = 0;

                //计算到期日
                int orderAmount = int.Parse((OneKeyETFDataColletcion.FirstOrDefault(c => c.IsCheck) ?? OneKeyETFDataColletcion[0]).OptionMonth);
                foreach (OneKeyStrategyModel cItem in OneKeyETFDataColletcion)
                {
                    if (cItem.IsCheck && orderAmount > int.Parse(cItem.OptionMonth)) orderAmount = int.Parse(cItem.OptionMonth);
                }

                strategy.create_time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                strategy.update_time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                strategy.d_dividend = CommonDataInterfaceCenter.ObvaVelUtils.StringToDouble(CommonDataInterfaceCenter.CommonFields.ReadConfig("dDividend"));
                strategy.d_expirationTime = CommonDataInterfaceCenter.ObvaVelUtils.StringToInt(CommonDataInterfaceCenter.CommonFields.ReadConfig("dExpirationTime"));
                strategy.d_riskFreeRate = CommonDataInterfaceCenter.ObvaVelUtils.StringToDouble(CommonDataInterfaceCenter.CommonFields.ReadConfig("dRiskFreeRate"));
                // The expiry number is split into 4, 2 and 2 digits, so digits abcdefgh become
                // "abcd-ef-gh". Fewer than 8 digits makes Substring throw, and the method returns
                // 0.
                String str = orderAmount.ToString().Substring(0, 4) + "-" + orderAmount.ToString().Substring(4, 2) + "-" + orderAmount.ToString().Substring(6, 2);
                strategy.strategic_expire_date = DateTime.Parse(str).Date;

                // Any leg whose CategoryCode equals its OptionCode counts as stock, and the stock
                // login's operator is then stored on the strategy.
                if (OneKeyETFDataColletcion.ToList().Find(item => item.CategoryCode.Equals(item.OptionCode)) != null)//如果存在股票
                {
                    strategy.stock_client_id = CommonFields.currentSecTradeLoginOperator().OperatorNo;

                }

                s=ClientStrategyCRUD.saveStrategy(strategy);
                // The counter is incremented before use, so the first checked leg gets 1001. With
                // id 42 its token is "42", then the 12-digit timestamp, then "1001".
                int increaseIndex = 1000;
                foreach (OneKeyStrategyModel cItem in OneKeyETFDataColletcion)
                {
                    if (cItem.IsCheck)
                    {
                        //保存子表
                        increaseIndex++;
                        StrategyRecord rc = new StrategyRecord();
                        //子表变量
                        rc.strategy_id = s;
                        rc.strategy_name = strategy.strategy_name;
                        rc.entrust_price_type = strategy.entrust_price_type;
                        rc.entrust_bs = int.Parse(cItem.DirectionType.ToString());
                        rc.option_code = cItem.OptionCode;
                        rc.option_month = cItem.OptionMonth;
                        rc.option_name = cItem.OptionName;
                        rc.order_quantity = oneKeyTotalValue;
                        // The amount is truncated to an int, and 0 is stored as 1, so 0.4 becomes
                        // 0 and is saved as 1.
                        rc.theory_hold_amount = ((int)cItem.OrderTotalAmount)==0?1:((int)cItem.OrderTotalAmount);//初始为1
                        rc.choose_hold_amount = 0;
                        rc.opt_cost_price = 0;
                        rc.category_code = cItem.CategoryCode;
                        rc.category_name = cItem.CategoryName;
                        rc.entrust_token = s.ToString() + allToken + increaseIndex.ToString();
                        // The token is copied onto the leg so that the send methods can pass it as
                        // the order reference.
                        cItem.EntrustToken = rc.entrust_token;
                        rc.is_deleted = 0;
                        ClientStrategyCRUD.saveStrategyRecord(rc);
                    }
                }
            }
            catch (Exception)
            {
                // A failure after the strategy row is saved drops that row and the legs saved so
                // far, as OneKey_Click does when a leg is rejected; 0 then reports the failure.
                if (s != 0)
                {
                    // The delete runs on a background task and is not awaited, so 0 is returned
                    // before it finishes.
                    Task.Factory.StartNew(() =>
                    {
                        ClientStrategyCRUD.deleteStrategy(s);
                    });
                }
                return 0;
            }
            return s;
        }

        /// <summary>
        /// Sends each checked leg that is not a stock as an opening order through the option trade
        /// instance. The exchange type comes from the option data, or is "1" for an unknown code.
        /// </summary>
        public Dictionary<string, CommonEntrustReturn> sendT2Strategy(String currentHandleIdAndstrategyId)
        {
            Dictionary<string, CommonOptionInfo> options = TradeUtility.getInstance().GetOptionData();
            List<CommonEntrustInfo> t2Entrusts = new List<CommonEntrustInfo>();
            foreach (OneKeyStrategyModel item in OneKeyETFDataColletcion)
            {
                if (item.IsCheck && item.CategoryCode != item.OptionCode)
                {
                    string exchangeType = "";
                    if (options.ContainsKey(item.OptionCode))
                    {
                        exchangeType = options[item.OptionCode].exchange_type;
                    }
                    else
                    {
                        exchangeType = "1";
                    }
                    // Convert.ToInt32 rounds a fractional amount to the nearest integer, with
                    // halves going to the even one, rather than truncating.
                    int entrustAmount = Convert.ToInt32(item.OrderTotalAmount);
                    // The account is empty when no option login exists. DirectionType's text must
                    // be a single character, so 1 becomes '1'. The price is the leg's
                    // CompetitorsOnePrice.
                    t2Entrusts.Add(new CommonEntrustInfo((CommonFields.currentTradeLoginOperator() == null ? "" : CommonFields.currentTradeLoginOperator().OperatorNo),
                        item.OptionCode, entrustAmount, ObvaVelUtils.StringToDouble(item.CompetitorsOnePrice), Convert.ToChar(item.DirectionType.ToString()),
                        'O', exchangeType, item.EntrustToken, false, ' ', "0"));//固定成交价类型为0
                }
            }
            // No trace details are passed; only the IsEnableTrace switch and the handle/strategy
            // id go with the batch.
            return TradeUtility.getInstance().sendEntrust(t2Entrusts, (CommonTraceInfo)null, IsEnableTrace, currentHandleIdAndstrategyId);
        }

        /// <summary>
        /// Sends each checked stock leg in one batch through the stock trade instance. It always
        /// sends a buy ('1') with 'O', under the stock login's account, or an empty account when
        /// there is no login.
        /// </summary>
        public Dictionary<string, CommonEntrustReturn> sendT2SecStrategy()
        {
            Dictionary<string, CommonSecMarketInfo> StockInfosCenter = TradeUtility.getInstance().GetMarketSecData();
            List<CommonEntrustInfo> t2Entrusts = new List<CommonEntrustInfo>();
            foreach (OneKeyStrategyModel item in OneKeyETFDataColletcion)
            {
                if (item.IsCheck && item.CategoryCode == item.OptionCode)
                {
                    // A stock code missing from the market data is sent with exchange type "1", as
                    // an option is.
                    String exchangeType = StockInfosCenter.ContainsKey(item.OptionCode) ? StockInfosCenter[item.OptionCode].exchange_type : "1";
                    CommonEntrustInfo entrustInfo = new CommonEntrustInfo()
                    {
                        AccountID = (CommonFields.currentSecTradeLoginOperator() == null ? "" : CommonFields.currentSecTradeLoginOperator().OperatorNo),
                        OptionCode = item.OptionCode,
                        EntrustAmount = Convert.ToInt32(item.OrderTotalAmount),
                        EntrustPrice = ObvaVelUtils.StringToDouble(item.CompetitorsOnePrice),
                        EntrustBs = '1',
                        EntrustOc = 'O',
                        ExchangeType = exchangeType,
                        EntrustReference = item.EntrustToken,
                    };
                    t2Entrusts.Add(entrustInfo);
                }
            }
            return TradeUtility.getStockInstance().SendEntrustByBatch(t2Entrusts);
        }

    }

    public class TotalNum : ViewModelBase
    {
        public double OneKeyTotalNum
        {
            get { return GetValue<double>(() => OneKeyTotalNum); }
            set { SetValue<double>(() => OneKeyTotalNum, value); }
        }

        public double OrderETFTotalAmount
        {
            get { return GetValue<double>(() => OrderETFTotalAmount); }
            set { SetValue<double>(() => OrderETFTotalAmount, value); }
        }

        public double OrderStockTotalAmount
        {
            get { return GetValue<double>(() => OrderStockTotalAmount); }
            set { SetValue<double>(() => OrderStockTotalAmount, value); }
        }
    }

    /// <summary>
    /// 刷新行情时间戳模型
    /// </summary>
    public class RefreashMarketInfo : ViewModelBase
    {
        public Visibility RefreashMarketInfoOneFlag
        {
            get { return GetValue<Visibility>(() => RefreashMarketInfoOneFlag); }
            set { SetValue<Visibility>(() => RefreashMarketInfoOneFlag, value); }
        }

        public Visibility RefreashMarketInfoTwoFlag
        {
            get { return GetValue<Visibility>(() => RefreashMarketInfoTwoFlag); }
            set { SetValue<Visibility>(() => RefreashMarketInfoTwoFlag, value); }
        }

        public Visibility RefreashMarketInfoThreeFlag
        {
            get { return GetValue<Visibility>(() => RefreashMarketInfoThreeFlag); }
            set { SetValue<Visibility>(() => RefreashMarketInfoThreeFlag, value); }
        }
    }

    public class OrderTypeModel : ViewModelBase
    {
        public string OrderTypeName
        {
            get { return GetValue<string>(() => OrderTypeName); }
            set { SetValue<string>(() => OrderTypeName, value); }
        }
    }
}
