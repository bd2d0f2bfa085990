/*
 * Internal contract for handlers that take a data center, receive future entrust query responses
 * and judge whether a future order may go out.
 */
using SELLAFEN;
using SELLAFEN.DataCenter;

namespace DataCenterHandlers
{
    internal interface IOrderHandler
    {
        void SetDataCenter(SELLAFEN.DataCenter.DataCenter dataCenter);
        void UpdateResponse(FutureEntrustQueryResponse response);
        /// <summary>
        /// Returns a Response for the given future entrust request under the account id, rather
        /// than a plain yes or no.
        /// </summary>
        Response CanOrder(FutureEntrustRequest request, string accountId);
    }
}
