/*
 * Region that exposes one bindable DataView, named for a volatility correlation table, with change
 * notification from the base class's GetValue and SetValue; JsonIgnore leaves it out of the
 * region's JSON.
 */
using DevExpress.Xpf.Grid;
using HSUCF.WPF.Core;
using IUV.Adapter.Quote.Core.Response;
using IUV.Common.Models.Strategy;
using Newtonsoft.Json;
using System.Data;
using System.Runtime.CompilerServices;

namespace SELLAFEN.MultipleCombRiskManager
{
    public class MCombVolatilityMatrixRegion : Region
    {
        [JsonIgnore]
        public DataView VolatilityCorrelationDataView
        {
            get { return GetValue<DataView>(() => this.VolatilityCorrelationDataView); }
            set { SetValue<DataView>(() => this.VolatilityCorrelationDataView, value); }
        }
    }
}
