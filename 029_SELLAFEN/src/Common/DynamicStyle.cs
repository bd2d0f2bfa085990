/*
 * Provides attached properties that merge a base Style and a derived Style into one new Style on
 * the element, so that a Style supplied at runtime, for example through a binding, can extend a
 * fixed base Style. Any change to these properties calls UpdateCompositeStyle. It walks each
 * style's BasedOn chain starting from the root, collects the styles in order, copies all of their
 * setters and triggers into a fresh Style, and assigns that Style to element.Style.
 */
using System.Collections.Generic;
using System.Windows;
/*
 
 ex: 
 xmlns:cm="clr-namespace:SELLAFEN.Common;assembly=SELLAFEN"
 <DataGrid ... cm:DynamicStyle.BaseStyle="{StaticResource BaseDataGridStyle }" cm:DynamicStyle.DerivedStyle="{Binding DataStyle}">
            <DataGrid.Style>
                <Style />
            </DataGrid.Style>
            <cm:DynamicStyle.DerivedStyle>
                <Style TargetType="DataGrid" />
            </cm:DynamicStyle.DerivedStyle>
 */
namespace SELLAFEN.Common
{
    public class DynamicStyle
    {
        /// <summary>
        /// Fixed style that goes first; setting or changing it rebuilds the element's composite
        /// Style.
        /// </summary>
        public static readonly DependencyProperty BaseStyleProperty =
            DependencyProperty.RegisterAttached("BaseStyle", typeof(Style), typeof(DynamicStyle), new UIPropertyMetadata(new PropertyChangedCallback(UpdateCompositeStyle)));

        /// <summary>
        /// Style layered after BaseStyle, so its setters and triggers come later in the combined
        /// Style; it can be bound, and each change triggers a rebuild.
        /// </summary>
        public static readonly DependencyProperty DerivedStyleProperty =
            DependencyProperty.RegisterAttached("DerivedStyle", typeof(Style), typeof(DynamicStyle), new UIPropertyMetadata(new PropertyChangedCallback(UpdateCompositeStyle)));

        public static readonly DependencyProperty BaseItemContainerStyleProperty =
            DependencyProperty.RegisterAttached("BaseItemContainerStyle", typeof(Style), typeof(DynamicStyle), new UIPropertyMetadata(new PropertyChangedCallback(UpdateCompositeStyle)));

        public static readonly DependencyProperty DerivedItemContainerStyleProperty =
            DependencyProperty.RegisterAttached("DerivedItemContainerStyle", typeof(Style), typeof(DynamicStyle), new UIPropertyMetadata(new PropertyChangedCallback(UpdateCompositeStyle)));

        public static Style GetBaseStyle(DependencyObject obj)
        {
            return (Style)obj.GetValue(BaseStyleProperty);
        }

        public static void SetBaseStyle(DependencyObject obj, Style value)
        {
            obj.SetValue(BaseStyleProperty, value);
        }

        public static Style GetDerivedStyle(DependencyObject obj)
        {
            return (Style)obj.GetValue(DerivedStyleProperty);
        }

        public static void SetDerivedStyle(DependencyObject obj, Style value)
        {
            obj.SetValue(DerivedStyleProperty, value);
        }

        public static Style GetBaseItemContainerStyle(DependencyObject obj)
        {
            return (Style)obj.GetValue(BaseItemContainerStyleProperty);
        }

        public static void SetBaseItemContainerStyle(DependencyObject obj, Style value)
        {
            obj.SetValue(BaseItemContainerStyleProperty, value);
        }

        public static Style GetDerivedItemContainerStyle(DependencyObject obj)
        {
            return (Style)obj.GetValue(DerivedItemContainerStyleProperty);
        }

        public static void SetDerivedItemContainerStyle(DependencyObject obj, Style value)
        {
            obj.SetValue(DerivedItemContainerStyleProperty, value);
        }

        private static void UpdateCompositeStyle(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            // Only FrameworkElement has a Style property to assign, so any other target throws.
            if (!(o is FrameworkElement))
            {
                throw new System.InvalidCastException("DynamicStyle only works with FrameworkElement based objects");
            }

            FrameworkElement element = (FrameworkElement)o;

            // Generate a new Style based on the styles given in this class
            List<Style> styles = new List<Style>();

            // The base chain is collected before the derived chain. Example: BaseStyle B is based
            // on A, and DerivedStyle D is based on C, which gives the list [A, B, C, D].
            if (DynamicStyle.GetBaseStyle(element) != null)
            {
                recurse_over_base_styles(styles, DynamicStyle.GetBaseStyle(element));
            }

            if (DynamicStyle.GetDerivedStyle(element) != null)
            {
                recurse_over_base_styles(styles, DynamicStyle.GetDerivedStyle(element));
            }

            // This overwrites whatever Style the element had; if both styles are null, the element
            // gets an empty Style.
            element.Style = CompositeStyle(styles);
        }

        /// <summary>
        /// Combines a list of styles into one new style
        /// </summary>
        /// <param name="styles">The styles to combine</param>
        private static Style CompositeStyle(ICollection<Style> styles)
        {
            // Combine the styles into one
            Style result = new Style();
            // Setters and triggers are copied in list order, from the root of the base chain to
            // the derived style last.
            foreach (Style s in styles)
            {
                foreach (SetterBase setter in s.Setters)
                {
                    result.Setters.Add(setter);
                }

                foreach (TriggerBase trigger in s.Triggers)
                {
                    result.Triggers.Add(trigger);
                }
            }
            return result;
        }

        /// <summary>
        /// Recurse through styles against their base style adding them to the given List
        /// </summary>
        /// <param name="styles">List of styles to add to</param>
        /// <param name="s">Style to recurse over</param>
        private static void recurse_over_base_styles(List<Style> styles, Style s)
        {
            // Recursing before the Add puts the root of the BasedOn chain first and s last.
            if (s.BasedOn != null)
            {
                recurse_over_base_styles(styles, s.BasedOn);
            }

            styles.Add(s);
        }
    }
}
