/*
 * Holds AccountID, ExchangeID, InstrumentID and an sbyte SelfCloseType behind get/set properties.
 * These are the same four members, by name and type, as CSHSInsReqOptionSelfCloseActionField, and
 * no status or time field is added.
 */
namespace CLRHSInsTraderApi
{
    public class CSHSInsRspOptionSelfCloseActionField
{
    private string accountID;
    private string exchangeID;
    private string instrumentID;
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
