/*
 * Stores twenty-three values behind get/set properties that store and return values unchanged.
 * Seventeen match CSHSInsReqQuoteInsertField by name and type, and the six added are
 * QuoteBrokerID, BidOrderSysID, AskOrderSysID, SessionID, InsertTime and OrderStatus. Bid and ask
 * each have their own offset flag, hedge type, price, volume, order ref and order system id, and
 * no member ties the two sides together.
 */
namespace CLRHSInsTraderApi
{
    /// <summary>
    /// No constructor is declared, so prices start at 0.0, volumes, codes and SessionID at 0, and
    /// strings null.
    /// </summary>
    public class CSHSInsRspQuoteInsertField
{
    private string accountID;
    private string exchangeID;
    private string instrumentID;
    private sbyte bidOffsetFlag;
    private sbyte bidHedgeType;
    /// <summary>
    /// Prices are doubles, so a price like 10.05 is held as the nearest binary value, and no
    /// rounding, sign or range check is made.
    /// </summary>
    private double bidOrderPrice;
    /// <summary>
    /// Volumes take any int, including 0 or negatives.
    /// </summary>
    private int bidOrderVolume;
    /// <summary>
    /// Each side has both an order ref and an order system id, and these four strings are
    /// independent, with none derived from another.
    /// </summary>
    private string bidOrderRef;
    private sbyte askOffsetFlag;
    private sbyte askHedgeType;
    private double askOrderPrice;
    private int askOrderVolume;
    private string askOrderRef;
    private string forQuoteSysID;
    private string quoteRef;
    /// <summary>
    /// QuoteBrokerID also appears in CSHSInsRspOptQuoteInsertField and
    /// CSHSInsRspOptQuoteActionField.
    /// </summary>
    private string quoteBrokerID;
    /// <summary>
    /// BidOrderSysID and AskOrderSysID are separate from QuoteSysID, which is stored on its own.
    /// </summary>
    private string bidOrderSysID;
    private string askOrderSysID;
    /// <summary>
    /// SessionID is an int, so an unset value and a real 0 read the same.
    /// </summary>
    private int sessionID;
    /// <summary>
    /// InsertTime is a plain int, and no date or time conversion is made.
    /// </summary>
    private int insertTime;
    /// <summary>
    /// OrderStatus is a single sbyte for the whole record, and unlike CSHSInsRspOptQuoteInsertField
    /// there are no per-side status members.
    /// </summary>
    private sbyte orderStatus;
    /// <summary>
    /// TopOrderType is an sbyte code from -128 to 127, kept as given.
    /// </summary>
    private sbyte topOrderType;
    private string quoteSysID;
    
    
    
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
    public  sbyte BidHedgeType    
    {		
        get 
        {
            return this.bidHedgeType;
        }
        set
        {
            this.bidHedgeType = value;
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
    public  string BidOrderRef    
    {		
        get 
        {
            return this.bidOrderRef;
        }
        set
        {
            this.bidOrderRef = value;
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
    public  sbyte AskHedgeType    
    {		
        get 
        {
            return this.askHedgeType;
        }
        set
        {
            this.askHedgeType = value;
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
    public  string AskOrderRef    
    {		
        get 
        {
            return this.askOrderRef;
        }
        set
        {
            this.askOrderRef = value;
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
    public  string BidOrderSysID    
    {		
        get 
        {
            return this.bidOrderSysID;
        }
        set
        {
            this.bidOrderSysID = value;
        }
    }
    public  string AskOrderSysID    
    {		
        get 
        {
            return this.askOrderSysID;
        }
        set
        {
            this.askOrderSysID = value;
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
    public  sbyte TopOrderType    
    {		
        get 
        {
            return this.topOrderType;
        }
        set
        {
            this.topOrderType = value;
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

}
}
