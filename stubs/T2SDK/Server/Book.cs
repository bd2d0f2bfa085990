// Stand-in for the T2 SDK (and its trading server): native-backed SDK not served here, no server reachable.
using System;
using System.Collections.Generic;
using System.Linq;

namespace T2SDKStandard
{
    /// <summary>
    /// The server's state and its trading rules. An order is checked (instrument, amount, price
    /// limits, money or position), freezes what it needs and is reported ('2'); a limit order at
    /// or through the book (buy at or above the ask, sell at or below the bid) fills at once at
    /// the book price ('8') and sets the last price, otherwise it stays pending until withdrawn
    /// ('6'). Every change is published on the order and trade topics after the request's answer.
    /// </summary>
    public sealed partial class TradingServer
    {
        private readonly Dictionary<string, Instrument> instruments = new Dictionary<string, Instrument>();
        private readonly List<Instrument> instrumentList = new List<Instrument>();
        private readonly Dictionary<string, Account> secuAccounts = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, FutuOperator> operators = new Dictionary<string, FutuOperator>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, Session> tokens = new Dictionary<string, Session>();
        private readonly Dictionary<string, string> authSessions = new Dictionary<string, string>();
        private readonly List<Order> orders = new List<Order>();
        private readonly List<Trade> trades = new List<Trade>();
        private int nextEntrustNo = 1000;
        private int nextSerial = 1;
        private int nextSessionNo = 1;

        private void LoadState(ServerDataFile d)
        {
            foreach (var i in d.Instruments)
            {
                var inst = new Instrument { D = i };
                instruments[inst.Key] = inst;
                instrumentList.Add(inst);
            }
            foreach (var a in d.SecuAccounts)
            {
                var acc = new Account
                {
                    Futures = false, Id = a.FundAccount, Name = a.ClientName, Password = a.Password,
                    BranchNo = a.BranchNo, MoneyType = a.MoneyType, Balance = a.Balance, BeginBalance = a.Balance,
                };
                AddPositions(acc, a.Positions);
                acc.Banks = a.Banks;
                secuAccounts[acc.Id] = acc;
            }
            foreach (var o in d.FutuOperators)
            {
                var op = new FutuOperator { D = o, Password = o.Password };
                foreach (var a in o.Accounts)
                {
                    var acc = new Account
                    {
                        Futures = true, Id = a.TraderAccount, Name = a.Name, Password = o.Password, BranchNo = o.BranchNo,
                        MoneyType = a.MoneyType, Balance = a.Balance, BeginBalance = a.Balance, OperatorNo = o.OperatorNo, TraderId = o.TraderId,
                    };
                    AddPositions(acc, a.Positions);
                    op.Accounts.Add(acc);
                }
                operators[o.OperatorNo] = op;
            }
        }

        private void AddPositions(Account acc, List<PositionData> list)
        {
            foreach (var p in list)
            {
                var inst = Find(p.ExchangeType, p.Code);
                double mult = inst == null ? 1 : inst.D.Multiplier;
                var pos = new Position
                {
                    ExchangeType = p.ExchangeType, Code = p.Code, Side = First(p.Side, '1'), Hedge = First(p.Hedge, '0'),
                    Amount = p.Amount, BeginAmount = p.Amount, CostBalance = p.CostPrice * p.Amount * (acc.Futures ? mult : 1),
                };
                if (acc.Futures && inst != null)
                    pos.Margin = p.CostPrice * p.Amount * mult * inst.D.MarginRate;
                acc.Positions.Add(pos);
            }
        }

        internal static char First(string s, char def)
        {
            return string.IsNullOrEmpty(s) ? def : s[0];
        }

        internal Instrument Find(string exchangeType, string code)
        {
            Instrument i;
            if (!string.IsNullOrEmpty(exchangeType) && instruments.TryGetValue(Key(exchangeType, code), out i))
                return i;
            // a request without an exchange type is matched on the code alone
            return string.IsNullOrEmpty(exchangeType)
                ? instrumentList.FirstOrDefault(x => string.Equals(x.D.Code, (code ?? "").Trim(), StringComparison.OrdinalIgnoreCase))
                : null;
        }

        private Instrument Need(string exchangeType, string code)
        {
            var i = Find(exchangeType, code);
            if (i == null)
                throw new ServerError(Err.NoInstrument, string.Format("instrument {0} {1} not found", exchangeType, code));
            return i;
        }

        private static Position FindPosition(Account acc, string exchangeType, string code, char side, char hedge)
        {
            return acc.Positions.FirstOrDefault(p => Key(p.ExchangeType, p.Code) == Key(exchangeType, code)
                && (!acc.Futures || (p.Side == side && p.Hedge == hedge)));
        }

        private static double Last(Instrument i)
        {
            return i.D.LastPrice > 0 ? i.D.LastPrice : i.D.PreClose;
        }

        internal static double Margin(Account acc)
        {
            return acc.Positions.Sum(p => p.Margin);
        }

        internal double FloatProfit(Account acc)
        {
            double sum = 0;
            foreach (var p in acc.Positions.Where(x => x.Amount > 0))
            {
                var inst = Find(p.ExchangeType, p.Code);
                if (inst == null)
                    continue;
                double mult = acc.Futures ? inst.D.Multiplier : 1;
                double value = Last(inst) * p.Amount * mult;
                sum += acc.Futures && p.Side == '2' ? p.CostBalance - value : value - p.CostBalance;
            }
            return sum;
        }

        internal double MarketValue(Account acc)
        {
            double sum = 0;
            foreach (var p in acc.Positions)
            {
                var inst = Find(p.ExchangeType, p.Code);
                if (inst != null)
                    sum += Last(inst) * p.Amount * (acc.Futures ? inst.D.Multiplier : 1);
            }
            return sum;
        }

        internal static double Enable(Account acc)
        {
            return acc.Balance - acc.Frozen - Margin(acc);
        }

        /// <summary>
        /// Checks, freezes and reports an order, then fills it when it meets the book.
        /// </summary>
        internal Order PlaceOrder(Account acc, Instrument inst, char bs, char direction, char hedge, double price, int amount,
            string prop, string reference, string operatorNo, int sessionNo, int batchNo, string traderAccount = null, string instrNo = null)
        {
            if (amount <= 0)
                throw new ServerError(Err.BadAmount, "entrust amount must be positive");
            if (bs != '1' && bs != '2')
                throw new ServerError(Err.BadAmount, "entrust_bs must be '1' (buy) or '2' (sell)");
            var d = inst.D;
            if (price > 0 && ((d.UpLimit > 0 && price > d.UpLimit + 1e-9) || (d.DownLimit > 0 && price < d.DownLimit - 1e-9)))
                throw new ServerError(Err.PriceOutOfLimits, string.Format("price {0} outside the limits {1}-{2}", price, d.DownLimit, d.UpLimit));
            double book = bs == '1' ? (d.AskPrice > 0 ? d.AskPrice : Last(inst)) : (d.BidPrice > 0 ? d.BidPrice : Last(inst));
            double refPrice = price > 0 ? price : book;
            double mult = acc.Futures ? d.Multiplier : 1;
            var order = new Order
            {
                EntrustNo = ++nextEntrustNo, BatchNo = batchNo > 0 ? batchNo : nextEntrustNo, Date = TradingDate, Time = Now(),
                Account = acc, Inst = inst, Bs = bs, Direction = acc.Futures ? (direction == '\0' ? '1' : direction) : '\0',
                Hedge = hedge == '\0' ? '0' : hedge, Prop = string.IsNullOrEmpty(prop) ? "0" : prop, Price = price, Amount = amount,
                Reference = reference ?? "", OperatorNo = operatorNo ?? "", SessionNo = sessionNo, TraderAccount = traderAccount ?? acc.Id,
                InstrNo = instrNo ?? "",
            };
            bool opening = acc.Futures ? order.Direction == '1' : bs == '1';
            if (opening)
            {
                double value = refPrice * amount * mult;
                double need = value * (acc.Futures ? d.MarginRate : 1) + value * d.FeeRate;
                if (Enable(acc) + 1e-9 < need)
                    throw new ServerError(Err.FundsShort, string.Format("enable balance {0:F2} is less than the {1:F2} needed", Enable(acc), need));
                order.FrozenBalance = need;
                acc.Frozen += need;
            }
            else
            {
                var pos = FindPosition(acc, d.ExchangeType, d.Code, ClosedSide(order), order.Hedge);
                int enable = pos == null ? 0 : pos.Enable;
                if (enable < amount)
                    throw new ServerError(Err.PositionShort, string.Format("enable amount {0} is less than {1}", enable, amount));
                pos.Frozen += amount;
                order.FrozenAmount = amount;
            }
            order.Status = '2';
            orders.Add(order);
            PublishOrder(order);
            bool meets = price <= 0 || (bs == '1' ? price >= book - 1e-9 : price <= book + 1e-9);
            if (meets && book > 0)
                Fill(order, book);
            return order;
        }

        /// <summary>
        /// The position side an order takes from: a securities sell or a futures close takes from
        /// the side opposite its direction of trade.
        /// </summary>
        private static char ClosedSide(Order o)
        {
            return o.Account.Futures ? (o.Bs == '1' ? '2' : '1') : '1';
        }

        private void Release(Order o)
        {
            o.Account.Frozen -= o.FrozenBalance;
            o.FrozenBalance = 0;
            if (o.FrozenAmount > 0)
            {
                var pos = FindPosition(o.Account, o.Inst.D.ExchangeType, o.Inst.D.Code, ClosedSide(o), o.Hedge);
                if (pos != null)
                    pos.Frozen -= o.FrozenAmount;
                o.FrozenAmount = 0;
            }
        }

        private void Fill(Order o, double px)
        {
            Release(o);
            var acc = o.Account;
            var d = o.Inst.D;
            // The whole remaining amount fills in one trade at the book price, whatever volume the
            // book shows. A real exchange matches only against the volume on offer, so there an
            // order can fill in parts.
            int amt = o.Amount - o.Business - o.Withdrawn;
            double mult = acc.Futures ? d.Multiplier : 1;
            double value = px * amt * mult;
            double fee = Math.Round(value * d.FeeRate, 2);
            var trade = new Trade
            {
                SerialNo = nextSerial++, Order = o, Date = TradingDate, Time = Now(), Price = px, Amount = amt, Balance = value, Fee = fee,
            };
            trade.BusinessId = o.EntrustNo + "-" + trade.SerialNo;
            bool opening = acc.Futures ? o.Direction == '1' : o.Bs == '1';
            if (opening)
            {
                char side = acc.Futures ? (o.Bs == '1' ? '1' : '2') : '1';
                var pos = FindPosition(acc, d.ExchangeType, d.Code, side, o.Hedge);
                if (pos == null)
                {
                    pos = new Position { ExchangeType = d.ExchangeType, Code = d.Code, Side = side, Hedge = o.Hedge };
                    acc.Positions.Add(pos);
                }
                pos.Amount += amt;
                pos.RealBuyAmount += amt;
                pos.RealBuy += value;
                if (acc.Futures)
                {
                    pos.CostBalance += value;
                    trade.Margin = value * d.MarginRate;
                    pos.Margin += trade.Margin;
                    acc.Balance -= fee;
                }
                else
                {
                    pos.CostBalance += value + fee;
                    acc.Balance -= value + fee;
                }
            }
            else
            {
                var pos = FindPosition(acc, d.ExchangeType, d.Code, ClosedSide(o), o.Hedge);
                double share = pos.Amount == 0 ? 0 : (double)amt / pos.Amount;
                double cost = pos.CostBalance * share;
                pos.RealSellAmount += amt;
                pos.RealSell += value;
                if (acc.Futures)
                {
                    trade.CloseProfit = pos.Side == '1' ? value - cost : cost - value;
                    trade.Margin = pos.Margin * share;
                    pos.Margin -= trade.Margin;
                    acc.CloseProfit += trade.CloseProfit;
                    acc.Balance += trade.CloseProfit - fee;
                }
                else
                {
                    acc.Balance += value - fee;
                }
                pos.CostBalance -= cost;
                pos.Amount -= amt;
            }
            acc.Fees += fee;
            o.Business += amt;
            o.BusinessBalance += value;
            o.Status = '8';
            trades.Add(trade);
            double occur = acc.Futures ? trade.CloseProfit - fee : (opening ? -(value + fee) : value - fee);
            acc.Journals.Add(new Journal
            {
                SerialNo = trade.SerialNo, Date = trade.Date, Time = trade.Time, BusinessFlag = opening ? 4002 : 4001,
                BusinessName = opening ? (acc.Futures ? "open" : "buy") : (acc.Futures ? "close" : "sell"),
                Occur = occur, Post = acc.Balance, Trade = trade,
            });
            PublishOrder(o);
            PublishTrade(trade);
            d.LastPrice = px;
            QuoteChanged(o.Inst);
        }

        internal Order Withdraw(Account acc, int entrustNo)
        {
            var o = orders.FirstOrDefault(x => x.EntrustNo == entrustNo && x.Account == acc);
            if (o == null)
                throw new ServerError(Err.NoOrder, "order " + entrustNo + " not found");
            if (o.Status != '2' && o.Status != '7')
                throw new ServerError(Err.CannotWithdraw, string.Format("order {0} has status '{1}' and cannot be withdrawn", entrustNo, o.Status));
            Release(o);
            o.Withdrawn = o.Amount - o.Business;
            o.Status = o.Business > 0 ? '5' : '6';
            o.WithdrawTime = Now();
            PublishOrder(o);
            return o;
        }

        private void PublishOrder(Order o)
        {
            PublishLater(OrderRow(o), "secu.entrust_update_notice", "ims.futu.entrustpush");
            if (o.InstrNo.Length > 0)
                InstructionOrderChanged(o);
        }

        private void PublishTrade(Trade t)
        {
            PublishLater(TradeRow(t), "secu.busin_push", "ims.futu.matchpush");
        }

        /// <summary>
        /// A server answers before it pushes: the row is taken now and published once the request
        /// in hand has been answered (the next item of the server's work queue).
        /// </summary>
        private void PublishLater(Row row, params string[] topics)
        {
            if (!work.IsAddingCompleted)
                work.Add(() => { lock (gate) Publish(row, topics); });
        }

        /// <summary>
        /// One order with the field names of the order queries and the order pushes of both
        /// markets.
        /// </summary>
        internal Row OrderRow(Order o)
        {
            var a = o.Account;
            var d = o.Inst.D;
            double mult = a.Futures ? d.Multiplier : 1;
            double margin = o.Direction == '1' ? o.Price * o.Amount * mult * d.MarginRate : 0;
            var r = new Row()
                .Set("init_date", o.Date).Set("curr_date", o.Date).Set("entrust_date", o.Date)
                .Set("branch_no", a.BranchNo).Set("fund_account", o.TraderAccount).Set("trade_unit", o.TraderAccount).Set("trader_account", o.TraderAccount)
                .Set("trader_id", a.TraderId).Set("operator_no", o.OperatorNo.Length > 0 ? o.OperatorNo : a.OperatorNo)
                .Set("batch_no", o.BatchNo).Set("entrust_no", o.EntrustNo).Set("report_no", o.EntrustNo).Set("order_id", o.EntrustNo.ToString())
                .Set("exchange_type", d.ExchangeType).Set("stock_code", d.Code).Set("futu_code", d.Code).Set("stock_name", d.Name)
                .Set("stock_type", d.StockType).Set("money_type", a.MoneyType)
                .Set("entrust_bs", o.Bs).Set("futures_direction", a.Futures ? o.Direction : '\0').Set("hedge_type", o.Hedge)
                .Set("entrust_prop", o.Prop).Set("pt_entrust_prop", o.Prop).Set("entrust_type", '0')
                .Set("entrust_price", o.Price).Set("futu_entrust_price", o.Price)
                .Set("entrust_amount", o.Amount).Set("business_amount", o.Business).Set("total_business_amount", o.Business)
                .Set("withdraw_amount", o.Withdrawn).Set("business_balance", o.BusinessBalance)
                .Set("business_price", o.Business == 0 ? 0.0 : o.BusinessBalance / o.Business / mult)
                .Set("entrust_status", o.Status).Set("entrust_time", o.Time).Set("report_time", o.Time).Set("feedback_time", Now())
                .Set("entrust_margin", margin).Set("curr_entrust_margin", o.Status == '2' ? margin : 0.0)
                .Set("entrust_reference", o.Reference).Set("pt_entrust_reference", o.Reference).Set("pt_session_no", o.SessionNo).Set("instr_no_str", o.InstrNo)
                .Set("entrust_serial_no", o.EntrustNo).Set("direct_no", o.EntrustNo)
                .Set("time_condition", '0').Set("volume_condition", '0').Set("weave_type", '0')
                .Set("withdraw_time", o.WithdrawTime).Set("cancel_info", o.Status == '6' || o.Status == '5' ? "withdrawn" : "")
                .Set("issue_type", 10000);
            return r;
        }

        /// <summary>
        /// One fill with the field names of the trade queries and the trade pushes of both markets.
        /// </summary>
        internal Row TradeRow(Trade t)
        {
            var o = t.Order;
            var a = o.Account;
            var d = o.Inst.D;
            return new Row()
                .Set("init_date", t.Date).Set("date", t.Date).Set("business_date", t.Date).Set("curr_date", t.Date).Set("curr_time", t.Time)
                .Set("branch_no", a.BranchNo).Set("fund_account", o.TraderAccount).Set("trade_unit", o.TraderAccount).Set("trader_account", o.TraderAccount)
                .Set("trader_id", a.TraderId).Set("operator_no", o.OperatorNo.Length > 0 ? o.OperatorNo : a.OperatorNo)
                .Set("exchange_type", d.ExchangeType).Set("stock_code", d.Code).Set("futu_code", d.Code)
                .Set("stock_name", d.Name).Set("futu_name", d.Name).Set("stock_type", d.StockType).Set("money_type", a.MoneyType)
                .Set("entrust_no", o.EntrustNo).Set("batch_no", o.BatchNo).Set("report_no", o.EntrustNo).Set("order_id", o.EntrustNo.ToString())
                .Set("entrust_bs", o.Bs).Set("futures_direction", a.Futures ? o.Direction : '\0').Set("hedge_type", o.Hedge)
                .Set("entrust_prop", o.Prop).Set("entrust_type", '0').Set("entrust_status", o.Status)
                .Set("entrust_price", o.Price).Set("futu_entrust_price", o.Price).Set("entrust_amount", o.Amount)
                .Set("business_price", t.Price).Set("futu_business_price", t.Price)
                .Set("business_amount", t.Amount).Set("business_amount_tot", (double)o.Business)
                .Set("business_balance", t.Balance).Set("clear_balance", a.Futures ? t.CloseProfit - t.Fee : (o.Bs == '1' ? -(t.Balance + t.Fee) : t.Balance - t.Fee))
                .Set("business_fare", t.Fee).Set("business_margin", t.Margin)
                .Set("drop_income", t.CloseProfit).Set("drop_income_float", t.CloseProfit)
                .Set("business_time", t.Time).Set("business_times", 1).Set("business_id", t.BusinessId)
                .Set("business_no", t.SerialNo).Set("serial_no", t.SerialNo).Set("business_serial_no", t.SerialNo).Set("record_no", t.SerialNo)
                .Set("real_type", '0').Set("real_status", '0')
                .Set("entrust_reference", o.Reference).Set("pt_entrust_reference", o.Reference).Set("pt_session_no", o.SessionNo).Set("entrust_serial_no", o.EntrustNo)
                .Set("instr_no_str", o.InstrNo).Set("join_init_date", t.Date).Set("futucode_type", d.CodeType)
                .Set("issue_type", 10001);
        }
    }
}
