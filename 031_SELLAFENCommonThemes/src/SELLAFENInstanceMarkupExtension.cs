/*
 * Lets a type T act as its own XAML markup extension. One T per closed generic type is created in
 * the static constructor, and every ProvideValue call returns that instance.
 */
using System;
using System.Windows.Markup;
using SELLAFEN.Common.Themes;

namespace SELLAFEN.Common.Themes
{
    public abstract class SELLAFENInstanceMarkupExtension<T> : MarkupExtension where T : class, new()
    {
        static SELLAFENInstanceMarkupExtension()
        {
            Converter = new T();
        }

        private static T Converter;

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return Converter;
        }
    }
}
