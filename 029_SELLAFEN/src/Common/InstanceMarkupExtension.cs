/*
 * A markup extension base that gives XAML one static instance of T, created once for each T and
 * shared by every use.
 */
using System;
using System.Windows.Markup;

namespace SELLAFEN.Common
{
    public abstract class InstanceMarkupExtension<T> : MarkupExtension where T : class, new()
    {
        static T Converter = new T();

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return Converter;
        }
    }
}
