// Stand-in for the IUV quote platform: not served by any package registry.
using System;

namespace IUV.MessageDclType
{
    /// <summary>Exchange type texts.</summary>
    public static class EXCHANGETYPE20
    {
        /// <summary>The [Description] text of an enum value, or its name when it has none.</summary>
        public static string GetEnumDescription(Enum value)
        {
            return IUV.Core.Ex.EnumToDesc(value);
        }
    }
}
