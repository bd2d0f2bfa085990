/*
 * Stores seven values behind get/set properties that neither validate nor convert. Besides
 * AccountID, ExchangeID and InstrumentID, it carries QuoteSysID, SessionID, QuoteRef and
 * QuoteActionRef. CSHSInsRspQuoteActionField keeps all of these except InstrumentID and adds
 * OrderStatus and InsertTime.
 */
namespace CLRHSInsTraderApi
{
    public class CSHSInsReqQuoteActionField
{
    private string accountID;
    private string exchangeID;
    private string quoteSysID;
    /// <summary>
    /// SessionID is the only numeric field, so when unset it reads 0, while every string property
    /// reads null.
    /// </summary>
    private int sessionID;
    private string quoteRef;
    private string quoteActionRef;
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
    public  string QuoteSysID    
    {		
        get 
        {
            return this.quoteSysID;
        }
        set
        {
            this.quoteSysID = value;
        }
    }
    public  int SessionID    
    {		
        get 
        {
            return this.sessionID;
        }
        set
        {
            this.sessionID = value;
        }
    }
    public  string QuoteRef    
    {		
        get 
        {
            return this.quoteRef;
        }
        set
        {
            this.quoteRef = value;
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
