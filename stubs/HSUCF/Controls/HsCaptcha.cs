// Stand-in for the HSUCF host framework: not served by any package registry.
using System;
using System.Windows.Controls;

namespace HSUCF.WPF.Controls
{
    /// <summary>Shows a random check code (Value); Refresh draws a new one.</summary>
    public class HsCaptcha : Label
    {
        private const string Alphabet = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
        private static readonly Random Random = new Random();

        public HsCaptcha()
        {
            Refresh();
        }

        public string Value { get; private set; }

        public void Refresh()
        {
            var chars = new char[4];
            lock (Random)
            {
                for (int i = 0; i < chars.Length; i++)
                    chars[i] = Alphabet[Random.Next(Alphabet.Length)];
            }
            Value = new string(chars);
            Content = Value;
        }
    }
}
