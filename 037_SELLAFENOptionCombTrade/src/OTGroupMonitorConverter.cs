/*
 * Picks the background brush for a group entry by comparing it with the current group: a match
 * gets the highlight blue, everything else a dark base colour. With three bound values the test is
 * equal name and ID, and with two values it requires the very same object.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace SELLAFEN.OptionCombTrade
{
    public class OTGroupMonitorConverter : IMultiValueConverter
    {
        #region Convert

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            #region Convert

            // A fresh brush per call starts as the dark base colour and is returned unchanged when
            // inputs are missing or do not match.
            SolidColorBrush coverColor = new SolidColorBrush();
            coverColor.Color = Color.FromRgb(27,29,33);

            if (values.Length<2 || values[0] == null || values[1] == null)
                return coverColor;
            try
            {
                //分组
                var group = (OTGroupCode)values[0];
                var CurGroup = (OTGroupCode)values[1];

                //分组情况颜色设置
                if (values.Length == 3)
                {
                    // With three values the third is only a signal and its content is never read;
                    // separate group objects that share name and ID still count as current.
                    if(group.GroupName == CurGroup.GroupName && group.GroupID == CurGroup.GroupID)
                    {
                        coverColor.Opacity = 1.0;
                        coverColor.Color = Color.FromRgb(25, 72, 110);
                    }
                    return coverColor;
                }
                    

                // Identity test, so an equal copy of the current group is not highlighted here.
                if (object.ReferenceEquals(group, CurGroup))
                {
                    coverColor.Opacity = 1.0;
                    coverColor.Color = Color.FromRgb(25, 72, 110);
                }
                   
                return coverColor;
            }
            catch (Exception ex)
            {
                // A bound value that is not an OTGroupCode makes a cast throw, which lands here
                // and keeps the base colour.
                return coverColor;
            }


            #endregion
        }

        #endregion

        #region ConvertBack

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            #region ConvertBack

            throw new NotSupportedException();
            #endregion
        }

        #endregion
    }
}
