using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Prironor.Business.Core.Services;
using Prironor.Common.Utilities;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;
using Prironor.Plugin.DataExport.Model;
using Prironor.Tests.OptionLogin;
using Xunit;
using static Prironor.Tests.BusinessCore.ClientServiceTests;

namespace Prironor.Tests.PluginUserComb
{
    /// <summary>
    /// The data export (10100). DataExportVM cannot be created on the test host (it holds the
    /// window's HsTimePicker controls, WPF types), so the settings and the markets it reads are checked here.
    /// </summary>
    [Collection("SqlQueueService")]
    public class DataExportTests
    {
        [Fact]
        public void The_shipped_settings_name_the_properties_each_export_reads()
        {
            // DataExportVM reads Config/export_config.xml first and keeps its lists when each has the built-in
            // length; a column is read by its ParamName from its record, or written by the export itself.
            var shipped = XmlUtil.Deserialize<ExportConfig>(Path.Combine(AppContext.BaseDirectory, "Config", "export_config.xml"));
            var builtIn = new ExportConfig();
            builtIn.InitDefault();
            string[] own = { "ExchangeType", "OptionsType", "EntrustStatus", "Hedge", "Turnover", "UnderlyingCode", "UnderSecLastPx" };
            void Check(List<ParamInfo> columns, List<ParamInfo> builtInColumns, Type record)
            {
                Assert.Equal(builtInColumns.Count, columns.Count);
                Assert.All(columns, c => Assert.True(own.Contains(c.ParamName) || record.GetProperty(c.ParamName) != null, record.Name + " has no " + c.ParamName));
            }
            Check(shipped.Funds, builtIn.Funds, typeof(SpeedRspQryTradingAccountField));
            Check(shipped.Orders, builtIn.Orders, typeof(RspQryOrder));
            Check(shipped.Trades, builtIn.Trades, typeof(RspQryBusiness));
            Check(shipped.Positions, builtIn.Positions, typeof(RspQryHold));
            Check(shipped.Snapshots, builtIn.Snapshots, typeof(RspQryHQSnapshot));
            Assert.Equal(TimeModel.Timer, shipped.TimeModel);
            Assert.True(shipped.Interval > 0);
        }

        [Fact]
        public void The_quote_export_finds_the_funds_of_the_option_logins_code_table_and_their_quotes()
        {
            // ExportTimesQry writes one row of 行情快照 per code of the markets "OF" and "LOF"; on the
            // shipped "opt" they come from the gateway's code table (HSInsGateway.json).
            new OptionLoginTests();
            var data = PublicDataService.GetInstance();
            Assert.Equal(new[] { "000083", "110022", "519674" }, data.GetMarket("OF").Select(c => c.Code).OrderBy(c => c));
            Assert.Equal(new[] { "161005", "161725", "163402" }, data.GetMarket("LOF").Select(c => c.Code).OrderBy(c => c));
            Assert.Contains(data.GetMarket("LOF"), c => c.CodeName == "招商中证白酒指数LOF" && c.OptionsType == '\0');

            // Its quote queries (ReqQuoteQry on each row, as ExportTimesQry makes them) bring the H5 book's
            // prices (H5Quotes.json), to three places: H5 answers carry prices x1000 as whole numbers (047).
            var served = new Dictionary<string, double> { { "110022", 3.3261 }, { "519674", 4.8562 }, { "000083", 4.137 }, { "161725", 0.958 }, { "163402", 0.681 }, { "161005", 2.312 } };
            var funds = data.GetMarket("OF").Concat(data.GetMarket("LOF")).ToList();
            funds.ForEach(c => ClientService.GetInstance().ReqQuoteQry(c.Code, c.ExchangeType));
            Assert.True(WaitUntil(() => funds.All(c => c.LastPx == Math.Round(served[c.Code], 3)), 10), string.Join(" ", funds.Select(c => c.Code + "=" + c.LastPx)));
        }
    }
}
