// Stand-in for DevExpress WPF (grid, editors, bars, MVVM, themes): not served by the package registry here.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// The element of one cell: it shows the row object's FieldName value and knows its column.
    /// </summary>
    public class LightweightCellEditor : Decorator
    {
        public LightweightCellEditor(ColumnBase column)
        {
            Column = column;
            var text = new TextBlock { VerticalAlignment = VerticalAlignment.Center };
            text.SetBinding(TextBlock.TextProperty, string.IsNullOrEmpty(column.FieldName)
                ? new Binding()
                : new Binding(column.FieldName) { Mode = BindingMode.OneWay });
            Child = text;
        }

        public ColumnBase Column { get; private set; }
    }
}
