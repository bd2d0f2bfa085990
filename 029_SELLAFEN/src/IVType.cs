/*
 * Volatility source: theoretical implied volatility (0), or the underlying's realized volatility
 * over 10, 20, 45 or 60 days (1–4).
 */
using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// IV类型
    /// </summary>
    public enum IVType
    {
        [Description("理论隐含波动率")]
        THEORETICAL_IV,
        [Description("标的10日已实现波动率")]
        SUBJECT_HV10,
        [Description("标的20日已实现波动率")]
        SUBJECT_HV20,
        [Description("标的45日已实现波动率")]
        SUBJECT_HV45,
        [Description("标的60日已实现波动率")]
        SUBJECT_HV60,
        // Names other SELLAFEN parts use for these values.
        Json = 5,
        选择无 = 6,
        MAXDIFF = 7,
        /// <summary>
        /// Json, 选择无 and MAXDIFF above hold new values 5 to 7; every name from here aliases 0 to 4,
        /// with HV_IV equal to the theoretical value and each 历史 name equal to the realized member
        /// of the same day count.
        /// </summary>
        TheoreticalIV = THEORETICAL_IV,
        UseTheoreticalIV = THEORETICAL_IV,
        HV_IV = THEORETICAL_IV,
        Hv10 = SUBJECT_HV10,
        HV10 = SUBJECT_HV10,
        UseHV10 = SUBJECT_HV10,
        标的10日历史波动率 = SUBJECT_HV10,
        Hv20 = SUBJECT_HV20,
        HV20 = SUBJECT_HV20,
        UseHV20 = SUBJECT_HV20,
        标的20日历史波动率 = SUBJECT_HV20,
        Hv45 = SUBJECT_HV45,
        HV45 = SUBJECT_HV45,
        UseHV45 = SUBJECT_HV45,
        标的45日历史波动率 = SUBJECT_HV45,
        Hv60 = SUBJECT_HV60,
        HV60 = SUBJECT_HV60,
        UseHV60 = SUBJECT_HV60,
        标的60日历史波动率 = SUBJECT_HV60,
    }
}
