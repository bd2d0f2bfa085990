/*
 * Hosts the quote-request query grid. Every call from the host goes straight to the control's own
 * QryQuoteVm, which is also the binding source. The control keeps no state of its own.
 */
using Prironor.DataModel.Common;
using Prironor.Plugin.Trade.ViewModel;
using System.Windows.Controls;

namespace Prironor.Plugin.Trade.UC
{
    /// <summary>
    /// Quote-request (询价) query grid of QueryQuotePlugin and QueryQuoteWin, over QryQuoteVm.
    /// </summary>
    public partial class UCQueryQuote : UserControl
    {
        private readonly QryQuoteVm vm;

        public UCQueryQuote()
        {
            InitializeComponent();
            vm = new QryQuoteVm();
            DataContext = vm;
        }

        public void UserChanged(UserBase userBase) => vm.UserChanged(userBase);

        public void CacnelAll() => vm.CacnelAll();

        public void FilterDatas(string text) => vm.FilterQuotes(text);

        public void UnLoading() => vm.UnLoading();
    }
}
