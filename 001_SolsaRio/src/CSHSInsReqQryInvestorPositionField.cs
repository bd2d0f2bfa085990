/*
 * Holds three strings, AccountID, ExchangeID and InstrumentID, each null until assigned, behind
 * get/set properties that store and return them with no checks.
 */
namespace CLRHSInsTraderApi
{
    public class CSHSInsReqQryInvestorPositionField
{
    private string accountID;
    private string exchangeID;
    private string instrumentID;
    
    
    
    public  string AccountID    
    {		
        get 
        {
            return this.accountID;
        }
        set
        {
            this.accountID = value;
        }
    }
    public  string ExchangeID    
    {		
        get 
        {
            return this.exchangeID;
        }
        set
        {
            this.exchangeID = value;
        }
    }
    public  string InstrumentID    
    {		
        get 
        {
            return this.instrumentID;
        }
        set
        {
            this.instrumentID = value;
        }
    }
}
}
