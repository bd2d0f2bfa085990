/*
 * Filters keystrokes in a text box through a PreviewKeyDown handler that is attached once the
 * template is applied. Two bool dependency properties, both false by default, choose the filter.
 * With OnlyIntegerSurpported set, only unshifted digits, arrows, Back, Tab and Control shortcuts
 * pass. With only PositiveValueSurpported set, a single decimal point is also allowed once the box
 * has text. With neither set, no key is blocked. Text that arrives by other routes, such as a
 * Control+V paste, is not checked here.
 */
using System;
using System.Windows;
using System.Windows.Input;
using HSUCF.WPF.Controls;

namespace Prironor.CustomControls
{
    public class NumericTextBox : HsTextBox
    {
        /// <summary>
        /// When true, this flag takes precedence over PositiveValueSurpported in the key handler.
        /// </summary>
        public static readonly DependencyProperty OnlySurpportNumProperty = DependencyProperty.Register(
            "OnlyIntegerSurpported",typeof(bool), typeof(NumericTextBox), new PropertyMetadata(false));

        public static readonly DependencyProperty PositiveValueSurpportedProperty = DependencyProperty.Register(
            "PositiveValueSurpported",typeof(bool),typeof(NumericTextBox),new PropertyMetadata(false));

        public NumericTextBox()
        {

        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.PreviewKeyDown += TemplateEmbeddedTextBox_PreviewKeyDown;
        }

        public bool OnlyIntegerSurpported
        {
            get { return (bool)GetValue(OnlySurpportNumProperty); }
            set { SetValue(OnlySurpportNumProperty, value); }
        }

        public bool PositiveValueSurpported
        {
            get { return (bool)GetValue(PositiveValueSurpportedProperty); }
            set { SetValue(PositiveValueSurpportedProperty, value); }
        }


        private void TemplateEmbeddedTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            Key key = e.Key;
            // While an IME is composing, e.Key reports ImeProcessed and the real key is in
            // ImeProcessedKey, so the checks below use the real key.
            if (key == Key.ImeProcessed)
            {
                key = e.ImeProcessedKey;
            }

            if (this.OnlyIntegerSurpported)
            {
                // Shift is refused so that Shift+digit symbols are blocked. Key.Left through
                // Key.Down spans the four arrow keys. Modifiers equal to exactly Control lets
                // shortcuts such as copy and paste through.
                if ((key >= Key.D0 && key <= Key.D9 && e.KeyboardDevice.Modifiers != ModifierKeys.Shift)
                    || (key >= Key.NumPad0 && key <= Key.NumPad9 && e.KeyboardDevice.Modifiers != ModifierKeys.Shift)
                    || (key >= Key.Left && key <= Key.Down || key == Key.Back || key == Key.Tab || e.KeyboardDevice.Modifiers == ModifierKeys.Control))
                {
                    e.Handled = false;
                }
                else
                {
                    e.Handled = true;
                }
            }
            else if (this.PositiveValueSurpported)
            {
                //仅支持正数    
                if (key == Key.OemPeriod || key == Key.Decimal)//小数点
                {
                    // The test uses the text before this key is applied. With "12" a point is
                    // allowed. With "" or "1.5" the point falls through to the next check, which
                    // blocks it because the period keys are not in its list.
                    if (this.Text.Length > 0 && !this.Text.Contains("."))//首个字母不能是. 只能包含一个.                                            
                    {
                        e.Handled = false;
                        return;
                    }
                }
                // There is no minus key in this list, so a negative sign can never be typed in
                // this mode.
                if (  (key >= Key.D0 && key <= Key.D9 && e.KeyboardDevice.Modifiers != ModifierKeys.Shift)
                   || (key >= Key.NumPad0 && key <= Key.NumPad9 && e.KeyboardDevice.Modifiers != ModifierKeys.Shift)
                   || (key >= Key.Left && key <= Key.Down || key == Key.Back || key == Key.Tab || e.KeyboardDevice.Modifiers == ModifierKeys.Control))
                {
                    e.Handled = false;
                }
                else
                {
                    e.Handled = true;
                }
            }
        }
    }
}
