/*
 * Keeps six values in private fields exposed by get/set properties. The bid and ask withdraw
 * volumes are separate ints, so a caller can set one side and leave the other at its default of 0.
 * CSHSInsRspOptQuoteActionField holds these six and adds InsertTime, QuoteBrokerID, per-side and
 * overall order statuses, and SessionID.
 */
namespace CLRHSInsTraderApi
{
    public class CSHSInsReqOptQuoteActionField
{
    private string accountID;
    private string exchangeID;
    private string instrumentID;
    private int bidWithdrawVolume;
    private int askWithdrawVolume;
    /// <summary>
    /// QuoteActionRef is a plain string, and nothing here makes it unique or checks its format.
    /// </summary>
    private string quoteActionRef;
    
    
    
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
    public  int BidWithdrawVolume    
    {		
        get 
        {
            return this.bidWithdrawVolume;
        }
        set
        {
            this.bidWithdrawVolume = value;
        }
    }
    public  int AskWithdrawVolume    
    {		
        get 
        {
            return this.askWithdrawVolume;
        }
        set
        {
            this.askWithdrawVolume = value;
        }
    }
    public  string QuoteActionRef    
    {		
        get 
        {
            return this.quoteActionRef;
        }
        set
        {
            this.quoteActionRef = value;
        }
    }
}
}
