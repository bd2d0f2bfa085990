/*
 * A WPF user control that exposes two string dependency properties, a bar value and a text value,
 * both defaulting to an empty string, so markup can set or bind them.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
namespace StrategicPortfolioTrading
{
    /// <summary>
    ///ProgressBarText 
    /// </summary>
    public partial class ProgressBarText : UserControl
    {
        public ProgressBarText()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Registered as a string, not a number, so a value from markup or binding is stored as
        /// text.
        /// </summary>
        public static readonly DependencyProperty ProgressBarValueProperty =
       DependencyProperty.Register("ProgressBarValue", typeof(string), typeof(ProgressBarText), new PropertyMetadata(""));

        /// <summary>
        /// Bindings and styles read and write the dependency property directly, so logic added to
        /// this wrapper would be bypassed by them.
        /// </summary>
        public string ProgressBarValue
        {
            get { return (String)GetValue(ProgressBarValueProperty); }
            set { SetValue(ProgressBarValueProperty, value); }
        }

        /// <summary>
        /// Set independently of the bar value.
        /// </summary>
        public static readonly DependencyProperty ProgressBarTextValProperty =
       DependencyProperty.Register("ProgressBarTextVal", typeof(string), typeof(ProgressBarText), new PropertyMetadata(""));

        public string ProgressBarTextVal
        {
            get { return (String)GetValue(ProgressBarTextValProperty); }
            set { SetValue(ProgressBarTextValProperty, value); }
        }
    }

}
