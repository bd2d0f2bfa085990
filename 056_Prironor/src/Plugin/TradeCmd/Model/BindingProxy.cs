/*
 * A Freezable that holds one object in its Data dependency property, so that bindings declared
 * through a resource can reach the same data; CreateInstanceCore returns a fresh proxy, as
 * Freezable cloning requires.
 */
using System.Windows;

namespace Prironor.Plugin.TradeCmd.Model
{
    /// <summary>
    /// 数据代理,目前主要用于使指令窗口显示相同的数据
    /// </summary>
    public class BindingProxy : Freezable
    {
        public static readonly DependencyProperty DataProperty = DependencyProperty.Register("Data", typeof(object), typeof(BindingProxy), new UIPropertyMetadata(null));

        public object Data
        {
            get { return GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }

        protected override Freezable CreateInstanceCore()
        {
            return new BindingProxy();
        }
    }
}
