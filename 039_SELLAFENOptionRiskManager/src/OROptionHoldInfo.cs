/*
 * Plain mutable record of one option holding, pairing an OROptionCode with an EntrustBS direction
 * and an amount; each property only wraps its field.
 */
namespace SELLAFEN.OptionRiskManager
{
    public class OROptionHoldInfo
    {
        private OROptionCode _optionCode;
        public OROptionCode OptionCode
        {
            get { return _optionCode; }
            set { _optionCode = value; }
        }

        private EntrustBS _bsDirection;
        public EntrustBS BSDirection
        {
            get { return _bsDirection; }
            set { _bsDirection = value; }
        }

        private int _holdAmount;
        /// <summary>
        /// The setter accepts any int, zero or negative included, with no check.
        /// </summary>
        public int HoldAmount
        {
            get { return _holdAmount; }
            set { _holdAmount = value; }
        }
    }
}
