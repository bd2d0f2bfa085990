/*
 * Holds eight values behind get/set properties. AccountID, QuoteSysID, ExchangeID, SessionID,
 * QuoteRef and QuoteActionRef match CSHSInsReqQuoteActionField, which also has InstrumentID. This
 * class has no InstrumentID but adds OrderStatus and InsertTime.
 */
namespace CLRHSInsTraderApi
{
    public class CSHSInsRspQuoteActionField
{
    private string accountID;
    private string quoteSysID;
    private string exchangeID;
    /// <summary>
    /// SessionID is an int, so when unset it reads 0, while the string members read null.
    /// </summary>
    private int sessionID;
    private string quoteRef;
    private string quoteActionRef;
    /// <summary>
    /// OrderStatus is an sbyte code kept without interpretation.
    /// </summary>
    private sbyte orderStatus;
    /// <summary>
    /// InsertTime is a plain int, and no date conversion is made.
    /// </summary>
    private int insertTime;
    
    
    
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
    public  sbyte OrderStatus    
    {		
        get 
        {
            return this.orderStatus;
        }
        set
        {
            this.orderStatus = value;
        }
    }
    public  int InsertTime    
    {		
        get 
        {
            return this.insertTime;
        }
        set
        {
            this.insertTime = value;
        }
    }
}
}
