/*
 * Lenient converters: each returns 0 instead of throwing when the string is null, empty or
 * unparsable, because TryParse leaves its out value at 0 on failure.
 */
using System;

namespace CommonDataInterfaceCenter
{
    public class ObvaVelUtils
    {
        /// <summary>
        /// 字符串转换double
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static double StringToDouble(string str)
        {
            Double didouble = 0;
            Double.TryParse(str, out didouble);
            return didouble;
        }

        public static int StringToInt(string str)
        {
            int intstr = 0;
            int.TryParse(str, out intstr);
            return intstr;
        }
    }
}
