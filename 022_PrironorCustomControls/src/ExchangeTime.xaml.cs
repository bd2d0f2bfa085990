/*
 * Shows a clock line in the ExchTime text element, refreshed every 200 ms by a DispatcherTimer on
 * the UI thread. When no exchanges are registered, it shows local time shifted by
 * PBoxContext.WebDiffTime. Otherwise it lists each registered exchange's name and LastTime.
 * AddExchangeTimeInfo fills the collection that the tick handler reads, and the tick handler
 * reuses a single StringBuilder.
 */
using System;
using System.Collections.Concurrent;
using System.Text;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Linq;

using Prironor.Common.Public;
using Prironor.DataModel.Common;

namespace Prironor.CustomControls
{
    /// <summary>
    /// 交易所时间
    /// </summary>
    public partial class ExchangeTime : UserControl
    {

        /// <summary>
        /// Read on every tick. Entries are unique per ExchangeType only when added through
        /// AddExchangeTimeInfo, because adding to the collection directly skips that check.
        /// </summary>
        public BlockingCollection<ExchangeTimeInfo> Exchanges = new BlockingCollection<ExchangeTimeInfo>();

        private DispatcherTimer timer;
        /// <summary>
        /// Shared across ticks and cleared before each rebuild, so no new builder is allocated
        /// every 200 ms.
        /// </summary>
        StringBuilder buff = new StringBuilder();

        /// <summary>
        /// 交易所时间
        /// </summary>
        public ExchangeTime()
        {
            InitializeComponent();

            // Sets the text before the first tick fires, without the WebDiffTime offset.
            this.ExchTime.Text = string.Format("北京时间：{0}", DateTime.Now.ToString("T"));

            timer = new DispatcherTimer();
            timer.Interval = new TimeSpan(0, 0, 0, 0, 200);
            timer.Tick += (obj, arg) =>
            {
                if (Exchanges.Count == 0)
                {
                    // WebDiffTime is added as a tick count, so a positive value moves the shown
                    // time ahead of the local clock.
                    DateTime now = DateTime.Now.AddTicks(PBoxContext.WebDiffTime);
                    this.ExchTime.Text = string.Format("北京时间：{0}", now.ToString("T"));
                    return;
                }
                buff.Clear();
                foreach (ExchangeTimeInfo info in Exchanges)
                {
                    buff.Append(info.ExchangeName);
                    buff.Append('：');
                    buff.Append(info.LastTime.ToString("T"));
                    buff.Append("   ");
                }
                // TrimEnd drops the three spaces after the last entry, so two entries give
                // "A：hh:mm:ss   B：hh:mm:ss" with no trailing gap.
                this.ExchTime.Text = buff.ToString().TrimEnd();
            };
            timer.Start();
        }

        public void AddExchangeTimeInfo(ExchangeTimeInfo info)
        {
            if (info == null)
                return;
            // Matching is by ExchangeType only, so a later info for a type already present is
            // ignored and does not replace the existing entry.
            var model = Exchanges.FirstOrDefault(p => p.ExchangeType == info.ExchangeType);
            if (model == null)
            {
                Exchanges.Add(info);
            }
        }
    }
}
