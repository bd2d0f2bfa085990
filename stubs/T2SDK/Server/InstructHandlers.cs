// Stand-in for the T2 SDK (and its trading server): native-backed SDK not served here, no server reachable.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace T2SDKStandard
{
    /// <summary>
    /// An instruction of the data file's "instructions" list: given by one futures operator
    /// (operatorNo) to be traded by another (traderNo) on one of the trader accounts.
    /// </summary>
    public sealed class InstructionData
    {
        public string InstrNo { get; set; } = "";
        public string OperatorNo { get; set; } = "";
        public string TraderNo { get; set; } = "";
        public string TraderAccount { get; set; } = "";
        public string CombiNo { get; set; } = "";
        public string ExchangeType { get; set; } = "";
        public string Code { get; set; } = "";
        public string EntrustBs { get; set; } = "1";
        /// <summary>'1' open, '2' close.</summary>
        public string Direction { get; set; } = "1";
        public string Hedge { get; set; } = "0";
        public string PriceType { get; set; } = "0";
        public double Amount { get; set; }
        public double Price { get; set; }
        /// <summary>'1' waiting for approval, '2' cancelled, '3' approved, '4' rejected, '5' executing, '6' finished.</summary>
        public string Status { get; set; } = "1";
        public string TimeCondition { get; set; } = "0";
        public string Remark { get; set; } = "";
    }

    /// <summary>
    /// The instruction query (8021013) of the futures implementations: the instructions of the
    /// logged-in operator, as the one who gave them or the one who trades them.
    /// </summary>
    public sealed partial class TradingServer
    {
        private List<InstructionData> instructions;

        private void RegisterInstructHandlers()
        {
            handlers[8021013] = QryInstructions;
        }

        /// <summary>The "instructions" list of the data file, read on the first query.</summary>
        private static List<InstructionData> LoadInstructions(string path)
        {
            var opts = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
            using (var doc = JsonDocument.Parse(File.ReadAllText(path), opts))
            {
                var root = doc.RootElement;
                var list = root.EnumerateObject().FirstOrDefault(p => string.Equals(p.Name, "instructions", StringComparison.OrdinalIgnoreCase));
                if (list.Value.ValueKind != JsonValueKind.Array)
                    return new List<InstructionData>();
                return JsonSerializer.Deserialize<List<InstructionData>>(list.Value.GetRawText(), new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
            }
        }

        private List<Row> QryInstructions(Call c)
        {
            var op = OperatorOf(c);
            if (instructions == null)
                instructions = LoadInstructions(DefaultDataFile);
            var numbers = c.R.Str("instr_no_str").Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).ToList();
            char status = c.R.Chr("instr_status");
            var rows = new List<Row>();
            foreach (var i in instructions)
            {
                bool mine = string.Equals(i.OperatorNo, op.D.OperatorNo, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(i.TraderNo, op.D.OperatorNo, StringComparison.OrdinalIgnoreCase);
                if (!mine || numbers.Count > 0 && !numbers.Contains(i.InstrNo)
                    || status != '\0' && status != ' ' && !i.Status.StartsWith(status.ToString()))
                    continue;
                FutuOperator giver, trader;
                operators.TryGetValue(i.OperatorNo, out giver);
                operators.TryGetValue(i.TraderNo, out trader);
                var acc = operators.Values.SelectMany(o => o.Accounts).FirstOrDefault(a => string.Equals(a.Id, i.TraderAccount, StringComparison.OrdinalIgnoreCase));
                var inst = Find(i.ExchangeType, i.Code);
                rows.Add(new Row()
                    .Set("init_date", TradingDate).Set("curr_date", TradingDate).Set("curr_time", Now())
                    .Set("prod_account", i.TraderAccount).Set("ptcombi_no", i.CombiNo)
                    .Set("instr_directoper_id", i.OperatorNo).Set("instr_directoper_name", giver == null ? "" : giver.D.OperatorName)
                    .Set("trade_oper", i.TraderNo).Set("trade_oper_name", trader == null ? "" : trader.D.OperatorName)
                    .Set("trader_account", i.TraderAccount).Set("trader_account_name", acc == null ? "" : acc.Name)
                    .Set("instr_status", i.Status.Length > 0 ? i.Status[0] : '1').Set("exchange_type", i.ExchangeType)
                    .Set("instr_no_str", i.InstrNo).Set("money_type", acc == null ? "0" : acc.MoneyType)
                    .Set("futucode_type", inst == null ? "" : inst.D.CodeType).Set("futu_code", i.Code).Set("weave_type", '0')
                    .Set("hedge_type", i.Hedge.Length > 0 ? i.Hedge[0] : '0').Set("entrust_bs", i.EntrustBs.Length > 0 ? i.EntrustBs[0] : '1')
                    .Set("futures_direction", i.Direction.Length > 0 ? i.Direction[0] : '1')
                    .Set("instr_amount", i.Amount).Set("entrust_amount", 0.0).Set("futu_entrust_price", i.Price)
                    .Set("price_type", i.PriceType.Length > 0 ? i.PriceType[0] : '0')
                    .Set("begin_business_amount", 0.0).Set("business_amount", 0.0).Set("business_balance", 0.0)
                    .Set("time_condition", i.TimeCondition.Length > 0 ? i.TimeCondition[0] : '0')
                    .Set("remark", i.Remark).Set("cancel_reason", "").Set("position_str", i.InstrNo));
            }
            return Page(rows, c.R);
        }
    }
}
