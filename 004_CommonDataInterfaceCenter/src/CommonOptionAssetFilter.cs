/*
 * Holds a page Id, the handler that receives asset updates and the latest CommonOptionAsset.
 * GetOptionAsset and GetStockAsset return this type.
 */
using Prironor.Business.Core;
using HSUCF.WPF.Core;
using Prironor.DataModel.Common;

namespace CommonDataInterfaceCenter
{
    public class CommonOptionAssetFilter
    {
        public string Id
        {
            get;
            set;
        }
        public CommonOptionAssetReceivedHander EventName
        {
            get;
            set;
        }

        public CommonOptionAsset optionAsset;
    }
 
}
