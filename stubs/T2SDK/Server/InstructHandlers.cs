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
        public string CancelReason { get; set; } = "";
    }

    /// <summary>
    /// The instructions of the futures implementations: insert (8021010), cancel (8021011),
    /// approval (8021012) and query (8021013), each on the instructions of the logged-in operator,
    /// as the one who gave them or the one who trades them. The futures orders that name an
    /// approved instruction (instr_no_str) count against it. Every change is pushed on 10018 to
    /// the connections logged in as one of its two operators.
    /// </summary>
    public sealed partial class TradingServer
    {
        private const string InstructTopic = "ims.futu.combiinstr_push";
        private List<InstructionData> instructions;

        private void RegisterInstructHandlers()
        {
            handlers[8021010] = InsertInstruction;
            handlers[8021011] = c => ChangeInstructions(c, '2', '6');
            handlers[8021012] = AuditInstructions;
            handlers[8021013] = QryInstructions;
        }

        /// <summary>The "instructions" list of the data file, read on first use.</summary>
        private List<InstructionData> Instructions
        {
            get
            {
                if (instructions == null)
                    instructions = LoadInstructions(DefaultDataFile);
                return instructions;
            }
        }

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

        private static bool Concerns(InstructionData i, string operatorNo)
        {
            return string.Equals(i.OperatorNo, operatorNo, StringComparison.OrdinalIgnoreCase)
                || string.Equals(i.TraderNo, operatorNo, StringComparison.OrdinalIgnoreCase);
        }

        private static List<string> Numbers(ReqRow r)
        {
            return r.Str("instr_no_str").Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim()).ToList();
        }

        private static string Given(char c, string def)
        {
            return c == '\0' || c == ' ' ? def : c.ToString();
        }

        private List<Row> QryInstructions(Call c)
        {
            var op = OperatorOf(c);
            var numbers = Numbers(c.R);
            char status = c.R.Chr("instr_status");
            var rows = new List<Row>();
            foreach (var i in Instructions)
            {
                if (!Concerns(i, op.D.OperatorNo) || numbers.Count > 0 && !numbers.Contains(i.InstrNo)
                    || status != '\0' && status != ' ' && !i.Status.StartsWith(status.ToString()))
                    continue;
                rows.Add(InstructionRow(i));
            }
            return Page(rows, c.R);
        }

        /// <summary>
        /// A new instruction of the logged-in operator, waiting ('1') under the next number, for
        /// the trader named in trade_oper (else the operator itself) on one of the trader's
        /// accounts (trader_account; empty or the trader's number: the first).
        /// </summary>
        private List<Row> InsertInstruction(Call c)
        {
            var r = c.R;
            var op = OperatorOf(c);
            var traderNo = r.Str("trade_oper").Length > 0 ? r.Str("trade_oper") : op.D.OperatorNo;
            FutuOperator trader;
            if (!operators.TryGetValue(traderNo, out trader))
                throw new ServerError(Err.NoAccount, "trader " + traderNo + " not found");
            var id = r.Str("trader_account");
            var acc = id.Length == 0 || string.Equals(id, trader.D.OperatorNo, StringComparison.OrdinalIgnoreCase)
                ? trader.Accounts.FirstOrDefault()
                : trader.Accounts.FirstOrDefault(a => string.Equals(a.Id, id, StringComparison.OrdinalIgnoreCase));
            if (acc == null)
                throw new ServerError(Err.NoAccount, "trader account " + id + " does not belong to operator " + traderNo);
            var inst = Need(r.Str("exchange_type"), r.Str("futu_code"));
            if (r.Dbl("instr_amount") <= 0)
                throw new ServerError(Err.BadAmount, "the instruction amount must be positive");
            int last = Instructions.Select(x => { int n; return int.TryParse(x.InstrNo, out n) ? n : 0; }).DefaultIfEmpty(0).Max();
            var i = new InstructionData
            {
                InstrNo = (last + 1).ToString(), OperatorNo = op.D.OperatorNo, TraderNo = trader.D.OperatorNo, TraderAccount = acc.Id,
                CombiNo = r.Str("ptcombi_no"), ExchangeType = inst.D.ExchangeType, Code = inst.D.Code,
                EntrustBs = Given(r.Chr("entrust_bs"), "1"), Direction = Given(r.Chr("futures_direction"), "1"), Hedge = Given(r.Chr("hedge_type"), "0"),
                PriceType = Given(r.Chr("price_type"), "0"), Amount = r.Dbl("instr_amount"), Price = r.Dbl("futu_entrust_price"),
                TimeCondition = Given(r.Chr("time_condition"), "0"), Remark = r.Str("remark"), Status = "1",
            };
            Instructions.Add(i);
            PushInstruction(i, '5');
            return One(InstructionRow(i));
        }

        /// <summary>Approval ('3') or rejection ('4') of waiting instructions.</summary>
        private List<Row> AuditInstructions(Call c)
        {
            char action = c.R.Chr("action_type");
            if (action != '3' && action != '4')
                throw new ServerError(Err.BadAction, "action_type '" + action + "' is neither an approval ('3') nor a rejection ('4')");
            return ChangeInstructions(c, action, action);
        }

        /// <summary>
        /// Sets the instructions named in instr_no_str to the status, with the request's
        /// cancel_reason, when every one of them is the operator's and still waiting ('1'); one row
        /// and one push (action_type: the counter's '6' for a cancel, else the approval's action) each.
        /// </summary>
        private List<Row> ChangeInstructions(Call c, char status, char action)
        {
            var op = OperatorOf(c);
            var named = new List<InstructionData>();
            foreach (var no in Numbers(c.R))
            {
                var i = Instructions.FirstOrDefault(x => x.InstrNo == no && Concerns(x, op.D.OperatorNo));
                if (i == null)
                    throw new ServerError(Err.NoInstruction, "instruction " + no + " not found");
                if (i.Status != "1")
                    throw new ServerError(Err.InstructionDone, string.Format("instruction {0} has status '{1}' and is no longer waiting", no, i.Status));
                named.Add(i);
            }
            if (named.Count == 0)
                throw new ServerError(Err.NoInstruction, "no instruction named");
            var rows = new List<Row>();
            foreach (var i in named)
            {
                i.Status = status.ToString();
                i.CancelReason = c.R.Str("cancel_reason");
                PushInstruction(i, action);
                rows.Add(InstructionRow(i).Set("action_type", action));
            }
            return rows;
        }

        /// <summary>
        /// The instruction a futures order names (none: ""), which must be the operator's and
        /// approved ('3') or executing ('5').
        /// </summary>
        private void OrderableInstruction(Call c, string no)
        {
            if (no.Length == 0)
                return;
            var i = Instructions.FirstOrDefault(x => x.InstrNo == no && Concerns(x, OperatorOf(c).D.OperatorNo));
            if (i == null)
                throw new ServerError(Err.NoInstruction, "instruction " + no + " not found");
            if (i.Status != "3" && i.Status != "5")
                throw new ServerError(Err.InstructionDone, string.Format("instruction {0} has status '{1}' and cannot be ordered", no, i.Status));
        }

        /// <summary>
        /// An order of an instruction was placed, filled or withdrawn: the instruction is executing
        /// ('5') until its fills reach its amount, then finished ('6'), and is pushed with its new
        /// counts (action_type '0': neither an insert, a cancel nor an approval).
        /// </summary>
        private void InstructionOrderChanged(Order o)
        {
            var i = Instructions.FirstOrDefault(x => x.InstrNo == o.InstrNo);
            if (i == null)
                return;
            i.Status = orders.Where(x => x.InstrNo == i.InstrNo).Sum(x => x.Business) >= i.Amount ? "6" : "5";
            PushInstruction(i, '0');
        }

        /// <summary>
        /// Pushes the instruction on 10018, after the answer in hand, to the connections logged in
        /// as the operator who gave it or the one who trades it.
        /// </summary>
        private void PushInstruction(InstructionData i, char action)
        {
            var row = InstructionRow(i).Set("action_type", action).Set("issue_type", 10018);
            if (!work.IsAddingCompleted)
                work.Add(() => { lock (gate) Publish(row, s => s.Operator != null && Concerns(i, s.Operator.D.OperatorNo), InstructTopic); });
        }

        private Row InstructionRow(InstructionData i)
        {
            FutuOperator giver, trader;
            operators.TryGetValue(i.OperatorNo, out giver);
            operators.TryGetValue(i.TraderNo, out trader);
            var acc = operators.Values.SelectMany(o => o.Accounts).FirstOrDefault(a => string.Equals(a.Id, i.TraderAccount, StringComparison.OrdinalIgnoreCase));
            var inst = Find(i.ExchangeType, i.Code);
            var ordered = orders.Where(o => o.InstrNo == i.InstrNo).ToList();
            return new Row()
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
                .Set("instr_amount", i.Amount).Set("entrust_amount", (double)ordered.Sum(o => o.Amount - o.Business - o.Withdrawn)).Set("futu_entrust_price", i.Price)
                .Set("price_type", i.PriceType.Length > 0 ? i.PriceType[0] : '0')
                .Set("begin_business_amount", 0.0).Set("business_amount", (double)ordered.Sum(o => o.Business)).Set("business_balance", ordered.Sum(o => o.BusinessBalance))
                .Set("time_condition", i.TimeCondition.Length > 0 ? i.TimeCondition[0] : '0')
                .Set("remark", i.Remark).Set("cancel_reason", i.CancelReason).Set("position_str", i.InstrNo);
        }
    }
}
