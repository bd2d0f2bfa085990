/*
 * Code-behind for a window whose DataContext is an ExerciseAssignVM built from the given user.
 * Selection changes in the fund-account list are forwarded to the view model's
 * SwitchFundAccountCommand. A grid context-menu item exports the grid it is opened on:
 * menuCopy_Click walks from the clicked item to its ContextMenu and that menu's PlacementTarget,
 * then hands the HsDataGrid to maintain_data, which asks for a path and writes the grid as CSV.
 */
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using HSUCF.WPF.Controls;
using Prironor.Common.Utilities;
using Prironor.CustomControls;
using Prironor.DataModel.Common;


namespace Prironor.Plugin.Exercise.View
{
     public partial class ExerciseAssign : HsWindow
     {        
        public ExerciseAssign(UserBase user)
        {
            InitializeComponent();

            this.DataContext = new Model.ExerciseAssignVM(user); 
        }

        /// <summary>An account the user picks is queried again (SwitchFundAccountCommand); the first selection is the one the view model already queried.</summary>
        private void FundAccounts_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.RemovedItems.Count > 0)
                (this.DataContext as Model.ExerciseAssignVM)?.SwitchFundAccountCommand.Execute(null);
        }

        #region 表格菜单事件
        
        /// <summary>
        /// Each step is a checked cast; if the item is not inside a ContextMenu placed on an
        /// HsDataGrid, the click does nothing.
        /// </summary>
        private void menuCopy_Click(object sender, RoutedEventArgs e)
        {
            MenuItem menu = sender as MenuItem;

            if (menu != null)
            {
                ContextMenu contextMenu = TreeHelper.TryFindParent<ContextMenu>(menu);

                if (contextMenu != null)
                {
                    HsDataGrid grid = contextMenu.PlacementTarget as HsDataGrid;

                    if (grid != null)
                    {
                        maintain_data(grid, ResourceUtility.LoadString("tableExercise"));
                    }
                }
            }
        }

        private void maintain_data(HsDataGrid grid, string filename)
        {
            if(grid == null)
                return;
            
            SaveFileDialog dlg = new SaveFileDialog
                                 {
                                     Title = ResourceUtility.LoadString("TableExportCaption"),
                                     DefaultExt = ".csv",
                                     Filter = "Excel csv file (*.csv)|*.csv",
                                     FilterIndex = 1,
                                     FileName = filename
                                 };
            
            // ShowDialog returns bool?; only true, a confirmed path, continues, so Cancel exports
            // nothing.
            if (dlg.ShowDialog() == true)
            {
                // Any exception while building or writing the CSV shows the failure message and
                // returns, so the success message appears only after File.WriteAllText finishes;
                // an existing file at the path is overwritten.
                try
                {                    
                    //保存文件                   
                    string f_path = dlg.FileName;
                    string csv_info = DataGridPlus.GetCsvData(grid);   //选择属性要导出的数据
                    File.WriteAllText(f_path, csv_info, Encoding.UTF8);
                }
                catch
                {
                    HsMessageBox.Show(ResourceUtility.LoadString("msgExportFail"));

                    return;
                }

                HsMessageBox.Show(ResourceUtility.LoadString("msgExportOK"));  
            }
        }
        #endregion        
     } 
}
