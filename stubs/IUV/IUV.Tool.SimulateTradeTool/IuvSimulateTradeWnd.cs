// Stand-in for the IUV quote platform: not served by any package registry.
using System.Windows;

namespace IUV.Tool.SimulateTradeTool
{
    /// <summary>The platform's simulated-trade window; the stand-in shows an empty window.</summary>
    public class IuvSimulateTradeWnd : Window
    {
        public IuvSimulateTradeWnd()
        {
            Title = "Simulated trade";
            Width = 480;
            Height = 360;
        }
    }
}
