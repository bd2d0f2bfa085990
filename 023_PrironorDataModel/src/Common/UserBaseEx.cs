/*
 * A user-key extension, plus FundAccountInfo, a fund account record with client and product names
 * and its own order, trade and holding collections.
 */
namespace Prironor.DataModel.Common
{
    public static class UserBaseEx
    {
        public static string GetUserKey(this UserBase user)
        {
            // The key is the account ID alone; a null ID gives an empty string.
            return string.Format("{0}", user.AccountID);
        }
    }

    public class FundAccountInfo
    {
        public string FundAccount { get; set; }
        public string InvestAccount { get; set; }
        public string ClientName { get; set; }
        public string ProductName { get; set; }
        /// <summary>
        /// 资产性质，沪交所使用
        /// </summary>
        public char AssetProp { get; set; }

        public System.Collections.ObjectModel.ObservableCollection<Rsponse.RspQryOrder> OrderList { get; set; }
        public System.Collections.ObjectModel.ObservableCollection<Rsponse.RspQryBusiness> TradeList { get; set; }
        public System.Collections.ObjectModel.ObservableCollection<Rsponse.RspQryHold> HoldList { get; set; }

        /// <summary>
        /// All three lists start empty, never null, so callers can add to them without checks.
        /// </summary>
        public FundAccountInfo()
        {
            OrderList = new System.Collections.ObjectModel.ObservableCollection<Rsponse.RspQryOrder>();
            TradeList = new System.Collections.ObjectModel.ObservableCollection<Rsponse.RspQryBusiness>();
            HoldList = new System.Collections.ObjectModel.ObservableCollection<Rsponse.RspQryHold>();
        }
    }
}
