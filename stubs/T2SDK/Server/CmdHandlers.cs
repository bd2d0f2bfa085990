// Stand-in for the T2 SDK (and its trading server): native-backed SDK not served here, no server reachable.
using System;
using System.Collections.Generic;
using System.Linq;

namespace T2SDKStandard
{
    /// <summary>
    /// The command-server functions (338510–338514) and the "stg.cmd" push: a plain book of the
    /// trade commands each user sends. The stand-in places no orders for them.
    /// </summary>
    public sealed partial class TradingServer
    {
        private sealed class TradeCommand
        {
            public string CmdID, UserID, StrategyID, ProdAccount, CombiNo, TraderId, ExchangeID, InstrumentID, AccountID, OperatorID;
            public char Direction, CmdRunStatus = '0';
            public int OrderVolume, OrderDate, OrderTime, Sequence;
            public double OrderPrice;
            public byte[] ExtraParam = new byte[0];
        }

        private readonly List<TradeCommand> commands = new List<TradeCommand>();
        private int nextCmdNo = 1;

        private void RegisterCmdHandlers()
        {
            handlers[338510] = CmdLogin;
            handlers[338511] = CmdInsert;
            handlers[338512] = CmdModify;
            handlers[338513] = CmdStatus;
            handlers[338514] = CmdOrders;
        }

        /// <summary>A user of the command server is a securities account or a futures operator.</summary>
        private List<Row> CmdLogin(Call c)
        {
            var id = c.R.Str("UserID");
            var password = c.R.Password("Password");
            Account acc;
            FutuOperator op;
            string name;
            if (secuAccounts.TryGetValue(id, out acc) && acc.Password == password)
                name = acc.Name;
            else if (operators.TryGetValue(id, out op) && op.Password == password)
                name = op.D.OperatorName;
            else
                throw new ServerError(Err.BadPassword, "unknown user or wrong password");
            return One(new Row().Set("error_no", 0).Set("error_info", "").Set("UserID", id).Set("UserName", name));
        }

        private List<Row> CmdInsert(Call c)
        {
            var r = c.R;
            var user = r.Str("UserID");
            if (r.Str("InstrumentID").Length == 0)
                return commands.Where(x => x.UserID == user).Select(CmdRow).ToList();
            if (r.Int("OrderVolume") <= 0)
                throw new ServerError(Err.BadAmount, "order volume must be positive");
            var cmd = new TradeCommand
            {
                CmdID = (nextCmdNo++).ToString(), UserID = user, StrategyID = r.Str("StrategyID"), ProdAccount = r.Str("ProdAccount"),
                CombiNo = r.Str("CombiNo"), TraderId = r.Str("TraderId"), ExchangeID = r.Str("ExchangeID"), InstrumentID = r.Str("InstrumentID"),
                Direction = r.Chr("Direction"), OrderVolume = r.Int("OrderVolume"), OrderPrice = r.Dbl("OrderPrice"),
                ExtraParam = r.Raw("ExtraParam") ?? new byte[0], OrderDate = TradingDate, OrderTime = Now(), Sequence = commands.Count + 1,
            };
            commands.Add(cmd);
            PublishCmd(cmd);
            return One(CmdRow(cmd));
        }

        private List<Row> CmdModify(Call c)
        {
            var cmd = CommandOf(c);
            cmd.OrderVolume = c.R.Int("OrderVolume");
            cmd.OrderPrice = c.R.Dbl("OrderPrice");
            var extra = c.R.Raw("ExtraParam");
            if (extra != null)
                cmd.ExtraParam = extra;
            PublishCmd(cmd);
            return One(new Row().Set("error_no", 0).Set("error_info", "").Set("UserID", cmd.UserID).Set("CmdID", cmd.CmdID)
                .Set("StrategyID", cmd.StrategyID).Set("OperatorID", cmd.OperatorID ?? "").Set("AccountID", cmd.AccountID ?? "")
                .Set("OrderVolume", cmd.OrderVolume).Set("OrderPrice", cmd.OrderPrice).Set("ExtraParam", cmd.ExtraParam).Set("CmdRunStatus", cmd.CmdRunStatus));
        }

        private List<Row> CmdStatus(Call c)
        {
            var cmd = CommandOf(c);
            cmd.CmdRunStatus = c.R.Chr("CmdRunStatus");
            if (c.R.Str("AccountID").Length > 0)
                cmd.AccountID = c.R.Str("AccountID");
            PublishCmd(cmd);
            return One(new Row().Set("error_no", 0).Set("error_info", "").Set("UserID", cmd.UserID).Set("CmdID", cmd.CmdID)
                .Set("AccountID", cmd.AccountID ?? "").Set("OperatorID", cmd.OperatorID ?? "").Set("StrategyID", cmd.StrategyID)
                .Set("CmdRunStatus", cmd.CmdRunStatus));
        }

        /// <summary>The orders of a command: the stand-in places none, so the answer holds no rows.</summary>
        private List<Row> CmdOrders(Call c)
        {
            CommandOf(c);
            return new List<Row>();
        }

        private TradeCommand CommandOf(Call c)
        {
            var id = c.R.Str("CmdID");
            var cmd = commands.FirstOrDefault(x => x.CmdID == id);
            if (cmd == null)
                throw new ServerError(Err.NoOrder, "no command " + id);
            return cmd;
        }

        private static Row CmdRow(TradeCommand x)
        {
            // TradeAmount, TradePrice and CancelAmount are fixed at zero in this stub, because
            // nothing fills a command here, while a real command server reports what was traded
            // for it.
            return new Row().Set("error_no", 0).Set("error_info", "").Set("CmdID", x.CmdID).Set("StrategyID", x.StrategyID)
                .Set("ProdAccount", x.ProdAccount).Set("CombiNo", x.CombiNo).Set("TraderId", x.TraderId).Set("ExchangeID", x.ExchangeID)
                .Set("InstrumentID", x.InstrumentID).Set("Direction", x.Direction).Set("OrderVolume", (double)x.OrderVolume)
                .Set("OrderPrice", x.OrderPrice).Set("ExtraParamLen", x.ExtraParam.Length).Set("ExtraParam", x.ExtraParam)
                .Set("CmdRunStatus", x.CmdRunStatus).Set("Message", "").Set("TradingDay", x.OrderDate).Set("Sequence", x.Sequence)
                .Set("OrderDate", x.OrderDate).Set("OrderTime", x.OrderTime).Set("TradeAmount", 0).Set("TradePrice", 0.0).Set("CancelAmount", 0);
        }

        private void PublishCmd(TradeCommand x)
        {
            Publish(new Row().Set("error_no", 0).Set("error_info", "").Set("CmdID", x.CmdID).Set("UserID", x.UserID).Set("StrategyID", x.StrategyID)
                .Set("ProdAccount", x.ProdAccount).Set("CombiNo", x.CombiNo).Set("TraderId", x.TraderId).Set("ExchangeID", x.ExchangeID)
                .Set("InstrumentID", x.InstrumentID).Set("Direction", x.Direction).Set("OrderVolume", x.OrderVolume).Set("OrderPrice", x.OrderPrice)
                .Set("CmdRunStatus", x.CmdRunStatus).Set("OrderDate", x.OrderDate).Set("OrderTime", x.OrderTime).Set("TradeAmount", 0)
                .Set("TradePrice", 0.0).Set("CancelAmount", 0), "stg.cmd");
        }
    }
}
