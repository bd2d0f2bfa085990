/*
 * A dialog window whose pin button switches whether it stays above other windows. The chosen state
 * is kept in a field and applied again, with the matching button glyph, whenever the window
 * deactivates or is about to lose keyboard focus. Closing never destroys the window: the close
 * request is cancelled and the window is hidden, so the same instance can be shown again.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Controls = HSUCF.WPF.Controls;

namespace Prironor.Plugin.Trade.View
{
    /// <summary>
    /// 组单设置对话框
    /// </summary>
    public partial class GroupOrder : Controls.HsWindow
    {
        /// <summary>
        /// 默认无参构造函数
        /// </summary>
        public GroupOrder()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// Holds the user's pin choice apart from Topmost, so the focus handlers below can restore
        /// it if Topmost was changed while focus moved.
        /// </summary>
        bool _isTop;
        /// <summary>
        /// 组单管理点击管理
        /// </summary>
        private void btnTopMost_Click(object sender, RoutedEventArgs e)
        {
            // Topmost is flipped first and then copied into _isTop, so the field and the window
            // always agree after a click.
            this.Topmost = !this.Topmost;
            _isTop = this.Topmost;
            if (_isTop)
                btnTopMost.Content = "\uE6BE;";
            else
                btnTopMost.Content = "\uE64D;";
        }
        /// <summary>
        /// 组单设置界面失去焦点事件处理
        /// </summary>
        private void HsWindow_Deactivated(object sender, EventArgs e)
        {
            // Applies the stored choice again, so losing activation does not leave the window in a
            // different topmost state from the one the user picked.
            this.Topmost = _isTop;
            if (_isTop)
                btnTopMost.Content = "\uE6BE;";
            else
                btnTopMost.Content = "\uE64D;";
        }
        /// <summary>
        /// 重载KeyboardFocus事件，防止菜单置顶
        /// </summary>
        private void HsWindow_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            this.Topmost = _isTop;
            if (_isTop)
                btnTopMost.Content = "\uE6BE;";
            else
                btnTopMost.Content = "\uE64D;";
        }
        /// <summary>
        /// 关闭按钮
        /// </summary>
        private void CloseBtn_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The owner is focused before hiding, so keyboard focus goes back to the parent window
            // instead of being left on a window that is no longer visible.
            this.Owner?.Focus();

            this.Hide();

            // Cancelling the close keeps this instance alive for reuse. CloseBtn_Click therefore
            // also ends up hiding the window.
            e.Cancel = true;
        }
    }
}
