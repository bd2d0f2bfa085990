/*
 * Hosts the option-exercise screen on an ExerciseModel taken from MtObjectLocator, which also
 * serves as the DataContext for the XAML bindings. Most event handlers pass straight to that
 * model: grid load, filter text, checkbox and combine clicks. UserChange stores the selected user
 * on the model and shows or hides account controls by business type. It then calls Gridbindding,
 * which sets which ExerHold columns are visible; a direction change reruns Gridbindding. Two
 * export handlers write grid contents to UTF-8 CSV files and report the outcome in a message box.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.UI.Common;
using Microsoft.Win32;
using Prironor.Common.Utilities;
using Prironor.CustomControls.MTControl;
using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;
using Prironor.Plugin.Exercise.View;
using Prironor.Plugin.Exercise.ViewModel;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Prironor.Common.Public;

namespace Prironor.Plugin.Exercise.UCOptionView
{
    /// <summary>
    /// NormalExercise.xaml 的交互逻辑
    /// </summary>
    public partial class NormalExercise : UserControl, IUCPlugin
    {
        /// <summary>
        /// Set once in the constructor; every handler and UserChange reads or writes state through
        /// it, so it must exist before any UI event fires.
        /// </summary>
        ExerciseModel _vm = null;
        /// <summary>
        /// Spacer row height as declared in XAML, kept so the non-HighSpeed branch of UserChange
        /// can undo the Auto height set for HighSpeed users.
        /// </summary>
        System.Windows.GridLength _rowSpaceHeight;
        public NormalExercise()
        {
            InitializeComponent();
            // Read right after InitializeComponent, before any UserChange can change it, so the
            // captured value is the XAML original.
            _rowSpaceHeight = rowSpace.Height;
            _vm = MtObjectLocator.GetOrDefaultWithPararm<ExerciseModel>();
            this.DataContext = _vm;
        }

        void ExerAssign_Click(object sender, RoutedEventArgs e)
        {
            // The window gets the user bound at click time; a later UserChange does not reach it
            // through this code.
            ExerciseAssign ea = new ExerciseAssign(_vm.BindUserBase);
            ea.Owner = PBoxContext.MainWindow;
            ea.Show();
            // Each click adds one more Closing handler that captures its own window, so closing
            // the main window closes every assignment window opened here; any exception from Close
            // is swallowed so main-window shutdown carries on.
            PBoxContext.MainWindow.Closing += delegate(object wobj, System.ComponentModel.CancelEventArgs args)
            {
                try
                {
                    ea.Close();
                }
                catch
                {
                }
            };
        }

        /// <summary>
        /// Exports the bustable grid; a cancelled dialog (false or null result) does nothing.
        /// </summary>
        private void ExchangePTv_SaveData_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog()
           {
               DefaultExt = ".CSV",
               Filter = "CSV file (.csv)|*.csv",
               FilterIndex = 1,
               FileName = "行权持仓列表.CSV"
           };
            // Show save file dialog box
            bool? result = dlg.ShowDialog();
            // Process save file dialog box results
            if (result == true)
            {
                try
                {
                    string filename = dlg.FileName;
                    string csvstring = String.Empty;
                    // If building the CSV text or writing the file throws, the error message is
                    // shown and the return skips the success message.
                    csvstring = CustomControls.DataGridPlus.GetCsvData(bustable);
                    File.WriteAllText(filename, csvstring, Encoding.UTF8);
                }
                catch
                {
                    HsMessageBox.Show(ResourceUtility.LoadString(Prironor.Plugin.Exercise.Str.IDS_Exercise_ExData_Error));
                    return;
                }
                HsMessageBox.Show(ResourceUtility.LoadString(Prironor.Plugin.Exercise.Str.IDS_Exercise_ExData_Sucess));
            }
        }

        /// <summary>
        /// Same flow as the other export, but it reads the ExerHold grid and offers a different
        /// default file name.
        /// </summary>
        private void ExerData_Click(object sender, RoutedEventArgs e)
        {
            // Configure save file dialog box
            SaveFileDialog dlg = new SaveFileDialog()
            {
                DefaultExt = ".CSV",
                Filter = "CSV file (.csv)|*.csv",
                FilterIndex = 1,
                FileName = "行权委托列表.CSV"
            };
            // Show save file dialog box
            bool? result = dlg.ShowDialog();
            // Process save file dialog box results
            if (result == true)
            {
                try
                {
                    string filename = dlg.FileName;
                    string csvstring = String.Empty;
                    csvstring = CustomControls.DataGridPlus.GetCsvData(ExerHold);
                    File.WriteAllText(filename, csvstring, Encoding.UTF8);
                }
                catch
                {
                    HsMessageBox.Show(ResourceUtility.LoadString(Prironor.Plugin.Exercise.Str.IDS_Exercise_ExData_Error));
                    return;
                }
                HsMessageBox.Show(ResourceUtility.LoadString(Prironor.Plugin.Exercise.Str.IDS_Exercise_ExData_Sucess));
            }
        }

        /// <summary>
        /// The HighSpeed branch collapses controls and the other branch makes them visible again
        /// and restores the spacer row height; Gridbindding sets only the grid columns and the
        /// checkbox.
        /// </summary>
        public void UserChange(UserBase userBase)
        {
            // Stored before the checks so both the BusiType test here and Gridbindding read the
            // new user; a null user goes to the else branch, since ?. yields null, which is not
            // HighSpeed.
            _vm.BindUserBase = userBase;
            if (_vm.BindUserBase?.BusiType == BusiType.HighSpeed)
            {
                labAccount.Visibility = Visibility.Collapsed;
                FundAccounts.Visibility = Visibility.Collapsed;
                labOc.Visibility = Visibility.Collapsed;
                dir.Visibility = Visibility.Collapsed;
                // Auto lets the spacer row shrink to its content once its controls are collapsed.
                rowSpace.Height = System.Windows.GridLength.Auto;
                checkBoxExc.Visibility = Visibility.Collapsed;
            }
            else
            {
                labAccount.Visibility = Visibility.Visible;
                FundAccounts.Visibility = Visibility.Visible;
                labOc.Visibility = Visibility.Visible;
                dir.Visibility = Visibility.Visible;
                rowSpace.Height = _rowSpaceHeight;
            }
            // Runs for every user, null included, so column visibility follows the same user as
            // the labels above.
            Gridbindding();
        }

        /// <summary>
        /// Each time the grid loads, TabIndex is reset to 0 before the model's Loaded runs.
        /// </summary>
        void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            _vm.TabIndex = 0;
            _vm.Loaded();
        }

        void ExerHold_TextChanged(object sender, RoutedEventArgs e)
        {
            // Text edits and checkbox clicks both refilter ExerHold through the same model call.
            _vm.FilterExerHoldByName();
        }
        private void checkBoxExc_Click(object sender, RoutedEventArgs e)
        {
            _vm.FilterExerHoldByName();
        }

        /// <summary>
        /// 行权自定义listview的绑定
        /// </summary>
        void Gridbindding()
        {
            var columns = ExerHold.Columns;
            // Columns are matched by comparing each header with a localized resource string, so
            // the XAML headers must equal these strings in the running language; the Visibility
            // assignments below use the results without a null check.
            var openProfile = columns.FirstOrDefault(p => p.Header.Equals(ResourceUtility.LoadString(Prironor.Plugin.Exercise.Str.IDS_Exercise_OpenProfile)));
            var time = columns.FirstOrDefault(p => p.Header.Equals(ResourceUtility.LoadString(Prironor.Plugin.Exercise.Str.IDS_Exercise_Time)));
            var foreground = columns.FirstOrDefault(p => p.Header.Equals(ResourceUtility.LoadString(Prironor.Plugin.Exercise.Str.IDS_Exercise_Foreground)));
            var capitalAccount = columns.FirstOrDefault(p => p.Header.Equals(ResourceUtility.LoadString(Prironor.Plugin.Exercise.Str.IDS_Exercise_CapitalAccount)));
            var insId = columns.FirstOrDefault(p => p.Header.Equals(ResourceUtility.LoadString(Prironor.Plugin.Exercise.Str.IDS_Exercise_InsID)));//合约
            // With no user, all five columns are shown and checkBoxExc keeps whatever visibility
            // it already had.
            if (_vm.BindUserBase == null)
            {
                openProfile.Visibility = Visibility.Visible;
                time.Visibility = Visibility.Visible;
                foreground.Visibility = Visibility.Visible;
                capitalAccount.Visibility = Visibility.Visible;
                insId.Visibility = Visibility.Visible;
                return;
            }
            // HighSpeed shows only the open-profile column of the five and hides the checkbox;
            // every other type does the reverse and shows the checkbox again.
            if (_vm.BindUserBase?.BusiType == BusiType.HighSpeed)//高速
            {
                openProfile.Visibility = Visibility.Visible;
                time.Visibility = Visibility.Collapsed;
                foreground.Visibility = Visibility.Collapsed;
                capitalAccount.Visibility = Visibility.Collapsed;
                insId.Visibility = Visibility.Collapsed;
                checkBoxExc.Visibility = Visibility.Collapsed;
            }
            else
            {
                openProfile.Visibility = Visibility.Collapsed;
                time.Visibility = Visibility.Visible;
                foreground.Visibility = Visibility.Visible;
                capitalAccount.Visibility = Visibility.Visible;
                insId.Visibility = Visibility.Visible;
                checkBoxExc.Visibility = Visibility.Visible;
            }
        }

        private void dir_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Visibility depends only on BindUserBase, so this reapplies the current user's layout
            // when the direction selection changes.
            Gridbindding();
        }

        private void ExerCombine_Click(object sender, RoutedEventArgs e)
        {
            // Reruns the model's Loaded without the TabIndex reset that Grid_Loaded does.
            _vm.Loaded();
        }

        private void tabOptExPosition_SelectionChanged(object sender, RoutedEventArgs e)
        {

        }
    }
}
