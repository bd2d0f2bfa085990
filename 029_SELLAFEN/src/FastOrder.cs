/*
 * Quick-trade control that exposes one bindable property, StockCodeKey, which holds the QuoteCode
 * of the instrument it works on and defaults to null.
 */
namespace SELLAFEN
{
    using System.Windows;
    using System.Windows.Controls;
    using IUV.Common.Models;
    // 快速交易控件

    public class FastOrder:Control
    {
        /// <summary>
        /// Registered as a dependency property, so StockCodeKey can be set through bindings, styles
        /// and templates.
        /// </summary>
        public static readonly DependencyProperty StockCodeKeyProperty =
             DependencyProperty.Register("StockCodeKey", typeof(QuoteCode), typeof(FastOrder), new PropertyMetadata(null));

        // 代码类命
        public QuoteCode StockCodeKey
        {
            get
            {
                return (QuoteCode)GetValue(StockCodeKeyProperty);
            }
            set
            {
                SetValue(StockCodeKeyProperty, value);
            }
        }

    }
}
