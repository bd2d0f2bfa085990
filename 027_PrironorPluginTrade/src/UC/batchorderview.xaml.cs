/*
 * Shows batch orders; the button hides the window instead of closing it and focuses the owner, so
 * the same window can be shown again.
 */
namespace Prironor.Plugin.Trade.UC
{
    using HSUCF.WPF.Controls;
    using System.Windows;

    /// <summary>
    /// 批量委托显示
    /// </summary>
    public partial class BatchOrderView : HsWindow
    {
        public BatchOrderView()
        {
            this.InitializeComponent();
        } 
        #region 批量委托

        private void HsButton_Click(object sender, RoutedEventArgs e)
        {
            this.Owner?.Focus();
            this.Hide();
        }

        #endregion

    }
}
