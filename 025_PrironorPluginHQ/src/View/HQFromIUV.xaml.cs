/*
 * Defines a window, built on HsWindow, whose constructor loads its markup-defined content and
 * attaches a handler to its own Loaded event. The other methods have event-handler signatures for
 * a component-initialized event, a snapshot transaction click and checks on four exchange options.
 * The component-initialized handler queues its work on the window's dispatcher instead of running
 * it inline.
 */
namespace Prironor.Plugin.HQ.View
{
    using System;
    using System.Windows;
    using HSUCF.WPF.Controls;
    
    /// <summary>
    /// HQFromIUV.xaml 的交互逻辑
    /// </summary>
    public partial class HQFromIUV : HsWindow
    {
        public HQFromIUV()
        {
            InitializeComponent();

            // The subscription happens after InitializeComponent, so the handler runs only once
            // the built content has been loaded into the visual tree.
            this.Loaded += this.HQFromIUV_Loaded;
        }

        private void HQFromIUV_Loaded(object sender, RoutedEventArgs e)
        {
            
        }

        private void QHComponentInitialized(object sender, RoutedEventArgs e)
        {
            this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Config\IuvQuoteBoard\QuoteTableSchema_QH.xml");
                }));
        }

        private void IuvQuoteSnapshot_TransactionClicked(object sender, EventArgs e)
        {
        }

        private void CCFX_Checked(object sender, RoutedEventArgs e)
        {   
        }

        private void XSGE_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void XDCE_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void XZCE_Checked(object sender, RoutedEventArgs e)
        {
        }
    }
}
