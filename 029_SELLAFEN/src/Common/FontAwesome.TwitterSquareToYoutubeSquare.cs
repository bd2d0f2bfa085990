/*
 * Supplies icon glyphs as text: each static property of this part of the partial FontAwesome class
 * returns a one-character string whose code point is the glyph for the named icon, so callers can
 * put an icon into label or button text instead of an image. The character shows as the icon only
 * when the text is drawn with a font that maps that code point; in any other font it appears as an
 * unknown or empty glyph. Each property is an expression-bodied getter over a string literal, so
 * every read returns the same interned string, and there is no state or call order to keep.
 */
namespace SELLAFEN.Common
{
    // ReSharper disable InconsistentNaming
    public partial class FontAwesome
    {
        public static string FaTwitterSquare => "\uf081";
        public static string FaUmbrella => "\uf0e9";
        public static string FaUnderline => "\uf0cd";
        public static string FaUndo => "\uf0e2";
        public static string FaUniversalAccess => "\uf29a";
        public static string FaUniversity => "\uf19c";
        public static string FaUnlink => "\uf127";
        public static string FaUnlock => "\uf09c";
        public static string FaUnlockAlt => "\uf13e";
        public static string FaUnsorted => "\uf0dc";
        public static string FaUpload => "\uf093";
        public static string FaUsb => "\uf287";
        public static string FaUsd => "\uf155";
        public static string FaUser => "\uf007";
        public static string FaUserCircle => "\uf2bd";
        public static string FaUserCircleO => "\uf2be";
        public static string FaUserMd => "\uf0f0";
        public static string FaUserO => "\uf2c0";
        public static string FaUserPlus => "\uf234";
        public static string FaUserSecret => "\uf21b";
        public static string FaUserTimes => "\uf235";
        public static string FaUsers => "\uf0c0";
        public static string FaVcard => "\uf2bb";
        public static string FaVcardO => "\uf2bc";
        public static string FaVenus => "\uf221";
        public static string FaVenusDouble => "\uf226";
        public static string FaVenusMars => "\uf228";
        public static string FaViacoin => "\uf237";
        public static string FaViadeo => "\uf2a9";
        public static string FaViadeoSquare => "\uf2aa";
        public static string FaVideoCamera => "\uf03d";
        public static string FaVimeo => "\uf27d";
        public static string FaVimeoSquare => "\uf194";
        public static string FaVine => "\uf1ca";
        public static string FaVk => "\uf189";
        public static string FaVolumeControlPhone => "\uf2a0";
        public static string FaVolumeDown => "\uf027";
        public static string FaVolumeOff => "\uf026";
        public static string FaVolumeUp => "\uf028";
        public static string FaWarning => "\uf071";
        public static string FaWechat => "\uf1d7";
        public static string FaWeibo => "\uf18a";
        /// <summary>
        /// FaWeixin returns the same character as FaWechat, so both names draw one identical icon;
        /// changing one code point without the other would make them differ.
        /// </summary>
        public static string FaWeixin => "\uf1d7";
        public static string FaWhatsapp => "\uf232";
        public static string FaWheelchair => "\uf193";
        public static string FaWheelchairAlt => "\uf29b";
        public static string FaWifi => "\uf1eb";
        public static string FaWikipediaW => "\uf266";
        public static string FaWindowClose => "\uf2d3";
        public static string FaWindwoCloseO => "\uf2d4";
        public static string FaWindowMaximize => "\uf2d0";
        public static string FaWindowMinimize => "\uf2d1";
        public static string FaWindowRestore => "\uf2d2";
        public static string FaWindows => "\uf17a";
        public static string FaWon => "\uf159";
        public static string FaWordpress => "\uf19a";
        public static string FaWpbeginner => "\uf297";
        public static string FaWpexplorer => "\uf2de";
        public static string FaWpforms => "\uf298";
        public static string FaWrench => "\uf0ad";
        public static string FaXing => "\uf168";
        public static string FaXingSquare => "\uf169";
        public static string FaYCombinator => "\uf23b";
        public static string FaYCombinatorSquare => "\uf1d4";
        public static string FaYahoo => "\uf19e";
        /// <summary>
        /// FaYc and FaYcSquare repeat the code points of FaYCombinator and FaYCombinatorSquare, so
        /// each pair is two names for one glyph.
        /// </summary>
        public static string FaYc => "\uf23b";
        public static string FaYcSquare => "\uf1d4";
        public static string FaYelp => "\uf1e9";
        public static string FaYen => "\uf157";
        public static string FaYoast => "\uf2b1";
        public static string FaYoutube => "\uf167";
        public static string FaYoutubePlay => "\uf16a";
        public static string FaYoutubeSquare => "\uf166";
    }
}
