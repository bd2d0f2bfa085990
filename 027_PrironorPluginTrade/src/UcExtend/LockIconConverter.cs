/*
 * Maps a bool to one of two icon strings: true gives LockIconKey and false gives UnLockIconKey.
 */
using System;
using System.Windows.Data;


namespace Prironor.Plugin.Trade.UcExtend
{
    class LockIconConverter : IValueConverter
    {
        const string LockIconKey = "\uE657";
        const string UnLockIconKey = "\uE658";

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a boxed bool; null or another type throws on the unbox.
            if (!(bool)value)
            {
                return UnLockIconKey;
            }
            return LockIconKey;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
