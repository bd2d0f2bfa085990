using System.Collections.Generic;
using System.Linq;
using Prironor.Common.Config;

namespace Prironor.Plugin.HQ.View
{
    using System.Windows;

    using HSUCF.WPF.Controls;

    /// <summary>
    /// 价格视图列表配置
    /// </summary>
    public partial class NTQuotesColumnSettingView : HsWindow
    {
        /// <summary>
        /// The column infos.
        /// </summary>
        public List<ColumnInfo> ColumnInfos;

        /// <summary>
        /// Initializes a new instance of the <see cref="NTQuotesColumnSettingView"/> class.
        /// </summary>
        /// <param name="columns">
        /// The columns.
        /// </param>
        public NTQuotesColumnSettingView(List<ColumnInfo> columns)
        {
            this.InitializeComponent();
            this.ColumnInfos = columns;
            // The list box binds to the same list instance the caller passed in, so IsShow ticks
            // change the caller's objects even if the dialog is cancelled.
            this._lbColumnInfos.ItemsSource = this.ColumnInfos;
        }

        /// <summary>
        /// The up_ click.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void Up_Click(object sender, RoutedEventArgs e)
        {
            var index = this._lbColumnInfos.SelectedIndex;
            if (index < 0)
            {
                HsMessageBox.Show("请选择要移动的列头");
                return;
            }

            if (index > 0)
            {
                //交换位置
                this.ColumnInfos[index].DisplayIndex--;
                // Swapping only the two DisplayIndex values assumes they are consecutive; if
                // indexes have gaps or duplicates, the re-sort may not move the item by one place.
                this.ColumnInfos[index - 1].DisplayIndex++;

                //重新排序
                this._lbColumnInfos.ItemsSource = this.ColumnInfos = this.ColumnInfos.OrderBy(c => c.DisplayIndex).ToList();
                // Reselect the moved item at its new position so repeated clicks keep moving the
                // same column.
                this._lbColumnInfos.SelectedIndex = index - 1;
                this._lbColumnInfos.ScrollIntoView(this._lbColumnInfos.SelectedItem);
            }
        }

        /// <summary>
        /// The down_ click.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void Down_Click(object sender, RoutedEventArgs e)
        {
            var index = this._lbColumnInfos.SelectedIndex;
            if (index < 0)
            {
                HsMessageBox.Show("请选择要移动的列头");
                return;
            }

            // The last row cannot move down; clicking does nothing and shows no message.
            if (index < (this.ColumnInfos.Count - 1))
            {
                //交换位置
                this.ColumnInfos[index].DisplayIndex++;
                this.ColumnInfos[index + 1].DisplayIndex--;

                //重新排序
                this._lbColumnInfos.ItemsSource = this.ColumnInfos = this.ColumnInfos.OrderBy(c => c.DisplayIndex).ToList();
                this._lbColumnInfos.SelectedIndex = index + 1;
                this._lbColumnInfos.ScrollIntoView(this._lbColumnInfos.SelectedItem);
            }
        }

        /// <summary>
        /// The ok_ click.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void OK_Click(object sender, RoutedEventArgs e)
        {
            // At least one column must stay visible, otherwise the dialog stays open.
            if (this.ColumnInfos.Count(c => c.IsShow) < 1)
            {
                HsMessageBox.Show("请至少选择一个要显示的列头");
                return;
            }

            this.DialogResult = true;
            this.Close();
        }

        /// <summary>
        /// The cancel_ click.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        /// <summary>
        /// The hs check box_ got focus.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void HsCheckBox_GotFocus(object sender, RoutedEventArgs e)
        {
            var cb = sender as HsCheckBox;
            if (cb != null)
            {
                // Clicking a check box focuses it without selecting its row, so the row is
                // selected here to let Up and Down act on the column just ticked.
                var listBoxItem = TreeHelper.TryFindParent<System.Windows.Controls.ListBoxItem>(cb);
                if (listBoxItem != null)
                {
                    listBoxItem.IsSelected = true;
                }
            }
        }
    }
}
