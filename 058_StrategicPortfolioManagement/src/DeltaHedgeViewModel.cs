/*
 * Keeps a strategy's net Delta inside its tolerance band by placing one hedge order at a time. The
 * window supplies the strategy, its Greek page and a quantity it has already worked out.
 * SaleOrBuyToRepairCurrentDelta takes the buy or sell side from the sign of the contract Delta and
 * saves a record under a new token, in either the opening or the closing hedge table. It then
 * raises a waiting count, prices the order with HedgePrice and sends it through the option or the
 * stock trade interface. If the order is refused, it lowers the waiting count again, updates the
 * saved record and sets allowHedge back to true. Page and IsStockHedge read CurrentGreekDataModel
 * on every use, so that model must be set before any hedge call.
 */
using CommonDataInterfaceCenter;
using GALRONOR.DBAccess;
using HSUCF.WPF.Core;
using StrategicPortfolioTrading;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;

namespace StrategicPortfolioManagement
{
    /// <summary>
    /// Delta 对冲：策略净 Delta 超出 对冲目标 ± 容忍度 时，用所选对冲合约下单把它拉回目标。
    /// 下单前把对冲单作为开仓记入 strategy_record（060 按开仓的委托令牌在此表累加实控量并发成交通知），
    /// 证券卖出只能平仓，记入 strategy_record_hedge（060 按证券卖出的委托令牌在此表累加并发平仓成交通知），
    /// 委托经 TradeUtility 的交易接口发出，页面号为 deltaHedgeCsId（成交回报据此回到本窗口）。
    /// </summary>
    public class DeltaHedgeViewModel : ViewModelBase
    {
        /// <summary>
        /// Supplies StrategicNo, the key used to read the strategy row again before each hedge
        /// order.
        /// </summary>
        public StrategicModel CurrentStrategicModel
        {
            get { return GetValue(() => CurrentStrategicModel); }
            set { SetValue(() => CurrentStrategicModel, value); }
        }

        /// <summary>
        /// Source of Page and of the IsEnableTrace flag passed with option orders;
        /// HedgeDeltaPerLot, JudgeLimitResult and the order call all dereference it without a null
        /// check.
        /// </summary>
        public GreekDataModel CurrentGreekDataModel
        {
            get { return GetValue(() => CurrentGreekDataModel); }
            set { SetValue(() => CurrentGreekDataModel, value); }
        }

        //追单类型
        public ObservableCollection<OrderTypeModel> OrderTypeModels
        {
            get { return GetValue(() => OrderTypeModels); }
            set { SetValue(() => OrderTypeModels, value); }
        }

        /// <summary>
        /// HedgePrice compares this name with the literal texts added in the constructor, so the
        /// two must stay in step; any other name, or no selection, falls back to the counterparty
        /// price.
        /// </summary>
        public OrderTypeModel SelectedOrderTypeModel
        {
            get { return GetValue(() => SelectedOrderTypeModel); }
            set { SetValue(() => SelectedOrderTypeModel, value); }
        }

        /// <summary>监测状态 1运行 0暂停 -1停止</summary>
        public int CurrentStatu = -1;
        /// <summary>是否允许触发对冲（下单后等成交回报期间为 false）</summary>
        public bool allowHedge = false;
        /// <summary>等待成交的手数：买开、卖开、买平、卖平</summary>
        public int waitBuyCallNum;
        public int waitSaleCallNum;
        public int waitBuyPutNum;
        public int waitSalePutNum;
        /// <summary>对冲窗口的页面号（日志与成交回报的通道）</summary>
        public string deltaHedgeCsId;
        /// <summary>
        /// Second channel id passed with each log event, so the minimized window receives the same
        /// lines.
        /// </summary>
        public string deltaHedgeMiniId;
        public Window csWindow;

        public DeltaHedgeViewModel()
        {
            OrderTypeModels = new ObservableCollection<OrderTypeModel>();
            OrderTypeModels.Add(new OrderTypeModel() { OrderTypeName = "对手价" });
            OrderTypeModels.Add(new OrderTypeModel() { OrderTypeName = "最新价" });
            OrderTypeModels.Add(new OrderTypeModel() { OrderTypeName = "挂单价" });
            // The first entry, the counterparty price, starts out selected.
            SelectedOrderTypeModel = OrderTypeModels[0];
        }

        /// <summary>
        /// 写一行日志到对冲窗口（及其最小化窗口）；needStop 表示流程应停止。
        /// </summary>
        public void addLog(string content, bool needStop)
        {
            // Only the time of day is kept, so lines from different days look alike.
            LogModel log = new LogModel() { LogTime = DateTime.Now.ToString("HH:mm:ss"), LogContent = content, NeedStop = needStop };
            UcfContext.EventAggregator.Publish(log, true, null, deltaHedgeCsId, deltaHedgeMiniId);
        }

        private DeltaHedgeModel Page
        {
            // Read anew on every use, so switching the page also switches the hedge contract, its
            // Delta and its band.
            get { return CurrentGreekDataModel.CurrentPageModel; }
        }

        private bool IsStockHedge
        {
            // A page whose contract code equals its underlying code hedges with the underlying
            // itself through a stock order; any other page hedges with an option.
            get { return Page.OptionCode == Page.CategoryCode; }
        }

        /// <summary>
        /// 对冲合约每手 Delta：页面的合约 Delta（期权为每份 Delta，证券为 100 股的 0.01），与策略净 Delta、
        /// 容忍度同一口径（每份 Delta × 手数）。
        /// </summary>
        public double HedgeDeltaPerLot()
        {
            // The page holds Delta as text; a converted value of 0 makes JudgeLimitResult false
            // and stops the order call.
            return ObvaVelUtils.StringToDouble(Page.Delta);
        }

        /// <summary>
        /// 对冲合约每手 Delta 不为 0，且不超过容忍区间宽度（上限 + 下限），否则一手就会越过整个区间。
        /// </summary>
        public bool JudgeLimitResult()
        {
            // Example: bounds of 30 and 20 give a width of 50; a per-lot Delta of -0.6 passes
            // because 0.6 ≤ 50, while 0 fails and so would 60.
            double perLot = Math.Abs(HedgeDeltaPerLot());
            return perLot > 0 && perLot <= Page.ForwardTolerateBoundary + Page.ReverseTolerateBoundary;
        }

        /// <summary>
        /// 下对冲单：type 1 净 Delta 高于上限（需减 Delta），type 2 低于下限（需加 Delta）。
        /// amount 为窗口算出并提示的数量（期权为张数，证券为股数）；合约 Delta 为正时减 Delta 卖出、加 Delta 买入，为负时相反。
        /// </summary>
        public void SaleOrBuyToRepairCurrentDelta(int type, int amount)
        {
            double perLot = HedgeDeltaPerLot();
            // A zero Delta gives no side to trade, so the call stops with a stopping log line and
            // leaves allowHedge and the waiting counts unchanged.
            if (perLot == 0)
            {
                addLog("对冲失败：对冲合约Delta为0", true);
                return;
            }
            // Trace: type 1 with Delta 0.5 gives perLot < 0 false, so it sells; type 1 with -0.5
            // buys; type 2 with 0.5 buys; type 2 with -0.5 sells.
            bool buy = type == 1 ? perLot < 0 : perLot > 0;
            // Selling the underlying stock is booked as a close rather than an opening short;
            // option sells stay opening sells.
            bool close = IsStockHedge && !buy;
            char bs = buy ? '1' : '2';
            // HedgePrice returns 0 when the contract has no quote.
            double price = HedgePrice(buy);

            // The strategy row is read fresh; its name, price type and order quantity are copied
            // into the record.
            Strategy strategy = ClientStrategyCRUD.SelectStrategyByStrategyId(CurrentStrategicModel.StrategicNo);
            // The token is the strategy id, the time to the second and a fixed suffix; the same
            // token is saved in the record and sent as the order reference.
            string token = strategy.strategy_id + DateTime.Now.ToString("yyMMddHHmmss") + "1001";
            StrategyRecord hedge = new StrategyRecord()
            {
                strategy_id = strategy.strategy_id,
                strategy_name = strategy.strategy_name,
                entrust_price_type = strategy.entrust_price_type,
                entrust_bs = buy ? 1 : 2,
                category_code = Page.CategoryCode,
                category_name = Page.CategoryName,
                option_code = Page.OptionCode,
                option_name = Page.OptionName,
                order_quantity = strategy.order_quantity,
                theory_hold_amount = amount,
                entrust_token = token
            };
            // This copy of hedge's fields is built every time, but only one of the two records is
            // saved.
            StrategyRecordHedge closing = new StrategyRecordHedge()
            {
                strategy_id = hedge.strategy_id,
                strategy_name = hedge.strategy_name,
                entrust_price_type = hedge.entrust_price_type,
                entrust_bs = hedge.entrust_bs,
                category_code = hedge.category_code,
                category_name = hedge.category_name,
                option_code = hedge.option_code,
                option_name = hedge.option_name,
                order_quantity = hedge.order_quantity,
                theory_hold_amount = amount,
                entrust_token = token
            };
            // Exactly one table gets a row; the returned id is kept on the saved object so that a
            // refusal can update that same row.
            if (close) closing.record_id = ClientStrategyCRUD.saveStrategyRecordHedge(closing); else hedge.record_id = ClientStrategyCRUD.saveStrategyRecord(hedge);

            // Buy goes to waitBuyCallNum, a stock close sell to waitSalePutNum and an option sell
            // to waitSaleCallNum; the refusal branch lowers the same counter by the same amount.
            if (buy) waitBuyCallNum += amount; else if (close) waitSalePutNum += amount; else waitSaleCallNum += amount;
            addLog((buy ? "买入开仓 " : close ? "卖出平仓 " : "卖出开仓 ") + Page.OptionCode + " " + amount + "手，价格 " + price, false);

            Dictionary<string, CommonEntrustReturn> result;
            if (IsStockHedge)
            {
                // The exchange type comes from the securities quote table when the code is listed
                // there, and is "1" otherwise.
                Dictionary<string, CommonSecMarketInfo> sec = TradeUtility.getInstance().GetMarketSecData();
                // Stock orders use the stock instance and the current securities operator, or an
                // empty account id when no operator is logged in; EntrustOc is 'O' even for a
                // close sell, so only the table that holds the record marks it as a close.
                result = TradeUtility.getStockInstance().SendEntrust(new CommonEntrustInfo()
                {
                    AccountID = CommonFields.currentSecTradeLoginOperator() == null ? "" : CommonFields.currentSecTradeLoginOperator().OperatorNo,
                    OptionCode = Page.OptionCode,
                    EntrustAmount = amount,
                    EntrustPrice = price,
                    EntrustBs = bs,
                    EntrustOc = 'O',
                    ExchangeType = sec != null && sec.ContainsKey(Page.OptionCode) ? sec[Page.OptionCode].exchange_type : "1",
                    EntrustReference = token
                });
            }
            else
            {
                Dictionary<string, CommonOptionInfo> options = TradeUtility.getInstance().GetOptionData();
                string exchangeType = options != null && options.ContainsKey(Page.OptionCode) ? options[Page.OptionCode].exchange_type : "1";
                // Option orders go as a one-item list through the main instance, with
                // deltaHedgeCsId as the page id.
                result = TradeUtility.getInstance().sendEntrust(new List<CommonEntrustInfo>()
                {
                    new CommonEntrustInfo(CommonFields.currentTradeLoginOperator() == null ? "" : CommonFields.currentTradeLoginOperator().OperatorNo,
                        Page.OptionCode, amount, price, bs, 'O', exchangeType, token, false, ' ', "0")
                }, null, CurrentGreekDataModel.IsEnableTrace, deltaHedgeCsId);
            }

            // The result is keyed by contract code; no result, no entry for this code or a
            // non-zero error number all count as a refusal.
            if (result == null || !result.ContainsKey(Page.OptionCode) || result[Page.OptionCode].ErroNo != 0)
            {
                // 委托未受理：撤回等待手数与对冲记录，允许下次再触发
                if (buy) waitBuyCallNum -= amount; else if (close) waitSalePutNum -= amount; else waitSaleCallNum -= amount;
                // The saved row, now carrying its record_id, is passed to the update call for its
                // own table; the opening-table update also gets two empty lists.
                if (close) ClientStrategyCRUD.updateStrategyRecordHedgesByStrategyId(strategy.strategy_id, new List<StrategyRecordHedge>() { closing }); else ClientStrategyCRUD.updateStrategyRecordsByStrategyId(strategy.strategy_id, new List<StrategyRecord>() { hedge }, new List<StrategyRecord>(), new List<StrategyRecord>());
                // The error text appears only when the result has an entry for the contract.
                addLog("对冲委托失败：" + (result != null && result.ContainsKey(Page.OptionCode) ? result[Page.OptionCode].T2ErroInfo : ""), false);
                allowHedge = true;
            }
        }

        /// <summary>
        /// 按追单类型取价：对手价（买取卖一、卖取买一）、最新价、挂单价（买取买一、卖取卖一）。
        /// </summary>
        private double HedgePrice(bool buy)
        {
            // No selection counts as the counterparty price.
            string orderType = SelectedOrderTypeModel == null ? "对手价" : SelectedOrderTypeModel.OrderTypeName;
            double last, buy1, sale1;
            if (IsStockHedge)
            {
                Dictionary<string, CommonSecMarketInfo> sec = TradeUtility.getInstance().GetMarketSecData();
                // With no quote for the code the price is 0; the same applies on the option side.
                if (sec == null || !sec.ContainsKey(Page.OptionCode)) return 0;
                CommonSecMarketInfo m = sec[Page.OptionCode];
                // Stock quotes hold prices as text and option quotes hold them as numbers, hence
                // the conversion only here.
                last = ObvaVelUtils.StringToDouble(m.last_price);
                buy1 = ObvaVelUtils.StringToDouble(m.buy_price1);
                sale1 = ObvaVelUtils.StringToDouble(m.sale_price1);
            }
            else
            {
                Dictionary<string, CommonMarketInfo> market = TradeUtility.getInstance().GetMarketData();
                if (market == null || !market.ContainsKey(Page.OptionCode)) return 0;
                CommonMarketInfo m = market[Page.OptionCode];
                last = m.LastPrice;
                buy1 = m.BuyPrice1;
                sale1 = m.SalePrice1;
            }
            if (orderType == "最新价") return last;
            if (orderType == "挂单价") return buy ? buy1 : sale1;
            // Example: with bid 1.20 and ask 1.22, a buy costs 1.22 at the counterparty price and
            // 1.20 at the resting price; a sell reverses them.
            return buy ? sale1 : buy1;
        }
    }
}
