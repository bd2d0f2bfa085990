using IUV.Common.Models;

namespace SELLAFEN.Models.Common
{
    public partial class QuoteData
    {
        /// <summary>
        /// Keeps the newest snapshot per code (ProdCode.MarketCode) and passes the push on to this
        /// object's OnPublished listeners.
        /// </summary>
        private void OnQuoteAdapterPublished(object sender, QuoteSnapshot snapshot)
        {
            if (snapshot == null)
            {
                return;
            }

            lock (snapshots)
            {
                snapshots[snapshot.ProdCode + "." + snapshot.MarketCode] = snapshot;
            }

            OnPublished?.Invoke(sender, snapshot);
        }
    }
}
