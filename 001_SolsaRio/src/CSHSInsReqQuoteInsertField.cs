/*
 * Holds seventeen values: account, exchange and instrument strings; an offset flag, hedge type,
 * price, volume and order ref for each of the bid and ask sides; and ForQuoteSysID, QuoteRef,
 * TopOrderType and QuoteSysID. Each property reads or writes only its own field, so the side
 * fields never affect each other. CSHSInsRspQuoteInsertField repeats all seventeen and adds
 * QuoteBrokerID, BidOrderSysID, AskOrderSysID, SessionID, InsertTime and OrderStatus.
 */
namespace CLRHSInsTraderApi
{
    /// <summary>
    /// No constructor is declared, so strings start null, prices 0.0, volumes 0 and sbyte codes 0.
    /// </summary>
    public class CSHSInsReqQuoteInsertField
{
    private string accountID;
    private string exchangeID;
    private string instrumentID;
    private sbyte bidOffsetFlag;
    /// <summary>
    /// BidHedgeType and AskHedgeType are separate, so each side can carry a different code, and
    /// neither is copied from the other.
    /// </summary>
    private sbyte bidHedgeType;
    /// <summary>
    /// Prices are doubles, so a value such as 10.05 is held as the nearest binary fraction, and NaN
    /// or negative values are stored unchanged.
    /// </summary>
    private double bidOrderPrice;
    private int bidOrderVolume;
    /// <summary>
    /// BidOrderRef and AskOrderRef are independent strings, and this class neither derives them
    /// from QuoteRef nor ties them together.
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
    /// TopOrderType is an sbyte code, so any value from -128 to 127 is accepted.
    /// </summary>
    private sbyte topOrderType;
    /// <summary>
    /// QuoteSysID is a plain string with no format check, and the action classes carry a member of
    /// the same name.
    /// </summary>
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
