/*
 * Holds the manual-order indicator and the algorithm ID with its type. RequestCombEntrust inherits
 * these fields for combination orders.
 */
using Prironor.DataModel.Common;

namespace Prironor.DataModel.Request
{
    public class ReqLMEStrategyVerify
    {
        public ReqLMEStrategyVerify()
        {
            // A new request counts as a normal order unless the caller changes this.
            ManualOrderIndicator = LMEManualOrderIndicator.NormalOrder;
        }
        /// <summary>
        /// 下单方式
        /// </summary>
        public LMEManualOrderIndicator ManualOrderIndicator { get; set; }

        /// <summary>
        /// 算法ID
        /// </summary>
        public string MifidAlgorithmId { get; set; }

        /// <summary>
        /// 算法ID类型
        /// </summary>
        public LMEMifidAlgorithmIdType MifidAlgorithmIdType { get; set; }
    }
}
