/*
 * Stores twelve values behind get/set properties. Six of them match CSHSInsReqOptQuoteActionField:
 * AccountID, ExchangeID, InstrumentID, BidWithdrawVolume, AskWithdrawVolume and QuoteActionRef.
 * InsertTime, QuoteBrokerID, BidOrderStatus, AskOrderStatus, OrderStatus and SessionID are added.
 */
namespace CLRHSInsTraderApi
{
    /// <summary>
    /// No constructor is declared, so strings begin null and numbers at 0.
    /// </summary>
    public class CSHSInsRspOptQuoteActionField
{
    private string accountID;
    private string exchangeID;
    private string instrumentID;
    private int insertTime;
    /// <summary>
    /// QuoteBrokerID is a string that CSHSInsRspOptQuoteInsertField and CSHSInsRspQuoteInsertField
    /// also carry.
    /// </summary>
    private string quoteBrokerID;
    /// <summary>
    /// The withdraw volumes are ints that default to 0 and accept any value.
    /// </summary>
    private int bidWithdrawVolume;
    private int askWithdrawVolume;
    /// <summary>
    /// Three status fields exist, one per side and one overall. Each is set on its own, and the
    /// class never combines the side values into OrderStatus.
    /// </summary>
    private sbyte bidOrderStatus;
    private sbyte askOrderStatus;
    private sbyte orderStatus;
    private string quoteActionRef;
    /// <summary>
    /// SessionID is an int, so when unset it reads 0.
    /// </summary>
    private int sessionID;
    
    
    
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
    public  string QuoteBrokerID    
    {		
        get 
        {
            return this.quoteBrokerID;
        }
        set
        {
            this.quoteBrokerID = value;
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
    public  sbyte BidOrderStatus    
    {		
        get 
        {
            return this.bidOrderStatus;
        }
        set
        {
            this.bidOrderStatus = value;
        }
    }
    public  sbyte AskOrderStatus    
    {		
        get 
        {
            return this.askOrderStatus;
        }
        set
        {
            this.askOrderStatus = value;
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
}
}
