using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
namespace SELLAFEN.Common
{
    public partial class FontAwesome
    {

        /// <summary>
        /// The value is a string literal, so .NET interns it and every read returns the same
        /// instance. Comparing two of these properties with == compares characters, which is why
        /// the aliases below test equal even though they are separate members. Members appear in
        /// ordinal, case-sensitive order of name, which helps when looking one up or inserting a
        /// new one.
        /// </summary>
        public static string FaSortUp
        {
            get { return "\uf0de"; }
        }

        public static string FaSoundcloud
        {
            get { return "\uf1be"; }
        }

        public static string FaSpaceShuttle
        {
            get { return "\uf197"; }
        }

        public static string FaSpinner
        {
            get { return "\uf110"; }
        }

        public static string FaSpoon
        {
            get { return "\uf1b1"; }
        }

        public static string FaSpotify
        {
            get { return "\uf1bc"; }
        }

        public static string FaSquare
        {
            get { return "\uf0c8"; }
        }

        public static string FaSquareO
        {
            get { return "\uf096"; }
        }

        public static string FaStackExchange
        {
            get { return "\uf18d"; }
        }

        public static string FaStackOverflow
        {
            get { return "\uf16c"; }
        }

        public static string FaStar
        {
            get { return "\uf005"; }
        }

        public static string FaStarHalf
        {
            get { return "\uf089"; }
        }

        public static string FaStarHalfEmpty
        {
            get { return "\uf123"; }
        }

        public static string FaStarHalfFull
        {
            get { return "\uf123"; }
        }

        public static string FaStarHalfO
        {
            get { return "\uf123"; }
        }

        public static string FaStarO
        {
            get { return "\uf006"; }
        }

        public static string FaSteam
        {
            get { return "\uf1b6"; }
        }

        public static string FaSteamSquare
        {
            get { return "\uf1b7"; }
        }

        public static string FaStepBackward
        {
            get { return "\uf048"; }
        }

        public static string FaStepForward
        {
            get { return "\uf051"; }
        }

        public static string FaStethoscope
        {
            get { return "\uf0f1"; }
        }

        public static string FaStickyNote
        {
            get { return "\uf249"; }
        }

        public static string FaStickyNoteO
        {
            get { return "\uf24a"; }
        }

        public static string FaStop
        {
            get { return "\uf04d"; }
        }

        public static string FaStopCircle
        {
            get { return "\uf28d"; }
        }

        public static string FaStopCircleO
        {
            get { return "\uf28e"; }
        }

        public static string FaStreetView
        {
            get { return "\uf21d"; }
        }

        public static string FaStrikethrough
        {
            get { return "\uf0cc"; }
        }

        public static string FaStumbleupon
        {
            get { return "\uf1a4"; }
        }

        public static string FaStumbleuponCircle
        {
            get { return "\uf1a3"; }
        }

        public static string FaSubscript
        {
            get { return "\uf12c"; }
        }

        public static string FaSubway
        {
            get { return "\uf239"; }
        }

        public static string FaSuitcase
        {
            get { return "\uf0f2"; }
        }

        public static string FaSunO
        {
            get { return "\uf185"; }
        }

        public static string FaSuperpowers
        {
            get { return "\uf2dd"; }
        }

        public static string FaSuperscript
        {
            get { return "\uf12b"; }
        }

        public static string FaSupport
        {
            get { return "\uf1cd"; }
        }

        public static string FaTable
        {
            get { return "\uf0ce"; }
        }

        public static string FaTablet
        {
            get { return "\uf10a"; }
        }

        public static string FaTachometer
        {
            get { return "\uf0e4"; }
        }

        public static string FaTag
        {
            get { return "\uf02b"; }
        }

        public static string FaTags
        {
            get { return "\uf02c"; }
        }

        public static string FaTasks
        {
            get { return "\uf0ae"; }
        }

        public static string FaTaxi
        {
            get { return "\uf1ba"; }
        }

        public static string FaTelegram
        {
            get { return "\uf2c6"; }
        }

        public static string FaTelevision
        {
            get { return "\uf26c"; }
        }

        public static string FaTencentWeibo
        {
            get { return "\uf1d5"; }
        }

        public static string FaTerminal
        {
            get { return "\uf120"; }
        }

        public static string FaTextHeight
        {
            get { return "\uf034"; }
        }

        public static string FaTextWidth
        {
            get { return "\uf035"; }
        }

        public static string FaTh
        {
            get { return "\uf00a"; }
        }

        public static string FaThLarge
        {
            get { return "\uf009"; }
        }

        public static string FaThList
        {
            get { return "\uf00b"; }
        }

        /// <summary>
        /// Ordinal ordering puts FaThemeisle after FaThList because uppercase L sorts before
        /// lowercase e.
        /// </summary>
        public static string FaThemeisle
        {
            get { return "\uf2b2"; }
        }

        public static string FaThermometer
        {
            get { return "\uf2c7"; }
        }

        public static string FaThermometer0
        {
            get { return "\uf2cb"; }
        }

        public static string FaThermometer1
        {
            get { return "\uf2ca"; }
        }

        public static string FaThermometer2
        {
            get { return "\uf2c9"; }
        }

        public static string FaThermometer3
        {
            get { return "\uf2c8"; }
        }

        public static string FaThermometer4
        {
            get { return "\uf2c7"; }
        }

        public static string FaThermometerEmpty
        {
            get { return "\uf2cb"; }
        }

        public static string FaThermometerFull
        {
            get { return "\uf2c7"; }
        }

        public static string FaThermometerHalf
        {
            get { return "\uf2c9"; }
        }

        public static string FaThermometerQuarter
        {
            get { return "\uf2ca"; }
        }

        public static string FaThermometerThreeQuarters
        {
            get { return "\uf2c8"; }
        }

        /// <summary>
        /// FaThumbTack sorts before FaThumbsDown in ordinal order because uppercase T precedes
        /// lowercase s.
        /// </summary>
        public static string FaThumbTack
        {
            get { return "\uf08d"; }
        }

        public static string FaThumbsDown
        {
            get { return "\uf165"; }
        }

        public static string FaThumbsODown
        {
            get { return "\uf088"; }
        }

        public static string FaThumbsOUp
        {
            get { return "\uf087"; }
        }

        public static string FaThumbsUp
        {
            get { return "\uf164"; }
        }

        public static string FaTicket
        {
            get { return "\uf145"; }
        }

        public static string FaTimes
        {
            get { return "\uf00d"; }
        }

        public static string FaTimesCircle
        {
            get { return "\uf057"; }
        }

        public static string FaTimesCircleO
        {
            get { return "\uf05c"; }
        }

        public static string FaTimesRectangle
        {
            get { return "\uf2d3"; }
        }

        public static string FaTimesRectangleO
        {
            get { return "\uf2d4"; }
        }

        public static string FaTint
        {
            get { return "\uf043"; }
        }

        public static string FaToggleDown
        {
            get { return "\uf150"; }
        }

        public static string FaToggleLeft
        {
            get { return "\uf191"; }
        }

        public static string FaToggleOff
        {
            get { return "\uf204"; }
        }

        public static string FaToggleOn
        {
            get { return "\uf205"; }
        }

        public static string FaToggleRight
        {
            get { return "\uf152"; }
        }

        public static string FaToggleUp
        {
            get { return "\uf151"; }
        }

        public static string FaTrademark
        {
            get { return "\uf25c"; }
        }

        public static string FaTrain
        {
            get { return "\uf238"; }
        }

        public static string FaTransgender
        {
            get { return "\uf224"; }
        }

        public static string FaTransgenderAlt
        {
            get { return "\uf225"; }
        }

        public static string FaTrash
        {
            get { return "\uf1f8"; }
        }

        public static string FaTrashO
        {
            get { return "\uf014"; }
        }

        public static string FaTree
        {
            get { return "\uf1bb"; }
        }

        public static string FaTrello
        {
            get { return "\uf181"; }
        }

        public static string FaTripadvisor
        {
            get { return "\uf262"; }
        }

        public static string FaTrophy
        {
            get { return "\uf091"; }
        }

        public static string FaTruck
        {
            get { return "\uf0d1"; }
        }

        public static string FaTry
        {
            get { return "\uf195"; }
        }

        public static string FaTty
        {
            get { return "\uf1e4"; }
        }

        public static string FaTumblr
        {
            get { return "\uf173"; }
        }

        public static string FaTumblrSquare
        {
            get { return "\uf174"; }
        }

        public static string FaTurkishLira
        {
            get { return "\uf195"; }
        }

        public static string FaTv
        {
            get { return "\uf26c"; }
        }

        public static string FaTwitch
        {
            get { return "\uf1e8"; }
        }

        /// <summary>
        /// Like every member here, this returns a single-character string. Assigning it to a text
        /// property whose font lacks this code point will not show the icon, because the character
        /// has no standard glyph outside such a font.
        /// </summary>
        public static string FaTwitter
        {
            get { return "\uf099"; }
        }

    }
}
