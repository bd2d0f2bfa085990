// Stand-in for the T2 SDK (and its trading server): native-backed SDK not served here, no server reachable.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using hundsun.t2sdk;

namespace T2SDKStandard
{
    /// <summary>
    /// MC1.0 quote pushes (function 620003): a snapshot of each subscribed code right after the
    /// 620001 subscription, and again whenever a fill moves the code's last price. Issue 11 carries
    /// one comma-separated record ("0", the record length in 5 characters, then the record);
    /// issue 10008 carries the field "QH" with items separated by the character 0x01.
    /// </summary>
    public sealed partial class TradingServer
    {
        private const int QuoteIssueSecu = 11;
        private const int QuoteIssueFutu = 10008;

        private static string F(double v)
        {
            return v.ToString("0.####", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Sends the session's subscribed quotes of one issue type (only those of one instrument
        /// when given). Called with the gate held.
        /// </summary>
        private void PushQuotes(ServerSession s, int issue, Instrument only)
        {
            if (issue != QuoteIssueSecu && issue != QuoteIssueFutu)
                return;
            foreach (var sub in s.Mc10Subs.Where(x => x.IssueType == issue))
            {
                foreach (var code in sub.Codes)
                {
                    var inst = Find(sub.ExchangeType, code) ?? Find("", code);
                    if (inst == null || (only != null && inst != only))
                        continue;
                    var m = new CT2BizMessage();
                    m.SetFunction(620003);
                    m.SetIssueType(issue);
                    m.ContentBytes = issue == QuoteIssueSecu ? SecuQuote(inst) : FutuQuote(inst);
                    s.Client.Request(m);
                }
            }
        }

        /// <summary>MC2 topic of the futures quotes (filter futu_code), published on every change.</summary>
        private const string FutuMarketTopic = "ims.futu.market";

        private void QuoteChanged(Instrument inst)
        {
            foreach (var s in sessions)
            {
                PushQuotes(s, QuoteIssueSecu, inst);
                PushQuotes(s, QuoteIssueFutu, inst);
            }
            if (inst.D.Market == "futu")
                Publish(new Row().Set("futu_code", inst.D.Code).Set("QH", FutuQuoteText(inst)), FutuMarketTopic);
        }

        private List<Trade> TradesOf(Instrument inst)
        {
            return trades.Where(t => t.Order.Inst == inst).ToList();
        }

        /// <summary>
        /// 400: the quote snapshot of one code (stock_code, exchange_type; no login needed). The
        /// book holds one price level a side, so levels 2 to 5 stay 0.
        /// </summary>
        private List<Row> QuoteSnapshot(Call c)
        {
            var inst = Need(c.R.Str("exchange_type"), c.R.Str("stock_code"));
            var d = inst.D;
            var t = TradesOf(inst);
            var r = new Row().Set("stock_code", d.Code).Set("stock_name", d.Name)
                .Set("last_price", Last(inst)).Set("open_price", t.Count == 0 ? Last(inst) : t[0].Price).Set("close_price", d.PreClose)
                .Set("high_price", t.Count == 0 ? Last(inst) : t.Max(x => x.Price)).Set("low_price", t.Count == 0 ? Last(inst) : t.Min(x => x.Price))
                .Set("business_balance", t.Sum(x => x.Balance)).Set("business_amount", t.Sum(x => x.Amount))
                .Set("buy_price1", d.BidPrice).Set("buy_amount1", d.BidVolume).Set("sale_price1", d.AskPrice).Set("sale_amount1", d.AskVolume);
            for (int i = 2; i <= 5; i++)
                r.Set("buy_price" + i, 0.0).Set("buy_amount" + i, 0).Set("sale_price" + i, 0.0).Set("sale_amount" + i, 0);
            return One(r);
        }

        private byte[] SecuQuote(Instrument inst)
        {
            var d = inst.D;
            var t = TradesOf(inst);
            var items = new List<string>
            {
                d.ExchangeType, d.Code, F(Last(inst)), F(d.PreClose), "0",
                F(t.Count == 0 ? Last(inst) : t.Max(x => x.Price)), F(t.Count == 0 ? Last(inst) : t.Min(x => x.Price)),
                F(t.Sum(x => x.Balance)), F(t.Sum(x => x.Amount)),
                F(d.BidPrice), "0", "0", "0", "0",
                F(d.AskPrice), "0", "0", "0", "0",
                d.BidVolume.ToString(), "0", "0", "0", "0",
                d.AskVolume.ToString(), "0", "0", "0", "0",
                Now().ToString(),
            };
            var record = string.Join(",", items);
            return Encoding.UTF8.GetBytes("0" + record.Length.ToString().PadLeft(5) + record);
        }

        private byte[] FutuQuote(Instrument inst)
        {
            return Row.Pack(new List<Row> { new Row().Set("QH", FutuQuoteText(inst)) });
        }

        private string FutuQuoteText(Instrument inst)
        {
            var d = inst.D;
            var t = TradesOf(inst);
            var items = new List<string>
            {
                "10008", Now().ToString(), d.ExchangeType, d.Code, F(d.PreClose), F(d.PreClose), "0", "0", F(d.PreClose), F(Last(inst)),
                F(d.BidPrice), d.BidVolume.ToString(), F(d.AskPrice), d.AskVolume.ToString(),
                F(t.Count == 0 ? Last(inst) : t.Max(x => x.Price)), F(t.Count == 0 ? Last(inst) : t.Min(x => x.Price)),
                F(d.UpLimit), F(d.DownLimit), t.Sum(x => x.Amount).ToString(), "0", F(t.Sum(x => x.Balance)), F(Last(inst)), F(Last(inst)), "0",
            };
            for (int i = 0; i < 16; i++)
                items.Add("0");
            while (items.Count < 46)
                items.Add("0");
            return string.Join("\u0001", items);
        }
    }
}
