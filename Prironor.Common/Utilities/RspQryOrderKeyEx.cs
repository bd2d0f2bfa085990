using Prironor.DataModel.Rsponse;

namespace Prironor.Common.Utilities
{
    /// <summary>The sort key of an order record (Prironor.DataModel cannot see BusinessOrderKey).</summary>
    public static class RspQryOrderKeyEx
    {
        extension(RspQryOrder o)
        {
            public BusinessOrderKey Key => new BusinessOrderKey(o.FundAccount, o.EntrustTime, o.EntrustNo, o.InitDate);
        }
    }
}
