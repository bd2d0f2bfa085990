using System.Windows;
using System.Windows.Controls;
using HSUCF.WPF.Controls;

namespace Prironor.Plugin.HQ.View
{
    /// <summary>
    /// Asks for the name of a quote page; Name holds the text typed once the dialog is confirmed.
    /// </summary>
    public class UserCustomPageView : HsWindow
    {
        private readonly TextBox nameBox = new TextBox() { Margin = new Thickness(8), MinWidth = 240 };

        public UserCustomPageView(string name)
        {
            Title = name;
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.Manual;
            nameBox.Text = name;

            var ok = new Button() { Content = "OK", IsDefault = true, Margin = new Thickness(8), MinWidth = 70 };
            ok.Click += (s, e) =>
            {
                // A blank name is not taken.
                if (!string.IsNullOrWhiteSpace(nameBox.Text))
                {
                    DialogResult = true;
                }
            };
            var cancel = new Button() { Content = "Cancel", IsCancel = true, Margin = new Thickness(8), MinWidth = 70 };

            var buttons = new StackPanel() { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);
            var panel = new StackPanel();
            panel.Children.Add(nameBox);
            panel.Children.Add(buttons);
            Content = panel;
        }

        /// <summary>The page name typed (trimmed).</summary>
        public new string Name
        {
            get { return nameBox.Text.Trim(); }
        }
    }
}
