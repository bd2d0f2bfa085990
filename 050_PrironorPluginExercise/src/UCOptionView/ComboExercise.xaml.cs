/*
 * A user-control pane whose display binds to an ExerciseModel fetched from the object locator. Its
 * buttons open an assignment window for the currently bound user and export two grids to UTF-8 CSV
 * files. User switches and the Loaded event are passed on to that same model.
 */
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using HSUCF.WPF.Controls;
using Microsoft.Win32;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;
using Prironor.Plugin.Exercise.View;

namespace Prironor.Plugin.Exercise.UCOptionView
{
    public partial class ComboExercise : UserControl, IUCPlugin
    {
        private ExerciseModel Model;

        public ComboExercise()
        {
            InitializeComponent();
            // The model comes from the locator instead of being created here, so other code asking
            // the locator for ExerciseModel may get this same instance.
            Model = MtObjectLocator.GetOrDefault<ExerciseModel>();
            this.DataContext = Model;
        }

        /// <summary>
        /// 点击行权分配
        /// </summary>
        private void btnAssign_Click(object sender, RoutedEventArgs e)
        {
            // The window gets the user bound at click time; a later UserChange replaces
            // Model.BindUserBase but does not reach windows that are already open.
            var win = new ExerciseAssign(Model.BindUserBase);
            win.Owner = Common.Public.PBoxContext.MainWindow;
            win.Show();
            // Each click adds another handler to the main window's Closing event, so every
            // assignment window opened this way is closed along with the main window; any
            // exception from Close is ignored.
            Common.Public.PBoxContext.MainWindow.Closing += (wobj, args) =>
            {
                try { win.Close(); }
                catch { }
            };
        }

        private void MenuItemOut1_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog sdg = new SaveFileDialog()
            {
                DefaultExt = ".csv",
                Filter = "Excel2003文件(*.csv)|*.csv",
                FilterIndex = 1,
                FileName = "组合行权"
            };
            if (sdg.ShowDialog() == true)
            {
                try
                {
                    string path = sdg.FileName;
                    string csv = string.Empty;
                    // The bustable grid's contents are turned into CSV text.
                    csv = Prironor.CustomControls.DataGridPlus.GetCsvData(bustable);
                    // Encoding.UTF8 writes a byte-order mark ahead of the text.
                    File.WriteAllText(path, csv, Encoding.UTF8);
                }
                catch
                {
                    // A failure in either building the CSV or writing the file shows one resource
                    // message and returns early, so the success message below appears only after
                    // the file is written.
                    HsMessageBox.Show(ResourceUtility.LoadString("NAV_StkFsAsM_CsuB"));
                    return;
                }
                HsMessageBox.Show(ResourceUtility.LoadString("NAV_StkFsAsM_CtA"));
            }
        }


        private void MenuItemOut2_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog sdg = new SaveFileDialog()
            {
                DefaultExt = ".csv",
                Filter = "Excel2003文件(*.csv)|*.csv",
                FilterIndex = 1,
                FileName = "组合行权委托"
            };
            if (sdg.ShowDialog() == true)
            {
                try
                {
                    string path = sdg.FileName;
                    string csv = string.Empty;
                    // The same export as the handler above, but it reads the CombExerHold grid and
                    // uses a different default file name.
                    csv = Prironor.CustomControls.DataGridPlus.GetCsvData(CombExerHold);
                    File.WriteAllText(path, csv, Encoding.UTF8);
                }
                catch
                {
                    HsMessageBox.Show(ResourceUtility.LoadString("NAV_StkFsAsM_CsuB"));
                    return;
                }
                HsMessageBox.Show(ResourceUtility.LoadString("NAV_StkFsAsM_CtA"));
            }
        }

        public void UserChange(UserBase userBase)
        {
            Model.BindUserBase = userBase;
        }

        /// <summary>
        /// UserControl加载完成事件
        /// </summary>
        private void ComboExercise_Loaded(object sender, RoutedEventArgs e)
        {
            // TabIndex is set to 1 before Model.Loaded() runs.
            Model.TabIndex = 1;
            Model.Loaded();
        }
    }
}
