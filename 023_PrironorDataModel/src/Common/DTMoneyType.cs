/*
 * Single-character string currency codes compared as exact strings; case matters, so "W" (JPY) and
 * "w" (TWD) are different currencies. Being const, these values are copied into calling assemblies
 * when they compile.
 */
namespace Prironor.DataModel.Common
{
    public static class DTMoneyType
    {
        public const string RMB = "0";

        public const string USD = "1";

        public const string HKD = "2";

        public const string SZ_HKD = "3";

        public const string AUD = "6";

        public const string CAD = "E";

        public const string GBP = "Q";

        public const string DKK = "k";

        public const string MOP = "o";

        public const string SEK = "r";

        public const string SGD = "t";

        public const string THB = "v";

        public const string IDR = "s";

        public const string MYR = "f";

        public const string PHP = "l";

        public const string EUR = "M";

        public const string JPY = "W";

        public const string TWD = "w"; // 新台币   
    }
}
