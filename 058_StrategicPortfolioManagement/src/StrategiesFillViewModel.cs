/*
 * Tops up a stored strategy with opening orders for the checked legs of OneKeyETFDataColletcion
 * while keeping its strategy_record rows in step. The calls are meant to run in order.
 * UpdateStrategies stamps each leg to be sent with a fresh EntrustToken, adds its amount to the
 * matching record and remembers the strategy number. sendT2Strategy and sendT2SecStrategy then
 * order the option and security legs under those tokens. UpdateBackStrategies takes the returned
 * dictionary and subtracts the amount again for legs that came back with an error. ToSend is the
 * one filter shared by all four, and Key matches records to legs.
 */
using CommonDataInterfaceCenter;
using GALRONOR.DBAccess;
using StrategicPortfolioTrading;
using HSUCF.WPF.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace StrategicPortfolioManagement
{
    /// <summary>
    /// 策略补单：按勾选的腿开仓补足策略持仓。先把委托量加到 strategy_record 的理论持仓并换上新委托令牌
    /// （成交回报按令牌累加实控量），再下单；被拒的腿把理论持仓减回。期权腿走 sendT2Strategy，
    /// CategoryCode 等于 OptionCode 的证券腿走 sendT2SecStrategy。
    /// </summary>
    public class StrategiesFillViewModel : ViewModelBase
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
        /// 报价方式 0对手价 1最新价 2挂单价（视图切换报单方式时设置）
        /// </summary>
        public int refreashMarketInfoFlag = 0;

        /// <summary>
        /// Backing field of OneKeyETFDataColletcion; the property setter swaps the field without
        /// raising change notification, and the methods here read through the property.
        /// </summary>
        public ObservableCollection<OneKeyStrategyModel> oneKeyETFDataColletcion = new ObservableCollection<OneKeyStrategyModel>();

        public ObservableCollection<OneKeyStrategyModel> OneKeyETFDataColletcion
        {
            get { return oneKeyETFDataColletcion; }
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
        /// UpdateStrategies 记下的策略号，UpdateBackStrategies 回退时用
        /// </summary>
        private int strategyNo;

        /// <summary>
        /// The default order type is the first entry; the IsEnableTrace value of false is later
        /// passed to sendEntrust.
        /// </summary>
        public StrategiesFillViewModel()
        {
            IsEnableTrace = false;
            OrderTypeModels = new ObservableCollection<OrderTypeModel>();
            OrderTypeModels.Add(new OrderTypeModel() { OrderTypeName = "对手价" });
            OrderTypeModels.Add(new OrderTypeModel() { OrderTypeName = "最新价" });
            OrderTypeModels.Add(new OrderTypeModel() { OrderTypeName = "挂单价" });
            SelectedOrderTypeModel = OrderTypeModels[0];
        }

        /// <summary>
        /// Builds the match key for records and legs; e.g. strategy 12, code "X" and direction 2
        /// give "12-X-2". Both sides must use this same format or no record matches.
        /// </summary>
        private static string Key(int strategyId, string optionCode, int bs)
        {
            return strategyId + "-" + optionCode + "-" + bs;
        }

        /// <summary>
        /// Unchecked legs and legs with a zero or negative amount are skipped by every method here,
        /// so the same legs are stamped, sent and rolled back.
        /// </summary>
        private bool ToSend(OneKeyStrategyModel leg)
        {
            return leg.IsCheck && leg.OrderTotalAmount > 0;
        }

        /// <summary>
        /// 把勾选腿的委托量加到对应策略记录的理论持仓上，并给记录和腿换上新委托令牌。
        /// </summary>
        public void UpdateStrategies(int strategyNo)
        {
            // Remembered for UpdateBackStrategies, which takes no strategy argument.
            this.strategyNo = strategyNo;
            Strategy strategy = ClientStrategyCRUD.SelectStrategyByStrategyId(strategyNo);
            Dictionary<string, StrategyRecord> records = new Dictionary<string, StrategyRecord>();
            foreach (StrategyRecord record in ClientStrategyCRUD.SelectStrategyRecordsByStrategyId(strategyNo))
            {
                // Rows sharing strategy, code and direction collapse to the last one read.
                records[Key(record.strategy_id, record.option_code, record.entrust_bs)] = record;
            }
            // The counter is incremented before use, so the first sent leg gets 1001 and the
            // second 1002.
            int strategyCount = 1000;
            String time = DateTime.Now.ToString("yyMMddHHmmss");
            foreach (OneKeyStrategyModel leg in this.OneKeyETFDataColletcion)
            {
                if (!ToSend(leg))
                {
                    continue;
                }
                strategyCount++;
                // The token is the strategy id, then the twelve-digit yyMMddHHmmss time, then the
                // counter; e.g. id 7 with counter 1001 gives "7", the time and "1001" joined. The
                // counter keeps tokens apart within one call.
                string token = strategy.strategy_id + time + strategyCount;
                leg.EntrustToken = token;
                string key = Key(strategy.strategy_id, leg.OptionCode, leg.DirectionType);
                if (records.ContainsKey(key))
                {
                    StrategyRecord record = records[key];
                    // OrderTotalAmount is truncated to int; e.g. a stored 5 with an order of 3
                    // becomes 8, and UpdateBackStrategies subtracts the same 3 on rejection.
                    record.theory_hold_amount = record.theory_hold_amount + (int)leg.OrderTotalAmount;
                    // The record takes the leg's new token, the same value the order carries as
                    // its reference.
                    record.entrust_token = token;
                    ClientStrategyCRUD.updateStrategyRecordByRecordId(record);
                }
                else
                {
                    // With no record yet for this strategy, code and direction, a new one starts
                    // with the ordered amount as its theory holding. Its sort is the existing
                    // record count plus the counter; e.g. 4 records and counter 1002 give 1006.
                    ClientStrategyCRUD.saveStrategyRecord(new StrategyRecord()
                    {
                        strategy_id = strategy.strategy_id,
                        strategy_name = strategy.strategy_name,
                        entrust_price_type = strategy.entrust_price_type,
                        entrust_bs = leg.DirectionType,
                        category_code = leg.CategoryCode,
                        category_name = leg.CategoryName,
                        option_code = leg.OptionCode,
                        option_name = leg.OptionName,
                        option_month = leg.OptionMonth,
                        order_quantity = strategy.order_quantity,
                        theory_hold_amount = (int)leg.OrderTotalAmount,
                        entrust_token = token,
                        sort = records.Count + strategyCount
                    });
                }
            }
            // Published once, after all record writes, to StrategicManagementViewModel's handle
            // id.
            UcfContext.EventAggregator.Publish("-1", true, "LoginSuccess", StrategicManagementViewModel.currentHandleId);
        }

        /// <summary>
        /// 下单被拒（ErroNo 不为 0）的腿：把 UpdateStrategies 加上的理论持仓减回。
        /// </summary>
        public void UpdateBackStrategies(Dictionary<String, CommonEntrustReturn> t2Info)
        {
            // Nothing returned means nothing to undo.
            if (t2Info == null || t2Info.Count == 0)
            {
                return;
            }
            Dictionary<string, StrategyRecord> records = new Dictionary<string, StrategyRecord>();
            // Records are read again, so the subtraction works on the stored amounts as
            // UpdateStrategies left them.
            foreach (StrategyRecord record in ClientStrategyCRUD.SelectStrategyRecordsByStrategyId(strategyNo))
            {
                records[Key(record.strategy_id, record.option_code, record.entrust_bs)] = record;
            }
            foreach (OneKeyStrategyModel leg in this.OneKeyETFDataColletcion)
            {
                string key = Key(strategyNo, leg.OptionCode, leg.DirectionType);
                // A leg is rolled back only if it would have been sent, its OptionCode is in the
                // result, that result's ErroNo is nonzero and its record exists. Legs missing from
                // the result keep the added amount.
                if (ToSend(leg) && t2Info.ContainsKey(leg.OptionCode) && t2Info[leg.OptionCode].ErroNo != 0 && records.ContainsKey(key))
                {
                    StrategyRecord record = records[key];
                    // Same truncation as in UpdateStrategies, so 8 goes back to 5 after a rejected
                    // 3.
                    record.theory_hold_amount = record.theory_hold_amount - (int)leg.OrderTotalAmount;
                    ClientStrategyCRUD.updateStrategyRecordByRecordId(record);
                }
            }
        }

        /// <summary>
        /// 期权腿按腿方向开仓（'O'），价格取对手价列。
        /// </summary>
        public Dictionary<String, CommonEntrustReturn> sendT2Strategy(String currentHandleIdAndstrategyId)
        {
            Dictionary<String, CommonOptionInfo> optionData = TradeUtility.getInstance().GetOptionData();
            List<CommonEntrustInfo> commonEntrustInfos = new List<CommonEntrustInfo>();
            foreach (OneKeyStrategyModel leg in this.OneKeyETFDataColletcion)
            {
                // Option legs only; a leg whose CategoryCode equals its OptionCode is the security
                // itself and goes through sendT2SecStrategy.
                if (ToSend(leg) && leg.CategoryCode != leg.OptionCode)
                {
                    // The exchange type comes from the option table, with "1" when the code is not
                    // listed.
                    String exchangeType = optionData.ContainsKey(leg.OptionCode) ? optionData[leg.OptionCode].exchange_type : "1";
                    // The account is the trading operator number, or empty. The price is the
                    // CompetitorsOnePrice text parsed to double, and DirectionType 1 or 2 becomes
                    // the char '1' or '2'. 'O' opens the position, and the leg's token is the
                    // order reference.
                    commonEntrustInfos.Add(new CommonEntrustInfo(CommonFields.currentTradeLoginOperator() == null ? "" : CommonFields.currentTradeLoginOperator().OperatorNo,
                        leg.OptionCode, Convert.ToInt32(leg.OrderTotalAmount), ObvaVelUtils.StringToDouble(leg.CompetitorsOnePrice),
                        Convert.ToChar(leg.DirectionType.ToString()), 'O', exchangeType, leg.EntrustToken, false, ' ', "0"));
                }
            }
            // The result is the dictionary UpdateBackStrategies expects, looked up by OptionCode.
            return TradeUtility.getInstance().sendEntrust(commonEntrustInfos, null, IsEnableTrace, currentHandleIdAndstrategyId);
        }

        /// <summary>
        /// 证券腿按腿方向一次批量下单。
        /// </summary>
        public Dictionary<String, CommonEntrustReturn> sendT2SecStrategy()
        {
            Dictionary<String, CommonSecMarketInfo> marketData = TradeUtility.getInstance().GetMarketSecData();
            List<CommonEntrustInfo> commonEntrustInfos = new List<CommonEntrustInfo>();
            foreach (OneKeyStrategyModel leg in this.OneKeyETFDataColletcion)
            {
                if (ToSend(leg) && leg.CategoryCode == leg.OptionCode)
                {
                    // Same fields as the option order, but with the security operator's account
                    // and the security market table's exchange type, defaulting to "1".
                    commonEntrustInfos.Add(new CommonEntrustInfo()
                    {
                        AccountID = CommonFields.currentSecTradeLoginOperator() == null ? "" : CommonFields.currentSecTradeLoginOperator().OperatorNo,
                        OptionCode = leg.OptionCode,
                        EntrustAmount = Convert.ToInt32(leg.OrderTotalAmount),
                        EntrustPrice = ObvaVelUtils.StringToDouble(leg.CompetitorsOnePrice),
                        EntrustBs = Convert.ToChar(leg.DirectionType.ToString()),
                        EntrustOc = 'O',
                        ExchangeType = marketData.ContainsKey(leg.OptionCode) ? marketData[leg.OptionCode].exchange_type : "1",
                        EntrustReference = leg.EntrustToken
                    });
                }
            }
            // All security legs go in one batch through the stock instance, not the option
            // instance.
            return TradeUtility.getStockInstance().SendEntrustByBatch(commonEntrustInfos);
        }
    }
}
