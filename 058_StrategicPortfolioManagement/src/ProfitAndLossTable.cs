/*
 * Shows the scenario analysis's expiry profit-and-loss chart as a read-only grid. Rows turns each
 * line series into a column next to a price column, and the window binds the table's default view
 * to an auto-column DataGrid. The table is built once in the constructor, so later chart changes
 * don't reach it.
 */
using OxyPlot;
using OxyPlot.Series;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace StrategicPortfolioManagement
{
    /// <summary>
    /// 损益表：把情景分析当前的到期损益曲线逐点列成表（标的价格、各曲线的损益）。
    /// </summary>
    public class ProfitAndLossTable : Window
    {
        public ProfitAndLossTable(SituationAnalysisViewModel viewModel)
        {
            Title = "损益表";
            Width = 480;
            Height = 600;
            Content = new DataGrid { AutoGenerateColumns = true, IsReadOnly = true, ItemsSource = Rows(viewModel.ExpireChartModel).DefaultView };
        }

        /// <summary>每个标的价格一行：第一列价格，其后每条曲线一列（列名为曲线标题）。</summary>
        public static DataTable Rows(PlotModel chart)
        {
            var table = new DataTable();
            table.Columns.Add("标的价格");
            // Only LineSeries count; a null chart gives a table with just the price column.
            var series = chart == null ? new LineSeries[0] : chart.Series.OfType<LineSeries>().ToArray();
            for (int k = 0; k < series.Length; k++)
            {
                table.Columns.Add(series[k].Title ?? ("损益" + (k + 1)));
            }
            // Prices and row count come from the first series alone, so rows match by index: a
            // shorter series leaves blank cells and a longer one loses its extra points.
            for (int i = 0; series.Length > 0 && i < series[0].Points.Count; i++)
            {
                DataRow row = table.NewRow();
                row[0] = series[0].Points[i].X.ToString("0.0000");
                for (int k = 0; k < series.Length; k++)
                {
                    row[k + 1] = series[k].Points.Count > i ? series[k].Points[i].Y.ToString("0.00") : "";
                }
                table.Rows.Add(row);
            }
            return table;
        }
    }
}
