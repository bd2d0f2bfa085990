/*
 * Holds AccountID, ExchangeID and InstrumentID, the three members of
 * CSHSInsReqForQuoteInsertField, plus an sbyte OrderStatus, all behind get/set properties that
 * store and return values unchanged.
 */
namespace CLRHSInsTraderApi
{
    public class CSHSInsRspForQuoteInsertField
{
    private string accountID;
    private string exchangeID;
    private string instrumentID;
    /// <summary>
    /// OrderStatus reads 0 until it is set, and it accepts any sbyte.
    /// </summary>
    private sbyte orderStatus;
    
    
    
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
}
}
