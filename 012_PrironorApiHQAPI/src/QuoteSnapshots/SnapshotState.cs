/*
 * Holds a quote snapshot together with a ready flag, read and written through plain getter and
 * setter pairs.
 */
using Prironor.DataModel.Hq.Rsponse;

namespace QuoteSnapshots
{
    internal class SnapshotState
    {
        private bool ready;
        private RspQryHQSnapshot snapshot;

        /// <summary>
        /// A new state starts ready with the given snapshot; a null snapshot is stored as given.
        /// </summary>
        public SnapshotState(RspQryHQSnapshot snapshot)
        {
            SetReady(true);
            SetSnapshot(snapshot);
        }

        public bool GetReady()
        {
            return ready;
        }

        public void SetReady(bool ready)
        {
            this.ready = ready;
        }

        public RspQryHQSnapshot GetSnapshot()
        {
            return snapshot;
        }

        public void SetSnapshot(RspQryHQSnapshot snapshot)
        {
            this.snapshot = snapshot;
        }
    }
}
