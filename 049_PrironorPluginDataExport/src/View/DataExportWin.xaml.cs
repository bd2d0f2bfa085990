using System.ComponentModel;

namespace Prironor.Plugin.DataExport.View
{
    /// <summary>
    /// DataExportWin.xaml 的交互逻辑
    /// </summary>
    public partial class DataExportWin : HSUCF.WPF.Controls.HsWindow
    {
        public DataExportWin() : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 窗口关闭时的后续操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HsWindow_Closing(object sender, CancelEventArgs e)
        {
            // Lets the panel's view model finish its shutdown work when the window closes.
            exportUi.Close();
        }

    }
}
