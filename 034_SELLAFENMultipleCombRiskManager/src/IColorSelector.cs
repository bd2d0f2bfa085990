/*
 * Declares a contract that picks a WPF brush for an item and its index.
 */
using System.Windows.Media;

namespace SELLAFEN.MultipleCombRiskManager
{
    public interface IColorSelector
    {
        Brush SelectBrush(object item, int index);
    }
}
