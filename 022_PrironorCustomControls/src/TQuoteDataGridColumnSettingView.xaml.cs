/*
 * A dialog lets the user reorder the right-hand column list and toggle each column's visibility,
 * then copies those choices onto the left-hand list by matching column name. Up and Down swap the
 * selected entry's DisplayIndex with its neighbour and rebuild the bound list in that order. OK
 * requires at least one visible column before writing back. Both lists are the caller's objects,
 * so their entries are changed in place.
 */
using HSUCF.WPF.Controls;
using Prironor.Common.Config;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Prironor.CustomControls
{
    /// <summary>
    /// TQuoteDataGridColumnSettingView.xaml 的交互逻辑
    /// </summary>
    public partial class TQuoteDataGridColumnSettingView : HsWindow
    {

        public List<ColumnInfo> LeftColumnInfos;
        public List<ColumnInfo> RightColumnInfos;
        public TQuoteDataGridColumnSettingView(List<ColumnInfo> leftColumns, List<ColumnInfo> rightColumns)
        {
            InitializeComponent();

            LeftColumnInfos = leftColumns;
            RightColumnInfos = rightColumns;

            _leftColumnInfos.ItemsSource = LeftColumnInfos;
            _rightColumnInfos.ItemsSource = RightColumnInfos;

        }

        private void Up_Click(object sender, RoutedEventArgs e)
        {
            var index = _rightColumnInfos.SelectedIndex;
            if (index < 0)
            {
                HsMessageBox.Show("请选择要移动的列头");
                return;
            }
            if (index > 0)
            {
                RightColumnInfos[index].DisplayIndex--;
                RightColumnInfos[index - 1].DisplayIndex++;
                // The list is re-sorted and rebound as a new List so the ListBox shows the new
                // order; the selection then follows the moved item up one row.
                _rightColumnInfos.ItemsSource = RightColumnInfos = RightColumnInfos.OrderBy(c => c.DisplayIndex).ToList();
                _rightColumnInfos.SelectedIndex = index - 1;
                _rightColumnInfos.ScrollIntoView(_rightColumnInfos.SelectedItem);
            }


        }

        private void Down_Click(object sender, RoutedEventArgs e)
        {
            var index = _rightColumnInfos.SelectedIndex;
            if (index < 0)
            {
                HsMessageBox.Show("请选择要移动的列头");
                return;
            }
            // The last row cannot move down, so the click does nothing there.
            if (index < RightColumnInfos.Count - 1)
            {
                RightColumnInfos[index].DisplayIndex++;
                RightColumnInfos[index + 1].DisplayIndex--;
                _rightColumnInfos.ItemsSource = RightColumnInfos = RightColumnInfos.OrderBy(c => c.DisplayIndex).ToList();
                _rightColumnInfos.SelectedIndex = index + 1;
                _rightColumnInfos.ScrollIntoView(_rightColumnInfos.SelectedItem);
            }

        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            if (RightColumnInfos.Count(c => c.IsShow) < 1)
            {
                HsMessageBox.Show("请至少选择一个要显示的列头");
                return;
            }
            // Visible order is written back before DialogResult is set, so the left entries are
            // updated whenever the dialog returns true.
            RevertLeftColumns();
            DialogResult = true;
            Close();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private void HsCheckBox_GotFocus(object sender, RoutedEventArgs e)
        {
            if (sender is HsCheckBox checkbox)
            {
                // Selecting the row around a focused checkbox lets Up and Down act on the row
                // whose checkbox was just clicked.
                if (TreeHelper.TryFindParent<ListBoxItem>(checkbox) is ListBoxItem item)
                {
                    item.IsSelected = true;
                }
            }
        }

        /// <summary>
        /// The right list's position becomes each DisplayIndex, and matching left entries get the
        /// reverse. With three right columns, position 0 gives the left entry DisplayIndex 2. Right
        /// entries with no left name match are skipped, and only the first left match is updated.
        /// </summary>
        private bool RevertLeftColumns()
        {
            bool ret = true;
            for (int i = 0; i < RightColumnInfos.Count; i++)
            {
                RightColumnInfos[i].DisplayIndex = i;
                for (int j = 0; j < LeftColumnInfos.Count; j++)
                {
                    if (LeftColumnInfos[j].ColumnName == RightColumnInfos[i].ColumnName)
                    {
                        LeftColumnInfos[j].IsShow = RightColumnInfos[i].IsShow;
                        LeftColumnInfos[j].DisplayIndex = RightColumnInfos.Count - i - 1;
                        break;
                    }
                }
            }
            return ret;
        }
    }
}
