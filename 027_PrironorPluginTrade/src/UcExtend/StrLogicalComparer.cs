/*
 * Orders strings by numeric value when both parse as double, puts a numeric string after a
 * non-numeric one, and otherwise falls back to string.CompareTo.
 */
using System;
using System.Collections.Generic;

namespace Prironor.Plugin.Trade.UcExtend
{
    public class StrLogicalComparer : Comparer<string>
    {
        public override int Compare(string x, string y)
        {
            try
            {
                double valueX, valueY;
                if (double.TryParse(x, out valueX) && double.TryParse(y, out valueY))
                {
                    if (valueX > valueY) return 1;
                    if (valueX < valueY) return -1;
                    return 0;
                }
                // This point is reached only when at most one side parses, so x = "5" against y =
                // "abc" returns 1 and numbers sort after text.
                if (double.TryParse(x, out valueX)) return 1;
                if (double.TryParse(y, out valueY)) return -1;
                return x.CompareTo(y);
            }
            catch
            {
                return x.CompareTo(y);
            }
        }
    }
}
