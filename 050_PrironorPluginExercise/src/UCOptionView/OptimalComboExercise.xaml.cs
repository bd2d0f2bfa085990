/*
 * Wraps an OptimalComboExerciseVM that each instance creates for itself and uses as its
 * DataContext. The hosting window calls Loading and UnLoading, and these are passed on to the
 * model. UserChange hides the account controls and hands the user to the model. The export handler
 * writes the bustable grid to a UTF-8 CSV file and reports success or failure in a message box.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.UI.Common;
using Microsoft.Win32;
using Prironor.Common.Utilities;
using Prironor.CustomControls.MTControl;
using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;
using Prironor.Plugin.Exercise.ViewModel;
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Prironor.Common.Public;

namespace Prironor.Plugin.Exercise.UCOptionView
{
    /// <summary>
    /// OptimalComboExercise.xaml 的交互逻辑
    /// </summary>
    public partial class OptimalComboExercise : UserControl
    {
        /// <summary>
        /// Created per control instance instead of fetched from a locator, so each instance keeps
        /// its own state.
        /// </summary>
        OptimalComboExerciseVM _vm;
        public OptimalComboExercise()
        {
            InitializeComponent();
            _vm = new OptimalComboExerciseVM();
            this.DataContext = _vm;
        }

        /// <summary>
        /// Meant to be paired with UnLoading; OptionCombExeView calls them from its Loaded and
        /// Closing events.
        /// </summary>
        public void Loading()
        {
            _vm.Loading();
        }

        public void UnLoading()
        {
            _vm.UnLoading();
        }

        public void UserChange(UserBase userBase)
        {
            // Collapsed for every user type, and nothing in this class makes them visible again.
            labAccount.Visibility = Visibility.Collapsed;
            FundAccounts.Visibility = Visibility.Collapsed;
            _vm.BindUserBase = userBase;
        }

        private void btnGet_Click(object sender, RoutedEventArgs e)
        {

        }
        /// <summary>
        /// A cancelled dialog does nothing; if the CSV build or write throws, only the error
        /// message is shown and the method returns before the success message.
        /// </summary>
        private void ExchangePTv_SaveData_Click(object sender, RoutedEventArgs e)
        {
            // Configure save file dialog box
            SaveFileDialog dlg = new SaveFileDialog()
            {
                DefaultExt = ".CSV",
                Filter = "CSV file (.csv)|*.csv",
                FilterIndex = 1,
                FileName = "组合持仓列表.CSV"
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
    }
}
