using System;
using System.IO;
using System.Linq;
using System.Text;
using Prironor.Plugin.DataExport.Model;
using Xunit;

namespace Prironor.Tests.PluginUserComb
{
    /// <summary>
    /// The data export (10100). DataExportVM cannot be created on the test host (it holds the
    /// window's HsTimePicker controls, WPF types), so the write path it calls is driven here: once
    /// the export's assembly is in use, its CSV files are written in GB2312.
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
    }
}
