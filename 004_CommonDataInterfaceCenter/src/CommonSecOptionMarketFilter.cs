/*
 * Request for GetAllSecMarket: a page Id plus the handler, declared in OptionTrade.cs, that
 * receives each CommonSecMarketInfo.
 */
using Prironor.Business.Core;
using HSUCF.WPF.Core;
using Prironor.DataModel.Common;

namespace CommonDataInterfaceCenter
{
    public class CommonSecOptionMarketFilter
    {
        public string Id
        {
            get;
            set;
        }
        public CommonSecMarketInfoReceivedHander EventName
        {
            get;
            set;
        }   
    }

}
