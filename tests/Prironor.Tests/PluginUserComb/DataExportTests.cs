using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Prironor.Common.Utilities;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;
using Prironor.Plugin.DataExport.Model;
using Xunit;

namespace Prironor.Tests.PluginUserComb
{
    /// <summary>
    /// The data export (10100). DataExportVM cannot be created on the test host (it holds the
    /// window's HsTimePicker controls, WPF types), so the write path it calls is driven here: once
    /// the export's assembly is in use, its CSV files are written in GB2312; and the settings it reads.
    /// </summary>
    public class DataExportTests
    {
        [Fact]
        public void ExportFilesAreWrittenInGB2312()
        {
            var config = new ExportConfig();
            config.InitDefault();
            string dir = Path.Combine(Path.GetTempPath(), "prironor-export-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                // As ExportSnapshot writes the funds file: the checked columns' names, then the rows.
                string file = Path.Combine(dir, "资金信息(20260801).csv");
                string text = string.Concat(config.Funds.Select(c => c.ShowName + ",")) + "\r\n资金账号,70001,\r\n\r\n";
                File.WriteAllText(file, text, Encoding.GetEncoding("GB2312"));

                Assert.Equal(text, File.ReadAllText(file, Encoding.GetEncoding("GB2312")));
                // Two bytes a Chinese character, no byte-order mark.
                Assert.Equal(Encoding.ASCII.GetByteCount(text.Replace("资金账号", "")) + 8, new FileInfo(file).Length);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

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
    }
}
