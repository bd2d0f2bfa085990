/*
 * Declares MCombPortfolioHedgingSetting as an empty Setting subclass, so it adds no members and
 * behaves exactly as its base type.
 */
using IUV.Component.Quote;
using IUV.Quote.Base.Basis;
using IUV.Option.Core;
using IUV.Fundamental.Components.Serialization;
using IUV.Component.Quote.Parameters;
using IUV.Option.Core.OptionPrice;
using IUV.Option.Core.Util;
using IUV.Option.Core.Util.GreekLetter;

namespace SELLAFEN.MultipleCombRiskManager
{
    public class MCombPortfolioHedgingSetting : Setting
    {
    }
}
