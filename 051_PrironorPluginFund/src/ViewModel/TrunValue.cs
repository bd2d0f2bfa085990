/*
 * Parses a string to a double and returns 0 instead of throwing when parsing fails, so Foregrounds
 * treats unparsable text as zero.
 */
using System.Runtime.CompilerServices;
namespace Prironor.Plugin.Fund.ViewModel
{
    public class TrunValue
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double StrToDouble(string str)
        {
            double result = 0;
            double.TryParse(str, out result);
            return result;
        }
    }
}
