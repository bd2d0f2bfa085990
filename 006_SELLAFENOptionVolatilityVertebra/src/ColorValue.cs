/*
 * Plain settable data holder: a WPF Color, a Name, an IsChecked flag and a Perior integer.
 */
namespace SELLAFEN.OptionVolatilityVertebral
{
    public class ColorValue
    {
        public int Perior { get; set; }
        public bool IsChecked { get; set; }
        public System.Windows.Media.Color Color { get; set; }
        public string Name { get; set; }
    }
}
