using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// Estimator names follow their Description labels; CC is close-to-close, and the others use
    /// open, high, low and close prices, matching the inputs of IRealizedVol.CalcRV.
    /// </summary>
    public enum LFHVEstimator
    {
        /// <summary>
        /// close to close
        /// </summary>
        [Description("Close to Close")]
        CC,
        /// <summary>
        /// Parkinson (1980)
        /// </summary>
        [Description("Parkinson (1980)")]
        PARKINSON,
        /// <summary>
        /// Garman and Klass (1980)
        /// </summary>
        [Description("Garman and Klass (1980)")]
        GARMAN_KLASS,
        /// <summary>
        /// Rogers-Satchell Estimator (1991)
        /// </summary>
        [Description("Rogers-Satchell Estimator (1991)")]
        ROGERS_SATCHELL,
        /// <summary>
        /// GK-Yang-Zhang Estimator (2000)
        /// </summary>
        [Description("GK-Yang-Zhang Estimator (2000)")]
        GK_YANG_ZHANG,
        /// <summary>
        /// Yang-Zhang Estimator (2000)
        /// </summary>
        [Description("Yang-Zhang Estimator (2000)")]
        YANG_ZHANG,
        // Names other SELLAFEN parts use for these values.
        FiveMinuteCloseCloseLFHV = 6,
        CloseToClose = CC,
        ClosePriceSigma = CC,
        parkinson = PARKINSON,
        Parkinson = PARKINSON,
        PK = PARKINSON,
        GarmanKlass = GARMAN_KLASS,
        GK = GARMAN_KLASS,
        RS = ROGERS_SATCHELL,
        GKYZ = GK_YANG_ZHANG,
        YZ = YANG_ZHANG,
    }
}
