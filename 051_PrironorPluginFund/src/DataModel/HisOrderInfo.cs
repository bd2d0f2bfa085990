/*
 * Wraps one historical order response as a grid row. It keeps the response in a single property
 * whose storage goes through the base row's GetValue and SetValue, keyed by the property
 * expression.
 */
using Prironor.CustomControls;
using Prironor.DataModel.Rsponse;

namespace Prironor.Plugin.Fund.DataModel
{
    /// <summary>
    /// 历史委托(成交)
    /// </summary>
    public class HisOrderInfo : MTRowBase
    {
        public HisOrderInfo(RspHisOrder hisOrder)
        {
            this.HisOrder = hisOrder;
        }

        /// <summary>
        /// 历史业务
        /// </summary>
        public RspHisOrder HisOrder
        {
            get { return GetValue(() => this.HisOrder); }
            set { SetValue(() => this.HisOrder, value); }
        }
    }
}
