/*
 * Creates the combo grid configuration view and sets the given ComboGrid as its data context, so
 * the view's bindings resolve against that object.
 */
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using HSUCF.WPF.Enums;
using HSUCF.WPF.Services;
using Prironor.CustomControls;
using Prironor.Log;
using System.Windows;

namespace Prironor.AlgoOrder.Official.Grid
{
    public partial class ComboGridConfig
    {
        public ComboGridConfig(ComboGrid comboGrid)
        {
            InitializeComponent();
            this.DataContext = comboGrid;
        }
    }
}
