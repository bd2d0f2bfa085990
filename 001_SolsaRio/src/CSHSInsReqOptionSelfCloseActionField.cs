/*
 * Stores AccountID, ExchangeID, InstrumentID and an sbyte SelfCloseType behind get/set properties.
 * CSHSInsRspOptionSelfCloseActionField has exactly the same four members with the same types, so
 * values can be carried across one property at a time.
 */
namespace CLRHSInsTraderApi
{
    public class CSHSInsReqOptionSelfCloseActionField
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
