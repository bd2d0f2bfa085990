/*
 * Code-behind for a data-export settings panel that forwards user actions to a DataExportVM and
 * keeps that view model in step with the panel's time pickers. The constructor creates the view
 * model, sets the output folder box to the user's Personal folder, shows a tip text, and rebuilds
 * time pickers from the saved configuration. Folder choice, interval edits and tab switches call
 * into the view model, which rebuilds paths or saves the configuration. The tpSp panel holds the
 * pickers, and after any change GetHsTimePickerList re-copies them into the view model's
 * timePickers list.
 */
using HSUCF.WPF.Controls;
using Prironor.Common.Utilities;
using Prironor.Plugin.DataExport.ViewModel;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Prironor.Plugin.DataExport.View
{
    /// <summary>
    /// DataExportConfig.xaml 的交互逻辑
    /// </summary>
    public partial class DataExportConfig : UserControl
    {
        private DataExportVM _exportVM;

        public DataExportConfig()
        {
            _exportVM = new DataExportVM();
            InitializeComponent();
            txtDir.Text = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            this.DataContext = _exportVM;
            string strTip = ResourceUtility.LoadString("str50502"); //tips;
            // The loaded resource text holds literal backslash-n pairs, which become real line
            // breaks here.
            strTip = strTip.Replace(@"\n", Environment.NewLine);
            tipBox.Text = strTip;
            //初始化所有的时间控件
            initDateTimes();
            // Runs after initDateTimes so the view model's list reflects the pickers built from
            // the configuration.
            GetHsTimePickerList();
        }

        private void selectedDir_Click(object sender, RoutedEventArgs e)
        {
            using (System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                System.Windows.Forms.DialogResult result = dialog.ShowDialog();
                // Cancel leaves both the folder box and the saved configuration unchanged.
                if (result == System.Windows.Forms.DialogResult.Cancel)
                {
                    return;
                }
                txtDir.Text = dialog.SelectedPath;
                // The new folder is placed in txtDir first, then the view model rebuilds output
                // paths and saves.
                _exportVM?.BuildOutputPaths();
                _exportVM?.SaveConfig(false);
            }
        }

        /// <summary>
        /// 点击复选框全选或取消全选参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StartExport_Click(object sender, RoutedEventArgs e)
        {
            // A null (indeterminate) IsChecked counts as unchecked and clears all parameters.
            if ((sender as HsCheckBox).IsChecked == true)
            {
                _exportVM?.SetAllParamsChecked(true);
            }
            else
            {
                _exportVM?.SetAllParamsChecked(false);
            }
        }

        /// <summary>
        /// 按住控件上任意位置开关状态都会发生变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Ctrl_MouseEnter(object sender, MouseEventArgs e)
        {
            // Entering a checkbox with the left button held flips it, so dragging across several
            // checkboxes toggles each one passed over.
            if (e.MouseDevice.LeftButton == MouseButtonState.Pressed)
            {
                HsCheckBox ctrl = sender as HsCheckBox;
                if (ctrl.IsChecked == true)
                {
                    ctrl.IsChecked = false;
                }
                else
                {
                    ctrl.IsChecked = true;
                }
            }
        }

        private void tabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Uses tradeCtrl's selected index, not anything from the event arguments.
            _exportVM?.SetParamTab(tradeCtrl.SelectedIndex);
        }

        private void interval_ValueChanged(object sender, RoutedPropertyChangedEventArgs<decimal?> e)
        {
            //保存配置
            _exportVM?.SaveConfig(false);
        }

        public void Close()
        {
            // Called from the hosting window's Closing handler; there is no null check on the view
            // model here.
            _exportVM.Close();
        }

        private void UseIntervalExport_Checked(object sender, RoutedEventArgs e)
        {
            // The view model receives '1' for interval export and '2' for time export.
            _exportVM.HandleCharInput('1');
        }

        private void UseTimeExport_Checked(object sender, RoutedEventArgs e)
        {
            _exportVM.HandleCharInput('2');
        }

        private void Del_Click(object sender, RoutedEventArgs e)
        {
            int count = tpSp.Children.Count;
            // Removes the last picker but never the only one, so at least one stays.
            if (count > 1)
            {
                tpSp.Children.RemoveAt(count - 1);
                GetHsTimePickerList();
            }
        }

        private void Add_Click(object sender, RoutedEventArgs e)
        {
            // At most three pickers can be added this way.
            if (tpSp.Children.Count < 3)
            {
                HsTimePicker tp = new HsTimePicker();
                tp.ValueChanged += tp_ValueChanged;
                tp.Style = TryFindResource("MtHsTimePicker") as Style;
                tp.Width = 120;
                tpSp.Children.Add(tp);
                GetHsTimePickerList();
            }
        }

        void tp_ValueChanged(object sender, RoutedEventArgs e)
        {

            HsTimePicker ctrl = sender as HsTimePicker;
            Console.WriteLine($"desc: {ctrl.TimeValue}");
        }

        //从配置文件中获取参数值
        private void initDateTimes()
        {
            // Iterates a copy of the configured times, creating one styled picker per entry.
            foreach (string time in _exportVM.exportConfig.DateTimes.ToList())
            {
                HsTimePicker tp = new HsTimePicker();
                tp.ValueChanged += tp_ValueChanged;
                tp.Style = TryFindResource("MtHsTimePicker") as Style;
                tp.Width = 120;
                tp.TimeValue = time;
                tpSp.Children.Add(tp);
            }
            // With two or more children the first one is dropped, so three children become two; a
            // panel with zero or one child is left as is.
            if (tpSp.Children.Count > 1)
            {
                tpSp.Children.RemoveAt(0);
            }
        }

        //从时间面板中获取时间控件列表
        private void GetHsTimePickerList()
        {
            // The list is cleared and refilled in panel order, and children that are not
            // HsTimePicker are skipped.
            _exportVM.timePickers.Clear();
            foreach (var item in tpSp.Children)
            {
                var tp = item as HsTimePicker;
                if (tp != null)
                {
                    _exportVM.timePickers.Add(tp);
                }
            }
        }
    }
}
