/*
 * Converts between a shortcut held as a ModifierKeys value plus a Key and its display text, such
 * as "Ctrl + Shift + S". Convert joins the parts with " + ", and ConvertBack splits the text on
 * '+' to rebuild both values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

namespace Prironor.Plugin.Trade.Converter
{
    internal class ShortCutKeyConverter : IMultiValueConverter
    {

        private static readonly string CtrlKey = "Ctrl";
        private static readonly string AltKey = "Alt";
        private static readonly string ShiftKey = "Shift";

        /// <summary>
        /// Keys are upper-cased so ConvertBack can match modifier names in any case after
        /// upper-casing each trimmed piece.
        /// </summary>
        private static readonly Dictionary<string, ModifierKeys> ModifierKeyDict = new Dictionary<string, ModifierKeys>()
        {
            {CtrlKey.ToUpper(), ModifierKeys.Control },
            {AltKey.ToUpper(), ModifierKeys.Alt },
            {ShiftKey.ToUpper(), ModifierKeys.Shift }
        };

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Returns an empty string until both bound values are available; otherwise values[0]
            // must be a ModifierKeys and values[1] a Key.
            if (values == null || values.Count() != 2 || values.Contains(DependencyProperty.UnsetValue))
                return string.Empty;

            ModifierKeys modifierKey = (ModifierKeys)values[0];
            Key key = (Key)values[1];

            string keyString = "";
            // Modifiers are always written in the order Ctrl, Alt, Shift. For example,
            // Control|Shift with Key.S gives "Ctrl + Shift + S".
            if ((modifierKey & ModifierKeys.Control) > 0)
            {
                keyString = keyString + CtrlKey + " + ";
            }

            if ((modifierKey & ModifierKeys.Alt) > 0)
            {
                keyString = keyString + AltKey + " + ";
            }

            if ((modifierKey & ModifierKeys.Shift) > 0)
            {
                keyString = keyString + ShiftKey + " + ";
            }

            keyString = keyString + key;

            return keyString;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            ModifierKeys modifierKey = ModifierKeys.None;
            Key key = Key.None;

            foreach (string key2 in value.ToString().Split('+'))
            {
                ModifierKeys modifierKey2;
                if (ModifierKeyDict.TryGetValue(key2.Trim().ToUpper(), out modifierKey2))
                {
                    modifierKey |= modifierKey2;
                }
                else
                {
                    // Any piece that is not a modifier name is parsed as a Key, so the last such
                    // piece wins. An unknown name makes Enum.Parse throw.
                    key = (Key)Enum.Parse(typeof(Key), key2);
                }
            }

            return new object[] { modifierKey, key };        }
    }
}
