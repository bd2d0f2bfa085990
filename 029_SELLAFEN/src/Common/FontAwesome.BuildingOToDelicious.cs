/*
 * Exposes read-only static string properties on FontAwesome, each returning whatever _strMap
 * yields for one fixed integer argument. Nothing is stored here: every read of a property makes a
 * fresh call to _strMap, so the returned text comes entirely from that method. In declaration
 * order the arguments mostly climb in steps of six, from 6938 to 7532, with two departures marked
 * below.
 */
using IUV.Core;

namespace SELLAFEN.Common
{
    public partial class FontAwesome
    {
        /// <summary>
        /// Opens the run at 6938; each following property adds six, so FaBullhorn passes 6944 and
        /// FaBullseye passes 6950.
        /// </summary>
        public static string FaBuildingO { get { return _strMap(6938); } }
        public static string FaBullhorn { get { return _strMap(6944); } }
        public static string FaBullseye { get { return _strMap(6950); } }
        public static string FaBus { get { return _strMap(6956); } }
        public static string FaBuysellads { get { return _strMap(6962); } }
        public static string FaCab { get { return _strMap(6968); } }
        public static string FaCalculator { get { return _strMap(6974); } }
        public static string FaCalendar { get { return _strMap(6980); } }
        public static string FaCalendarCheckO { get { return _strMap(6986); } }
        public static string FaCalendarMinusO { get { return _strMap(6992); } }

        public static string FaCalendarO { get { return _strMap(6998); } }
        public static string FaCalendarPlusO { get { return _strMap(7004); } }
        public static string FaCalendarTimesO { get { return _strMap(7010); } }
        public static string FaCamera { get { return _strMap(7016); } }
        public static string FaCameraRetro { get { return _strMap(7022); } }

        /// <summary>
        /// FaCar passes 6680, well below its neighbours, instead of taking a slot in the run.
        /// FaCaretDown then passes 7028, six above FaCameraRetro's 7022, so the step-of-six
        /// sequence is unbroken on either side of FaCar.
        /// </summary>
        public static string FaCar { get { return _strMap(6680); } }
        public static string FaCaretDown { get { return _strMap(7028); } }
        public static string FaCaretLeft { get { return _strMap(7034); } }
        public static string FaCaretRight { get { return _strMap(7040); } }
        /// <summary>
        /// Callers must use this exact spelling, FaCaretSquareODwon. Its argument, 7046, sits in
        /// sequence between FaCaretRight (7040) and FaCaretSquareOLeft (7052).
        /// </summary>
        public static string FaCaretSquareODwon { get { return _strMap(7046); } }
        public static string FaCaretSquareOLeft { get { return _strMap(7052); } }
        public static string FaCaretSquareORight { get { return _strMap(7058); } }
        public static string FaCaretSquareOUp { get { return _strMap(7064); } }
        public static string FaCaretUp { get { return _strMap(7070); } }
        public static string FaCartArrowDown { get { return _strMap(7076); } }
        public static string FaCartPlus { get { return _strMap(7082); } }
        public static string FaCc { get { return _strMap(7088); } }
        public static string FaCcAmex { get { return _strMap(7094); } }
        public static string FaCcDinersClub { get { return _strMap(7100); } }
        public static string FaCcDiscover { get { return _strMap(7106); } }
        public static string FaCcJcb { get { return _strMap(7112); } }
        public static string FaCcMastercard { get { return _strMap(7118); } }
        public static string FaCcPaypal { get { return _strMap(7124); } }
        public static string FaCcStripe { get { return _strMap(7130); } }
        public static string FaCcVisa { get { return _strMap(7136); } }
        public static string FaCertificate { get { return _strMap(7142); } }
        public static string FaChain { get { return _strMap(7148); } }
        public static string FaChainBroken { get { return _strMap(7154); } }
        public static string FaCheck { get { return _strMap(7160); } }
        public static string FaCheckCircle { get { return _strMap(7166); } }
        public static string FaCheckCircleO { get { return _strMap(7172); } }
        public static string FaCheckSquare { get { return _strMap(7178); } }
        public static string FaCheckSquareO { get { return _strMap(7184); } }
        public static string FaChevronCircleDown { get { return _strMap(7190); } }
        public static string FaChevronCircleLeft { get { return _strMap(7196); } }
        /// <summary>
        /// The line break inside the call does not split the literal, so the argument is the single
        /// value 7202. That is six above FaChevronCircleLeft's 7196.
        /// </summary>
        public static string FaChevronCircleRight { get { return _strMap(7202
            ); } }
        public static string FaChevronCircleUp { get { return _strMap(7208); } }
        public static string FaChevronDown { get { return _strMap(7214); } }
        public static string FaChevronLeft { get { return _strMap(7220); } }
        public static string FaChevronRight { get { return _strMap(7226); } }
        public static string FaChevronUp { get { return _strMap(7232); } }
        public static string FaChild { get { return _strMap(7238); } }
        public static string FaChrome { get { return _strMap(7244); } }

        /// <summary>
        /// After FaChrome's 7244, the run continues at 7250 without a gap across the blank line.
        /// </summary>
        public static string FaCircle { get { return _strMap(7250); } }
        public static string FaCircleO { get { return _strMap(7256); } }
        public static string FaCircleONotch { get { return _strMap(7262); } }
        public static string FaCircleThin { get { return _strMap(7268); } }
        public static string FaClipboard { get { return _strMap(7274); } }
        public static string FaClockO { get { return _strMap(7280); } }
        public static string FaClone { get { return _strMap(7286); } }
        public static string FaClose { get { return _strMap(7292); } }
        public static string FaCloud { get { return _strMap(7298); } }
        public static string FaCloudDownload { get { return _strMap(7304); } }
        public static string FaCloudUpload { get { return _strMap(7310); } }
        public static string FaCny { get { return _strMap(7316); } }
        public static string FaCode { get { return _strMap(7322); } }
        public static string FaCodeFork { get { return _strMap(7328); } }
        public static string FaCodepen { get { return _strMap(7334); } }
        public static string FaCodiepie { get { return _strMap(7340); } }
        public static string FaCoffee { get { return _strMap(7346); } }
        public static string FaCog { get { return _strMap(7352); } }
        public static string FaCogs { get { return _strMap(7358); } }
        public static string FaColumns { get { return _strMap(7364); } }
        
        /// <summary>
        /// After FaColumns's 7364, the run continues at 7370 across the blank line.
        /// </summary>
        public static string FaComment { get { return _strMap(7370); } }
        public static string FaCommentO { get { return _strMap(7376); } }
        public static string FaCommenting { get { return _strMap(7382); } }
        public static string FaCommentingO { get { return _strMap(7388); } }
        public static string FaComments { get { return _strMap(7394); } }
        public static string FaCommentsO { get { return _strMap(7400); } }
        public static string FaCompass { get { return _strMap(7406); } }
        public static string FaCompress { get { return _strMap(7412); } }
        public static string FaConnectdevelop { get { return _strMap(7418); } }
        public static string FaContao { get { return _strMap(7424); } }
        public static string FaCopy { get { return _strMap(7430); } }
        public static string FaCopyright { get { return _strMap(7436); } }
        public static string FaCreativeCommons { get { return _strMap(7442); } }
        public static string FaCreditCard { get { return _strMap(7448); } }
        public static string FaCreditCardAlt { get { return _strMap(7454); } }
        public static string FaCrop { get { return _strMap(7460); } }
        public static string FaCrosshairs { get { return _strMap(7466); } }
        public static string FaCss3 { get { return _strMap(7472); } }
        public static string FaCube { get { return _strMap(7478); } }
        public static string FaCubes { get { return _strMap(7484); } }
        public static string FaCut { get { return _strMap(7490); } }
        public static string FaCutlery { get { return _strMap(7496); } }
        public static string FaDashboard { get { return _strMap(7502); } }
        public static string FaDashcube { get { return _strMap(7508); } }
        /// <summary>
        /// Trailing whitespace after the closing brace has no effect. FaDeaf continues at 7520, six
        /// above this property's 7514.
        /// </summary>
        public static string FaDatabase { get { return _strMap(7514); } }        
        /// <summary>
        /// FaDeaf and FaDeafness both pass 7520, so the two names request the same _strMap entry.
        /// This is the only repeated argument among these properties. FaDedent resumes at 7526,
        /// which means the duplicate consumes one step rather than two.
        /// </summary>
        public static string FaDeaf { get { return _strMap(7520); } }
        public static string FaDeafness { get { return _strMap(7520); } }
        public static string FaDedent { get { return _strMap(7526); } }
        /// <summary>
        /// Last property in the run, at 7532, which is 6938 plus 99 steps of six.
        /// </summary>
        public static string FaDelicious { get { return _strMap(7532); } }

    }
}
