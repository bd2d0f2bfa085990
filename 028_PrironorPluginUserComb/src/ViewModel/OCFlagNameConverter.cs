namespace Prironor.Plugin.UserComb.ViewModel
{
    using Prironor.Common.Converters;
    using System;
    using System.Globalization;
    using System.Windows.Data;

    /// <summary>
    /// 开平状态转换器
    /// </summary>
    public class OCFlagNameConverter : IValueConverter
    {
        /// <summary>
        /// 将开平状态转换为文字说明：开，平...
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed char; the name lookup is left to EntrustConverter.GetKp.
            return EntrustConverter.GetKp((char)value);
        }

        //开平名称换成字符ConvertBack
        /// <summary>  
        /// 将文字说明转换回开平状态字符  
        /// </summary>  
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>  
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a string; mapping of unknown names is decided by
            // EntrustConverter.GetKpFromName.
            return EntrustConverter.GetKpFromName((string)value);
        }
    }
}
