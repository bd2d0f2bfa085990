/*
 * Holds five values behind get/set properties: three identifying strings, an int OrderVolume and
 * an sbyte SelfCloseType. It matches CSHSInsRspOptionSelfCloseInsertField member for member, and
 * it differs from CSHSInsReqOptionSelfCloseActionField only by OrderVolume.
 */
namespace CLRHSInsTraderApi
{
    public class CSHSInsReqOptionSelfCloseInsertField
{
    private string accountID;
    private string exchangeID;
    private string instrumentID;
    /// <summary>
    /// OrderVolume starts at 0 and takes any int without checks.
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
