// Stand-in for the HSUCF host framework: not served by any package registry.
using System;
using System.Text;
using System.Windows.Controls;

namespace HSUCF.WPF.Controls
{
    /// <summary>
    /// A password input. The typed text stays inside a PasswordBox; Value carries it encoded and
    /// Decode turns a Value back into the text.
    /// </summary>
    public class HsSecureTextBox : UserControl
    {
        private readonly PasswordBox _box = new PasswordBox();

        public HsSecureTextBox()
        {
            Content = _box;
            _box.PasswordChanged += (s, e) => TextChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler TextChanged;

        public string Value => Encode(_box.Password);

        /// <summary>The typed text.</summary>
        public string Text
        {
            get { return _box.Password; }
            set { _box.Password = value ?? string.Empty; }
        }

        public void Clear()
        {
            _box.Clear();
        }

        public static string Decode(string value)
        {
            return string.IsNullOrEmpty(value) ? string.Empty : Encoding.UTF8.GetString(Convert.FromBase64String(value));
        }

        private static string Encode(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text ?? string.Empty));
        }
    }
}
