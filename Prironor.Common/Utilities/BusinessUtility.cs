using Prironor.DataModel.Hq.Rsponse;

namespace Prironor.Common.Utilities
{
    public static class BusinessUtility
    {
        /// <summary>
        /// Whether orders of the instrument carry an open/close flag: always on the futures
        /// exchanges; on the stock exchanges ("1", "2") only for options (product type '2' or '7').
        /// </summary>
        public static bool HQIsKpEnable(RspQryHQSnapshot hq)
        {
            if (hq == null)
                return false;
            if (hq.ExchangeType == "1" || hq.ExchangeType == "2")
                return hq.ProductType == '2' || hq.ProductType == '7';
            return true;
        }
    }
}
