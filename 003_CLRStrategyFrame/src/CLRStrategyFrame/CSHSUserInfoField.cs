/*
 * Holds user session details as settable properties: identifiers, password text, an integer
 * session number and a maximum order reference string.
 */
namespace CMDBridge
{
    public class CSHSUserInfoField
    {
        public string MTSystemID { get; set; }
        public string MTBrokerID { get; set; }
        public string OperatorID { get; set; }
        public string Password { get; set; }
        public int SessionID { get; set; }
        public string MaxOrderRef { get; set; }
    }
}
