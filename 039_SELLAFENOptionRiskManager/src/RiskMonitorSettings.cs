/*
 * Holds six risk-monitor parameters plus a name, and can fill the parameters from another object
 * by member name at run time. The parameter properties read and write through the base class's
 * GetValue and SetValue, each keyed by a lambda naming that property, while Name uses its own
 * field.
 */
using System;
using SELLAFEN.OptionRiskManager;

namespace SELLAFEN.OptionRiskManager
{
    class RiskMonitorSettings:Setting
    {
        public ORRisjMonitorParamBase<double> Delta
        {
            get { return GetValue(() => Delta); }
            set { SetValue(() => Delta, value); }
        }
        public ORRisjMonitorParamBase<double> Vega
        {
            get { return GetValue(() => Vega); }
            set { SetValue(() => Vega, value); }
        }
        public ORRisjMonitorParamBase<double> Theta
        {
            get { return GetValue(() => Theta); }
            set { SetValue(() => Theta, value); }
        }
        public ORRisjMonitorParamBase<double> Gamma
        {
            get { return GetValue(() => Gamma); }
            set { SetValue(() => Gamma, value); }
        }
        public ORRisjMonitorParamBase<double> MoneyDelta
        {
            get { return GetValue(() => MoneyDelta); }
            set { SetValue(() => MoneyDelta, value); }
        }
        public ORRisjMonitorParamBase<double> MoneyGamma
        {
            get { return GetValue(() => MoneyGamma); }
            set { SetValue(() => MoneyGamma, value); }
        }

        private String _name;
        public String Name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// item is bound dynamically, so it needs members Delta, Vega, Theta, Gamma, Money_Delta
        /// and Money_Gamma whose values convert to ORRisjMonitorParamBase&lt;double&gt;.
        /// </summary>
        public void InitializeFromRiskDataMonitor(Object item)
        {
            // Assignments run in order, so if binding fails at Theta, Delta and Vega keep their
            // new values and the later properties keep their old ones.
            try
            {
                Delta = ((dynamic)item).Delta;
                Vega = ((dynamic)item).Vega;
                Theta = ((dynamic)item).Theta;
                Gamma = ((dynamic)item).Gamma;
                MoneyDelta = ((dynamic)item).Money_Delta;
                MoneyGamma = ((dynamic)item).Money_Gamma;
            }
            catch
            {
                
            }
           
        }
    }
}
