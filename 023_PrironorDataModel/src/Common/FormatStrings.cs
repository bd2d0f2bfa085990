/*
 * Format for doubles with no trailing zeros: 1.50 prints "1.5", 2.0 prints "2".
 */
namespace Prironor.DataModel.Common
{
    public static class FormatStrings
    {
        public const string DoubleFixedPoint = "0.################";
    }
}
