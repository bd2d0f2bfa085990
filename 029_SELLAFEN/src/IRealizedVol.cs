/*
 * Returns a realized volatility series from open, close, high and low lists; tradingDays defaults
 * to 245.
 */
using System.Collections.Generic;

namespace SELLAFEN
{
    public interface IRealizedVol
    {
        List<double> CalcRV(List<double> open, List<double> close, List<double> high, List<double> low, int period, int tradingDays = 245);
    }
}
