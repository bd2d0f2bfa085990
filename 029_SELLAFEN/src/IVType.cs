using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// IV类型
    /// </summary>
    public enum IVType
    {
        /// <summary>
        /// One theoretical implied volatility is followed by realized volatilities over 10, 20, 45
        /// and 60 days.
        /// </summary>
        [Description("理论隐含波动率")]
        THEORETICAL_IV,
        [Description("标的10日已实现波动率")]
        SUBJECT_HV10,
        [Description("标的20日已实现波动率")]
        SUBJECT_HV20,
        [Description("标的45日已实现波动率")]
        SUBJECT_HV45,
        [Description("标的60日已实现波动率")]
        SUBJECT_HV60 
    }
}
