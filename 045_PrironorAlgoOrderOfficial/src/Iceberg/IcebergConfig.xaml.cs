/*
 * Hosts the iceberg settings view and binds it to the given IcebergOrder.
 */
using System.Windows.Controls;

namespace Prironor.AlgoOrder.Official.Iceberg
{
  public partial class IcebergConfig : UserControl
  {
    public IcebergConfig(IcebergOrder iceberg)
    {
      InitializeComponent();
      DataContext = iceberg;
    }
  }
}
