/*
 * Holds fifteen values in private fields behind get/set properties that store and return them
 * unchanged. Eleven match CSHSInsReqCombActionInsertField name for name and type for type, and
 * four are extra: SessionID, CombOrderSysID, OrderStatus and InsertTime. Because the shared
 * members line up, values can be copied between the two classes property by property. The four
 * extras have no counterpart on the other side.
 */
namespace CLRHSInsTraderApi
{
    /// <summary>
    /// Without a declared constructor, every string property starts null and every numeric one
    /// starts at 0.
    /// </summary>
    public class CSHSInsRspCombActionInsertField
{
    private string accountID;
    /// <summary>
    /// SessionID is an int, so 0 is both its default and a value it can hold, and the class cannot
    /// tell an unset SessionID from one set to 0.
    /// </summary>
    private int sessionID;
    private string comOrderRef;
    /// <summary>
    /// CombOrderSysID and ComOrderRef are separate strings, so setting one does not fill the other.
    /// </summary>
    private string combOrderSysID;
    private string exchangeID;
    private string instrumentID;
    private string combStrategyID;
    private string combPositionID;
    private sbyte combDirection;
    private int orderVolume;
    private sbyte hedgeType;
    /// <summary>
    /// OrderStatus is an sbyte that holds any value from -128 to 127, and the class does not
    /// interpret it.
    /// </summary>
    private sbyte orderStatus;
    /// <summary>
    /// InsertTime is a plain int, and no conversion to a date or time type is made here.
    /// </summary>
    private int insertTime;
    private sbyte direction;
    /// <summary>
    /// SecondHedgeType is kept apart from HedgeType, as in the matching request class.
    /// </summary>
    private sbyte secondHedgeType;
    
    
    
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
    public  string ComOrderRef    
    {		
        get 
        {
            return this.comOrderRef;
        }
        set
        {
            this.comOrderRef = value;
        }
    }
    public  string CombOrderSysID    
    {		
        get 
        {
            return this.combOrderSysID;
        }
        set
        {
            this.combOrderSysID = value;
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
    public  sbyte HedgeType    
    {		
        get 
        {
            return this.hedgeType;
        }
        set
        {
            this.hedgeType = value;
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
    public  sbyte Direction    
    {		
        get 
        {
            return this.direction;
        }
        set
        {
            this.direction = value;
        }
    }
    public  sbyte SecondHedgeType    
    {		
        get 
        {
            return this.secondHedgeType;
        }
        set
        {
            this.secondHedgeType = value;
        }
    }
}
}
