/*
 * Holds eleven values in private fields, each exposed through a get/set property that reads or
 * writes its field directly, with no checks or conversions. Callers fill an instance by setting
 * properties in any order, and nothing here is computed, validated or sent. The same eleven
 * members, with the same names and types, appear in CSHSInsRspCombActionInsertField, which adds
 * SessionID, CombOrderSysID, OrderStatus and InsertTime.
 */
namespace CLRHSInsTraderApi
{
    /// <summary>
    /// No constructor is declared, so a new instance has every string property null, OrderVolume 0
    /// and every sbyte property 0 until it is set.
    /// </summary>
    public class CSHSInsReqCombActionInsertField
{
    private string accountID;
    private string comOrderRef;
    private string exchangeID;
    private string instrumentID;
    private string combStrategyID;
    private string combPositionID;
    /// <summary>
    /// CombDirection and Direction are separate sbyte fields, so writing one leaves the other
    /// untouched, and each accepts any value from -128 to 127.
    /// </summary>
    private sbyte combDirection;
    /// <summary>
    /// Any int is accepted, including zero and negatives, because no range is enforced.
    /// </summary>
    private int orderVolume;
    private sbyte hedgeType;
    private sbyte direction;
    /// <summary>
    /// SecondHedgeType is stored apart from HedgeType, so setting HedgeType does not fill it.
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
