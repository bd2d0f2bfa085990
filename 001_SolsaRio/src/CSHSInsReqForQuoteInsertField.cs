/*
 * Holds three strings, AccountID, ExchangeID and InstrumentID, in private fields behind get/set
 * properties. CSHSInsRspForQuoteInsertField holds the same three plus OrderStatus.
 */
namespace CLRHSInsTraderApi
{
    /// <summary>
    /// Each property starts null and stays null until it is set.
    /// </summary>
    public class CSHSInsReqForQuoteInsertField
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
