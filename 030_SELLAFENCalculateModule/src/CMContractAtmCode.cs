/*
 * Groups two CMOptionTCodeInfo entries with an AtmIV value; the constructor creates both entries
 * empty and sets AtmIV to zero, so a new instance never starts with null entries.
 */
namespace SELLAFEN.CalculateModule
{
    public class CMContractAtmCode
    {
        private CMOptionTCodeInfo _ATMOptionTCode;
        public CMOptionTCodeInfo ATMOptionTCode
        {
            get { return _ATMOptionTCode; }
            set { _ATMOptionTCode = value; }
        }

        private CMOptionTCodeInfo _ATMOptionTCode2;
        public CMOptionTCodeInfo ATMOptionTCode2
        {
            get { return _ATMOptionTCode2; }
            set { _ATMOptionTCode2 = value; }
        }

        private double _AtmIV;
        public double AtmIV
        {
            get { return _AtmIV; }
            set { _AtmIV = value; }
        }

        public CMContractAtmCode()
        {
            // The setters take any value, including null, so callers can still replace these
            // entries later.
            ATMOptionTCode = new CMOptionTCodeInfo();
            ATMOptionTCode2 = new CMOptionTCodeInfo();
            this.AtmIV = 0;
        }
    }
}
