/*
 * Mutable data holders that carry fields for user-instrument requests and responses, leg
 * instruments, instrument details, error info and depth-market-data requests. Every property is a
 * get/set wrapper over a private backing field with no validation or conversion. A new object
 * starts with null strings, zero numbers and '\0' chars until a caller sets them. A
 * user-instrument request holds its legs as a list of CSExpLegInstrumentField objects. The
 * response type repeats only the request's six identifying strings. The two char properties carry
 * MarshalAs U2 attributes so their accessors are marked to marshal as 16-bit unsigned values.
 */
using System;
using System.Collections.Generic;

namespace CExpCalcMgrBridge
{
/// <summary>
/// Request payload for a user instrument. Besides its identifying strings, it carries an action
/// flag, a volume multiple, a price tick, an expiry string, a spread formula string and the list of
/// leg instruments. None of these fields depend on each other inside this class.
/// </summary>
public class CSExpReqUserInstrumentField
{
    private String _TradeAddress;
    public String TradeAddress
    {
        get
        {
            return this._TradeAddress;
        }

        set
        {
            this._TradeAddress = value;
        }
    }
    
    private String _OperatorNo;
    public String OperatorNo
    {
        get
        {
            return this._OperatorNo;
        }

        set
        {
            this._OperatorNo = value;
        }
    }
    
    private String _UserInstrumentID;
    public String UserInstrumentID
    {
        get
        {
            return this._UserInstrumentID;
        }

        set
        {
            this._UserInstrumentID = value;
        }
    }
    
    private String _ExchangeID;
    public String ExchangeID
    {
        get
        {
            return this._ExchangeID;
        }

        set
        {
            this._ExchangeID = value;
        }
    }
    
    private String _InstrumentID;
    public String InstrumentID
    {
        get
        {
            return this._InstrumentID;
        }

        set
        {
            this._InstrumentID = value;
        }
    }

    private String _ProductID;
    public String ProductID
    {
        get
        {
            return this._ProductID;
        }

        set
        {
            this._ProductID = value;
        }
    }

    /// <summary>
    /// The U2 attributes on the getter's return value and the setter's parameter ask for this char
    /// to be marshaled as an unsigned 16-bit integer, which matches the two-byte size of a .NET
    /// char. Nothing here limits which characters may be stored.
    /// </summary>
    private char _ActionFlagType;
    public char ActionFlagType
    {
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
        get
        {
            return this._ActionFlagType;
        }

        [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
        set
        {
            this._ActionFlagType = value;
        }
    }

    /// <summary>
    /// Defaults to 0 until set, and nothing here checks that it is positive.
    /// </summary>
    private double _VolumeMultiple;
    public double VolumeMultiple
    {
        get
        {
            return this._VolumeMultiple;
        }

        set
        {
            this._VolumeMultiple = value;
        }
    }

    /// <summary>
    /// Defaults to 0 until set. It has no rounding or range check, so any double, including 0 or a
    /// negative value, is kept as given.
    /// </summary>
    private double _PriceTick;
    public double PriceTick
    {
        get
        {
            return this._PriceTick;
        }

        set
        {
            this._PriceTick = value;
        }
    }
    
    /// <summary>
    /// Kept as raw text, so no date parsing or format check happens in this class.
    /// </summary>
    private String _ExpireDate;
    public  String ExpireDate
    {
        get
        {
            return this._ExpireDate;
        }

        set
        {
            this._ExpireDate = value;
        }
    }

    /// <summary>
    /// Kept as raw text. Nothing here parses it or checks it against the entries in LegInstrument.
    /// </summary>
    private String _SpreadFormula;
    public String SpreadFormula
    {
        get
        {
            return this._SpreadFormula;
        }

        set
        {
            this._SpreadFormula = value;
        }
    }
    
    /// <summary>
    /// Has no initializer, so this is null on a new object and a caller must assign a list before
    /// adding legs. The setter stores the list reference it is given, so later changes to that list
    /// are visible through this property.
    /// </summary>
    private List<CSExpLegInstrumentField> _LegInstrument;
    public List<CSExpLegInstrumentField> LegInstrument
   {
        get
        {
            return this._LegInstrument;
        }
 
        set
        {
            this._LegInstrument = value;
        }
    }
}

/// <summary>
/// Response counterpart of CSExpReqUserInstrumentField that holds only the request's first six
/// string fields, without the flag, pricing, formula or legs. Nothing copies values from a request
/// automatically, so each field must be set on its own.
/// </summary>
public class CSExpRspUserInstrumentField
{
    
    private String _TradeAddress;
    public String TradeAddress
    {
        get
        {
            return this._TradeAddress;
        }

        set
        {
            this._TradeAddress = value;
        }
    }
    
    private String _OperatorNo;
    public String OperatorNo
    {
        get
        {
            return this._OperatorNo;
        }

        set
        {
            this._OperatorNo = value;
        }
    }
    
    private String _UserInstrumentID;
    public String UserInstrumentID
    {
        get
        {
            return this._UserInstrumentID;
        }

        set
        {
            this._UserInstrumentID = value;
        }
    }
    
    private String _ExchangeID;
    public String ExchangeID
    {
        get
        {
            return this._ExchangeID;
        }

        set
        {
            this._ExchangeID = value;
        }
    }
    
    private String _InstrumentID;
    public String InstrumentID
    {
        get
        {
            return this._InstrumentID;
        }

        set
        {
            this._InstrumentID = value;
        }
    }

    private String _ProductID;
    public String ProductID
    {
        get
        {
            return this._ProductID;
        }

        set
        {
            this._ProductID = value;
        }
    }
}


/// <summary>
/// Error status pair. A new instance has ErrorID 0 and a null ErrorMsg, and this class gives no
/// meaning to particular ErrorID values.
/// </summary>
public class CSExpRspInfoField
{
    private int _ErrorID;
    public int ErrorID
    {
        get
        {
            return this._ErrorID;
        }

        set
        {
            this._ErrorID = value;
        }
    }
    
    private String _ErrorMsg;
    public String ErrorMsg
    {
        get
        {
            return this._ErrorMsg;
        }

        set
        {
            this._ErrorMsg = value;
        }
    }
}

/// <summary>
/// Instrument details. The four order-volume limits are independent ints, so nothing keeps a
/// minimum at or below its maximum. The dates are unparsed strings, and the margin ratios are
/// doubles with no range check.
/// </summary>
public class CSExpInstrumentField
{
    private String _ExchangeID;
    public String ExchangeID
    {
        get
        {
            return this._ExchangeID;
        }

        set
        {
            this._ExchangeID = value;
        }
    }
    
    private String _InstrumentID;
    public String InstrumentID
    {
        get
        {
            return this._InstrumentID;
        }

        set
        {
            this._InstrumentID = value;
        }
    }
    
    private String _InstrumentName;
    public String InstrumentName
    {
        get
        {
            return this._InstrumentName;
        }

        set
        {
            this._InstrumentName = value;
        }
    }
    
    private String _ProductID;
    public String ProductID
    {
        get
        {
            return this._ProductID;
        }

        set
        {
            this._ProductID = value;
        }
    }

    /// <summary>
    /// For example, MaxMarketOrderVolume 0 with MinMarketOrderVolume 5 is accepted here as is.
    /// </summary>
    private int _MaxMarketOrderVolume;
    public int MaxMarketOrderVolume
    {
        get
        {
            return this._MaxMarketOrderVolume;
        }

        set
        {
            this._MaxMarketOrderVolume = value;
        }
    }

    private int _MinMarketOrderVolume;
    public int MinMarketOrderVolume
    {
        get
        {
            return this._MinMarketOrderVolume;
        }

        set
        {
            this._MinMarketOrderVolume = value;
        }
    }

    private int _MaxLimitOrderVolume;
    public int MaxLimitOrderVolume
    {
        get
        {
            return this._MaxLimitOrderVolume;
        }

        set
        {
            this._MaxLimitOrderVolume = value;
        }
    }

    private int _MinLimitOrderVolume;
    public int MinLimitOrderVolume
    {
        get
        {
            return this._MinLimitOrderVolume;
        }

        set
        {
            this._MinLimitOrderVolume = value;
        }
    }

    private double _VolumeMultiple;
    public double VolumeMultiple
    {
        get
        {
            return this._VolumeMultiple;
        }

        set
        {
            this._VolumeMultiple = value;
        }
    }

    private double _PriceTick;
    public double PriceTick
    {
        get
        {
            return this._PriceTick;
        }

        set
        {
            this._PriceTick = value;
        }
    }

    private String _CreateDate;
    public String CreateDate
    {
        get
        {
            return this._CreateDate;
        }

        set
        {
            this._CreateDate = value;
        }
    }

    private String _OpenDate;
    public String OpenDate
    {
        get
        {
            return this._OpenDate;
        }

        set
        {
            this._OpenDate = value;
        }
    }
    
    private String _ExpireDate;
    public String ExpireDate
    {
        get
        {
            return this._ExpireDate;
        }

        set
        {
            this._ExpireDate = value;
        }
    }
    
    /// <summary>
    /// Long and short ratios are stored separately and are not required to be equal.
    /// </summary>
    private double _LongMarginRatio;
    public double LongMarginRatio
    {
        get
        {
            return this._LongMarginRatio;
        }

        set
        {
            this._LongMarginRatio = value;
        }
    }

    private double _ShortMarginRatio;
    public double ShortMarginRatio
    {
        get
        {
            return this._ShortMarginRatio;
        }

        set
        {
            this._ShortMarginRatio = value;
        }
    }
}

/// <summary>
/// One leg of a user instrument, stored in CSExpReqUserInstrumentField.LegInstrument. It carries
/// its own VolumeMultiple, which is separate from the parent request's value.
/// </summary>
public class CSExpLegInstrumentField
{
    
    private String _ExchangeID;
    public String ExchangeID
    {
        get
        {
            return this._ExchangeID;
        }

        set
        {
            this._ExchangeID = value;
        }
    }
    
    private String _InstrumentID;
    public String InstrumentID
    {
        get
        {
            return this._InstrumentID;
        }

        set
        {
            this._InstrumentID = value;
        }
    }

    /// <summary>
    /// Marshaled as an unsigned 16-bit value in the same way as ActionFlagType. The allowed
    /// direction characters are not checked here.
    /// </summary>
    private char _Direction;
    public char Direction
    {
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
        get
        {
            return this._Direction;
        }

        [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)]
        set
        {
            this._Direction = value;
        }
    }

    private double _VolumeMultiple;
    public double VolumeMultiple
    {
        get
        {
            return this._VolumeMultiple;
        }

        set
        {
            this._VolumeMultiple = value;
        }
    }
    };

/// <summary>
/// Names one instrument by exchange ID and instrument ID for a depth-market-data request. Both
/// strings start as null.
/// </summary>
public class CSExpReqDepthMarketDataField
{
    private String _ExchangeID;
    public String ExchangeID
    {
        get
        {
            return this._ExchangeID;
        }

        set
        {
            this._ExchangeID = value;
        }
    }

    private String _InstrumentID;
    public String InstrumentID
    {
        get
        {
            return this._InstrumentID;
        }

        set
        {
            this._InstrumentID = value;
        }
    }
};
}
