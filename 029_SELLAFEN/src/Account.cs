
/*
 * Plain data holder pairing an account's ID and AcountName with its OptionGroupAccountType.
 */
namespace SELLAFEN
{
    public class Account
    {
        public string AccountID { get; set; }
        public string AcountName { get; set; }
        public OptionGroupAccountType AccountType { get; set; }
    }
}
