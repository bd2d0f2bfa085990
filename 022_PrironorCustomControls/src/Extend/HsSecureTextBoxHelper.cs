/*
 * Makes the text of an HsSecureTextBox available to a binding. The behavior copies the box's Value
 * into the attached Password property on each TextChanged. The property binds two-way by default,
 * so a binding on it pushes the value to its source. The flow goes one way only, because nothing
 * writes Password back into the box.
 */
using System;
using System.Windows;
using System.Windows.Interactivity;
using HSUCF.WPF.Controls;
namespace Prironor.CustomControls.Extend 
{
    //HasSecureTextBox不支持DataBinding
    public static class HsSecureTextBoxHelper
    {
        public static void SetPassword(HsSecureTextBox obj, string value)
        {
            obj.SetValue(PasswordProperty,value);
        }
        /// <summary>
        /// The default is null, and the property stays null until the first text change.
        /// </summary>
        public static readonly DependencyProperty PasswordProperty =
            DependencyProperty.RegisterAttached("Password",
                                                 typeof (string),
                                                 typeof (HsSecureTextBoxHelper), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
     
    }
    public class HsSecureTextBoxBehavior : Behavior<HsSecureTextBox>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            // AssociatedObject is set by the time OnAttached runs, so no null check is made here.
            AssociatedObject.TextChanged += TextChanged;
        }
        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.TextChanged -= TextChanged;

        }
        private void TextChanged(object sender,EventArgs e)
        {
            var val = sender as HsSecureTextBox;
            if(val!=null)
            HsSecureTextBoxHelper.SetPassword(val, val.Value);
        }
    }
}
