/*
 * Holds two shared static lists that mark orders whose price may not be modified. One lists order
 * command types (stop-loss, stop-profit, limit-loss, limit-profit). The other lists entrust
 * property strings from EntrustProp.
 */
using Prironor.DataModel.Common;

namespace Prironor.Plugin.Trade.Common
{
    public class ConstDef
    {
        /// <summary>
        /// 禁止改价的委托类型
        /// </summary>
        public static OrderCommandExt[] NotAllowModifyPriceOrder = new OrderCommandExt[]
        {
            OrderCommandExt.StopLoss,
            OrderCommandExt.StopProfit,
            OrderCommandExt.LimitLoss,
            OrderCommandExt.LimitProfit
        };

        /// <summary>
        /// 禁止改价的委托属性
        /// </summary>
        public static string[] NotAllowModifyPriceOrderProp = new string[]
        {
            EntrustProp.StopLossOrder,
            EntrustProp.StopProfitOrder,
            EntrustProp.LimitLossOrder,
            EntrustProp.LimitProfit,
            EntrustProp.StopLoss
        };
    }
}
