/*
 * Code-behind for a XAML resource dictionary; the constructor's InitializeComponent loads the
 * paired markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace SELLAFEN.OptionUnderlyingVolatility.Themes
{
    public partial class Templates : ResourceDictionary
    {
        public Templates()
        {
            InitializeComponent();
        }
    }
}
