using Prironor.DataModel.Common;

namespace Prironor.Business.Core.Services
{
    /// <summary>
    /// 行情产品类型（RspQryHQSnapshot.ProductType 的字符值）
    /// </summary>
    public static class HqProductType
    {
        /// <summary>
        /// 期货组合
        /// </summary>
        public const char FexComb = (char)ProductType.PtCombo;
    }
}
