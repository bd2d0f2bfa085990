/*
 * Behaves like OrderInsert, except that the order standard's close-today support is switched off
 * after the base constructor runs.
 */
using System.Windows;
using System.Windows.Controls;
using Prironor.DataModel.Common;
using Prironor.Common.Utilities;
using Prironor.Business.Core.Services;
using HSUCF.WPF.Controls;
using Prironor.Plugin.Trade.ViewModel;

namespace Prironor.Plugin.Trade.View.Sopt {
    public class OptOrderInsert : Prironor.Plugin.Trade.View.OrderInsert {
        public OptOrderInsert() {
            oiStandard.SupportCloseToday = false;
        }
    }
}
