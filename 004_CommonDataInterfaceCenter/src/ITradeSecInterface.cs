/*
 * Contract for the stock trading back end, the counterpart of ITradeInterface. It covers login,
 * single or batch orders, cancels, and per-page queries for deals, entrusts, holds and assets,
 * each returned as a filter bundle tied to a page id.
 */
using Prironor.DataModel.Common;
using System.Collections.Generic;


namespace CommonDataInterfaceCenter
{
    public interface ITradeSecInterface
    {
        /// <summary>
        /// All three arguments default to empty strings, so this can be called with none of them.
        /// </summary>
        CommonErrorInfo SecLogin(string account = "", string password = "", string serverKey = "");
        Dictionary<string, CommonEntrustReturn> SendEntrust(CommonEntrustInfo entrustInfo);
        Dictionary<string, CommonEntrustReturn> SendEntrustByBatch(List<CommonEntrustInfo> entrustInfos);
        Dictionary<int, CommonWithdrawReturn> OptionWithdraw(List<CommonOptionWithdrawParameter> WithdrawList);

        CommonOptionDealTableFilter GetStockTradeDealList(string id);
        CommonOptionEnturstTableFilter GetStockTradeEntrustList(string id);
        CommonOptionHoldTableFilter GetStockTradeHoldList(string id);
        CommonOptionAssetFilter GetStockAsset(string id);
        CommonHoldTable GetStockTradeHoldSingle(string stockCode);

        void GetEvent(string id);
    }
}
