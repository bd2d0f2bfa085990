// Stand-in for the T2 SDK (and its trading server): native-backed SDK not served here, no server reachable.
using System;
using System.Collections.Generic;
using System.Linq;

namespace T2SDKStandard
{
    /// <summary>A futures arbitrage combination of the data file ("combinations").</summary>
    public sealed class CombinationData
    {
        public string ExchangeType { get; set; } = "";
        /// <summary>The combination's code ("SP m2701&amp;m2705").</summary>
        public string ArbitCode { get; set; } = "";
        /// <summary>The exchange's combination strategy.</summary>
        public string WeaveType { get; set; } = "1";
        /// <summary>The first leg, and the second.</summary>
        public string FutuCode { get; set; } = "";
        public string SecondCode { get; set; } = "";
        /// <summary>The sides of the legs in a bought combination ('1' long, '2' short); a sold one takes the other sides.</summary>
        public string EntrustBs { get; set; } = "1";
        public string SecondEntrustBs { get; set; } = "2";
        public int LegMultiple { get; set; } = 1;
        public double CombMarginCoeff { get; set; }
        public int PriorityLevel { get; set; } = 1;
    }

    public sealed partial class TradingServer
    {
        /// <summary>Combined lots by account, combination code and side ('1' bought, '2' sold).</summary>
        private readonly Dictionary<(Account Account, string Arbit, char Bs), int> combined = new Dictionary<(Account, string, char), int>();

        private void RegisterCombHandlers()
        {
            handlers[338329] = Combinations;
            handlers[338224] = CombAction;
            handlers[338323] = CombHolds;
        }

        /// <summary>338329: the combinations of the data file, of the exchange and code asked (none given: all).</summary>
        private List<Row> Combinations(Call c)
        {
            var rows = data.Combinations.Where(x => Pass(c.R, "futu_exch_type", x.ExchangeType) && Pass(c.R, "arbit_code", x.ArbitCode)).Select((x, i) => new Row()
                .Set("error_no", 0).Set("error_info", "").Set("combine_no", i + 1).Set("futu_exch_type", x.ExchangeType).Set("futu_code", x.ArbitCode)
                .Set("entrust_bs", First(x.EntrustBs, '1')).Set("second_entrust_bs", First(x.SecondEntrustBs, '2')).Set("leg_multiple", x.LegMultiple)
                .Set("comb_margin_coeff", x.CombMarginCoeff).Set("priority_level", x.PriorityLevel).Set("weave_type", First(x.WeaveType, '1'))
                .Set("position_str", (i + 1).ToString("D10"))).ToList();
            return Page(rows, c.R);
        }

        /// <summary>The account a combination request is for: futures_account or fund_account when it names one of the operator's, else the first.</summary>
        private Account CombAccountOf(Call c)
        {
            var op = OperatorOf(c);
            var id = c.R.Str("futures_account");
            if (id.Length == 0)
                id = c.R.Str("fund_account");
            var acc = op.Accounts.FirstOrDefault(a => string.Equals(a.Id, id, StringComparison.OrdinalIgnoreCase)) ?? op.Accounts.FirstOrDefault();
            if (acc == null)
                throw new ServerError(Err.NoAccount, "the operator has no trader account");
            return acc;
        }

        /// <summary>Free lots of a leg: the position less what orders hold and what combinations hold.</summary>
        private int FreeLeg(Account acc, string exchangeType, string code, char side, char hedge)
        {
            var p = FindPosition(acc, exchangeType, code, side, hedge);
            int inCombs = combined.Where(kv => kv.Key.Account == acc && kv.Value > 0).Sum(kv =>
            {
                var x = data.Combinations.FirstOrDefault(d => d.ArbitCode == kv.Key.Arbit);
                if (x == null)
                    return 0;
                if (x.FutuCode == code && LegSide(x.EntrustBs, kv.Key.Bs) == side)
                    return kv.Value * x.LegMultiple;
                if (x.SecondCode == code && LegSide(x.SecondEntrustBs, kv.Key.Bs) == side)
                    return kv.Value * x.LegMultiple;
                return 0;
            });
            return (p == null ? 0 : p.Enable) - inCombs;
        }

        /// <summary>A leg's side in a combination bought ('1') or sold ('2').</summary>
        private static char LegSide(string legBs, char bs)
        {
            char side = First(legBs, '1');
            return bs == '2' ? (side == '1' ? '2' : '1') : side;
        }

        /// <summary>
        /// 338224: combdirection '0' combines entrust_amount lots of the legs' free positions into
        /// the combination arbit_code, '1' splits combined lots back; done at once (status '8').
        /// </summary>
        private List<Row> CombAction(Call c)
        {
            var acc = CombAccountOf(c);
            var x = data.Combinations.FirstOrDefault(d => string.Equals(d.ArbitCode, c.R.Str("arbit_code"), StringComparison.OrdinalIgnoreCase));
            if (x == null)
                throw new ServerError(Err.NoInstrument, "combination " + c.R.Str("arbit_code") + " not found");
            int amount = c.R.Int("entrust_amount");
            if (amount <= 0)
                throw new ServerError(Err.BadAmount, "entrust_amount must be positive");
            char bs = c.R.Chr("entrust_bs") == '2' ? '2' : '1';
            char hedge = First(c.R.Str("hedge_type"), '0');
            var key = (acc, x.ArbitCode, bs);
            int held;
            combined.TryGetValue(key, out held);
            if (c.R.Chr("combdirection") == '1')
            {
                if (held < amount)
                    throw new ServerError(Err.PositionShort, "combined lots " + held + " < " + amount);
                combined[key] = held - amount;
            }
            else
            {
                if (FreeLeg(acc, x.ExchangeType, x.FutuCode, LegSide(x.EntrustBs, bs), hedge) < amount * x.LegMultiple
                    || FreeLeg(acc, x.ExchangeType, x.SecondCode, LegSide(x.SecondEntrustBs, bs), hedge) < amount * x.LegMultiple)
                    throw new ServerError(Err.PositionShort, "the legs of " + x.ArbitCode + " have fewer than " + amount + " free lots");
                combined[key] = held + amount;
            }
            return One(new Row().Set("error_no", 0).Set("error_info", "").Set("entrust_no", ++nextEntrustNo).Set("entrust_status", '8')
                .Set("entrust_reference", c.R.Str("entrust_reference")).Set("session_no", 0));
        }

        /// <summary>338323: the account's combined holds, of the exchange and side asked.</summary>
        private List<Row> CombHolds(Call c)
        {
            var acc = CombAccountOf(c);
            char side = c.R.Chr("entrust_bs");
            var rows = combined.Where(kv => kv.Key.Account == acc && kv.Value > 0).Select(kv => new { kv, x = data.Combinations.First(d => d.ArbitCode == kv.Key.Arbit) })
                .Where(h => Pass(c.R, "futu_exch_type", h.x.ExchangeType) && (side != '1' && side != '2' || side == h.kv.Key.Bs)).Select((h, i) => new Row()
                .Set("error_no", 0).Set("error_info", "").Set("futu_exch_type", h.x.ExchangeType).Set("entrust_bs", h.kv.Key.Bs).Set("futu_code", h.x.FutuCode)
                .Set("second_code", h.x.SecondCode).Set("enable_amount", h.kv.Value).Set("begin_amount", 0).Set("hold_margin", 0.0).Set("futures_account", acc.Id)
                .Set("arbit_code", h.x.ArbitCode).Set("weave_type", First(h.x.WeaveType, '1')).Set("hedge_type", '0').Set("second_hedge_type", '0')
                .Set("position_str", (i + 1).ToString("D10"))).ToList();
            return Page(rows, c.R);
        }
    }
}
