/*
 * Holds seventeen values behind get/set properties: the eleven of CSHSInsReqOptQuoteInsertField
 * under the same names and types, plus QuoteBrokerID, InsertTime, BidOrderStatus, AskOrderStatus,
 * OrderStatus and SessionID. Those six added members also exist in CSHSInsRspOptQuoteActionField,
 * so both classes can be read the same way for them.
 */
namespace CLRHSInsTraderApi
{
    /// <summary>
    /// No constructor is declared, so prices start at 0.0, volumes and statuses at 0, and strings
    /// null.
    /// </summary>
    public class CSHSInsRspOptQuoteInsertField
{
    private string accountID;
    private string exchangeID;
    private string instrumentID;
    private sbyte bidOffsetFlag;
    /// <summary>
    /// BidOrderPrice and AskOrderPrice are doubles, so a price like 2.35 is held as the nearest
    /// binary value, and no rounding or range check is applied.
    /// </summary>
    private double bidOrderPrice;
    /// <summary>
    /// The per-side volumes are independent ints, so setting BidOrderVolume leaves AskOrderVolume
    /// unchanged.
    /// </summary>
    private int bidOrderVolume;
    private sbyte askOffsetFlag;
    private double askOrderPrice;
    private int askOrderVolume;
    private string quoteBrokerID;
    /// <summary>
    /// InsertTime is a plain int, and no date conversion is made.
    /// </summary>
    private int insertTime;
    /// <summary>
    /// BidOrderStatus, AskOrderStatus and OrderStatus are stored separately, and nothing here
    /// derives the overall status from the two sides.
    /// </summary>
    private sbyte bidOrderStatus;
    private sbyte askOrderStatus;
    private string quoteRef;
    private sbyte orderStatus;
    private string forQuoteSysID;
    /// <summary>
    /// SessionID is an int, so an unset value and a real 0 look the same.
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
    public  sbyte BidOffsetFlag    
    {		
        get 
        {
            return this.bidOffsetFlag;
        }
        set
        {
            this.bidOffsetFlag = value;
        }
    }
    public  double BidOrderPrice    
    {		
        get 
        {
            return this.bidOrderPrice;
        }
        set
        {
            this.bidOrderPrice = value;
        }
    }
    public  int BidOrderVolume    
    {		
        get 
        {
            return this.bidOrderVolume;
        }
        set
        {
            this.bidOrderVolume = value;
        }
    }
    public  sbyte AskOffsetFlag    
    {		
        get 
        {
            return this.askOffsetFlag;
        }
        set
        {
            this.askOffsetFlag = value;
        }
    }
    public  double AskOrderPrice    
    {		
        get 
        {
            return this.askOrderPrice;
        }
        set
        {
            this.askOrderPrice = value;
        }
    }
    public  int AskOrderVolume    
    {		
        get 
        {
            return this.askOrderVolume;
        }
        set
        {
            this.askOrderVolume = value;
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
    public  string ForQuoteSysID    
    {		
        get 
        {
            return this.forQuoteSysID;
        }
        set
        {
            this.forQuoteSysID = value;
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
