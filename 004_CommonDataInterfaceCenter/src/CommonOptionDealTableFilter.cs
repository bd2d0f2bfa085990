/*
 * Pairs a page Id with its list of deal rows and the handler called with each CommonDealTable.
 * GetOptionTradeDealList and GetStockTradeDealList return it.
 */
using System.Collections.Generic;
using Prironor.Business.Core;
using HSUCF.WPF.Core;
using Prironor.DataModel.Common;

namespace CommonDataInterfaceCenter
{
    public class CommonOptionDealTableFilter
    {
        public List<CommonDealTable> DealTables;

        public string Id
        {
            get;
            set;
        }
        public CommonDealTableReceivedHander EventName
        {
            get;
            set;
        }
    }
}
