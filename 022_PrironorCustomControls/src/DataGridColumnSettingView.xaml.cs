/*
 * Dialog for reordering a list of column settings and choosing which columns show. Up and Down
 * swap the DisplayIndex of the selected entry with its neighbour, then re-sort and rebind the
 * list, so the on-screen order always follows DisplayIndex. OK closes with DialogResult true only
 * when at least one entry has IsShow set. The caller reads the result from ColumnInfos, which each
 * move replaces with a new sorted list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows;
using System.Windows.Controls;

using HSUCF.WPF.Controls;
using Prironor.Common.Config;

namespace Prironor.CustomControls
{
	/// <summary>
	/// 用户创建的数据列头排序
	/// </summary>
	public partial class DataGridColumnSettingView : HsWindow
	{
        public List<ColumnInfo> ColumnInfos;
		public DataGridColumnSettingView(List<ColumnInfo> columns)
		{
			this.InitializeComponent();
			// The entries are shared with the caller, so DisplayIndex and IsShow changes reach the
			// caller's objects. The caller's own list keeps its original order.
			ColumnInfos = columns;
			_lbColumnInfos.ItemsSource = ColumnInfos;
		}


		private void Up_Click(object sender, RoutedEventArgs e)
		{
			int index = _lbColumnInfos.SelectedIndex;
			if (index < 0)
			{
				HsMessageBox.Show("请选择要移动的列头");
				return;
			}
			else if (index > 0)
			{
				// Swaps positions with the entry above. For example, entries at DisplayIndex 2 and
				// 1 become 1 and 2, and the re-sort puts them in their new order.
				ColumnInfos[index].DisplayIndex--;
				ColumnInfos[index - 1].DisplayIndex++;
				this._lbColumnInfos.ItemsSource = ColumnInfos = ColumnInfos.OrderBy(c => c.DisplayIndex).ToList();
				// Rebinding clears the selection, so it is set again on the moved entry's new
				// position.
				_lbColumnInfos.SelectedIndex = index - 1;
				_lbColumnInfos.ScrollIntoView(_lbColumnInfos.SelectedItem);
			}
		}

		private void Down_Click(object sender, RoutedEventArgs e)
		{
            int index = _lbColumnInfos.SelectedIndex;
            if (index < 0)
            {
            	HsMessageBox.Show("请选择要移动的列头");
            	return;
            }
			else if (index < ColumnInfos.Count - 1)
			{
				ColumnInfos[index].DisplayIndex++;
				ColumnInfos[index + 1].DisplayIndex--;
				this._lbColumnInfos.ItemsSource = ColumnInfos = ColumnInfos.OrderBy(c => c.DisplayIndex).ToList();
				_lbColumnInfos.SelectedIndex = index + 1;
				_lbColumnInfos.ScrollIntoView(_lbColumnInfos.SelectedItem);
			}
		}

		private void OK_Click(object sender, RoutedEventArgs e)
		{
			int count = ColumnInfos.Count(c => c.IsShow);
			if (count < 1)
			{
				HsMessageBox.Show("请至少选择一个要显示的列头");
				return;
			}
            this.DialogResult = true;
			this.Close();
		}

		private void Cancel_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = false;
			this.Close();
		}

		//点击CheckBox的时候自动将ListBoxItem选中
		private void HsCheckBox_GotFocus(object sender, RoutedEventArgs e)
		{
			var checkbox = sender as HsCheckBox;
			if (checkbox != null)
			{
				// Walks up the visual tree from the check box, so clicking the box also selects
				// its row for Up and Down.
				ListBoxItem item = TreeHelper.TryFindParent<ListBoxItem>(checkbox);
				if (item != null)
				{
					item.IsSelected = true;
				}
			}
		}
	}
}
