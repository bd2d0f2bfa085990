using System;
using System.Configuration;
using System.Data.SQLite;
using System.IO;
using GALRONOR.DBAccess;
using Xunit;

namespace Prironor.Tests.DBAccess
{
    public class ClientStrategyCRUDTests
    {
        /// <summary>Makes a fresh database from 010's shipped schema and points DefaultDB at it.</summary>
        internal static void UseFreshDatabase()
        {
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
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            config.ConnectionStrings.ConnectionStrings.Remove("DefaultDB");
            config.ConnectionStrings.ConnectionStrings.Add(new ConnectionStringSettings("DefaultDB", connection));
            config.Save(ConfigurationSaveMode.Modified);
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
            Assert.Contains(ClientStrategyCRUD.LoadStrategyList("c1"), s => s.strategy_id == id);
            Assert.Equal("10000001", ClientStrategyCRUD.SelectStrategyRecordsByEntrustToken("t1").option_code);

            ClientStrategyCRUD.deleteStrategy(id);
            Assert.DoesNotContain(ClientStrategyCRUD.LoadStrategyList("c1"), s => s.strategy_id == id);
        }
    }
}
