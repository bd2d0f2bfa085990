/*
 * Exposes a block of read-only static string properties on FontAwesome, in alphabetical order from
 * FaLifeRing to FaPlayCircle. Each one fetches its value by calling ProtectedStrings.Store.Get
 * with a hard-coded integer index. None of this code stores anything, so every read goes back to
 * the store and returns whatever Get gives for that index at that moment. Most indices rise by six
 * in name order, from 8590 to 9130; a few jump to lower values or are shared by two names, which
 * then return the same value. The properties do not depend on one another, so they can be read in
 * any order.
 */
namespace SELLAFEN.Common {
	using System;
	using System.Runtime.CompilerServices;
	
	public partial class FontAwesome {
        /// <summary>
        /// Sets the pattern every property in this block follows: the getter has no backing field
        /// and makes one call to Store.Get with a fixed index. Reading the property twice calls Get
        /// twice. A caller that needs the same value repeatedly can keep the returned string rather
        /// than read the property again.
        /// </summary>
        public static String FaLifeRing {
            // NoInlining makes the JIT compile the getter as its own method and never copy its
            // body into a caller. Each read of FaLifeRing therefore appears as a real call to this
            // getter, which in turn calls Store.Get. Every getter in this block carries the same
            // attribute.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8590); }
        }
        /// <summary>
        /// Uses the same index as FaLifeRing, 8590, so both names read the same store entry and
        /// return equal strings. Changing the number here makes the two names differ. The next new
        /// index in the run is still 8596, because this alias does not take one of its own.
        /// </summary>
        public static String FaLifeSaver {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8590); }
        }
        /// <summary>
        /// 8596 is 8590 plus six, the step the run keeps from here to the end of the block. For
        /// example, FaLinkedin below gets 8602 and FaLinkedinSquare gets 8608.
        /// </summary>
        public static String FaLightbulbO {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8596); }
        }
        /// <summary>
        /// 7088 lies outside the run of indices and below it. The six-step sequence pauses here and
        /// does not advance for this property.
        /// </summary>
        public static String FaLineChart {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(7088); }
        }
        /// <summary>
        /// 7148 is also outside the run, so FaLinkedin after it resumes at 8602, six above
        /// FaLightbulbO's 8596.
        /// </summary>
        public static String FaLink {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(7148); }
        }
        public static String FaLinkedin {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8602); }
        }
        public static String FaLinkedinSquare {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8608); }
        }
        public static String FaLinode {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8614); }
        }
        public static String FaLinux {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8620); }
        }
        /// <summary>
        /// FaList through FaLowVision take 8626 to 8686 in unbroken steps of six. Inserting or
        /// removing a name in this stretch does not shift the numbers of its neighbours, because
        /// each index is written out literally.
        /// </summary>
        public static String FaList {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8626); }
        }
        public static String FaListAlt {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8632); }
        }
        public static String FaListOl {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8638); }
        }
        public static String FaListUl {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8644); }
        }
        public static String FaLocationArrow {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8650); }
        }
        public static String FaLock {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8656); }
        }
        public static String FaLongArrowDown {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8662); }
        }
        public static String FaLongArrowLeft {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8668); }
        }
        public static String FaLongArrowRight {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8674); }
        }
        public static String FaLongArrowUp {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8680); }
        }
        public static String FaLowVision {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8686); }
        }
        public static String FaMagic {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8692); }
        }
        public static String FaMagnet {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8698); }
        }
        /// <summary>
        /// FaMailForward, FaMailReply and FaMailReplyAll take 8704, 8710 and 8716. These three
        /// differ, so unlike the true aliases in this block they read separate store entries.
        /// </summary>
        public static String FaMailForward {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8704); }
        }
        public static String FaMailReply {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8710); }
        }
        public static String FaMailReplyAll {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8716); }
        }
        public static String FaMale {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8722); }
        }
        public static String FaMap {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8728); }
        }
        public static String FaMapMarker {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8734); }
        }
        public static String FaMapO {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8740); }
        }
        public static String FaMapPin {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8746); }
        }
        public static String FaMapSigns {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8752); }
        }
        public static String FaMars {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8758); }
        }
        public static String FaMarsDouble {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8764); }
        }
        public static String FaMarsStroke {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8770); }
        }
        public static String FaMarsStrokeH {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8776); }
        }
        public static String FaMarsStrokeV {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8782); }
        }
        public static String FaMaxcdn {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8788); }
        }
        public static String FaMeanpath {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8794); }
        }
        public static String FaMedium {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8800); }
        }
        public static String FaMedkit {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8806); }
        }
        public static String FaMeetup {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8812); }
        }
        public static String FaMehO {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8818); }
        }
        public static String FaMercury {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8824); }
        }
        public static String FaMicrochip {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8830); }
        }
        public static String FaMicrophone {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8836); }
        }
        public static String FaMicrophoneSlash {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8842); }
        }
        public static String FaMinus {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8848); }
        }
        public static String FaMinusCircle {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8854); }
        }
        public static String FaMinusSquare {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8860); }
        }
        public static String FaMinusSquareO {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8866); }
        }
        public static String FaMixcloud {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8872); }
        }
        /// <summary>
        /// FaMobile and FaMobilePhone below both use 8878 and so always read the same entry. FaModx
        /// then continues the run at 8884.
        /// </summary>
        public static String FaMobile {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8878); }
        }
        public static String FaMobilePhone {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8878); }
        }
        public static String FaModx {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8884); }
        }
        public static String FaMoney {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8890); }
        }
        public static String FaMoonO {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8896); }
        }
        /// <summary>
        /// 8206 falls outside the run, so FaMotorCycle after it gets 8902, which is six above
        /// FaMoonO's 8896 rather than above this property.
        /// </summary>
        public static String FaMortarBoard {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8206); }
        }
        public static String FaMotorCycle {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8902); }
        }
        public static String FaMousePointer {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8908); }
        }
        public static String FaMusic {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8914); }
        }
        /// <summary>
        /// 6728 is the lowest index any property in this block passes to Get. The run continues
        /// with FaNeuter at 8920, following FaMusic's 8914.
        /// </summary>
        public static String FaNavicon {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(6728); }
        }
        public static String FaNeuter {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8920); }
        }
        public static String FaNewspaperO {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8926); }
        }
        public static String FaObjectGroup {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8932); }
        }
        public static String FaObjectUngroup {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8938); }
        }
        public static String FaOdnoklassniki {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8944); }
        }
        public static String FaOdnoklassnikiSquare {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8950); }
        }
        public static String FaOpencart {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8956); }
        }
        public static String FaOpenid {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8962); }
        }
        public static String FaOpera {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8968); }
        }
        public static String FaOptinMonster {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8974); }
        }
        /// <summary>
        /// 7526 breaks the run. FaPagelines after it takes 8980, six above FaOptinMonster's 8974.
        /// </summary>
        public static String FaOutdent {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(7526); }
        }
        public static String FaPagelines {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8980); }
        }
        public static String FaPaintBrush {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8986); }
        }
        public static String FaPaperPlane {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8992); }
        }
        public static String FaPaperPlaneO {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8998); }
        }
        public static String FaPaperclip {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(9004); }
        }
        public static String FaParagraph {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(9010); }
        }
        /// <summary>
        /// 7274 is outside the run, so FaPause continues at 9016, after FaParagraph's 9010.
        /// </summary>
        public static String FaPaste {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(7274); }
        }
        public static String FaPause {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(9016); }
        }
        public static String FaPauseCircle {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(9022); }
        }
        public static String FaPauseCircleO {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(9028); }
        }
        public static String FaPaw {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(9034); }
        }
        public static String FaPaypal {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(9040); }
        }
        public static String FaPencil {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(9046); }
        }
        public static String FaPencilSquare {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(9052); }
        }
        /// <summary>
        /// 7616 is outside the run, even though FaPencilSquare just above uses the in-run 9052.
        /// FaPercent then follows with 9058.
        /// </summary>
        public static String FaPencilSquareO {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(7616); }
        }
        public static String FaPercent {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(9058); }
        }
        public static String FaPhone {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(9064); }
        }
        public static String FaPhoneSquare {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(9070); }
        }
        /// <summary>
        /// FaPhoto and FaPictureO below share 8428, an index outside the run, so both names return
        /// the same string. FaPieChart resumes at 9076, six above FaPhoneSquare's 9070.
        /// </summary>
        public static String FaPhoto {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8428); }
        }
        public static String FaPictureO {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(8428); }
        }
        public static String FaPieChart {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(9076); }
        }
        public static String FaPiedPiper {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(9082); }
        }
        public static String FaPiedPiperAlt {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(9088); }
        }
        /// <summary>
        /// FaPiedPiper, FaPiedPiperAlt and FaPiedPiperPp take 9082, 9088 and 9094. Although the
        /// names are alike, each reads its own entry.
        /// </summary>
        public static String FaPiedPiperPp {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(9094); }
        }
        public static String FaPinterest {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(9100); }
        }
        public static String FaPinterestP {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(9106); }
        }
        public static String FaPinterestSquare {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(9112); }
        }
        public static String FaPlane {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(9118); }
        }
        public static String FaPlay {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(9124); }
        }
        /// <summary>
        /// 9130 is the highest index in this block and closes the six-step run: 8590 plus 90 steps
        /// of six gives 9130.
        /// </summary>
        public static String FaPlayCircle {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ProtectedStrings.Store.Get(9130); }
        }
    }
}
