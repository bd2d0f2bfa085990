// Stand-in for the T2 SDK (and its trading server): native-backed SDK not served here, no server reachable.
using System.Collections.Generic;
using System.Linq;

namespace T2SDKStandard
{
    /// <summary>
    /// Bank transfers of a securities account: its banks (331157), a transfer in or out (332200),
    /// which moves the account's balance at once, and the transfer list (332250).
    /// </summary>
    public sealed partial class TradingServer
    {
        private int nextTransferNo = 1;

        private void RegisterBankHandlers()
        {
            handlers[331157] = BankAccounts;
            handlers[332200] = BankTransfer;
            handlers[332250] = BankTransfers;
        }

        private List<Row> BankAccounts(Call c)
        {
            var acc = SecuAccountOf(c);
            return acc.Banks.Where(b => Pass(c.R, "bank_no", b.BankNo)).Select(b => new Row()
                .Set("error_no", 0).Set("error_info", "").Set("fund_account", acc.Id).Set("bank_no", b.BankNo).Set("bank_name", b.BankName)
                .Set("bank_account", b.BankAccount).Set("money_type", acc.MoneyType).Set("bkaccount_status", '0').Set("open_date", TradingDate)).ToList();
        }

        /// <summary>transfer_direction '1' moves money from the bank into the account, '2' back to the bank.</summary>
        private List<Row> BankTransfer(Call c)
        {
            var acc = SecuAccountOf(c);
            var bank = acc.Banks.FirstOrDefault(b => b.BankNo == c.R.Str("bank_no"));
            if (bank == null)
                throw new ServerError(Err.NoAccount, "no bank " + c.R.Str("bank_no") + " for account " + acc.Id);
            if (c.R.Has("fund_password") && c.R.Password("fund_password") != acc.Password)
                throw new ServerError(Err.BadPassword, "fund password does not match");
            char direction = c.R.Chr("transfer_direction");
            double amount = c.R.Dbl("occur_balance");
            if (amount <= 0 || (direction != '1' && direction != '2'))
                throw new ServerError(Err.BadAmount, "a transfer needs direction 1 or 2 and a positive amount");
            if (direction == '2' && Enable(acc) + 1e-9 < amount)
                throw new ServerError(Err.FundsShort, string.Format("enable balance {0:F2} is less than {1:F2}", Enable(acc), amount));
            acc.Balance += direction == '1' ? amount : -amount;
            int no = nextTransferNo++;
            acc.Transfers.Add(new Row()
                .Set("entrust_no", no).Set("bank_no", bank.BankNo).Set("bank_name", bank.BankName)
                .Set("trans_name", direction == '1' ? "bank to securities" : "securities to bank").Set("transfer_direction", direction)
                .Set("occur_balance", amount).Set("money_type", acc.MoneyType).Set("entrust_status", '2').Set("bktrans_status", '2')
                .Set("entrust_time", Now()).Set("fund_account", acc.Id).Set("remark", "").Set("position_str", no.ToString("D10")));
            return One(new Row().Set("error_no", 0).Set("error_info", "").Set("entrust_no", no).Set("bank_no", bank.BankNo)
                .Set("transfer_direction", direction).Set("occur_balance", amount).Set("money_type", acc.MoneyType).Set("entrust_occasion", ""));
        }

        private List<Row> BankTransfers(Call c)
        {
            var acc = SecuAccountOf(c);
            int no = c.R.Int("entrust_no");
            var rows = acc.Transfers.Where(t => no == 0 || (int)t.Get("entrust_no") == no).Select(t =>
            {
                var copy = new Row().Set("error_no", 0).Set("error_info", "");
                foreach (var f in t.Fields)
                    copy.Set(f.Key, f.Value);
                return copy;
            }).ToList();
            return Page(rows, c.R);
        }
    }
}
