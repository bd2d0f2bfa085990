using System.Collections.Generic;
using SELLAFEN.OptionBase;

namespace SELLAFEN.OptionVolatilitySmile
{
    /// <summary>One expiry of the 3D smile: the expiry and its option codes (one strike row each).</summary>
    public class Option3DModel
    {
        public SELLAFENOptionExpiration OptionExpiration { get; set; }

        public List<OptionTCode> OptionCodes { get; set; }
    }
}
