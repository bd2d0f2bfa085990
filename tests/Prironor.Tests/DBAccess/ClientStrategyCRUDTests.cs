/*
 * Tests the strategy data-access layer against a new SQLite database in each test.
 * UseFreshDatabase creates a temp database file, runs the schema script from the output folder's
 * Schema directory into it, and rewrites the DefaultDB connection string in the test host's own
 * config, so code that reads DefaultDB afterwards opens that file. Each test calls it first, and
 * the other test classes in the collection reuse it for the same reason. The tests cover save,
 * read and delete round trips, oldest-first ordering with write-back of chosen hold amounts, and
 * paging, counts and Greek-setting updates.
 */
using System;
using System.Configuration;
using System.Data.SQLite;
using System.IO;
using GALRONOR.DBAccess;
using Xunit;

namespace Prironor.Tests.DBAccess
{
    [Collection("SqlQueueService")]
    public class ClientStrategyCRUDTests
    {
        /// <summary>Makes a fresh database from 010's shipped schema and points DefaultDB at it.</summary>
        internal static void UseFreshDatabase()
        {
            // The GUID gives every call its own file, so rows from earlier tests never show up.
            // The files are left in the temp folder afterwards.
            string file = Path.Combine(Path.GetTempPath(), "strategy-" + Guid.NewGuid().ToString("N") + ".db");
            string connection = "Data Source=" + file;
            using (var cnn = new SQLiteConnection(connection))
            {
                cnn.Open();
                using (var cmd = cnn.CreateCommand())
                {
                    cmd.CommandText = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Schema", "strategy.sql"));
                    cmd.ExecuteNonQuery();
                }
            }
            // Removing DefaultDB first means the Add leaves exactly one entry under that name,
            // whatever the config held before.
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            config.ConnectionStrings.ConnectionStrings.Remove("DefaultDB");
            config.ConnectionStrings.ConnectionStrings.Add(new ConnectionStringSettings("DefaultDB", connection));
            config.Save(ConfigurationSaveMode.Modified);
            // ConfigurationManager caches loaded sections, so without this refresh later reads of
            // DefaultDB would still return the old connection string.
            ConfigurationManager.RefreshSection("connectionStrings");
        }

        [Fact]
        public void SavedStrategyAndRecordAreReadBack()
        {
            UseFreshDatabase();
            int id = ClientStrategyCRUD.saveStrategy(new Strategy { client_id = "c1", strategy_name = "straddle", order_quantity = 2, strategic_expire_date = DateTime.Today.AddDays(30) });
            ClientStrategyCRUD.saveStrategyRecord(new StrategyRecord { strategy_id = id, option_code = "10000001", order_quantity = 2, entrust_token = "t1" });

            Strategy back = ClientStrategyCRUD.SelectStrategyByStrategyId(id);
            Assert.Equal("straddle", back.strategy_name);
            // LoadStrategyList filters by client id, so the new strategy must appear under c1.
            Assert.Contains(ClientStrategyCRUD.LoadStrategyList("c1"), s => s.strategy_id == id);
            Assert.Equal("10000001", ClientStrategyCRUD.SelectStrategyRecordsByEntrustToken("t1").option_code);

            ClientStrategyCRUD.deleteStrategy(id);
            Assert.DoesNotContain(ClientStrategyCRUD.LoadStrategyList("c1"), s => s.strategy_id == id);
        }

        [Fact]
        public void HoldAllocationReadsOldestFirstAndWritesChosenAmountsBack()
        {
            UseFreshDatabase();
            // The newer strategy is saved first, so insertion order would be newer, older; the
            // assertion below therefore proves the list is sorted by create_time and not by id.
            int newer = ClientStrategyCRUD.saveStrategy(new Strategy { client_id = "c2", strategic_expire_date = DateTime.Today.AddDays(9), create_time = "2026-02-01 09:00:00" });
            int older = ClientStrategyCRUD.saveStrategy(new Strategy { client_id = "c2", strategic_expire_date = DateTime.Today.AddDays(9), create_time = "2026-01-01 09:00:00" });
            // Two records under different option codes plus one hedge row share the older
            // strategy. Queries by strategy and option code 10000001 must return only the first
            // record and the hedge.
            int rec = ClientStrategyCRUD.saveStrategyRecord(new StrategyRecord { strategy_id = older, option_code = "10000001", choose_hold_amount = 5, is_priority = 1 });
            ClientStrategyCRUD.saveStrategyRecord(new StrategyRecord { strategy_id = older, option_code = "10000002", choose_hold_amount = 3 });
            ClientStrategyCRUD.saveStrategyRecordHedge(new StrategyRecordHedge { strategy_id = older, option_code = "10000001", choose_hold_amount = 1 });

            Assert.Equal(new[] { older, newer }, ClientStrategyCRUD.LoadStrategyListByCreateTimeAsc("c2").ConvertAll(s => s.strategy_id));
            var records = ClientStrategyCRUD.SelectStrategyRecordsByStrategyIdAndOptionCode(older, "10000001");
            Assert.Equal(1, Assert.Single(records).is_priority);
            Assert.Single(ClientStrategyCRUD.SelectStrategyRecordHedgesByStrategyIdAndOptionCode(older, "10000001"));

            // The amount is changed only in memory. Reading the record again by its id shows that
            // updateStrategyRecordsChooseAmount wrote it to the table.
            records[0].choose_hold_amount = 2;
            ClientStrategyCRUD.updateStrategyRecordsChooseAmount(records);
            Assert.Equal(2, ClientStrategyCRUD.SelectStrategyRecordByRecordId(rec).choose_hold_amount);
        }

        [Fact]
        public void StrategyListPagesCountsAndKeepsGreekSettings()
        {
            UseFreshDatabase();
            for (int i = 1; i <= 3; i++)
            {
                ClientStrategyCRUD.saveStrategy(new Strategy { client_id = "c3", stock_client_id = "s3", sort = i, strategy_name = "n" + i, strategic_expire_date = DateTime.Today.AddDays(9), d_riskFreeRate = 0.03 });
            }
            // This fourth strategy expired yesterday and has no stock_client_id. The count of 3
            // and the stock-id list of 3 both show it left out.
            ClientStrategyCRUD.saveStrategy(new Strategy { client_id = "c3", sort = 9, strategic_expire_date = DateTime.Today.AddDays(-1) });

            Assert.Equal(3, ClientStrategyCRUD.LoadStrategyListCount("c3"));
            // The expected names n2 then n1 fix both the page numbering and the sort the paged
            // query applies; changing either breaks this assertion.
            Assert.Equal(new[] { "n2", "n1" }, ClientStrategyCRUD.LoadStrategyListByPage("c3", 1, 2).ConvertAll(s => s.strategy_name));
            Assert.Equal(3, ClientStrategyCRUD.LoadStrategyListByStockId("s3").Count);

            Strategy s = ClientStrategyCRUD.LoadStrategyListByStockId("s3")[0];
            Assert.Equal(0.03, s.d_riskFreeRate);
            s.volatility_type = 2;
            s.self_volatility = 0.25;
            // Only volatility_type and self_volatility are changed before the update. The
            // read-back checks that both reached the row.
            ClientStrategyCRUD.updateStrategyGreekByStrategyId(s);
            Strategy back = ClientStrategyCRUD.SelectStrategyByStrategyId(s.strategy_id);
            Assert.Equal(2, back.volatility_type);
            Assert.Equal(0.25, back.self_volatility);
        }
    }
}
