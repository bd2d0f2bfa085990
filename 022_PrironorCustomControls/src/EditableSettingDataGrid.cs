/*
 * Tracks whether a grid row is being edited, and commits that edit when the user clicks the grid's
 * bare scroll viewer. BeginningEdit sets IsEditingRow, remembers the row and hooks a preview mouse
 * handler, and CellEditEnding clears the flag. CommitDatagridRowEdited can also be called from
 * outside: it commits the whole row, falls back to cancelling it, and logs when both fail.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Prironor.Log;
using System.Windows.Input;

namespace Prironor.CustomControls
{
    public class EditableSettingDataGrid : SettingDataGrid
    {
        /// <summary>
        /// Makes CommitDatagridRowEdited one caller at a time, so two callers cannot commit or
        /// cancel the same edit together.
        /// </summary>
        private object lockObj = new object();
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            BeginningEdit += SettingDataGrid_BeginningEdit;
            CellEditEnding += SettingDataGrid_CellEditEnding;
        }

        #region 可绑定属性
        public static readonly DependencyProperty EditingRowProperty =
            DependencyProperty.Register("IsEditingRow", typeof(bool), typeof(SettingDataGrid),
                new FrameworkPropertyMetadata(false,null , null));
        #endregion

        #region 
        /// <summary>
        /// Keeps its last value after the edit ends, and is replaced only when a new edit begins
        /// while IsEditingRow is false.
        /// </summary>
        public DataGridRow CurrentEditingRow
        {
            get;
            private set;
        }

        public bool IsEditingRow
        {
            get { return (bool)GetValue(EditingRowProperty); }
            set { SetValue(EditingRowProperty, value); }
        }

        /// <summary>The grid's vertical scroll bar, from its template.</summary>
        public System.Windows.Controls.Primitives.ScrollBar VerticalScrollBar
        {
            get
            {
                ScrollViewer viewer = GetTemplateChild("DG_ScrollViewer") as ScrollViewer;
                // Returns null when the named scroll viewer or its vertical scroll bar part is
                // missing from the templates.
                return viewer?.Template?.FindName("PART_VerticalScrollBar", viewer) as System.Windows.Controls.Primitives.ScrollBar;
            }
        }
        #endregion

        #region 

        private void SettingDataGrid_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            // Removing before adding keeps exactly one subscription, however many edits begin.
            this.PreviewMouseLeftButtonDown -= SettingDataGridPreviewMouseDown;
            this.PreviewMouseLeftButtonDown += SettingDataGridPreviewMouseDown;
            // Only the first BeginningEdit of an edit records the row, so moving to other cells
            // leaves CurrentEditingRow unchanged.
            if (!IsEditingRow)
            {
                IsEditingRow = true;
                CurrentEditingRow = e.Row;
            }
        }

        private void SettingDataGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            IsEditingRow = false;
            this.CellEditEnding -= SettingDataGrid_CellEditEnding;
            this.CellEditEnding += SettingDataGrid_CellEditEnding;
        }

        private void SettingDataGridPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only a click whose original source is the ScrollViewer itself ends the edit, not a
            // click on a cell or header inside it.
            if (IsEditingRow && e.OriginalSource is ScrollViewer)
            {
                CommitDatagridRowEdited();
            }
        }


        public void CommitDatagridRowEdited()
        {
            try
            {
                lock (lockObj)
                {
                    if (IsEditingRow)
                    {//提交编辑,提交失败则取消编辑
                        // Commits the whole row and leaves edit mode; if the row will not commit,
                        // the edit is cancelled so the grid does not stay in edit mode.
                        if (!CommitEdit(DataGridEditingUnit.Row, true))
                        {
                            if (!CancelEdit())
                            {
                                NLogger.LogSysError("表格  " + Name + "  退出编辑状态失败！");
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception is logged and swallowed, so callers never see a failure.
                NLogger.LogSysError(e, "EditableSettingDataGrid.CommitDatagridRowEdited");
            }
        }
        #endregion
    }
}
