using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;
using Prironor.Plugin.Fund.ViewModel;
using System.Windows.Controls;

namespace Prironor.Plugin.Fund.View
{
    /// <summary>
    /// Dates, query button and grid over HisFundStockAllVm: the history fund and stock flow of the bound account.
    /// Hosted by a window of this part and by the securities tab of the option-trade plugin, which pass the account in through UserChange.
    /// </summary>
    public partial class HisFundStockAllControlView : UserControl, IUCPlugin
    {
        private readonly HisFundStockAllVm _vm;

        public HisFundStockAllControlView()
        {
            InitializeComponent();
            _vm = new HisFundStockAllVm();
            DataContext = _vm;
            Loaded += (s, e) => _vm.LoadedCommand.Execute(null);
            Unloaded += (s, e) => _vm.UnLoadedCommand.Execute(null);
        }

        /// <summary>Shows the given account; the view model queries again when the account changes.</summary>
        public void UserChange(UserBase userBase)
        {
            _vm.BindUserBase = userBase;
        }
    }
}
