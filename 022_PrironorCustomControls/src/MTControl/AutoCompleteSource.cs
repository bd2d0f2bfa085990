using System;
using System.Collections;

namespace Prironor.CustomControls.MTControl
{
    /// <summary>
    /// What the auto-complete boxes (MTAutoCompleteBox, AutoCompleteTextBox) offer for the typed text,
    /// and which offered item the text names.
    /// </summary>
    public static class AutoCompleteSource
    {
        /// <summary>
        /// The items a combo box offers: the whole collection while nothing is typed, the provider's
        /// suggestions for the text otherwise; null without a provider.
        /// </summary>
        public static IEnumerable ItemsFor(string text, IComboSuggestionProvider provider)
        {
            if (provider == null)
                return null;
            return string.IsNullOrEmpty(text) ? provider.GetFullCollection() : provider.GetSuggestions(text);
        }

        /// <summary>
        /// The items a text box offers: the provider's suggestions for non-empty text, nothing for
        /// empty text or without a provider.
        /// </summary>
        public static IEnumerable ItemsFor(string text, ISuggestionProvider provider)
        {
            if (provider == null || string.IsNullOrEmpty(text))
                return null;
            return provider.GetSuggestions(text);
        }

        /// <summary>
        /// The text an item shows: the value of its property named memberPath, or the item itself
        /// without a path.
        /// </summary>
        public static string TextOf(object item, string memberPath)
        {
            if (item == null)
                return string.Empty;
            if (string.IsNullOrEmpty(memberPath))
                return item.ToString();
            object value = item.GetType().GetProperty(memberPath)?.GetValue(item, null);
            return value?.ToString() ?? string.Empty;
        }

        /// <summary>
        /// The first item whose shown text equals the typed text (case ignored), or null.
        /// </summary>
        public static object FindExact(IEnumerable items, string text, string memberPath)
        {
            if (items == null || string.IsNullOrWhiteSpace(text))
                return null;
            string typed = text.Trim();
            foreach (object item in items)
            {
                if (string.Equals(TextOf(item, memberPath), typed, StringComparison.OrdinalIgnoreCase))
                    return item;
            }
            return null;
        }
    }
}
