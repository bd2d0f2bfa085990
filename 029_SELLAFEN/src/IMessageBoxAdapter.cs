using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using System.Windows.Interop;
namespace SELLAFEN
{
    /// <summary>
    /// 消息弹出框适配器
    /// </summary>
    public interface IMessageBoxAdapter
    {
        /// <summary>
        /// 对话框弹出
        /// </summary>
        MessageBoxResult Show(string messageBoxText);

        /// <summary>
        /// 对话框弹出
        /// </summary>
        MessageBoxResult Show(string messageBoxText, string caption);

        /// <summary>
        /// 对话框弹出
        /// </summary>
        MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button);

        /// <summary>
        /// 对话框弹出
        /// </summary>
        MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon);
    }
}
