/*
 * Places the shared iceberg strategy order view, unchanged, under this namespace.
 */
using System.Windows;

namespace Prironor.Plugin.Trade.View.Sopt
{
    public class OptStrategyOrderIcebergView : UC.StrategyOrderIcebergView
    {
        public OptStrategyOrderIcebergView()
        {
        }
    }
}
