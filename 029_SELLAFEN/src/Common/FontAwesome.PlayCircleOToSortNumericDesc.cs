/*
 * Maps icon names, running alphabetically from PlayCircleO to SortNumericDesc, to one-character
 * strings whose code points lie in the Unicode Private Use Area (U+E000 to U+F8FF). Such text
 * shows as an icon only when drawn in a font that defines glyphs at those points; in other fonts
 * it shows as a blank or a placeholder box. Each read-only static property returns a constant
 * literal, with no computation, cache or mutable shared state, so the properties can be read in
 * any order and from any thread. Several names are aliases that return the same code point, so a
 * caller cannot tell those names apart by comparing the returned strings.
 */
namespace SELLAFEN.Common
{
    /// <summary>
    /// http://fontawesome.io/icons/
    /// </summary>
    public partial class FontAwesome
    {
        /// <summary>
        /// The getter returns a string rather than a char, so the value can be concatenated with
        /// other text or assigned straight to a text property. C# interns string literals, so
        /// repeated reads return equal values, and == compares them by content.
        /// </summary>
        public static string FaPlayCircleO { get { return "\uF01D"; } }
        public static string FaPlug { get { return "\uF1E6"; } }
        public static string FaPlus { get { return "\uF067"; } }
        public static string FaPlusCircle { get { return "\uF055"; } }
        public static string FaPlusSquare { get { return "\uF0FE"; } }
        public static string FaPlusSquareO { get { return "\uF196"; } }
        public static string FaPodcast { get { return "\uF2CE"; } }
        public static string FaPowerOff { get { return "\uF011"; } }
        public static string FaPrint { get { return "\uF02F"; } }
        public static string FaProductHunt { get { return "\uF288"; } }
        public static string FaPuzzlePiece { get { return "\uF12E"; } }
        public static string FaQQ { get { return "\uF1D6"; } }
        public static string FaQrcode { get { return "\uF029"; } }
        public static string FaQuestion { get { return "\uF128"; } }
        public static string FaQuestionCircle { get { return "\uF059"; } }
        public static string FaQuestionCircleO { get { return "\uF29C"; } }
        public static string FaQuora { get { return "\uF2C4"; } }
        public static string FaQuoteLeft { get { return "\uF10D"; } }
        public static string FaQuoteRight { get { return "\uF10E"; } }
        public static string FaRa { get { return "\uF1D0"; } }
        public static string FaRandom { get { return "\uF074"; } }
        public static string FaRavelry { get { return "\uF2D9"; } }
        public static string FaRebel { get { return "\uF1D0"; } }
        public static string FaRecycle { get { return "\uF1B8"; } }
        public static string FaReddit { get { return "\uF1A1"; } }
        public static string FaRedditAlien { get { return "\uF281"; } }
        public static string FaRedditSquare { get { return "\uF1A2"; } }
        public static string FaRefresh { get { return "\uF021"; } }
        public static string FaRegistered { get { return "\uF25D"; } }
        public static string FaRemove { get { return "\uF00D"; } }
        public static string FaRenren { get { return "\uF18B"; } }
        public static string FaReorder { get { return "\uF0C9"; } }
        public static string FaRepeat { get { return "\uF01E"; } }
        public static string FaReply { get { return "\uF112"; } }
        public static string FaReplyAll { get { return "\uF122"; } }
        public static string FaResistance { get { return "\uF1D0"; } }
        public static string FaRetweet { get { return "\uF079"; } }
        public static string FaRmb { get { return "\uF157"; } }
        public static string FaRoad { get { return "\uF018"; } }
        public static string FaRocket { get { return "\uF135"; } }
        public static string FaRotateLeft { get { return "\uF0E2"; } }
        public static string FaRotateRight { get { return "\uF01E"; } }
        public static string FaRouble { get { return "\uF158"; } }
        public static string FaRss { get { return "\uF09E"; } }
        public static string FaRssSquare { get { return "\uF143"; } }
        public static string FaRub { get { return "\uF158"; } }
        public static string FaRuble { get { return "\uF158"; } }
        public static string FaRupee { get { return "\uF156"; } }
        public static string FaS15 { get { return "\uF2CD"; } }
        public static string FaSafari { get { return "\uF267"; } }
        /// <summary>
        /// Each property holds exactly one UTF-16 code unit, because every value here is below
        /// U+FFFF. Length is therefore 1 for every string in this list.
        /// </summary>
        public static string FaSave { get { return "\uF0C7"; } }
        public static string FaScissors { get { return "\uF0C4"; } }
        public static string FaScribd { get { return "\uF28A"; } }
        public static string FaSearch { get { return "\uF002"; } }
        public static string FaSearchMinus { get { return "\uF010"; } }
        public static string FaSearchPlus { get { return "\uF00E"; } }
        public static string FaSellsy { get { return "\uF213"; } }
        public static string FaSend { get { return "\uF1D8"; } }
        public static string FaSendO { get { return "\uF1D9"; } }
        public static string FaServer { get { return "\uF233"; } }
        public static string FaShare { get { return "\uF064"; } }
        public static string FaShareAlt { get { return "\uF1E0"; } }
        public static string FaShareAltSquare { get { return "\uF1E1"; } }
        public static string FaShareSquare { get { return "\uF14D"; } }
        public static string FaShareSquareO { get { return "\uF045"; } }
        public static string FaShekel { get { return "\uF20B"; } }
        public static string FaSheqel { get { return "\uF20B"; } }
        public static string FaShield { get { return "\uF132"; } }
        public static string FaShip { get { return "\uF21A"; } }
        public static string FaShirtsinbulk { get { return "\uF214"; } }
        public static string FaShoppingBag { get { return "\uF290"; } }
        public static string FaShoppingBasket { get { return "\uF291"; } }
        public static string FaShoppingCart { get { return "\uF07A"; } }
        public static string FaShower { get { return "\uF2CC"; } }
        public static string FaSignIn { get { return "\uF090"; } }
        public static string FaSignLanguage { get { return "\uF2A7"; } }
        public static string FaSignOut { get { return "\uF08B"; } }
        public static string FaSignal { get { return "\uF012"; } }
        public static string FaSigning { get { return "\uF2A7"; } }
        public static string FaSimplybuilt { get { return "\uF215"; } }
        public static string FaSitemap { get { return "\uF0E8"; } }
        public static string FaSkyatlas { get { return "\uF216"; } }
        public static string FaSkype { get { return "\uF17E"; } }
        public static string FaSlack { get { return "\uF198"; } }
        public static string FaSliders { get { return "\uF1DE"; } }
        public static string FaSlideShare { get { return "\uF1E7"; } }
        public static string FaSmileO { get { return "\uF118"; } }
        public static string FaSnapchat { get { return "\uF2AC"; } }
        public static string FaSnapchatGhost { get { return "\uF2AB"; } }
        public static string FaSnapchatSquare { get { return "\uF2AD"; } }
        public static string FaSnowflakeO { get { return "\uF2DC"; } }
        public static string FaSoccerBallO { get { return "\uF1E3"; } }
        public static string FaSort { get { return "\uF0DC"; } }
        public static string FaSortAlphaAsc { get { return "\uF15D"; } }
        public static string FaSortAlphaDesc { get { return "\uF15E"; } }
        public static string FaSortAmountAsc { get { return "\uF160"; } }
        public static string FaSortAmountDesc { get { return "\uF161"; } }
        public static string FaSortAsc { get { return "\uF0DE"; } }
        public static string FaSortDesc { get { return "\uF0DD"; } }
        public static string FaSortDown { get { return "\uF0DD"; } }
        public static string FaSortNumericAsc { get { return "\uF162"; } }
        public static string FaSortNumericDesc { get { return "\uF163"; } }
    }
}
