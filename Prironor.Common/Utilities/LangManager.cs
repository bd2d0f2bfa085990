/*
 * Interface language and theme choices, and a check of the language chosen in the system settings.
 */
using Prironor.Common.Config;

namespace Prironor.Common.Utilities
{
    /// <summary>界面语言.</summary>
    public enum MtLanguage
    {
        CN = 0,
        EN = 1,
        /// <summary>
        /// ENGLISH has the same value 1 as EN, so the two compare equal.
        /// </summary>
        ENGLISH = EN,
    }

    public static class LangManager
    {
        /// <summary>True unless the system settings choose English.</summary>
        public static bool IsChineseLang()
        {
            // Only CN gives true; EN and ENGLISH, both 1, give false.
            return ConfigManager.GetInstance().SystemConfig.Language == MtLanguage.CN;
        }
    }
}

namespace Prironor.Common.Utilities
{
    /// <summary>界面主题.</summary>
    public enum MtTheme
    {
        /// <summary>深色</summary>
        MassiveBlack = 0,
        /// <summary>浅色</summary>
        MassiveWhite = 1,
    }
}
