/*
 * HsNumericUpDown subclass whose template override only calls the base. Its private handler finds
 * the inner TextBox, focuses it and puts the caret after the last character.
 */
using HSUCF.WPF.Controls;
using System.Windows;
using System.Windows.Controls;

namespace Prironor.CustomControls
{
    /// <summary>
    /// 模板化NumericUpDown（解决要求三个按钮在不同地方位置）
    /// </summary>
    public class TemplateEmbeddedNumericUpDown : HsNumericUpDown
    {
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }

        private void RoutedEventHandler(object sender, RoutedEventArgs e)
        {
            var textbox = TreeHelper.FindChild<TextBox>(sender as HsNumericUpDown, string.Empty);
            if (textbox != null)
            {
                textbox.Focus();
                // Start at the text length with zero length places the caret at the end and
                // selects nothing.
                textbox.Select(textbox.Text.Length, 0);
            }
        }
    }
}
