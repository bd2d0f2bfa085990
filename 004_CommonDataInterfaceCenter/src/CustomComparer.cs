/*
 * Orders strings by their numeric value, so "9" sorts before "10", an order that plain string
 * comparison would reverse.
 */
using System.Collections.Generic;

namespace CommonDataInterfaceCenter
{
    public class CustomComparer : IComparer<string>
    {
        public int Compare(string x, string y)
        {
            // Unparsable text becomes 0, so "abc" and "0" compare as equal.
            double x1 = ObvaVelUtils.StringToDouble(x);
            double y1 = ObvaVelUtils.StringToDouble(y);
            if (x1 > y1)
            {
                return 1;
            }
            else if (x1 == y1)
            {
                return 0;
            }
            else
            {
                return -1;
            }
        }
    }
}
