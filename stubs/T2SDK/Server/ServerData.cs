// Stand-in for the T2 SDK (and its trading server): native-backed SDK not served here, no server reachable.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace T2SDKStandard
{
    /// <summary>
    /// The data file (T2Server.json beside this assembly): the server's address, the heartbeat
    /// period, the instruments with their prices, and the starting accounts. See the file itself
    /// for an example of every field.
    /// </summary>
    public sealed class ServerDataFile
    {
        public string Address { get; set; } = "127.0.0.1:9100";
        public int HeartbeatSeconds { get; set; } = 30;
        public int TradingDate { get; set; }
        public string CompanyName { get; set; } = "";
        /// <summary>The company's number at the margin monitoring center (330855).</summary>
        public string CfmmcCompanyId { get; set; } = "";
        public List<InstrumentData> Instruments { get; set; } = new List<InstrumentData>();
        public List<SecuAccountData> SecuAccounts { get; set; } = new List<SecuAccountData>();
        public List<FutuOperatorData> FutuOperators { get; set; } = new List<FutuOperatorData>();
        public List<NoticeData> Notices { get; set; } = new List<NoticeData>();
        public List<CombinationData> Combinations { get; set; } = new List<CombinationData>();

        public static ServerDataFile Load(string path)
        {
            var opts = new JsonSerializerOptions { PropertyNameCaseInsensitive = true, ReadCommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
            return JsonSerializer.Deserialize<ServerDataFile>(File.ReadAllText(path), opts);
        }
    }

    public sealed class InstrumentData
    {
        public string ExchangeType { get; set; } = "";
        public string Code { get; set; } = "";
        public string Name { get; set; } = "";
        /// <summary>"secu" or "futu".</summary>
        public string Market { get; set; } = "secu";
        public string StockType { get; set; } = "0";
        public string CodeType { get; set; } = "";
        public string ProductType { get; set; } = "1";
        public double LastPrice { get; set; }
        public double BidPrice { get; set; }
        public double AskPrice { get; set; }
        public int BidVolume { get; set; }
        public int AskVolume { get; set; }
        public double PreClose { get; set; }
        public double UpLimit { get; set; }
        public double DownLimit { get; set; }
        public double PriceStep { get; set; } = 0.01;
        public int TradeUnit { get; set; } = 1;
        public double Multiplier { get; set; } = 1;
        public double MarginRate { get; set; }
        public double FeeRate { get; set; }
        public string MoneyType { get; set; } = "0";
        public int ExpireDate { get; set; }
    }

    public sealed class PositionData
    {
        public string ExchangeType { get; set; } = "";
        public string Code { get; set; } = "";
        /// <summary>Futures only: "1" long, "2" short.</summary>
        public string Side { get; set; } = "1";
        public string Hedge { get; set; } = "0";
        public int Amount { get; set; }
        public double CostPrice { get; set; }
    }

    public sealed class SecuAccountData
    {
        public string FundAccount { get; set; } = "";
        public string Password { get; set; } = "";
        public string ClientName { get; set; } = "";
        public int BranchNo { get; set; } = 1;
        public string MoneyType { get; set; } = "0";
        public double Balance { get; set; }
        public List<PositionData> Positions { get; set; } = new List<PositionData>();
        public List<BankData> Banks { get; set; } = new List<BankData>();
    }

    /// <summary>A bank linked to a securities account (bank transfers 331157 / 332200 / 332250).</summary>
    public sealed class BankData
    {
        public string BankNo { get; set; } = "";
        public string BankName { get; set; } = "";
        public string BankAccount { get; set; } = "";
        public string BankPassword { get; set; } = "";
    }

    public sealed class FutuAccountData
    {
        public string TraderAccount { get; set; } = "";
        public string Name { get; set; } = "";
        public string MoneyType { get; set; } = "0";
        public double Balance { get; set; }
        public List<PositionData> Positions { get; set; } = new List<PositionData>();
    }

    public sealed class FutuOperatorData
    {
        public string OperatorNo { get; set; } = "";
        public string Password { get; set; } = "";
        public string OperatorName { get; set; } = "";
        public string TraderId { get; set; } = "";
        public int BranchNo { get; set; } = 1;
        /// <summary>The login's operator_kind: one containing 'A' gives instructions, any other trades them.</summary>
        public string OperatorKind { get; set; } = "0";
        public List<FutuAccountData> Accounts { get; set; } = new List<FutuAccountData>();
    }

    // ---- live state ----

    internal sealed class Instrument
    {
        public InstrumentData D;
        public string Key { get { return TradingServer.Key(D.ExchangeType, D.Code); } }
    }

    internal sealed class Position
    {
        public string ExchangeType, Code;
        public char Side = '1';
        public char Hedge = '0';
        public int BeginAmount;
        public int Amount;
        /// <summary>Amount frozen by pending sell / close orders.</summary>
        public int Frozen;
        public double CostBalance;
        public double RealBuy, RealSell;
        public int RealBuyAmount, RealSellAmount;
        public double Margin;
        public double CostPrice { get { return Amount == 0 ? 0 : CostBalance / Amount; } }
        public int Enable { get { return Amount - Frozen; } }
    }

    /// <summary>
    /// One money account: a securities fund account or a futures trader account.
    /// </summary>
    internal sealed class Account
    {
        public bool Futures;
        public string Id;
        public string Name;
        public string Password;
        public int BranchNo;
        public string MoneyType;
        public string OperatorNo = "";
        public string TraderId = "";
        public double BeginBalance;
        public double Balance;
        public double Frozen;
        public double Fees;
        public double CloseProfit;
        public readonly List<Position> Positions = new List<Position>();
        public readonly List<Journal> Journals = new List<Journal>();
        public List<BankData> Banks = new List<BankData>();
        public readonly List<Row> Transfers = new List<Row>();
    }

    internal sealed class FutuOperator
    {
        public FutuOperatorData D;
        public string Password;
        public readonly List<Account> Accounts = new List<Account>();
    }

    internal sealed class Order
    {
        public int EntrustNo;
        public int BatchNo;
        public int Date, Time;
        public Account Account;
        public Instrument Inst;
        public char Bs;
        /// <summary>Futures: '1' open, '2' close, '4' close today; '\0' for securities.</summary>
        public char Direction;
        public char Hedge = '0';
        public string Prop = "0";
        public double Price;
        public int Amount;
        public int Business;
        public int Withdrawn;
        public double BusinessBalance;
        public char Status;
        public double FrozenBalance;
        public int FrozenAmount;
        public string Reference = "";
        public int SessionNo;
        public string OperatorNo = "";
        /// <summary>The name its request gave the account (futures: the operator number or the trader account); its pushes go under it.</summary>
        public string TraderAccount;
        /// <summary>The instruction it executes (instr_no_str), counted against it; "" for none.</summary>
        public string InstrNo = "";
        public string Error = "";
        public int WithdrawTime;
    }

    internal sealed class Trade
    {
        public int SerialNo;
        public string BusinessId;
        public Order Order;
        public int Date, Time;
        public double Price;
        public int Amount;
        public double Balance;
        public double Fee;
        public double Margin;
        public double CloseProfit;
    }

    internal sealed class Journal
    {
        public int SerialNo;
        public int Date, Time;
        public int BusinessFlag;
        public string BusinessName;
        public double Occur;
        public double Post;
        public Trade Trade;
        /// <summary>The bank of a transfer (Trade null).</summary>
        public BankData Bank;
    }

    internal sealed class Session
    {
        public string Token;
        public Account SecuAccount;
        public FutuOperator Operator;
        public int SessionNo;
    }
}
