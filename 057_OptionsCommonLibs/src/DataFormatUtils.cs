/*
 * Formats doubles as text with a fixed number of decimal places, and writes an object's public
 * state to the console through reflection. The two static helpers share no state and can be called
 * in any order.
 */
using System;
using System.Linq;
using System.Text;
using System.Reflection;

namespace OptionsCommonLibs
{
    /// <summary>
    /// 参数格式化显示类（对小数按指定位数显示）
    /// </summary>
    public  class DataFormatUtils
    {
        /// <summary>
        /// 将double转化为字符串（保留num位小数点，num不大于0时不做精度调整）
        /// </summary>
        /// <param name="data">小数</param>
        /// <param name="num">小数位数</param>
        /// <returns>精度调整后的字符串</returns>
        public static string GenerateSignificantDigitsForDouble(double data, int num=0)
        {
            // A positive num builds a custom format string of "0." followed by num zeros; for num
            // = 3 that is "0.000", so 2.5 becomes "2.500".
            if (num > 0)
            {
                StringBuilder aFmt = new StringBuilder("0.");
                for (int i = 0; i < num; ++i)
                {
                    aFmt.Append("0");
                }
                if (data > 0)
                {
                    // PadRight only lengthens a result shorter than num characters, adding zeros
                    // on the right.
                    return data.ToString(aFmt.ToString()).PadRight(num, '0') ;
                }

                if (data < 0)
                {
                    // The width allows one more character for the leading minus sign.
                    return data.ToString(aFmt.ToString()).PadRight(num+1, '0');
                }

                // Zero, and also NaN because it is neither above nor below zero, returns the
                // format string itself, e.g. "0.00" for num = 2.
                return aFmt.ToString();
            }
            else
            {
                // Without a positive num the value keeps its default ToString form, and zero and
                // NaN both come back as "0".
                if (data > 0 || data < 0)
                {
                    return data.ToString();
                }
                return "0";
            }
        }

        /// <summary>
        /// Writes the type name, then for a struct its ToString text and every public field, or for
        /// a class every public property, one per tab-indented line. obj must not be null because
        /// GetType is called on it.
        /// </summary>
        public static void PrintInfo(Object obj)
        {
            //获取class实例化对象
            Type t = obj.GetType();
            //获取该类的所有的属性
            PropertyInfo[] pInfo = t.GetProperties();

            StringBuilder info = new StringBuilder(t.Name + ": {");
            if (t.IsValueType)//结构体类型
            {
                info.Append("\n\t" + obj);
                foreach (FieldInfo item in t.GetFields())
                {
                    info.Append("\n\t" + item.Name + ":" + item.GetValue(obj));
                }
            }

            else
            {
                foreach (PropertyInfo item in pInfo)
                {
                    info.Append("\n\t" + item.Name + ":" + item.GetValue(obj, null));
                }
            }
            info.Append("\n}");
            Console.WriteLine(info);
        }
    }
}
