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
            // A missing key, or no WPF Application, gives an empty string.
            Object temp = TryFindResource(key);
            if (temp != null)
            {
                return temp.ToString();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Outside a WPF process (such as the test host) PresentationFramework cannot be loaded
        /// and there is no Application: then no resource is found.
        /// </summary>
        private static Object TryFindResource(String key)
        {
            try
            {
                return FindInApplication(key);
            }
            catch (System.IO.FileNotFoundException)
            {
                return null;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static Object FindInApplication(String key)
        {
            return Application.Current?.TryFindResource(key);
        }

        public static T LoadResource<T>(String key)
        {
            Object temp = TryFindResource(key);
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
