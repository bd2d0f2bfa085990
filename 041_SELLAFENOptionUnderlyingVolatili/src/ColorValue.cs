/*
 * Bundles a WPF Color with a Name, an IsChecked flag and an integer Perior, all plain settable
 * properties with no validation; unset, Color is the default struct with every channel zero, Name
 * is null and Perior is 0.
 */
using System.Windows.Media;

namespace SELLAFEN.OptionUnderlyingVolatility 
{
    public class ColorValue
    {
        private int _perior;

        public int Perior
        {
            get { return _perior; }
            set { _perior = value; }
        }

        private bool _isChecked;

        public bool IsChecked
        {
            get { return _isChecked; }
            set { _isChecked = value; }
        }

        private Color _color;

        public Color Color
        {
            get { return _color; }
            set { _color = value; }
        }

        private string _name;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
    }
}
