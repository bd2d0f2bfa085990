/*
 * Turns a raw code value into its display name for WPF bindings, using lists held in the config
 * that Utility.GetConfig returns. The binding's ConverterParameter picks the list to search:
 * CTPEntrustBs, CTPOCDirection, CTPEntrustStatus or CTPHoldDirection. The first entry whose Value
 * equals the value's string form supplies the Name. A missing config, an entry that is not found
 * or an unknown parameter all fall back to the value's own string. ProvideValue returns the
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
    /// 中国CTP外盘字典值转换器。
    /// </summary>
    [ValueConversion(typeof(object), typeof(string))]
    public class CTPDictionaryConverter : InstanceMarkupExtension<CTPDictionaryConverter>, IValueConverter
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
                // shown, so 1 displays as "1".
                var config = Utility.GetConfig();
                if (config == null)
                {
                    return value.ToString();
                }

                // Parameter keys are matched by exact, case-sensitive string equality against the
                // four names below.
                string par = parameter.ToString();

                if (par == "CTPEntrustBs")
                {
                    // Entries are compared with the value's string form, and if several entries
                    // share a Value the first one wins.
                    var r = config.Dictionary.CTPEntrustBsDicts.FirstOrDefault(p => p.Value == value.ToString());
                    if (r != null)
                    {
                        return r.Name;
                    }
                    else
                    {
                        return value.ToString();
                    }
                }
                else if (par == "CTPOCDirection")
                {
                    var r = config.Dictionary.CTPOCDirectionDicts.FirstOrDefault(p => p.Value == value.ToString());
                    if (r != null)
                    {
                        return r.Name;
                    }
                    else
                    {
                        return value.ToString();
                    }
                }
                else if (par == "CTPEntrustStatus")
                {
                    var r = config.Dictionary.CTPEntrustStatusDicts.FirstOrDefault(p => p.Value == value.ToString());
                    if (r != null)
                    {
                        return r.Name;
                    }
                    else
                    {
                        return value.ToString();
                    }
                }
                else if (par == "CTPHoldDirection")
                {
                    var r = config.Dictionary.CTPHoldDirectionDicts.FirstOrDefault(p => p.Value == value.ToString());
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
