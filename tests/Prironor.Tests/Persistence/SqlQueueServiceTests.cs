/*
 * Exercises SqlQueueService's add, update, select and delete paths for user combinations, trade
 * commands, command legs and combination legs, along with the trade-date rollover into history and
 * the upgrade-script runner. Every test class in the xUnit collection calls EnsureDatabase first,
 * so one database in a temporary folder is created once and then shared. Because xUnit runs the
 * classes of one collection one after another on that shared data, the tests filter on their own
 * IDs rather than expecting empty tables. Asynchronous Add, Update and Delete calls are followed
 * by WaitFor polling, while the Sync variants can be read back at once.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Threading;
using Prironor.Common.Public;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.TradeCmd;
using Prironor.Persistence.Database.SqlLite;
using Xunit;

namespace Prironor.Tests.Persistence
{
    /// <summary>
    /// Drives SqlQueueService the way the business core and the trade-command adapter do, on a
    /// database that CreateDBService builds once for the whole class.
    /// </summary>
    [Collection("SqlQueueService")]
    public class SqlQueueServiceTests
    {
        private const string Op = "op1";
        private static readonly object InitLock = new object();
        /// <summary>
        /// Read and set only under InitLock, so the database is created at most once in the process
        /// however many test instances or classes ask for it.
        /// </summary>
        private static bool s_created;

        public SqlQueueServiceTests()
        {
            EnsureDatabase();
        }

        /// <summary>The class's database (shared with the other classes of the collection).</summary>
        internal static void EnsureDatabase()
        {
            lock (InitLock)
            {
                // A database another test class already made is used as it is (CreateDB would empty it).
                if (!s_created && SqlDef.DbFile == Path.Combine("Config", "PBoxClient.db"))
                {
                    // A GUID-named folder keeps this run's database apart from earlier runs and
                    // from the default Config path.
                    string dir = Path.Combine(Path.GetTempPath(), "prironor-persistence-" + Guid.NewGuid().ToString("N"));
                    // Set before CreateDB so the schema is built in the temporary folder rather
                    // than at the default path.
                    SqlDef.DbFile = Path.Combine(dir, "Config", "PBoxClient.db");
                    new CreateDBService().CreateDB();
                    // Removes the folder and the database inside it when the test process ends;
                    // the delete is recursive because the Config subfolder sits within it.
                    AppDomain.CurrentDomain.ProcessExit += (sender, e) => Directory.Delete(dir, true);
                    s_created = true;
                }
            }
        }

        /// <summary>
        /// Fetched on each access; the non-Sync requests made through it run on the queue's worker
        /// thread, which is why reads after them must poll.
        /// </summary>
        private static SqlQueueService Queue => SqlQueueService.GetInstance();

        /// <summary>Queued requests run on the worker thread; wait until the read sees them.</summary>
        private static T WaitFor<T>(Func<T> read, Func<T, bool> done)
        {
            // Reads once, then up to 200 more times with 25 ms pauses (about 5 seconds). The last
            // value is returned even if done never held, so the caller's assertion reports the
            // timeout.
            T value = read();
            for (int i = 0; i < 200 && !done(value); i++)
            {
                Thread.Sleep(25);
                value = read();
            }
            return value;
        }

        /// <summary>
        /// The hard cast throws if Select returns another type for this table, which fails the test
        /// at the read.
        /// </summary>
        private static List<UserCombContractModel> Combs() =>
            (List<UserCombContractModel>)Queue.Select(Op, (int)SQLDataType.Data_UserCombContract, null);

        /// <summary>
        /// Unlike the cast in Combs, `as` yields null rather than throwing if the result is of
        /// another type.
        /// </summary>
        private static List<TradeCmd> Cmds() =>
            Queue.Select(Op, (int)TableType.TRADERCMD, new QryCmdAddition { CmdId = "", PositionStr = "", ReqNum = 100 }) as List<TradeCmd>;

        [Fact]
        public void UserCombination_AddUpdateSelectDelete()
        {
            var comb = new UserCombContractModel { CombName = "spread", ProductID = "IF", ExpireDate = "2606", ExchangeType = "F4", SpreadFormula = "A-B", MinPriceStep = 0.2, MinBatchNum = 1, MaxBatchNum = 5, IsSplitOrder = true };
            comb.AddUserCombLeg(new UserCombLegModel { Contract = "IF2606", ExchangeType = "F4", Direction = '1', SequenceID = 0 });
            comb.AddUserCombLeg(new UserCombLegModel { Contract = "IF2609", ExchangeType = "F4", Direction = '2', SequenceID = 1 });

            // AddSync has written the row when it returns, so the LocalID it assigns can be
            // checked and used for the read straight away.
            Queue.AddSync(comb, "", (int)SQLDataType.Data_UserCombContract);
            Assert.True(comb.LocalID > 0);

            var stored = Combs().Single(c => c.LocalID == comb.LocalID);
            Assert.Equal("spread", stored.CombName);
            Assert.True(stored.IsSplitOrder);
            Assert.Equal(new[] { "IF2606", "IF2609" }, stored.GetUserCombLegList().Select(l => l.Contract).OrderBy(c => c));

            comb.CombName = "renamed";
            // The removed key is the IF2609 leg's contract and direction joined by a dash; after
            // the update, the assertion expects only the IF2606 leg to remain.
            comb.legsDict.Remove("IF2609-2");
            Queue.UpdateSync(comb, "", (int)SQLDataType.Data_UserCombContract);
            stored = Combs().Single(c => c.LocalID == comb.LocalID);
            Assert.Equal("renamed", stored.CombName);
            Assert.Equal("IF2606", Assert.Single(stored.GetUserCombLegList()).Contract);

            // Delete is queued rather than synchronous, so the read polls until the row is gone.
            Queue.Delete(comb, "", (int)SQLDataType.Data_UserCombContract);
            var left = WaitFor(Combs, list => list.All(c => c.LocalID != comb.LocalID));
            Assert.DoesNotContain(left, c => c.LocalID == comb.LocalID);
        }

        [Fact]
        public void TradeCommand_AddUpdateSelectDelete()
        {
            var cmd = new TradeCmd { CmdId = "C-crud", StrategyKey = "S1", EntrustCode = "IF2606", EntrustBs = '1', EntrustPrice = 3500, EntrustAmount = 2, RunStatus = '1', InitDate = 20260105, TraderId = "T1", ProdAccount = "P1" };
            Queue.Add(cmd, Op, (int)TableType.TRADERCMD);
            var stored = WaitFor(Cmds, list => list.Any(c => c.CmdId == "C-crud")).Single(c => c.CmdId == "C-crud");
            Assert.Equal("IF2606", stored.EntrustCode);
            Assert.Equal("T1", stored.TraderId);
            Assert.Equal("P1", stored.ProdAccount);
            // The assigned PositionStr begins with the command's InitDate, and LASTSEQUENCE for
            // that date reads 1 after this single insert. This holds only while no other test adds
            // a command with the same InitDate.
            Assert.StartsWith("20260105", cmd.PositionStr);
            Assert.Equal(1, (int)Queue.Select(Op, (int)TableType.LASTSEQUENCE, 20260105));

            var done = new TradeCmd { CmdId = "C-crud", TradeAmount = 2, TradePrice = 3501, RunStatus = '3', StrategyStatus = '0', Message = "filled" };
            // A STATUS update carries a partial command matched by CmdId. The wait ends once
            // TradeAmount reads 2, and only then are the status and trade price checked.
            Queue.Update(new CmdUpdateParam { UpdateType = UpdateType.STATUS, Param = done }, Op, (int)TableType.TRADERCMD);
            stored = WaitFor(Cmds, list => list.Single(c => c.CmdId == "C-crud").TradeAmount == 2).Single(c => c.CmdId == "C-crud");
            Assert.Equal('3', stored.RunStatus);
            Assert.Equal(3501, stored.TradePrice);

            Queue.Add(new CmdLegEntrustInfo { CmdId = "C-crud", EntrustNo = 77, EntrustCode = "IF2606", EntrustBs = '1', EntrustStatus = '8' }, Op, (int)TableType.CMDLEGENTRUST);
            var legs = WaitFor(() => (List<CmdLegEntrustInfo>)Queue.Select(Op, (int)TableType.QRYCMDLEGENTRUST, new QryCmdAddition { CmdId = "C-crud", ReqNum = 10 }), l => l.Count > 0);
            var leg = Assert.Single(legs);
            Assert.Equal(77, leg.EntrustNo);
            // A leg's PositionStr starts with the context's trade date, not the parent command's
            // InitDate.
            Assert.StartsWith(PBoxContext.TradeDate.ToString(), leg.PositionStr);

            // Because UpdateSync finishes the delete before returning, the following Cmds read
            // needs no polling.
            Queue.UpdateSync(new CmdUpdateParam { UpdateType = UpdateType.CMD_DELETE, Param = "C-crud" }, Op, (int)TableType.TRADERCMD);
            Assert.DoesNotContain(Cmds(), c => c.CmdId == "C-crud");
        }

        [Fact]
        public void NewTradeDate_MovesCommandsToHistory_WherePositionsAreNetted()
        {
            Queue.AddSync(new TradeCmd { CmdId = "H-buy", StrategyKey = "HS", EntrustCode = "AU2612", EntrustBs = '1', TradeAmount = 10, TradePrice = 100, InitDate = 20250101 }, Op, (int)TableType.TRADERCMD);
            Queue.AddSync(new TradeCmd { CmdId = "H-sell", StrategyKey = "HS", EntrustCode = "AU2612", EntrustBs = '2', TradeAmount = 4, TradePrice = 105, InitDate = 20250101 }, Op, (int)TableType.TRADERCMD);
            Assert.Contains(Cmds(), c => c.CmdId == "H-buy");

            // INIT_DATE_UPDATE with a later date moves the earlier-dated commands out of the
            // command table, as the next line checks.
            Queue.UpdateSync(new CmdUpdateParam { UpdateType = UpdateType.INIT_DATE_UPDATE, Param = 20991231 }, "", (int)TableType.TRADERCMD);
            Assert.DoesNotContain(Cmds(), c => c.CmdId.StartsWith("H-"));

            // Buying 10 at 100 and selling 4 at 105 nets to a long position of 10 - 4 = 6 with 4
            // closed. The close profit is (105 - 100) x 4 = 20, checked to six decimals.
            var positions = (List<CmdPosition>)Queue.Select("", (int)DBTableNameEnmu.CMD_POSITION, new ReqCmdPosition { BeginDate = 20250101, EndDate = 20250101 });
            var pos = Assert.Single(positions, p => p.StrategyID == "HS");
            Assert.Equal('1', pos.Direction);
            Assert.Equal(6, pos.PositionVolume);
            Assert.Equal(4, pos.CloseVolume);
            Assert.Equal(20, pos.CloseProfit, 6);
        }

        [Fact]
        public void Combination_UpdateChangesEachLegOnly()
        {
            var comb = new RspQryHQSnapshot { CombCodeId = "SP a2609&a2701", CodeName = "spread" };
            comb.LeftLst = new List<ReqEntrustField> { new ReqEntrustField { EntrustCode = "a2609", ExchangeType = "F2", Hedge = '1' }, new ReqEntrustField { EntrustCode = "a2611", ExchangeType = "F2", Hedge = '1' } };
            comb.RigthLst = new List<ReqEntrustField> { new ReqEntrustField { EntrustCode = "a2701", ExchangeType = "F2", Hedge = '1' }, new ReqEntrustField { EntrustCode = "a2703", ExchangeType = "F2", Hedge = '1' } };
            Queue.AddSync(comb, Op, (int)TableType.CC);

            comb.LeftLst[1].Hedge = '3';
            comb.RigthLst[0].Hedge = '2';
            // After the second left hedge and the first right hedge change, the update must
            // rewrite those legs and leave the others as they were. The reads are sorted by code
            // so the expected order holds.
            Queue.UpdateSync(comb, Op, (int)TableType.CC);

            var left = CCLeftService.GetInstance().Select(Op, comb.CombCodeId).OrderBy(l => l.EntrustCode).ToList();
            var right = CCRightService.GetInstance().Select(Op, comb.CombCodeId).OrderBy(l => l.EntrustCode).ToList();
            Assert.Equal(new[] { "a2609:1", "a2611:3" }, left.Select(l => l.EntrustCode + ":" + l.Hedge));
            Assert.Equal(new[] { "a2701:2", "a2703:1" }, right.Select(l => l.EntrustCode + ":" + l.Hedge));
        }

        [Fact]
        public void UpgradeScript_RunsOnceForItsVersion()
        {
            // The path is relative, so the script lands under the test run's working directory.
            string script = Path.Combine("UpData", "UpdataDataBase.sql");
            Directory.CreateDirectory("UpData");
            File.WriteAllText(script, "-- V1.0.1\ninsert into COMBIRELATION (COMBNO, COMBT) values ('upgrade', 'x');\n");
            try
            {
                // Running the upgrader twice must apply the versioned script once, which the row
                // count of 1 below checks.
                UpDataDBService.GetInstance().UpDataDB();
                UpDataDBService.GetInstance().UpDataDB();
            }
            finally
            {
                // The script is removed even if an upgrade throws, so a later run cannot pick it
                // up.
                File.Delete(script);
            }

            using (var conn = new SQLiteConnection(SqlDef.mConnstr))
            {
                conn.Open();
                var count = new SQLiteCommand("select count(*) from COMBIRELATION where COMBNO = 'upgrade'", conn).ExecuteScalar();
                Assert.Equal(1L, count);
            }
        }
    }
}
