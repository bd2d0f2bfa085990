/*
 * Freezable with a single Data dependency property. A Freezable placed in resources inherits the
 * DataContext, so Data can be bound there and read by elements that sit outside the visual tree,
 * such as grid columns.
 */
using System.Windows;
using Prironor.DataModel;

namespace Prironor.Plugin.Trade.Model
{
    /// <summary>
    /// 重新绑定上下文的工具类
    /// </summary>
    public class BindingProxy : Freezable
    {
        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register("Data", typeof(object), typeof(BindingProxy), new UIPropertyMetadata(null));

        public object Data
        {
            get { return GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }

        /// <summary>
        /// Freezable requires this override to create fresh instances when it clones or freezes;
        /// returning BindingProxy keeps the Data property on the copies.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new BindingProxy();
        }
    }
}
