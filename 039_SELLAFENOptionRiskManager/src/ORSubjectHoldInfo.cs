/*
 * Mutable record of one holding keyed by an ORSubjectCode, with the same EntrustBS direction and
 * amount layout as OROptionHoldInfo and no logic beyond field access.
 */
namespace SELLAFEN.OptionRiskManager
{
    public class ORSubjectHoldInfo
    {
        private ORSubjectCode _subjectCode;
        public ORSubjectCode SubjectCode
        {
            get { return _subjectCode; }
            set { _subjectCode = value; }
        }

        private EntrustBS _bsDirection;
        public EntrustBS BSDirection
        {
            get { return _bsDirection; }
            set { _bsDirection = value; }
        }

        private int _holdAmount;
        /// <summary>
        /// Reads 0 until set, and the setter applies no range check.
        /// </summary>
        public int HoldAmount
        {
            get { return _holdAmount; }
            set { _holdAmount = value; }
        }
    }
}
