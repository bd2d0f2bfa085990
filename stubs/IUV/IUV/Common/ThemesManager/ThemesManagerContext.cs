// Stand-in for the IUV quote platform: not served by any package registry.
using System;

namespace IUV.Common.ThemesManager
{
    /// <summary>The skin the platform's quote components draw with.</summary>
    public static class ThemesManagerContext
    {
        /// <summary>Name of the current skin.</summary>
        public static string CurrentSkin { get; private set; }

        /// <summary>Uri of the current skin's resource dictionary.</summary>
        public static Uri CurrentSkinUri { get; private set; }

        /// <summary>Makes the named skin, with its resource dictionary, the current one.</summary>
        public static void ChangeSkin(string skinName, Uri resourceUri)
        {
            CurrentSkin = skinName;
            CurrentSkinUri = resourceUri;
        }
    }
}
