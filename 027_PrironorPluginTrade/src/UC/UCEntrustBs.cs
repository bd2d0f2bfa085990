using System.Windows.Controls;

namespace Prironor.Plugin.Trade.UC
{
    public partial class UCEntrustBs : UserControl
    {
    }
}
