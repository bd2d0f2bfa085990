/*
 * Extension that picks a usable price from a snapshot: 0 for null, LastPrice when at least
 * 0.00000001, otherwise PreClose, or PreSettlementPrice when isPreClose is false.
 */
using IUV.Common.Models;

namespace SELLAFEN
{
    public static class SELLAFENQuoteSnaoshotHelper
    {
        public static decimal SELLAFENGetLastPrice(this QuoteSnapshot obj,bool isPreClose=true )
        {
            if (obj == null)
            {
                return 0;
            }

            if (obj.LastPrice >= 0.00000001m)
            {
                return obj.LastPrice;
            }
            else if(isPreClose)
            {
                return obj.PreClose;
            }
            else
            {
                return obj.PreSettlementPrice;
            }
        }

    }
}
