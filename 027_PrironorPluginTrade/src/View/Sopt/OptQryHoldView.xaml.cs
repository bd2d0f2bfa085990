/*
 * Plugin view that shows position data from OptQryHoldVM and exports it to CSV. Init runs from the
 * constructor and can be overridden; it creates the view model and binds it to the view and to
 * four buttons. When the plugin is activated it pulls focus to itself, and the context menu export
 * copies the HoldInfo grid into a UTF-8 file.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;
using HSUCF.WPF.Core;
using HSUCF.WPF.Controls;
using Microsoft.Win32;
using Prironor.Common.Utilities;
using Prironor.CustomControls;
using Prironor.Plugin.Trade.ViewModel.Sopt;

namespace Prironor.Plugin.Trade.View.Sopt
{
    /// <summary>
    /// OptQryHoldView.xaml 的交互逻辑
    /// </summary>
    public partial class OptQryHoldView : PluginBase
    {
        protected OptQryHoldVM vm;

        public OptQryHoldView()
        {
            this.InitializeComponent();
            this.IsAddScrollViewer = false;
            // Init is virtual and called here, so a subclass override runs before that subclass's
            // own constructor body has set any of its fields.
            this.Init();
            PluginActived += QryHold_PluginActived;
        }

        protected virtual void Init()
        {
            this.vm = new Prironor.Plugin.Trade.ViewModel.Sopt.OptQryHoldVM();
            this.DataContext = this.vm;
            this.p30Btn.DataContext = vm;
            this.p50Btn.DataContext = vm;
            this.p100Btn.DataContext = vm;
            this.fsBtn.DataContext = vm;
        }

        void QryHold_PluginActived(object sender, EventArgs e)
        {
            // Focus() fails on an element that is not focusable, so the flag is set first; if
            // focus still fails, the result of a Keyboard.Focus attempt is written to the console.
            if (!this.Focusable)
            {
                this.Focusable = true;
            }

            if (!this.Focus())
            {
                Console.WriteLine(this.ToString() + "  " + System.Windows.Input.Keyboard.Focus(this));
            }
        }

        protected override void OnPluginFloated(RoutedEventArgs e)
        {
            var title = PluginTitle;
        }

        private void MenuItem_OnClick(object sender, RoutedEventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog()
            {
                DefaultExt = "csv",
                Filter = "CSV Files (*.csv)|*.csv",
                FilterIndex = 1,
                FileName = "持仓数据"
            };
            var result = dlg.ShowDialog();
            if (result == true)
            {
                // A failure while building the data or writing the file shows the failure message
                // and skips the success message.
                try
                {
                    var fileName = dlg.FileName;
                    var data = string.Empty;
                    // The lock is held only while the CSV text is built, which keeps out other
                    // code taking the same lock; the file write happens after it is released.
                    lock (vm.GetDataLock())
                    {
                        data = DataGridPlus.GetCsvData(HoldInfo);
                    }
                    File.WriteAllText(fileName, data, Encoding.UTF8);
                }
                catch
                {
                    HsMessageBox.Show(ResourceUtility.LoadString("strExportDataFailed"));
                    return;
                }
                HsMessageBox.Show(ResourceUtility.LoadString("strExportDataSucceed"));
            }
        }
    }
}
