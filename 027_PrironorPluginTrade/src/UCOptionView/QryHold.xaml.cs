using Prironor.CustomControls.MTControl;
using Prironor.DataModel.Common;
using Prironor.Plugin.Trade.ViewModel;
using Prironor.DataModel.Rsponse;
using Prironor.Plugin.Trade.Model;
using System.Windows;
using System.Windows.Controls;

namespace Prironor.Plugin.Trade.UCOptionView
{
    /// <summary>
    /// Option position query shown by the QryHoldViewPlugin and by 054's screens: the view
    /// model starts following its pushes when the plugin loads and stops when it unloads.
    /// </summary>
    public partial class QryHold : MTUserControl
    {
        private readonly OptionQryHoldVM vm;

        public QryHold()
        {
            InitializeComponent();
            vm = new OptionQryHoldVM();
            // Follows hold and quote pushes and sets up the filtered view the totals read.
            vm.Loading();
            DataContext = vm;
            MtLoaded += (s, e) => vm.LoadCommand.Execute(null);
            MtUnLoaded += (s, e) => vm.UnLoadCommand.Execute(null);
        }

        public void UserChange(UserBase userBase)
        {
            vm.UserChanged(userBase);
        }

        /// <summary>The chosen row goes to the order entry (054 fills its order panel from it).</summary>
        private void dataGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (dataGrid.SelectedItem is OptionPositionInfo row)
            {
                RaiseEvent(new DataEventArgs(DataClickEvent, this) { Data = ToHold(row) });
            }
        }

        internal static RspQryHold ToHold(OptionPositionInfo row) => new RspQryHold
        {
            UserInfo = row.UserInfo,
            FundAccount = row.FundAccount,
            ExchangeType = row.ExchangeType,
            EntrustCode = row.EntrustCode,
            CodeName = row.CodeName,
            EntrustBs = row.EntrustBs,
            Hedge = row.HedgeType,
            HoldAmount = row.HoldAmount,
            EnableAmount = row.EnableAmount,
            LastPrice = row.LastPrice,
            CostPrice = row.CostPrice,
        };
    }
}
