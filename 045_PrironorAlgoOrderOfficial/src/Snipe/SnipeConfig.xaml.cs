/*
 * Hosts the snipe settings view and binds it to the given SnipeOrder.
 */
using System.Windows.Controls;

namespace Prironor.AlgoOrder.Official.Snipe
{
  public partial class SnipeConfig : UserControl
  {
    public SnipeConfig(SnipeOrder snipeOrder)
    {
      InitializeComponent();
      DataContext = snipeOrder;
    }
  }
}
