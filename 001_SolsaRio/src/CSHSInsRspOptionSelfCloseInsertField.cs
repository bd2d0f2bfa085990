/*
 * Stores three identifying strings, an int OrderVolume and an sbyte SelfCloseType behind get/set
 * properties, matching CSHSInsReqOptionSelfCloseInsertField member for member. Unlike
 * CSHSInsRspForQuoteInsertField, it has no OrderStatus member.
 */
namespace CLRHSInsTraderApi
{
    public class CSHSInsRspOptionSelfCloseInsertField
{
    private string accountID;
    private string exchangeID;
    private string instrumentID;
    /// <summary>
    /// OrderVolume defaults to 0 and accepts any int.
    /// </summary>
    private int orderVolume;
    private sbyte selfCloseType;
    
    
    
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
    public  int OrderVolume    
    {		
        get 
        {
            return this.orderVolume;
        }
        set
        {
            this.orderVolume = value;
        }
    }
    public  sbyte SelfCloseType    
    {		
        get 
        {
            return this.selfCloseType;
        }
        set
        {
            this.selfCloseType = value;
        }
    }
}
}
