/*
 * Keeps six values in private fields behind get/set properties. They are the same six that
 * CSHSInsRspQryCombVolumeField carries before its extra MaxOrderVolumeUnit. CombStrategyID,
 * CombPositionID and CombDirection also appear in CSHSInsReqCombActionInsertField.
 */
namespace CLRHSInsTraderApi
{
    /// <summary>
    /// No constructor is declared, so all strings start null.
    /// </summary>
    public class CSHSInsReqQryCombVolumeField
{
    private string accountID;
    private string exchangeID;
    private string instrumentID;
    private string combStrategyID;
    private string combPositionID;
    /// <summary>
    /// CombDirection is an sbyte defaulting to 0, and any value from -128 to 127 is stored.
    /// </summary>
    private sbyte combDirection;
    
    
    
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
    public  string CombStrategyID    
    {		
        get 
        {
            return this.combStrategyID;
        }
        set
        {
            this.combStrategyID = value;
        }
    }
    public  string CombPositionID    
    {		
        get 
        {
            return this.combPositionID;
        }
        set
        {
            this.combPositionID = value;
        }
    }
    public  sbyte CombDirection    
    {		
        get 
        {
            return this.combDirection;
        }
        set
        {
            this.combDirection = value;
        }
    }
   
}
}
