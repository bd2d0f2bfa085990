/*
 * Window for the advanced settings of one combination leg. The constructor loads its markup and
 * binds it to an AdvancedSetViewModel built from the given leg, and all behaviour lives in that
 * view model.
 */
using System.Windows;
using Prironor.Common.Config;
using Prironor.Common.Extend;
using Prironor.Common.Public;
using Prironor.Common;
using System.Web;
using System.Windows.Ink;
using System.Windows.Media.TextFormatting;
using Prironor.DataModel.Hq;
using Prironor.Log;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core.Common;
using Prironor.DataModel.Common;
using System.Windows.Controls;
using Prironor.Plugin.UserComb.ViewModel;

namespace Prironor.Plugin.UserComb.View
{
    public partial class AdvancedSetView : HsWindow
    {
        public AdvancedSetView(UserCombLegModel leg)
        {
            InitializeComponent();
            this.DataContext = new AdvancedSetViewModel(leg);
        }

        
    }
}
