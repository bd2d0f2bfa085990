using System.Windows;
using Microsoft.Win32;
using HSUCF.WPF.Controls;
using Prironor.Common.Utilities;
using Prironor.CustomControls;
using Prironor.DataModel.Common;

namespace Prironor.Plugin.Exercise.View
{
     public partial class CoveredShort : HsWindow
     {        
        /// <summary>
        /// Window listing covered short positions; all state lives in the view model built from the
        /// given user.
        /// </summary>
        public CoveredShort(UserBase user)
        {
            InitializeComponent();

            this.DataContext = new Model.CoveredShortVM(user);             
        }      

        /// <summary>An account the user picks is queried again (SwitchFundAccountCommand); the first selection is the one the view model already queried.</summary>
        private void FundAccounts_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (e.RemovedItems.Count > 0)
                (this.DataContext as Model.CoveredShortVM)?.SwitchFundAccountCommand.Execute(null);
        }
     } 
}
