/*
 * Turns a raw code value into its display name for WPF bindings, using lists held in the config
 * that Utility.GetConfig returns. The binding's ConverterParameter, one of HSEntrustBs,
 * HSOCDirection, HSEntrustStatus or HSHoldDirection, selects the list to search. The first entry
 * whose Value equals the value's string form supplies the Name. A missing config, an entry that is
 * not found or an unknown parameter all show the value's own string. ProvideValue returns the
 * converter itself so XAML can use it as a markup extension.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace SELLAFEN.Common
{
    /// <summary>
    /// 恒生外盘字典值转换器。
    /// </summary>
    [ValueConversion(typeof(object), typeof(string))]
    public class HSDictionaryConverter : InstanceMarkupExtension<HSDictionaryConverter>, IValueConverter
    {
        /// <summary>
        /// Converts a dictionary value to its display name.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value skips every lookup and returns null rather than an empty string.
            if (value != null)
            {
                // The config is fetched on each call. When it is unavailable the raw value is
                // shown unchanged, so 2 displays as "2".
                var config = Utility.GetConfig();
                if (config == null)
                {
                    return value.ToString();
                }

                // Parameter keys are matched by exact, case-sensitive string equality against the
                // names below.
                string par = parameter.ToString();

                if (par == "HSEntrustBs")
                {
                    // Entries are compared with the value's string form, and if several entries
                    // share a Value the first one wins.
                    var r = config.Dictionary.HSEntrustBsDicts.FirstOrDefault(p => p.Value == value.ToString());
                    if (r != null)
                    {
                        return r.Name;
                    }
                    else
                    {
                        return value.ToString();
                    }
                }
                else if (par == "HSOCDirection")
                {
                    var r = config.Dictionary.HSOCDirectionDicts.FirstOrDefault(p => p.Value == value.ToString());
                    if (r != null)
                    {
                        return r.Name;
                    }
                    else
                    {
                        return value.ToString();
                    }
                }
                else if (par == "HSEntrustStatus")
                {
                    var r = config.Dictionary.HSEntrustStatusDicts.FirstOrDefault(p => p.Value == value.ToString());
                    if (r != null)
                    {
                        return r.Name;
                    }
                    else
                    {
                        return value.ToString();
                    }
                }
                else if (par == "HSHoldDirection")
                {
                    var r = config.Dictionary.HSEntrustBsDicts.FirstOrDefault(p => p.Value == value.ToString());
                    if (r != null)
                    {
                        return r.Name;
                    }
                    else
                    {
                        return value.ToString();
                    }
                }
                else
                {
                    // An unrecognised parameter does no lookup and shows the raw value.
                    return value.ToString();
                }
            }

            return null;
        }

        /// <summary>
        /// This does the opposite conversion, but we don't need it here.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Provides a reference to this object instance
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Returning this means the markup usage hands the binding this same instance as its
            // converter.
            return this;
        }
    }
}
