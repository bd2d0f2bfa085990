/*
 * Holds eleven values: account, exchange and instrument strings, an offset flag, price and volume
 * for each of the bid and ask sides, and two reference strings. The properties only read and write
 * their fields. CSHSInsRspOptQuoteInsertField repeats all eleven and adds QuoteBrokerID,
 * InsertTime, BidOrderStatus, AskOrderStatus, OrderStatus and SessionID. Compared with
 * CSHSInsReqQuoteInsertField, this class has no hedge types, per-side order refs, TopOrderType or
 * QuoteSysID.
 */
namespace CLRHSInsTraderApi
{
    public class CSHSInsReqOptQuoteInsertField
{
    private string accountID;
    private string exchangeID;
    private string instrumentID;
    /// <summary>
    /// Bid fields and ask fields are independent, and nothing requires both sides to be filled.
    /// </summary>
    private sbyte bidOffsetFlag;
    /// <summary>
    /// Prices are doubles, so a decimal such as 0.1 is held as the nearest binary value, and no
    /// rounding or range check happens here.
    /// </summary>
    private double bidOrderPrice;
    private int bidOrderVolume;
    private sbyte askOffsetFlag;
    private double askOrderPrice;
    private int askOrderVolume;
    private string quoteRef;
    /// <summary>
    /// ForQuoteSysID is a string like the other identifiers and stays null unless set.
    /// </summary>
    private string forQuoteSysID;
    
    
    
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
}
}
