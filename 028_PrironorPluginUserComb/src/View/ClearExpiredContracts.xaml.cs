/*
 * Modal list of expired contracts with a check box on each row and a select-all box. The list
 * binds to ClearExpiredVM, and the code-behind only keeps the select-all box in step with the row
 * boxes.
 */
using HSUCF.WPF.Controls;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Plugin.UserComb.ViewModel;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Prironor.Plugin.UserComb.View
{
    /// <summary>
    /// ClearExpiredContracts.xaml 的交互逻辑
    /// </summary>
    public partial class ClearExpiredContracts : HsWindow
    {

        /// <summary>
        /// Starts at the number of contracts passed in, rises on each row check and falls on each
        /// uncheck; when it equals j the select-all box is ticked.
        /// </summary>
        int i = 0;
        int j = 0;
        ClearExpiredVM vm;
        public ClearExpiredContracts(ObservableCollection<RspQryHQSnapshot> ExpiredComb)
        {

            InitializeComponent();
            i = ExpiredComb.Count();
            vm = new ClearExpiredVM(ExpiredComb);
            this.DataContext = vm;
        }

        private void HsCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            i = i + 1;
            if (i == j)
            {
                AccAllCheck.IsChecked = true;
            }

        }

        private void HsCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            i = i - 1;
            AccAllCheck.IsChecked = false;
        }
    }
}
