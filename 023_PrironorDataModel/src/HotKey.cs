/*
 * Describes a key binding and adds it to or removes it from a display label. AddToDisplay appends
 * the keys in brackets, and RemoveFromDisplay cuts the last bracketed part.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Prironor.DataModel.Common
{
    public class HotKey
    {
        public Key Key { get; set; }

        public ModifierKeys ModifierKey { get; set; }

        /// <summary>
        /// 功能键
        /// </summary>
        public EnumFunctionKey FunctionKey { get; set; }

        public static string AddToDisplay(HotKey hotkey, string display)
        {
            if (hotkey.ModifierKey == ModifierKeys.None)
            {
                display = string.Format("{0}({1})", display, hotkey.Key.ToString());
            }
            else
            {
                // With Control+B the label "Buy" becomes "Buy(Control+B)"; several modifiers print
                // as a comma-separated flag list.
                display = string.Format("{0}({1}+{2})", display, hotkey.ModifierKey, hotkey.Key.ToString());
            }
            return display;
        }

        public static string RemoveFromDisplay(string display)
        {
            int bracketsIndex = display.LastIndexOf('(');
            // Only a '(' after the first character is cut, so "Buy(Control+B)" returns "Buy". A
            // label with no '(', or one that starts with '(', is returned as is.
            if (bracketsIndex > 0)
            {
                int disLength = display.Length;
                display = display.Remove(bracketsIndex, disLength - bracketsIndex);
            }

            return display;
        }
    }
}
