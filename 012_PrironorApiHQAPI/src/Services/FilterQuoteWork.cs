/*
 * Passes quote snapshots to QuoteSnapshotEvent, either at once on the caller's thread or, when
 * filtering is on, through a queue that a background thread drains. While filtering, if more than
 * tolerance items are waiting and a new snapshot comes from an overseas exchange, the newest
 * queued snapshot with the same code is marked invalid. The consumer then skips it, so only the
 * newer price for that code is delivered. HQSnapshotPending wraps each queued snapshot together
 * with that flag.
 */
using Prironor.Common.Extend;
using Prironor.DataModel.Hq.Rsponse;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;

namespace Prironor.Api.HQAPI.Services
{
    class HQSnapshotPending
    {
        public HQSnapshotPending(RspQryHQSnapshot snapShot)
        {
            // Valid true means deliver; the filter sets it false to drop a superseded snapshot
            // still in the queue.
            Valid = true;
            SnapShot = snapShot;
        }
        public bool Valid { get; set; }

        public RspQryHQSnapshot SnapShot { get; set; }
    }

    public class FilterQuoteWork
    {
        private BlockingCollection<HQSnapshotPending> hqSnapshotQueue;

        public delegate void QuoteSnapshot(RspQryHQSnapshot snapshot);

        public event QuoteSnapshot QuoteSnapshotEvent;

        private bool filterQuote = false;

        /// <summary>
        /// Queue length that must be exceeded before coalescing starts; with 10, it begins once 11
        /// items are waiting.
        /// </summary>
        private int tolerance = 10;

        Thread filterThread;

        public FilterQuoteWork(bool _filter,int _tolerance)
        {
            hqSnapshotQueue = new BlockingCollection<HQSnapshotPending>();

            if(_filter)
            {
                // The consumer thread exists only in filtering mode. GetConsumingEnumerable blocks
                // until an item arrives, and nothing in this class calls CompleteAdding, so the
                // loop runs until the process ends.
                filterThread = new Thread(() =>
                {
                    foreach (var item in hqSnapshotQueue.GetConsumingEnumerable())
                    {
                        // Snapshots dequeued while no handler is attached are discarded.
                        if (item.Valid)
                            QuoteSnapshotEvent?.Invoke(item.SnapShot);
                    }
                });
                filterThread.IsBackground = true;
                filterThread.Start();
            }

            filterQuote = _filter;

            tolerance = _tolerance;
        }

        public void AddQuoteSnapshot(RspQryHQSnapshot snapshot)
        {
            if(!filterQuote)
            {
                QuoteSnapshotEvent?.Invoke(snapshot);
                return;
            }

            // Count and LastOrDefault read the queue at that moment. An item the consumer has
            // already taken keeps being delivered even if it matches.
            if(hqSnapshotQueue.Count > tolerance && snapshot.ExchangeType.IsOverseasExchange())
            {
                var lastdata = hqSnapshotQueue.LastOrDefault(x=>x.SnapShot.Code == snapshot.Code);
                if(lastdata != null)
                {
                    lastdata.Valid = false;
                }
            }

            hqSnapshotQueue.Add(new HQSnapshotPending(snapshot));
        }
    }


}
