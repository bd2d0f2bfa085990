using System;
using System.Windows;

namespace Prironor.DataModel.Common
{
    public class ResourceHelper
    {
        /// <summary>
        /// 加载资源文件
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static String LoadString(String key)
        {
            // Needs Application.Current to be set. A missing key gives an empty string.
            Object temp = Application.Current.TryFindResource(key);
            if (temp != null)
            {
                return temp.ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        public static T LoadResource<T>(String key)
        {
            Object temp = Application.Current.TryFindResource(key);
            if (temp != null)
            {
                // Throws InvalidCastException if the resource has another type. A missing key
                // gives default(T).
                return (T)temp;
            }
            else
            {
                return default(T);
            }
        }
    }
}
