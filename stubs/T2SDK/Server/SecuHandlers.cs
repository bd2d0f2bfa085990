// Stand-in for the T2 SDK (and its trading server): native-backed SDK not served here, no server reachable.
using System;
using System.Collections.Generic;
using System.Linq;

namespace T2SDKStandard
{
    /// <summary>
    /// Function ids of the securities implementation and the ones both implementations share.
    /// </summary>
    public sealed partial class TradingServer
    {
        private void RegisterHandlers()
        {
            handlers[330000] = SysInfo;
            handlers[331480] = AuthSession;
            handlers[331481] = AuthCheck;
            handlers[331482] = AuthCheck;
            handlers[331506] = AuthCheck;
            handlers[331100] = SecuLogin;
            handlers[331101] = SecuPasswordChange;
            handlers[330300] = SecuCodes;
            handlers[400] = QuoteSnapshot;
            handlers[333000] = SecuCodeCheck;
            handlers[333001] = SecuMaxAmount;
            handlers[333002] = SecuEntrust;
            handlers[333017] = SecuWithdraw;
            handlers[333101] = SecuOrders;
            handlers[333102] = SecuTrades;
            handlers[333104] = SecuPositions;
            handlers[332254] = SecuFund;
            handlers[332252] = SecuJournal;
            handlers[339303] = SecuOrders;
            handlers[339300] = SecuHistory;
            handlers[339304] = SecuHistory;
            handlers[339306] = SecuHistory;
            RegisterFutuHandlers();
            RegisterCmdHandlers();
            RegisterBankHandlers();
            RegisterInstructHandlers();
            RegisterCfmmcHandlers();
            RegisterCombHandlers();
        }

        private static List<Row> One(Row r)
        {
            return new List<Row> { r };
        }

        /// <summary>
        /// The rows after the one whose position_str is the request's, at most request_num of them.
        /// Rows carry their position_str only when more rows follow the page, so a client that
        /// asks again from the last row's position_str stops at the end.
        /// </summary>
        private static List<Row> Page(List<Row> rows, ReqRow r)
        {
            string from = r.Str("position_str");
            int start = 0;
            if (from.Length > 0)
            {
                int at = rows.FindIndex(x => (x.Get("position_str") as string) == from);
                start = at < 0 ? rows.Count : at + 1;
            }
            int n = r.Int("request_num");
            var page = rows.Skip(start).Take(n > 0 ? n : int.MaxValue).ToList();
            bool more = start + page.Count < rows.Count;
            if (!more)
            {
                foreach (var x in page)
                    x.Set("position_str", "");
            }
            return page;
        }

        private static bool Pass(ReqRow r, string field, string value)
        {
            var want = r.Str(field);
            return want.Length == 0 || string.Equals(want, value ?? "", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A field holding a list of accepted values ("1,2" or "12"): empty accepts all.
        /// </summary>
        private static bool PassList(ReqRow r, string field, char value)
        {
            var want = r.Str(field);
            return want.Length == 0 || want.IndexOf(value) >= 0;
        }

        private Session SessionOf(Call c)
        {
            Session s;
            var token = c.R.Str("user_token");
            if (token.Length == 0 || !tokens.TryGetValue(token, out s))
                throw new ServerError(Err.NotLoggedIn, "not logged in (user_token unknown)");
            return s;
        }

        private Account SecuAccountOf(Call c)
        {
            var s = SessionOf(c);
            if (s.SecuAccount == null)
                throw new ServerError(Err.NoAccount, "the session has no securities account");
            return s.SecuAccount;
        }

        private string NewToken(Session s)
        {
            s.Token = Guid.NewGuid().ToString("N");
            s.SessionNo = nextSessionNo++;
            tokens[s.Token] = s;
            return s.Token;
        }

        private List<Row> SysInfo(Call c)
        {
            return One(new Row().Set("init_date", TradingDate).Set("sys_status", '0').Set("curr_date", Today()).Set("curr_time", Now()));
        }

        // ---- device authentication: 331480 gives a session id for a securities account, an
        // operator or a trader account; the next steps must carry it ----

        private List<Row> AuthSession(Call c)
        {
            var id = c.R.Str("fund_account");
            Account acc;
            FutuOperator op;
            string password;
            if (secuAccounts.TryGetValue(id, out acc))
                password = acc.Password;
            else if (operators.TryGetValue(id, out op))
                password = op.Password;
            else
            {
                acc = operators.Values.SelectMany(o => o.Accounts).FirstOrDefault(a => string.Equals(a.Id, id, StringComparison.OrdinalIgnoreCase));
                if (acc == null)
                    throw new ServerError(Err.NoAccount, "account " + id + " not found");
                password = acc.Password;
            }
            if (c.R.Has("password") && c.R.Password("password") != password)
                throw new ServerError(Err.BadPassword, "password does not match");
            var sid = Guid.NewGuid().ToString("N");
            authSessions[sid] = id;
            return One(new Row().Set("session_id", sid));
        }

        private List<Row> AuthCheck(Call c)
        {
            string acc;
            var sid = c.R.Str("session_id");
            if (!authSessions.TryGetValue(sid, out acc) || !string.Equals(acc, c.R.Str("fund_account"), StringComparison.OrdinalIgnoreCase))
                throw new ServerError(Err.BadSession, "authentication session " + sid + " unknown");
            var r = new Row().Set("error_no", 0).Set("error_info", "");
            if (c.Msg.GetFunction() == 331481)
                r.Set("app_id_type", '0').Set("futu_sys_type", '0');
            return One(r);
        }

        // ---- login and password ----

        private List<Row> SecuLogin(Call c)
        {
            var id = c.R.Str("account_content");
            Account acc;
            if (!secuAccounts.TryGetValue(id, out acc))
                throw new ServerError(Err.NoAccount, "fund account " + id + " not found");
            if (c.R.Password("password") != acc.Password)
                throw new ServerError(Err.BadPassword, "password does not match");
            var s = new Session { SecuAccount = acc };
            NewToken(s);
            return One(new Row()
                .Set("error_no", 0).Set("error_info", "")
                .Set("init_date", TradingDate).Set("sys_status", '0').Set("company_name", data.CompanyName)
                .Set("content_type", c.R.Str("content_type")).Set("account_content", acc.Id).Set("branch_no", acc.BranchNo)
                .Set("client_name", acc.Name).Set("corp_client_group", 0).Set("corp_risk_level", 0).Set("corp_end_date", 0)
                .Set("valid_flag", '1').Set("fundaccount_count", 1).Set("fund_account", acc.Id).Set("client_rights", "")
                .Set("last_op_entrust_way", c.R.Chr("op_entrust_way")).Set("last_op_station", c.R.Str("op_station"))
                .Set("sysnode_id", 1).Set("user_token", s.Token).Set("asset_prop", '0').Set("product_flag", '0')
                .Set("message_flag", '0').Set("tabconfirm_flag", '0').Set("last_date", TradingDate).Set("session_no", s.SessionNo)
                .Set("foreign_flag", '0').Set("password_risk_tips", 'N'));
        }

        private List<Row> SecuPasswordChange(Call c)
        {
            var acc = SecuAccountOf(c);
            if (c.R.Password("password") != acc.Password)
                throw new ServerError(Err.BadPassword, "password does not match");
            acc.Password = c.R.Password("new_password");
            return One(new Row().Set("error_no", 0).Set("error_info", "").Set("special_flag", '0'));
        }

        // ---- codes ----

        private List<Row> SecuCodes(Call c)
        {
            var rows = new List<Row>();
            foreach (var i in instrumentList.Where(x => x.D.Market != "futu"))
            {
                var d = i.D;
                if (!Pass(c.R, "exchange_type", d.ExchangeType) || !Pass(c.R, "stock_code", d.Code))
                    continue;
                rows.Add(new Row()
                    .Set("internal_code", d.Code).Set("exchange_type", d.ExchangeType).Set("stock_code", d.Code).Set("stock_name", d.Name)
                    .Set("buy_unit", d.TradeUnit).Set("price_step", (int)Math.Round(d.PriceStep * 1000)).Set("store_unit", d.TradeUnit)
                    .Set("up_price", d.UpLimit).Set("down_price", d.DownLimit).Set("stock_type", d.StockType)
                    .Set("high_amount", 1000000).Set("low_amount", d.TradeUnit).Set("delist_flag", '0').Set("delist_date", 0)
                    .Set("par_value", 1.0).Set("position_str", i.Key));
            }
            return Page(rows, c.R);
        }

        private List<Row> SecuCodeCheck(Call c)
        {
            var acc = SecuAccountOf(c);
            var i = Need(c.R.Str("exchange_type"), c.R.Str("stock_code"));
            var d = i.D;
            var pos = FindPosition(acc, d.ExchangeType, d.Code, '1', '0');
            return One(new Row()
                .Set("error_no", 0).Set("error_info", "").Set("branch_no", acc.BranchNo).Set("fund_account", acc.Id)
                .Set("exchange_type", d.ExchangeType).Set("stock_account", acc.Id).Set("stock_code", d.Code).Set("stock_name", d.Name)
                .Set("stock_type", d.StockType).Set("money_type", acc.MoneyType).Set("last_price", Last(i))
                .Set("up_price", d.UpLimit).Set("down_price", d.DownLimit).Set("cost_price", pos == null ? 0.0 : pos.CostPrice)
                .Set("high_amount", 1000000).Set("low_amount", d.TradeUnit).Set("hand_flag", '0')
                .Set("enable_amount", pos == null ? 0 : pos.Enable).Set("enable_balance", Enable(acc))
                .Set("delist_flag", '0').Set("par_value", 1.0).Set("stkcode_status", '0').Set("enable_flag", '1'));
        }

        /// <summary>
        /// The most a buy at the given price can take with the enable balance, in whole units.
        /// </summary>
        private List<Row> SecuMaxAmount(Call c)
        {
            var acc = SecuAccountOf(c);
            var i = Need(c.R.Str("exchange_type"), c.R.Str("stock_code"));
            var d = i.D;
            double price = c.R.Dbl("entrust_price") > 0 ? c.R.Dbl("entrust_price") : (d.AskPrice > 0 ? d.AskPrice : Last(i));
            int unit = Math.Max(1, d.TradeUnit);
            int amount = price <= 0 ? 0 : (int)(Enable(acc) / (price * (1 + d.FeeRate)) / unit) * unit;
            if (c.R.Chr("entrust_bs") == '2')
            {
                // A sell is bounded by the position, not by cash.
                var pos = FindPosition(acc, d.ExchangeType, d.Code, '1', '0');
                amount = pos == null ? 0 : pos.Enable;
            }
            return One(new Row().Set("error_no", 0).Set("error_info", "").Set("enable_amount", amount).Set("store_unit", unit)
                .Set("enable_buy_amount", amount).Set("high_amount", amount));
        }

        // ---- orders ----

        private List<Row> SecuEntrust(Call c)
        {
            var acc = SecuAccountOf(c);
            var r = c.R;
            var i = Need(r.Str("exchange_type"), r.Str("stock_code"));
            var s = SessionOf(c);
            var o = PlaceOrder(acc, i, r.Chr("entrust_bs"), '\0', '0', r.Dbl("entrust_price"), r.Int("entrust_amount"),
                r.Str("entrust_prop"), r.Str("entrust_reference"), "", s.SessionNo, r.Int("batch_no"));
            return One(new Row().Set("error_no", 0).Set("error_info", "").Set("init_date", o.Date).Set("entrust_no", o.EntrustNo)
                .Set("batch_no", o.BatchNo).Set("report_no", o.EntrustNo).Set("seat_no", "").Set("entrust_time", o.Time)
                .Set("order_id", o.EntrustNo.ToString()).Set("orig_order_id", ""));
        }

        private List<Row> SecuWithdraw(Call c)
        {
            var acc = SecuAccountOf(c);
            var old = orders.FirstOrDefault(x => x.EntrustNo == c.R.Int("entrust_no") && x.Account == acc);
            char before = old == null ? '\0' : old.Status;
            var o = Withdraw(acc, c.R.Int("entrust_no"));
            int no = ++nextEntrustNo;
            return One(new Row().Set("error_no", 0).Set("error_info", "").Set("init_date", TradingDate).Set("entrust_no", no)
                .Set("entrust_no_old", o.EntrustNo).Set("report_no_old", o.EntrustNo).Set("seat_no", "")
                .Set("exchange_type", o.Inst.D.ExchangeType).Set("stock_code", o.Inst.D.Code).Set("money_type", acc.MoneyType)
                .Set("entrust_status_old", before).Set("order_id", no.ToString()).Set("orig_order_id", o.EntrustNo.ToString()));
        }

        // ---- queries ----

        private IEnumerable<Order> OrdersOf(IEnumerable<Account> accounts, ReqRow r, string codeField)
        {
            var set = new HashSet<Account>(accounts);
            int only = r.Int("locate_entrust_no") > 0 ? r.Int("locate_entrust_no") : r.Int("entrust_no");
            return orders.Where(o => set.Contains(o.Account)
                && Pass(r, "exchange_type", o.Inst.D.ExchangeType) && Pass(r, codeField, o.Inst.D.Code)
                && (only <= 0 || o.EntrustNo == only)
                && PassList(r, "en_entrust_status", o.Status));
        }

        private List<Row> SecuOrders(Call c)
        {
            var acc = SecuAccountOf(c);
            var rows = OrdersOf(new[] { acc }, c.R, "stock_code").Where(o => InDates(c.R, o.Date))
                .Select(o => OrderRow(o).Set("position_str", o.EntrustNo.ToString("D10"))).ToList();
            return Page(rows, c.R);
        }

        private List<Row> SecuTrades(Call c)
        {
            var acc = SecuAccountOf(c);
            var rows = trades.Where(t => t.Order.Account == acc
                    && Pass(c.R, "exchange_type", t.Order.Inst.D.ExchangeType) && Pass(c.R, "stock_code", t.Order.Inst.D.Code))
                .Select(t => TradeRow(t).Set("position_str", t.SerialNo.ToString("D10"))).ToList();
            return Page(rows, c.R);
        }

        private List<Row> SecuPositions(Call c)
        {
            var acc = SecuAccountOf(c);
            var rows = new List<Row>();
            foreach (var p in acc.Positions)
            {
                if (p.Amount == 0 && p.RealSellAmount == 0 || !Pass(c.R, "exchange_type", p.ExchangeType) || !Pass(c.R, "stock_code", p.Code))
                    continue;
                var i = Find(p.ExchangeType, p.Code);
                double last = i == null ? 0 : Last(i);
                double mv = last * p.Amount;
                rows.Add(new Row()
                    .Set("fund_account", acc.Id).Set("exchange_type", p.ExchangeType).Set("stock_account", acc.Id).Set("stock_code", p.Code)
                    .Set("stock_name", i == null ? "" : i.D.Name).Set("stock_type", i == null ? "" : i.D.StockType)
                    .Set("hold_amount", p.Amount).Set("current_amount", p.Amount).Set("enable_amount", p.Enable)
                    .Set("real_buy_amount", p.RealBuyAmount).Set("real_sell_amount", p.RealSellAmount)
                    .Set("uncome_buy_amount", 0).Set("uncome_sell_amount", 0).Set("entrust_sell_amount", p.Frozen)
                    .Set("last_price", last).Set("cost_price", p.CostPrice).Set("keep_cost_price", p.CostPrice)
                    .Set("income_balance", mv - p.CostBalance).Set("hand_flag", '0').Set("market_value", mv)
                    .Set("av_buy_price", p.CostPrice).Set("av_income_balance", mv - p.CostBalance).Set("cost_balance", p.CostBalance)
                    .Set("frozen_amount", p.Frozen).Set("income_balance_nofare", mv - p.CostBalance)
                    .Set("profit_ratio", p.CostBalance == 0 ? 0.0 : (mv - p.CostBalance) / p.CostBalance * 100)
                    .Set("position_str", Key(p.ExchangeType, p.Code)));
            }
            return Page(rows, c.R);
        }

        private List<Row> SecuFund(Call c)
        {
            var acc = SecuAccountOf(c);
            double enable = Enable(acc);
            double buying = orders.Where(o => o.Account == acc && o.Status == '2' && o.Bs == '1').Sum(o => o.FrozenBalance);
            double bought = trades.Where(t => t.Order.Account == acc && t.Order.Bs == '1').Sum(t => t.Balance + t.Fee);
            return One(new Row()
                .Set("error_no", 0).Set("error_info", "").Set("money_type", acc.MoneyType)
                .Set("current_balance", acc.Balance).Set("enable_balance", enable).Set("fetch_balance", enable)
                .Set("frozen_balance", acc.Frozen).Set("unfrozen_balance", 0.0).Set("fund_balance", acc.Balance)
                .Set("entrust_buy_balance", buying).Set("real_buy_balance", bought)
                .Set("market_value", MarketValue(acc)).Set("asset_balance", acc.Balance + MarketValue(acc)));
        }

        private static bool InDates(ReqRow r, int date)
        {
            int from = r.Int("start_date"), to = r.Int("end_date");
            return (from <= 0 || date >= from) && (to <= 0 || date <= to);
        }

        /// <summary>
        /// The history queries (delivery, business and fund flow) answered from the account's
        /// journal within start_date..end_date: one row per fill with the money it moved.
        /// </summary>
        private List<Row> SecuHistory(Call c)
        {
            var acc = SecuAccountOf(c);
            var rows = new List<Row>();
            foreach (var j in acc.Journals.Where(x => InDates(c.R, x.Date)))
            {
                if (j.Trade == null && Pass(c.R, "exchange_type", "") && Pass(c.R, "stock_code", "") && Pass(c.R, "money_type", acc.MoneyType))
                    rows.Add(TransferJournalRow(acc, j));
                if (j.Trade == null)
                    continue;
                var t = j.Trade;
                var d = t.Order.Inst.D;
                if (!Pass(c.R, "exchange_type", d.ExchangeType) || !Pass(c.R, "stock_code", d.Code) || !Pass(c.R, "money_type", acc.MoneyType))
                    continue;
                var pos = FindPosition(acc, d.ExchangeType, d.Code, '1', '0');
                rows.Add(new Row()
                    .Set("init_date", j.Date).Set("date_back", j.Date).Set("entrust_date", t.Order.Date).Set("serial_no", j.SerialNo)
                    .Set("business_flag", j.BusinessFlag).Set("business_name", j.BusinessName).Set("business_type", '0').Set("business_status", '0')
                    .Set("client_id", acc.Id).Set("fund_account", acc.Id).Set("client_name", acc.Name).Set("money_type", acc.MoneyType)
                    .Set("exchange_type", d.ExchangeType).Set("stock_account", acc.Id).Set("seat_no", "").Set("stock_code", d.Code).Set("stock_name", d.Name)
                    .Set("entrust_bs", t.Order.Bs).Set("entrust_no", t.Order.EntrustNo).Set("report_no", t.Order.EntrustNo).Set("order_id", t.Order.EntrustNo.ToString())
                    .Set("business_no", t.SerialNo).Set("business_id", t.BusinessId).Set("business_times", 1)
                    .Set("business_price", t.Price).Set("business_amount", t.Amount).Set("occur_amount", t.Order.Bs == '1' ? t.Amount : -t.Amount)
                    .Set("business_balance", t.Balance).Set("occur_balance", j.Occur).Set("clear_balance", j.Occur).Set("post_balance", j.Post)
                    .Set("post_amount", pos == null ? 0 : pos.Amount).Set("business_time", t.Time).Set("report_time", t.Order.Time)
                    .Set("fare0", t.Fee).Set("standard_fare0", t.Fee).Set("clear_fare0", t.Fee).Set("fare1", 0.0).Set("fare2", 0.0).Set("fare3", 0.0).Set("farex", 0.0)
                    .Set("exchange_rate", 1.0).Set("remark", "").Set("bank_no", "").Set("uncome_flag", '0').Set("entrust_way", '7')
                    .Set("position_str", j.SerialNo.ToString("D10")));
            }
            return Page(rows, c.R);
        }

        private List<Row> SecuJournal(Call c)
        {
            var acc = SecuAccountOf(c);
            var rows = acc.Journals.Select(j => j.Trade == null ? TransferJournalRow(acc, j) : new Row()
                .Set("business_date", j.Date).Set("serial_no", j.SerialNo).Set("business_flag", j.BusinessFlag)
                .Set("business_name", j.BusinessName).Set("occur_balance", j.Occur).Set("post_balance", j.Post)
                .Set("money_type", acc.MoneyType).Set("remark", "").Set("entrust_bs", j.Trade.Order.Bs).Set("occur_amount", j.Trade.Amount)
                .Set("exchange_type", j.Trade.Order.Inst.D.ExchangeType).Set("stock_account", acc.Id).Set("stock_code", j.Trade.Order.Inst.D.Code)
                .Set("stock_name", j.Trade.Order.Inst.D.Name).Set("business_price", j.Trade.Price).Set("business_time", j.Time)
                .Set("asset_prop", '0').Set("bank_no", "").Set("position_str", j.SerialNo.ToString("D10"))).ToList();
            return Page(rows, c.R);
        }
    }
}
