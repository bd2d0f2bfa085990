/*
 * Implements SELLAFEN.IMessageBoxAdapter by handing each Show overload's arguments to HsMessageBox
 * and returning its MessageBoxResult unchanged. GetInstance gives callers one shared adapter,
 * created on first request, while the public constructor still lets code build separate instances,
 * all of which behave identically because the adapter holds no per-instance state.
 */
using HSUCF.WPF.Controls;
using System.Windows;

namespace Prironor.Adapter
{
    /// <summary>
    /// 弹出对话框的适配器
    /// </summary>
    public class MTMessageBoxAdapter : SELLAFEN.IMessageBoxAdapter
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public MTMessageBoxAdapter()
        {

        }

        /// <summary>
        /// Shared instance returned by GetInstance; it stays null until the first GetInstance call.
        /// </summary>
        static MTMessageBoxAdapter mInstance;
        /// <summary>
        /// 获取实例对象
        /// </summary>
        /// <returns></returns>
        public static MTMessageBoxAdapter GetInstance()
        {
            // Creation happens once, on the first call; every later call returns the same object.
            if (null == mInstance)
                mInstance = new MTMessageBoxAdapter();

            return mInstance;
        }

        /// <summary>
        /// 弹出信息提示窗口
        /// </summary>
        public MessageBoxResult Show(string messageBoxText)
        {
            return HsMessageBox.Show(messageBoxText);
        }

        /// <summary>
        /// 弹出信息提示窗口
        /// </summary>
        public MessageBoxResult Show(string messageBoxText, string caption)
        {
            return HsMessageBox.Show(messageBoxText, caption);
        }

        /// <summary>
        /// 弹出信息提示窗口
        /// </summary>
        public MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            return HsMessageBox.Show(messageBoxText, caption, button);
        }

        /// <summary>
        /// 弹出信息提示窗口
        /// </summary>
        public MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return HsMessageBox.Show(messageBoxText, caption, button);
        }

    }
}
