/*
 * Holds seven values behind get/set properties: the six members of CSHSInsReqQryCombVolumeField
 * under the same names and types, plus an int MaxOrderVolumeUnit. Values pass through unchanged.
 */
namespace CLRHSInsTraderApi
{
    /// <summary>
    /// Without a declared constructor, strings start null, and CombDirection and MaxOrderVolumeUnit
    /// start at 0.
    /// </summary>
    public class CSHSInsRspQryCombVolumeField
    {
    private string accountID;
    private string exchangeID;
    private string instrumentID;
    private string combStrategyID;
    private string combPositionID;
    private sbyte combDirection;
    /// <summary>
    /// MaxOrderVolumeUnit is a plain int that is 0 until set, and nothing bounds it or relates it
    /// to the other values.
    /// </summary>
    private int maxOrderVolumeUnit;
    
    
    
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
    public  int MaxOrderVolumeUnit    
    {		
        get 
        {
            return this.maxOrderVolumeUnit;
        }
        set
        {
            this.maxOrderVolumeUnit = value;
        }
    }
   
}
}
