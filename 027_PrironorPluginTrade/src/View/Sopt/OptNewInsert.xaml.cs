/*
 * Reuses the NewInsert form unchanged, except that the order standard's close-today support is
 * switched off after the base constructor has run.
 */
using HSUCF.WPF.Controls;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.Plugin.Trade.UC;
using Google.Protobuf.Collections;
using System.Windows;
using System.Windows.Controls;
using Prironor.Business.Core;
using Prironor.Common.Utilities;
using Prironor.Common.Config;

namespace Prironor.Plugin.Trade.View.Sopt {
    public class OptNewInsert : Prironor.Plugin.Trade.View.NewInsert {
        public OptNewInsert() {
            _orderStandard.SupportCloseToday = false;
        }
    }
}
