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
    /// Option pending-order query shown by the QryGuaDanViewPlugin and by 054's screens: the view
    /// model starts following its pushes when the plugin loads and stops when it unloads.
    /// </summary>
    public partial class QryGuaDan : MTUserControl
    {
        private readonly OptionQryGuaDanVM vm;

        public QryGuaDan()
        {
            InitializeComponent();
            vm = new OptionQryGuaDanVM();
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
            if (dataGrid.SelectedItem is RspQryOrder row)
            {
                RaiseEvent(new DataEventArgs(DataClickEvent, this) { Data = row });
            }
        }
    }
}
