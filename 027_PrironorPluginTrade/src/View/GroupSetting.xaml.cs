/*
 * A window for editing order groups and their members, backed by a GroupSettingVM created in the
 * constructor. The editBox field acts as an edit lock. btnModify_Click and btnNew_Click put the
 * first column of a group row into edit mode and store its text box there. While it is set, most
 * buttons return at once, and CellEditEnding refuses to finish while the name is blank. Members
 * move between the candidate grid and the member grid by reading each row's check box through
 * DataGridExtend.GetRow. The chosen items go to the view model's AddUser or RemoveUser, and
 * afterwards both select-all boxes are recomputed.
 */
using Prironor.Common.Utilities;
using Prironor.Plugin.Trade.ViewModel;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Controls = HSUCF.WPF.Controls;

namespace Prironor.Plugin.Trade.View
{
    /// <summary>
    /// 组单设置对话框
    /// </summary>
    public partial class GroupSetting : Controls.HsWindow
    {
        /// <summary>
        /// Non-null only while a group name is being edited. It is set when an edit begins and
        /// cleared in HsDataGrid_CellEditEnding once a non-blank name is accepted.
        /// </summary>
        private Controls.HsTextBox editBox;
        /// <summary>
        /// 默认无参构造函数
        /// </summary>
        public GroupSetting()
        {
            InitializeComponent();

            DataContext = new GroupSettingVM();
        }

        /// <summary>
        /// 取消按钮点击事件
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void HsWindow_Closed(object sender, System.EventArgs e)
        {
            Owner?.Focus();
        }

        /// <summary>
        /// 组类型名的更改按钮
        /// </summary>
        private void btnModify_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Only one name edit may be open at a time, so a second click while editing does
            // nothing.
            if (editBox != null)
                return;

            // The group grid is normally read-only. It is made editable only for this edit and set
            // back to read-only when the edit ends.
            dgGroup.IsReadOnly = false;
            // Pointing the current cell at column 0 of the selected row makes BeginEdit open the
            // group name cell and not some other column.
            dgGroup.CurrentCell = new DataGridCellInfo(dgGroup.SelectedItem, dgGroup.Columns[0]);
            dgGroup.BeginEdit();
            // The text box is looked up inside the row that is now in edit mode, so that it can
            // take keyboard focus and be stored as the lock.
            var hsTextBox = dgGroup.GetRow(dgGroup.SelectedIndex).FindVisualChild<Controls.HsTextBox>();
            Keyboard.Focus(hsTextBox);
            editBox = hsTextBox;
            // The caret is placed after the existing text so the user can append to the current
            // name.
            hsTextBox.CaretIndex = hsTextBox.Text.Length;

        }

        private void HsDataGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            // A blank name blocks the end of the edit. For a name of "   ", IsNullOrWhiteSpace is
            // true, so focus returns to the box and e.Cancel keeps the cell in edit mode with the
            // lock still held.
            if (editBox != null && string.IsNullOrWhiteSpace(editBox.Text))
            {
                Keyboard.Focus(editBox);
                editBox.CaretIndex = editBox.Text.Length;
                e.Cancel = true;
                return;
            }

            // Releasing the lock here re-enables the other buttons, and the grid returns to
            // read-only.
            editBox = null;
            dgGroup.IsReadOnly = true;
        }

        private void btnNew_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (editBox != null)
                return;

            if (DataContext is GroupSettingVM model)
            {
                // The view model adds the group. The code below then edits row 0, the first item
                // of the grid, as the new group's name cell.
                model.AddGroup();
            }
            
            
            dgGroup.IsReadOnly = false;
            dgGroup.Focus();


            // Items[0] and row 0 are used here rather than the selected row, unlike
            // btnModify_Click.
            dgGroup.CurrentCell = new DataGridCellInfo(dgGroup.Items[0], dgGroup.Columns[0]);
            dgGroup.BeginEdit();
            var hsTextBox = dgGroup.GetRow(0).FindVisualChild<Controls.HsTextBox>();
            Keyboard.Focus(hsTextBox);
            editBox = hsTextBox;
            hsTextBox.CaretIndex = hsTextBox.Text.Length;
        }


        private void txtGroupName_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Marking Space as handled stops a typed space from ever reaching the group name box.
            if (e.Key == Key.Space)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// 删除组员的消息
        /// </summary>
        private void Remove_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (editBox != null)
                return;

            DataGridCell cell = (DataGridCell)sender;
            if (cell != null)
            {
                // Only a double-click on the column displayed first removes a member. The member
                // removed is the grid's selected item, not anything read from the cell itself.
                if (cell.Column.DisplayIndex == 0 && DataContext is GroupSettingVM model)
                {
                    model.RemoveUser(new List<object>() { dgGroupMember.SelectedItem });
                }

            }

            //检查弹样的勾选情况
            ckRest_IsAllChecked(null, null);
            // After the lists change, both select-all boxes are recomputed so they match the row
            // check boxes that remain.
            ckMember_IsAllChecked(null, null);
        }

        /// <summary>
        /// 添加组员的消息
        /// </summary>
        private void Add_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (editBox != null)
                return;

            DataGridCell cell = (DataGridCell)sender;
            if (cell != null)
            {
                if (DataContext is GroupSettingVM model)
                {
                    // Unlike removal, a double-click on any column of the candidate grid adds its
                    // selected item.
                    model.AddUser(new List<object>() { dgUserToAdd.SelectedItem });
                }
            }

            //检查弹样的勾选情况
            ckRest_IsAllChecked(null, null);
            ckMember_IsAllChecked(null, null);
        }

        /// <summary>
        /// 参数说明信息窗口打开
        /// </summary>
        private void btnModeHelper_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (editBox != null)
                return;

            popModeHelp.IsOpen = true;
        }

        private void tbGroup_LostFocus(object sender, RoutedEventArgs e)
        {
            Controls.HsTextBox hsTextBox = sender as Controls.HsTextBox;

            if (string.IsNullOrWhiteSpace(hsTextBox.Text))
            {
                // The refocus is queued through the Dispatcher so it runs after the focus change
                // in progress has finished. A direct Focus call from inside LostFocus would be
                // overtaken by that move.
                Dispatcher.BeginInvoke(new System.Threading.ThreadStart(() =>
                 {

                     hsTextBox.Focus();
                     Keyboard.Focus(hsTextBox);
                 }));
            }
        }




        /// <summary>
        /// 全选中待添加的交易员，并只能添加组单里没有的交易员(除了默认组之外)
        /// </summary>
        private void ckAllRest_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (editBox != null)
                return;

            // Each generated row's check box is set to match the select-all box. The rows' check
            // boxes are the only selection state that btnAdd_Click reads.
            if (ckAllRest.IsChecked == true)
            {
                for (int i = 0; i < dgUserToAdd.Items.Count; i++)
                {
                    dgUserToAdd.GetRow(i).FindVisualChild<Controls.HsCheckBox>().IsChecked = true;
                }
            }
            else
            {
                for (int i = 0; i < dgUserToAdd.Items.Count; i++)
                {
                    dgUserToAdd.GetRow(i).FindVisualChild<Controls.HsCheckBox>().IsChecked = false;
                }
            }
        }

        /// <summary>
        /// 全选中待移除的交易员
        /// </summary>
        private void ckAllMember_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (editBox != null)
                return;

            if (ckAllMember.IsChecked == true)
            {
                for (int i = 0; i < dgGroupMember.Items.Count; i++)
                {
                    dgGroupMember.GetRow(i).FindVisualChild<Controls.HsCheckBox>().IsChecked = true;
                }
            }
            else
            {
                for (int i = 0; i < dgGroupMember.Items.Count; i++)
                {
                    dgGroupMember.GetRow(i).FindVisualChild<Controls.HsCheckBox>().IsChecked = false;
                }
            }
        }


        /// <summary>
        /// 删除整组
        /// </summary>
        private void btnDel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (editBox != null)
                return;

            if (DataContext is GroupSettingVM model)
            {
                model.RemoveGroup();
            }
        }

        /// <summary>
        /// 添加为组员
        /// </summary>
        private void btnAdd_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // The select-all box is cleared first. The candidate list changes after the add, and
            // ckRest_IsAllChecked then sets the box from the rows that remain.
            ckAllRest.IsChecked = false;

            // Items whose row check box is checked are collected by index. The list may be empty,
            // and it is still passed to AddUser.
            List<object> addUsers = new List<object>();
            for (int i = 0; i < dgUserToAdd.Items.Count; i++)
            {
                if (dgUserToAdd.GetRow(i).FindVisualChild<Controls.HsCheckBox>().IsChecked == true)
                {
                    addUsers.Add(dgUserToAdd.Items[i]);
                }
            }

            if (DataContext as GroupSettingVM != null)
                (DataContext as GroupSettingVM).AddUser(addUsers);

            //检查弹样的勾选情况
            ckRest_IsAllChecked(null, null);
            ckMember_IsAllChecked(null, null);
        }

        /// <summary>
        /// 移除组员
        /// </summary>
        private void btnRemove_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            ckAllMember.IsChecked = false;

            // Mirrors btnAdd_Click for the member grid: checked rows are gathered and handed to
            // RemoveUser.
            List<object> remUsers = new List<object>();
            for (int i = 0; i < dgGroupMember.Items.Count; i++)
            {
                if (dgGroupMember.GetRow(i).FindVisualChild<Controls.HsCheckBox>().IsChecked == true)
                {
                    remUsers.Add(dgGroupMember.Items[i]);
                }
            }

            if (DataContext as GroupSettingVM != null)
                (DataContext as GroupSettingVM).RemoveUser(remUsers);

            //检查弹样的勾选情况
            ckRest_IsAllChecked(null, null);
            ckMember_IsAllChecked(null, null);
        }



        /// <summary>
        /// 检查交易员列表
        /// </summary>
        private void ckRest_IsAllChecked(object sender, System.Windows.RoutedEventArgs e)
        {
            // Starts as true and turns false when any row has no check box or an unchecked one.
            // IsChecked != false counts an indeterminate (null) box as checked. For rows checked,
            // checked and null, the result stays true.
            bool isAllChecked = true;
            for (int i = 0; i < dgUserToAdd.Items.Count; i++)
            {
                var cell = dgUserToAdd.GetRow(i).FindVisualChild<Controls.HsCheckBox>();
                if (cell != null)
                {
                    if (cell.IsChecked != false)
                        continue;
                }

                isAllChecked = false;
            }

            // An empty list always yields false, so the select-all box is not shown as ticked when
            // there is nothing to select.
            if (dgUserToAdd.Items.Count == 0)
            {
                isAllChecked = false;
            }

            ckAllRest.IsChecked = isAllChecked;
        }


        /// <summary>
        /// 检查组员列表
        /// </summary>
        private void ckMember_IsAllChecked(object sender, System.Windows.RoutedEventArgs e)
        {
            bool isAllChecked = true;
            for (int i = 0; i < dgGroupMember.Items.Count; i++)
            {
                var cell = dgGroupMember.GetRow(i).FindVisualChild<Controls.HsCheckBox>();
                if (cell != null)
                {
                    if (cell.IsChecked != false)
                        continue;
                }

                isAllChecked = false;
            }

            if (dgGroupMember.Items.Count == 0)
            {
                isAllChecked = false;
            }

            ckAllMember.IsChecked = isAllChecked;
        }


        /// <summary>
        /// Selecting another group changes what both member grids show, so their select-all boxes
        /// are recomputed.
        /// </summary>
        private void dgGroup_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ckRest_IsAllChecked(null, null);
            ckMember_IsAllChecked(null, null);
        }

        /// <summary>
        /// 鼠标左键单击事件发生
        /// </summary>
        private void onMouseUp(object sender, MouseButtonEventArgs e)
        {
            // A click whose source is the grid's ScrollViewer landed on empty space, not on a row.
            // CommitEdit tries to save any open edit, CancelEdit then drops whatever edit remains,
            // and the selection is cleared.
            if (e.OriginalSource is ScrollViewer)
            {
                Controls.HsDataGrid grid = sender as Controls.HsDataGrid;
                grid?.CommitEdit();
                grid?.CancelEdit();
                grid?.UnselectAll();
            }
        }
    }

    /// <summary>
    /// 表格扩展类
    /// </summary>
    public static class DataGridExtend
    {
        public static DataGridRow GetRow(this Controls.HsDataGrid grid, int index)
        {
            // Returns the generated row container for that index. The generator can return null
            // for a row whose container has not been generated.
            return (DataGridRow)grid.ItemContainerGenerator.ContainerFromIndex(index);
        }
    }
}
