// Stand-in for the T2 SDK (and its trading server): native-backed SDK not served here, no server reachable.
using System.Collections.Generic;
using System.Linq;

namespace T2SDKStandard
{
    /// <summary>
    /// Bank transfers of a securities account: its banks (331157), a transfer in or out (332200),
    /// which checks the fund and bank passwords, moves the account's balance at once and is written
    /// to the account's journal (read by the statement and capital-flow queries), and the transfer list (332250).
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
            if (c.R.Has("bank_password") && c.R.Password("bank_password") != bank.BankPassword)
                throw new ServerError(Err.BadPassword, "bank password does not match");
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
            acc.Journals.Add(new Journal
            {
                SerialNo = nextSerial++, Date = TradingDate, Time = Now(), BusinessFlag = direction == '1' ? 2041 : 2042,
                BusinessName = direction == '1' ? "bank to securities" : "securities to bank", Occur = direction == '1' ? amount : -amount, Post = acc.Balance, Bank = bank,
            });
            return One(new Row().Set("error_no", 0).Set("error_info", "").Set("entrust_no", no).Set("bank_no", bank.BankNo)
                .Set("transfer_direction", direction).Set("occur_balance", amount).Set("money_type", acc.MoneyType).Set("entrust_occasion", ""));
        }

        /// <summary>A transfer's journal row: the account set as on a fill's row, the fill's other fields left empty.</summary>
        private static Row TransferJournalRow(Account acc, Journal j) => new Row()
            .Set("init_date", j.Date).Set("date_back", j.Date).Set("business_date", j.Date).Set("entrust_date", j.Date).Set("serial_no", j.SerialNo)
            .Set("business_flag", j.BusinessFlag).Set("business_name", j.BusinessName).Set("business_type", '0').Set("business_status", '0')
            .Set("client_id", acc.Id).Set("fund_account", acc.Id).Set("client_name", acc.Name).Set("money_type", acc.MoneyType)
            .Set("exchange_type", "").Set("stock_account", acc.Id).Set("seat_no", "").Set("stock_code", "").Set("stock_name", "")
            .Set("entrust_bs", ' ').Set("entrust_no", 0).Set("report_no", 0).Set("order_id", "").Set("business_no", j.SerialNo).Set("business_id", "").Set("business_times", 0)
            .Set("business_price", 0.0).Set("business_amount", 0.0).Set("occur_amount", 0.0).Set("business_balance", 0.0)
            .Set("occur_balance", j.Occur).Set("clear_balance", j.Occur).Set("post_balance", j.Post).Set("post_amount", 0.0)
            .Set("business_time", j.Time).Set("report_time", j.Time)
            .Set("fare0", 0.0).Set("standard_fare0", 0.0).Set("clear_fare0", 0.0).Set("fare1", 0.0).Set("fare2", 0.0).Set("fare3", 0.0).Set("farex", 0.0)
            .Set("exchange_rate", 1.0).Set("remark", j.Bank.BankName).Set("bank_no", j.Bank.BankNo).Set("uncome_flag", '0').Set("entrust_way", '7')
            .Set("asset_prop", '0').Set("position_str", j.SerialNo.ToString("D10"));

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
