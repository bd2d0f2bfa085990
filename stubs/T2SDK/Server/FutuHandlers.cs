// Stand-in for the T2 SDK (and its trading server): native-backed SDK not served here, no server reachable.
using System;
using System.Collections.Generic;
using System.Linq;

namespace T2SDKStandard
{
    /// <summary>
    /// Function ids of the futures implementations: an operator logs in (8020000) and trades and
    /// queries for the trader accounts it holds.
    /// </summary>
    public sealed partial class TradingServer
    {
        private void RegisterFutuHandlers()
        {
            handlers[8020000] = FutuLogin;
            handlers[8020001] = FutuPasswordChange;
            handlers[8020002] = FutuProducts;
            handlers[8020003] = FutuProducts;
            handlers[8020005] = c => One(new Row().Set("order_operator_no", OperatorOf(c).D.OperatorNo));
            handlers[8020010] = FutuAccountRelation;
            handlers[8106000] = FutuFund;
            handlers[8020011] = FutuFund;
            handlers[8106010] = FutuFund;
            handlers[8020018] = FutuFund;
            handlers[8106001] = FutuOrders;
            handlers[8020012] = FutuOrders;
            handlers[8020008] = FutuOrders;
            handlers[8106002] = FutuTrades;
            handlers[8020013] = FutuTrades;
            handlers[8020009] = FutuTrades;
            handlers[8106003] = FutuPositions;
            handlers[8020014] = FutuPositions;
            handlers[8106004] = FutuPositions;
            handlers[8020015] = FutuPositions;
            handlers[8106011] = FutuCodes;
            handlers[8020019] = FutuCodes;
            handlers[8106012] = FutuCombinedCodes;
            handlers[8020020] = FutuCombinedCodes;
            handlers[8106009] = FutuCombinedCodes;
            handlers[8021008] = FutuCombinedCodes;
            handlers[8021009] = FutuCombinedCodes;
            handlers[8020021] = FutuCombinedCodes;
            handlers[8020023] = FutuCombinedCodes;
            handlers[8300590] = FutuCombinedCodes;
            handlers[8302400] = FutuCombinedCodes;
            handlers[8020022] = FutuQuotes;
            handlers[8106008] = FutuQuotes;
            handlers[8106005] = FutuRates;
            handlers[8106006] = FutuRates;
            handlers[8105008] = FutuEntrustChange;
            handlers[8020026] = FutuExchangeStatus;
            handlers[8106014] = FutuExchangeTime;
            handlers[8105001] = FutuMaxAmount;
            handlers[8105002] = FutuEntrust;
            handlers[8105003] = FutuWithdraw;
        }

        private FutuOperator OperatorOf(Call c)
        {
            var s = SessionOf(c);
            if (s.Operator == null)
                throw new ServerError(Err.NoAccount, "the session has no futures operator");
            return s.Operator;
        }

        /// <summary>
        /// The trader accounts a request addresses: the one named in trader_account (or
        /// trade_unit), else all of the operator's. The client names its login, the operator
        /// itself, as the trader account: that too addresses all of the operator's accounts (an
        /// order goes to the first).
        /// </summary>
        private List<Account> AccountsOf(Call c)
        {
            var op = OperatorOf(c);
            var id = c.R.Str("trader_account");
            if (id.Length == 0)
                id = c.R.Str("trade_unit");
            if (id.Length == 0 || string.Equals(id, op.D.OperatorNo, StringComparison.OrdinalIgnoreCase))
                return op.Accounts;
            var acc = op.Accounts.FirstOrDefault(a => string.Equals(a.Id, id, StringComparison.OrdinalIgnoreCase));
            if (acc == null)
                throw new ServerError(Err.NoAccount, "trader account " + id + " does not belong to operator " + op.D.OperatorNo);
            return new List<Account> { acc };
        }

        /// <summary>
        /// The name a request's rows are answered and pushed under: the trader account it named,
        /// else (it named the operator, or no account) the operator number, under which the client
        /// keeps the login's positions, funds and orders.
        /// </summary>
        private string NameOf(Call c, Account a)
        {
            var id = c.R.Str("trader_account");
            if (id.Length == 0)
                id = c.R.Str("trade_unit");
            return string.Equals(id, a.Id, StringComparison.OrdinalIgnoreCase) ? a.Id : OperatorOf(c).D.OperatorNo;
        }

        private static Row Under(Row r, string name)
        {
            return r.Set("fund_account", name).Set("trade_unit", name).Set("trader_account", name);
        }

        private Account AccountOf(Call c)
        {
            var list = AccountsOf(c);
            if (list.Count == 0)
                throw new ServerError(Err.NoAccount, "the operator has no trader account");
            return list[0];
        }

        private List<Row> FutuLogin(Call c)
        {
            var id = c.R.Str("account_content");
            FutuOperator op;
            if (!operators.TryGetValue(id, out op))
                throw new ServerError(Err.NoAccount, "operator " + id + " not found");
            if (c.R.Password("password") != op.Password)
                throw new ServerError(Err.BadPassword, "password does not match");
            var s = new Session { Operator = op };
            NewToken(s);
            c.Session.Operator = op;
            return One(new Row()
                .Set("op_entrust_way", c.R.Chr("op_entrust_way")).Set("op_station", c.R.Str("op_station"))
                .Set("init_date", TradingDate).Set("curr_time", Now()).Set("sys_status", '0').Set("branch_no", op.D.BranchNo)
                .Set("operator_no", op.D.OperatorNo).Set("operator_name", op.D.OperatorName).Set("oper_status", '0')
                .Set("operator_kind", op.D.OperatorKind).Set("role_type", '0').Set("pt_session_no", s.SessionNo).Set("user_token", s.Token)
                .Set("action_in", 0).Set("login_remark", ""));
        }

        private List<Row> FutuPasswordChange(Call c)
        {
            var op = OperatorOf(c);
            if (c.R.Password("password") != op.Password)
                throw new ServerError(Err.BadPassword, "password does not match");
            op.Password = c.R.Password("new_password");
            foreach (var a in op.Accounts)
                a.Password = op.Password;
            return One(new Row().Set("init_date", TradingDate).Set("serial_no", nextSerial++));
        }

        private List<Row> FutuProducts(Call c)
        {
            return AccountsOf(c).Select(a => new Row()
                .Set("branch_no", a.BranchNo).Set("prod_account", a.Id).Set("product_name", a.Name).Set("ptinvest_account", a.Id)
                .Set("account_name", a.Name).Set("trade_unit", a.Id).Set("asset_prop", '0').Set("client_name", a.Name)
                .Set("trade_flag", '1').Set("open_date", TradingDate).Set("ptunit_status", '0').Set("pt_quick_flag", '0')).ToList();
        }

        private List<Row> FutuAccountRelation(Call c)
        {
            var op = OperatorOf(c);
            var rows = op.Accounts.Select(a => new Row()
                .Set("operator_no", op.D.OperatorNo).Set("trader_id", op.D.TraderId).Set("trader_name", op.D.OperatorName)
                .Set("branch_no", a.BranchNo).Set("trader_account", a.Id).Set("trader_account_name", a.Name)
                .Set("en_asset_prop", '0').Set("traderacct_status", '0').Set("subsys_id", 1).Set("position_str", a.Id)).ToList();
            return Page(rows, c.R);
        }

        private List<Row> FutuFund(Call c)
        {
            var rows = new List<Row>();
            foreach (var a in AccountsOf(c))
            {
                double margin = Margin(a);
                double floating = FloatProfit(a);
                double entrustMargin = orders.Where(o => o.Account == a && o.Status == '2').Sum(o => o.FrozenBalance);
                double enable = Enable(a);
                string name = NameOf(c, a);
                rows.Add(new Row()
                    .Set("trader_account", name).Set("trader_id", a.TraderId).Set("fund_account", name).Set("operator_no", a.OperatorNo)
                    .Set("money_type", a.MoneyType).Set("asset_prop", '0')
                    .Set("current_balance", a.Balance).Set("enable_balance", enable).Set("fetch_balance", Math.Max(0, enable))
                    .Set("frozen_balance", a.Frozen).Set("unfrozen_balance", 0.0).Set("entrust_balance", entrustMargin)
                    .Set("pre_entrust_balance", 0.0).Set("entrust_margin", entrustMargin).Set("entrust_fare", 0.0)
                    .Set("hold_income", floating).Set("hold_income_float", floating)
                    .Set("begin_equity_balance", a.BeginBalance).Set("equity_balance", a.Balance + floating)
                    .Set("drop_income", a.CloseProfit).Set("drop_income_float", a.CloseProfit).Set("business_fare", a.Fees)
                    .Set("hold_margin", margin).Set("client_risk_rate", a.Balance + floating == 0 ? 0.0 : margin / (a.Balance + floating) * 100)
                    .Set("market_balance", MarketValue(a)).Set("dyna_market_value", MarketValue(a))
                    .Set("in_balance", 0.0).Set("out_balance", 0.0).Set("futu_impawn_balance", 0.0).Set("begin_futu_impawn_balance", 0.0));
            }
            return rows;
        }

        private List<Row> FutuOrders(Call c)
        {
            int from = c.R.Int("begin_date"), to = c.R.Int("end_date");
            var rows = OrdersOf(AccountsOf(c), c.R, "futu_code")
                .Where(o => (from <= 0 || o.Date >= from) && (to <= 0 || o.Date <= to))
                .Select(o => Under(OrderRow(o), NameOf(c, o.Account)).Set("prod_account", o.Account.Id).Set("clear_date", o.Date)
                    .Set("position_str", o.EntrustNo.ToString("D10"))).ToList();
            return Page(rows, c.R);
        }

        private List<Row> FutuTrades(Call c)
        {
            var set = new HashSet<Account>(AccountsOf(c));
            int from = c.R.Int("begin_date"), to = c.R.Int("end_date");
            int serial = c.R.Int("business_serial_no");
            var rows = trades.Where(t => set.Contains(t.Order.Account)
                    && Pass(c.R, "exchange_type", t.Order.Inst.D.ExchangeType) && Pass(c.R, "futu_code", t.Order.Inst.D.Code)
                    && (serial <= 0 || t.SerialNo == serial) && (from <= 0 || t.Date >= from) && (to <= 0 || t.Date <= to))
                .Select(t => Under(TradeRow(t), NameOf(c, t.Order.Account)).Set("prod_account", t.Order.Account.Id).Set("clear_date", t.Date)
                    .Set("position_str", t.SerialNo.ToString("D10"))).ToList();
            return Page(rows, c.R);
        }

        /// <summary>
        /// One row per position (long and short, per hedge type), for the position and the
        /// position-detail queries alike.
        /// </summary>
        private List<Row> FutuPositions(Call c)
        {
            var rows = new List<Row>();
            foreach (var a in AccountsOf(c))
            {
                foreach (var p in a.Positions)
                {
                    if (p.Amount == 0 || !Pass(c.R, "exchange_type", p.ExchangeType) || !Pass(c.R, "futu_code", p.Code)
                        || (c.R.Has("entrust_bs") && c.R.Chr("entrust_bs") != p.Side))
                        continue;
                    var i = Find(p.ExchangeType, p.Code);
                    double mult = i == null ? 1 : i.D.Multiplier;
                    double last = i == null ? 0 : Last(i);
                    double avg = p.Amount == 0 ? 0 : p.CostBalance / p.Amount / mult;
                    double floating = (last * p.Amount * mult - p.CostBalance) * (p.Side == '2' ? -1 : 1);
                    int old = Math.Min(p.BeginAmount, p.Amount);
                    int oldEnable = Math.Min(old, p.Enable);
                    rows.Add(new Row()
                        .Set("branch_no", a.BranchNo).Set("trader_account", NameOf(c, a)).Set("trader_id", a.TraderId).Set("prod_account", a.Id)
                        .Set("operator_no", a.OperatorNo).Set("futures_account", a.Id)
                        .Set("exchange_type", p.ExchangeType).Set("futu_code", p.Code).Set("money_type", a.MoneyType)
                        .Set("entrust_bs", p.Side).Set("hedge_type", p.Hedge)
                        .Set("begin_amount", p.BeginAmount).Set("current_amount", p.Amount).Set("enable_amount", p.Enable)
                        .Set("real_enable_amount", p.Enable - oldEnable).Set("old_enable_amount", (double)oldEnable)
                        .Set("real_amount", p.Amount - old).Set("real_current_amount", (double)(p.Amount - old)).Set("old_current_amount", old)
                        .Set("hold_income_float", floating).Set("hold_income", floating).Set("hold_margin", p.Margin)
                        .Set("maintain_margin", p.Margin).Set("average_price", avg).Set("average_hold_price", avg)
                        .Set("futu_open_price", avg).Set("futu_last_price", last).Set("square_price", last)
                        .Set("real_open_balance", p.RealBuy).Set("old_open_balance", p.CostBalance - p.RealBuy)
                        .Set("amount_per_hand", mult).Set("margin_per_hand", p.Amount == 0 ? 0.0 : p.Margin / p.Amount)
                        .Set("open_date", TradingDate).Set("serial_no", rows.Count + 1).Set("business_amount", p.Amount)
                        .Set("position_str", a.Id + "|" + Key(p.ExchangeType, p.Code) + "|" + p.Side + p.Hedge));
                }
            }
            return Page(rows, c.R);
        }

        private IEnumerable<Instrument> FutuInstruments(Call c)
        {
            return instrumentList.Where(i => i.D.Market == "futu" && Pass(c.R, "exchange_type", i.D.ExchangeType) && Pass(c.R, "futu_code", i.D.Code));
        }

        private List<Row> FutuCodes(Call c)
        {
            // The lot limits are fixed at 1000 and 1 for every contract, and the start and end
            // delivery dates both repeat the expiry date, whereas a real server reports limits and
            // dates for each contract.
            var rows = FutuInstruments(c).Select(i => new Row()
                .Set("futu_code", i.D.Code).Set("exchange_type", i.D.ExchangeType).Set("money_type", i.D.MoneyType)
                .Set("futu_report_unit", '0').Set("price_unit", '0').Set("stop_flag", '0').Set("amount_per_hand", i.D.Multiplier)
                .Set("open_unit", (double)i.D.TradeUnit).Set("drop_unit", (double)i.D.TradeUnit)
                .Set("max_market_amount", 1000).Set("max_limited_amount", 1000).Set("min_market_amount", 1).Set("min_limited_amount", 1)
                .Set("futu_price_step", i.D.PriceStep).Set("futucode_type", i.D.CodeType).Set("futu_name", i.D.Name)
                .Set("expire_date", i.D.ExpireDate).Set("start_deliver_date", i.D.ExpireDate).Set("end_deliver_date", i.D.ExpireDate)
                .Set("futu_product_type", First(i.D.ProductType, '1')).Set("market_date", TradingDate).Set("final_trade_date", i.D.ExpireDate)
                .Set("position_str", i.Key)).ToList();
            return Page(rows, c.R);
        }

        /// <summary>
        /// Lists the data file does not hold (arbitrage combinations and their quotes, strategy
        /// combinations and their holdings, account groups, risk warnings, operator limits): the
        /// answer is an empty list.
        /// </summary>
        private List<Row> FutuCombinedCodes(Call c)
        {
            return new List<Row>();
        }

        private List<Row> FutuQuotes(Call c)
        {
            return FutuInstruments(c).Select(i =>
            {
                var d = i.D;
                // Open, high and low come only from the previous close and the last price, and the
                // close is zero, unlike a real quote, which carries the session's own open, high,
                // low and settlement values.
                return new Row()
                    .Set("init_date", TradingDate).Set("update_time", Now()).Set("exchange_type", d.ExchangeType).Set("futu_code", d.Code)
                    .Set("pre_square_price", d.PreClose).Set("pre_close_price", d.PreClose).Set("futu_open_price", d.PreClose)
                    .Set("futu_last_price", Last(i)).Set("high_buy_price", d.BidPrice).Set("high_buy_amount", d.BidVolume)
                    .Set("low_sell_price", d.AskPrice).Set("low_sell_amount", d.AskVolume)
                    .Set("futu_high_price", Math.Max(Last(i), d.PreClose)).Set("futu_low_price", Math.Min(Last(i), d.PreClose))
                    .Set("uplimited_price", d.UpLimit).Set("downlimited_price", d.DownLimit)
                    .Set("business_amount", trades.Where(t => t.Order.Inst == i).Sum(t => t.Amount))
                    .Set("business_balance", trades.Where(t => t.Order.Inst == i).Sum(t => t.Balance))
                    .Set("square_price", Last(i)).Set("pre_square_price", d.PreClose).Set("futu_close_price", 0.0)
                    .Set("futu_name", d.Name).Set("futucode_type", d.CodeType).Set("futu_product_type", First(d.ProductType, '1'))
                    .Set("money_type", d.MoneyType).Set("total_buy_amount", d.BidVolume).Set("total_sell_amount", d.AskVolume)
                    .Set("amount_per_hand", d.Multiplier).Set("position_str", i.Key);
            }).ToList();
        }

        /// <summary>
        /// Fee and margin rates per instrument and side, from the data file's feeRate and marginRate.
        /// </summary>
        private List<Row> FutuRates(Call c)
        {
            var a = AccountOf(c);
            var rows = new List<Row>();
            foreach (var i in FutuInstruments(c))
            {
                foreach (var bs in new[] { '1', '2' })
                {
                    rows.Add(new Row()
                        .Set("trade_unit", a.Id).Set("trader_id", a.TraderId).Set("prod_account", a.Id).Set("fund_account", a.Id)
                        .Set("exchange_type", i.D.ExchangeType).Set("futu_code", i.D.Code).Set("entrust_bs", bs).Set("hedge_type", '0')
                        .Set("open_ratio", c.Msg.GetFunction() == 8106006 ? i.D.MarginRate : i.D.FeeRate).Set("open_margin", 0.0)
                        .Set("lock_open_ratio", i.D.MarginRate).Set("maintain_open_ratio", i.D.MarginRate)
                        .Set("drop_ratio", i.D.FeeRate).Set("drop_today_ratio", i.D.FeeRate)
                        .Set("open_fare", 0.0).Set("drop_fare", 0.0).Set("drop_today_fare", 0.0)
                        .Set("position_str", i.Key + "|" + bs));
                }
            }
            return Page(rows, c.R);
        }

        private List<Row> FutuExchangeStatus(Call c)
        {
            return instrumentList.Where(i => i.D.Market == "futu" && Pass(c.R, "exchange_type", i.D.ExchangeType) && Pass(c.R, "futucode_type", i.D.CodeType))
                .GroupBy(i => i.D.ExchangeType + "|" + i.D.CodeType)
                .Select(g => new Row()
                    .Set("exchange_type", g.First().D.ExchangeType).Set("futucode_type", g.First().D.CodeType).Set("enable_flag", '1')
                    .Set("special_futucode_flag", '0').Set("money_type", g.First().D.MoneyType)
                    .Set("futu_product_type", First(g.First().D.ProductType, '1')).Set("entrade_flag", '1').Set("exch_status", '5'))
                .ToList();
        }

        /// <summary>
        /// The server time per futures exchange, curr_time as HHMMSSmmm (what the client reads).
        /// </summary>
        private List<Row> FutuExchangeTime(Call c)
        {
            var n = DateTime.Now;
            // The time comes from this machine's clock and diff_time is always 0, unlike a real
            // server, which reports its own clock for each exchange; for example, 09:05:03.250 is
            // encoded as 90503250.
            int now = n.Hour * 10000000 + n.Minute * 100000 + n.Second * 1000 + n.Millisecond;
            return instrumentList.Where(i => i.D.Market == "futu").Select(i => i.D.ExchangeType).Distinct()
                .Select(e => new Row().Set("error_no", 0).Set("error_info", "").Set("futu_exch_type", e).Set("curr_time", now).Set("diff_time", 0))
                .ToList();
        }

        /// <summary>
        /// An open can take what the enable balance buys as margin and fee; a close what the
        /// position has free.
        /// </summary>
        private List<Row> FutuMaxAmount(Call c)
        {
            var a = AccountOf(c);
            var i = Need(c.R.Str("exchange_type"), c.R.Str("futu_code"));
            char bs = c.R.Chr("entrust_bs");
            char dir = c.R.Chr("futures_direction");
            char hedge = c.R.Has("hedge_type") ? c.R.Chr("hedge_type") : '0';
            int amount;
            if (dir == '1' || dir == '\0')
            {
                double price = c.R.Dbl("futu_entrust_price") > 0 ? c.R.Dbl("futu_entrust_price") : Last(i);
                double perLot = price * i.D.Multiplier * (i.D.MarginRate + i.D.FeeRate);
                amount = perLot <= 0 ? 0 : (int)(Enable(a) / perLot);
            }
            else
            {
                var p = FindPosition(a, i.D.ExchangeType, i.D.Code, bs == '1' ? '2' : '1', hedge);
                amount = p == null ? 0 : p.Enable;
            }
            return One(new Row().Set("enable_amount", amount).Set("max_entrust_amount", amount));
        }

        private List<Row> FutuEntrust(Call c)
        {
            var r = c.R;
            var a = AccountOf(c);
            var i = Need(r.Str("exchange_type"), r.Str("futu_code"));
            var s = SessionOf(c);
            OrderableInstruction(c, r.Str("instr_no_str"));
            var o = PlaceOrder(a, i, r.Chr("entrust_bs"), r.Chr("futures_direction"), r.Has("hedge_type") ? r.Chr("hedge_type") : '0',
                r.Dbl("futu_entrust_price"), r.Int("entrust_amount"), r.Str("pt_entrust_prop"), r.Str("pt_entrust_reference"),
                s.Operator.D.OperatorNo, s.SessionNo, 0, NameOf(c, a), r.Str("instr_no_str"));
            return One(new Row()
                .Set("direct_no", o.EntrustNo).Set("entrust_no", o.EntrustNo).Set("pt_entrust_reference", o.Reference).Set("pt_session_no", o.SessionNo)
                .Set("exchange_type", i.D.ExchangeType).Set("futu_code", i.D.Code).Set("entrust_bs", o.Bs).Set("futures_direction", o.Direction)
                .Set("hedge_type", o.Hedge).Set("entrust_amount", o.Amount).Set("futu_entrust_price", o.Price).Set("pt_entrust_prop", o.Prop)
                .Set("entrust_status", o.Status).Set("entrust_time", o.Time).Set("entrust_type", '0').Set("trader_account", o.TraderAccount)
                .Set("weave_type", '0').Set("time_condition", '0').Set("volume_condition", '0').Set("init_date", o.Date).Set("fund_risk_flag", '0')
                .Set("instr_no_str", o.InstrNo));
        }

        /// <summary>
        /// A change of a pending order's price or amount: the order is withdrawn and a new one
        /// with the new values (kept where not given) is placed and checked like any order. When
        /// the new order is refused, the old one stays withdrawn.
        /// </summary>
        private List<Row> FutuEntrustChange(Call c)
        {
            var r = c.R;
            var set = new HashSet<Account>(AccountsOf(c));
            var old = orders.FirstOrDefault(o => o.EntrustNo == r.Int("entrust_no") && set.Contains(o.Account));
            if (old == null)
                throw new ServerError(Err.NoOrder, "order " + r.Int("entrust_no") + " not found");
            Withdraw(old.Account, old.EntrustNo);
            var s = SessionOf(c);
            var o2 = PlaceOrder(old.Account, old.Inst, old.Bs, old.Direction, old.Hedge,
                r.Dbl("futu_entrust_price") > 0 ? r.Dbl("futu_entrust_price") : old.Price,
                r.Int("entrust_amount") > 0 ? r.Int("entrust_amount") : old.Amount,
                old.Prop, old.Reference, old.OperatorNo, s.SessionNo, 0, old.TraderAccount, old.InstrNo);
            return One(new Row()
                .Set("entrust_no", o2.EntrustNo).Set("exchange_type", o2.Inst.D.ExchangeType).Set("futu_code", o2.Inst.D.Code)
                .Set("entrust_status", o2.Status).Set("pt_entrust_reference", o2.Reference).Set("pt_session_no", o2.SessionNo)
                .Set("withdraw_reference", r.Str("withdraw_reference")).Set("entrust_time", o2.Time));
        }

        /// <summary>
        /// Withdraws by entrust_no, or by the order reference with the session number it was sent in.
        /// </summary>
        private List<Row> FutuWithdraw(Call c)
        {
            var r = c.R;
            var set = new HashSet<Account>(AccountsOf(c));
            int no = r.Int("entrust_no");
            if (no <= 0 && r.Str("pt_entrust_reference").Length > 0)
            {
                var byRef = orders.FirstOrDefault(o => set.Contains(o.Account) && o.Reference == r.Str("pt_entrust_reference")
                    && (r.Int("pt_session_no") <= 0 || o.SessionNo == r.Int("pt_session_no")));
                no = byRef == null ? 0 : byRef.EntrustNo;
            }
            var target = orders.FirstOrDefault(o => o.EntrustNo == no && set.Contains(o.Account));
            if (target == null)
                throw new ServerError(Err.NoOrder, "order " + no + " not found");
            var w = Withdraw(target.Account, no);
            return One(new Row()
                .Set("entrust_no", w.EntrustNo).Set("exchange_type", w.Inst.D.ExchangeType).Set("futu_code", w.Inst.D.Code)
                .Set("withdraw_amount", w.Withdrawn).Set("entrust_status", w.Status).Set("pt_entrust_reference", w.Reference)
                .Set("pt_session_no", w.SessionNo).Set("withdraw_reference", r.Str("withdraw_reference")).Set("entrust_time", w.Time)
                .Set("fund_risk_flag", '0'));
        }
    }
}
