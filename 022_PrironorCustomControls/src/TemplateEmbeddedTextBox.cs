/*
 * Extends NumericTextBox so that a bound Text value is also validated. When the template is
 * applied, an ErrorRule tied to this box is added to the Text binding, and it checks the box's
 * current text against the same two flags that drive key filtering.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Prironor.CustomControls
{
    public class TemplateEmbeddedTextBox : NumericTextBox
    {
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // This is null when Text has no binding, and then no rule is added.
            BindingExpression bindingTest = GetBindingExpression(TextProperty);
            if (bindingTest != null)
            {
                bindingTest.ParentBinding.ValidationRules.Add(new ErrorRule(this));
            }
        }

        private void RoutedEventHandler(object sender, RoutedEventArgs e)
        {
            var textBox = sender as TextBox;
            textBox.Focus();
            textBox.Select(textBox.Text.Length, 0);
        }
    }

    internal class ErrorRule : ValidationRule
    {
        /// <summary>
        /// The rule reads flags and text from this box, not from the value passed to Validate.
        /// </summary>
        private TemplateEmbeddedTextBox TextBox;
        public ErrorRule(TemplateEmbeddedTextBox sender)
        {
            this.TextBox = sender;
        }

        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            if (TextBox == null)
            {
                return new ValidationResult(true, null);
            }
            string text = TextBox.Text;
            if (TextBox.OnlyIntegerSurpported)
            {
                int num = 0;
                // Empty or non-numeric text fails TryParse, and a parsed value below zero is
                // rejected too, so "0" passes but "" and "-3" do not.
                if (!int.TryParse(text, out num) || num < 0)
                {
                    return new ValidationResult(false, "Data Error: 不是有效的正整数");
                }
            }
            else if (TextBox.PositiveValueSurpported)
            {
                double num = 0;
                // This overload parses with the current culture, so the accepted decimal separator
                // follows the culture.
                if (!double.TryParse(text, out num) || num < 0)
                {
                    return new ValidationResult(false, "Data Error: 不是有效的正数");
                }
            }
            // This point is also reached when neither flag is set, so any text is accepted.
            return new ValidationResult(true, null);
        }
    }
}
