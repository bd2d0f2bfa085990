/*
 * Two regions whose parameterless constructors only call Region's constructor and add no members.
 */
using System.Xml.Serialization;
namespace SELLAFEN.MultipleCombRiskManager
{
    internal class BlankRegion : Region
    {
        public BlankRegion() : base()
        {
        }
    }

    public class MCombManualTradingRegion : Region
    {
        public MCombManualTradingRegion():base()
        {
        }
    }
}
