/*
 * Defines the managed side of a bridge to a native trade-calculation engine. It has property-bag
 * classes that mirror native order, risk and query records, a callback interface through which
 * events are pushed up to managed code, and two small wrappers that hold raw native pointers. Data
 * moves as instances of these classes: request records such as CSCalcReqQueryMaxOrderVolumeField
 * go down, while market data, account, position, order, trade and risk updates come back through
 * CSTradeCalcSpi methods. None of the field classes validate or copy anything; every property is a
 * direct read or write of its backing field, and unset members keep the CLR defaults of null, zero
 * or '\0'. Character flags carry MarshalAs U2 on both accessors, so wherever they are marshaled
 * they travel as 2-byte unsigned values.
 */
using System;
using System.Runtime.InteropServices;

namespace CCalcMgrBridge
{
    /// <summary>
    /// Callback contract that a consumer implements to receive pushed events. Each method takes a
    /// single record object and returns nothing, so an implementation has no way to acknowledge or
    /// reject an event. The order pre-freeze error and risk records are the field classes declared
    /// below.
    /// </summary>
    public interface CSTradeCalcSpi
    {
        //市场数据消息
        void OnRtnDepthMarketData(CSCalDepthMarketDataField pDepthMarketData);
        /// <summary>
        /// Receives account-level updates, one record per call, with no return value.
        /// </summary>
        void OnRtnTradingAccount(CSCalcTradingAccountField pTradingAccount);
        //投资者消息
        void OnRtnInvestorPosition(CSCalcInvestorPositionField pInvestorPosition);
        //预报单Error
        void OnRtnOrderPreFrozenError(CSCalcOrderFrozenField pOrder);
        //报单
        void OnRtnOrder(CSCalcOrderField pOrder);
        //成交
        void OnRtnTrade(CSCalcTradeField pTrade);
        //风控信息
        void OnRtnTradingAccountRisk(CSCalcTradingAccountRiskField pTradingAccountRisk);

    }

    #region 终端订单相关字段
    //自动转换字段
    public class CSCalcAutoOffsetField
    {
        /// <summary>
        /// BrokerID, BranchNo, OperatorNo and FundAccount form the account key that opens every
        /// request and response class here. They are repeated in each class rather than inherited,
        /// so a change to the key has to be made in every class separately.
        /// </summary>
        public string BrokerID
        {
            get
            {
                return this._BrokerID;
            }
            set
            {
                this._BrokerID = value;
            }
        }
        private string _BrokerID;

        /// <summary>
        /// Plain int with no range check; a record whose branch was never set reads 0, the same
        /// value as an explicit branch 0.
        /// </summary>
        public int BranchNo
        {
            get
            {
                return this._BranchNo;
            }
            set
            {
                this._BranchNo = value;
            }
        }
        private int _BranchNo;

        public string OperatorNo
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
        private string _OperatorNo;

        public string FundAccount
        {
            get
            {
                return this._FundAccount;
            }
            set
            {
                this._FundAccount = value;
            }
        }
        private string _FundAccount;

        public string ExchangeID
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
        private string _ExchangeID;

        public string InstrumentID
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
        private string _InstrumentID;

        /// <summary>
        /// Direction, OffsetFlag and HedgeType are single UTF-16 chars whose accessors are marked
        /// U2, keeping the value two bytes wide when marshaled. A default instance reports '\0',
        /// which differs from any printable flag character. Any char can be stored, because no code
        /// set is checked here.
        /// </summary>
        public char Direction
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get
            {
                return this._Direction;
            }
            [param: MarshalAs(UnmanagedType.U2)]
            set
            {
                this._Direction = value;
            }
        }
        private char _Direction;

        public char OffsetFlag
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get
            {
                return this._OffsetFlag;
            }
            [param: MarshalAs(UnmanagedType.U2)]
            set
            {
                this._OffsetFlag = value;
            }
        }
        private char _OffsetFlag;

        public char HedgeType
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get
            {
                return this._HedgeType;
            }
            [param: MarshalAs(UnmanagedType.U2)]
            set
            {
                this._HedgeType = value;
            }
        }
        private char _HedgeType;

        /// <summary>
        /// Signed int, so nothing stops a negative or zero volume from being stored.
        /// </summary>
        public int OrderVolume
        {
            get
            {
                return this._OrderVolume;
            }
            set
            {
                this._OrderVolume = value;
            }
        }
        private int _OrderVolume;

        /// <summary>
        /// Held as a signed byte rather than a char, so unlike the flag fields above it has no U2
        /// marshaling and its range is -128 to 127.
        /// </summary>
        public sbyte AutoType
        {
            get
            {
                return this._AutoType;
            }
            set
            {
                this._AutoType = value;
            }
        }
        private sbyte _AutoType;
    }

    /// <summary>
    /// Record handed to CSTradeCalcSpi.OnRtnOrderPreFrozenError. Besides the account key,
    /// instrument and side flags, it carries OrderRef, SessionID and RequestID. A consumer can
    /// compare these identifiers against those of an order it sent.
    /// </summary>
    public class CSCalcOrderFrozenField
    {
        public string BrokerID
        {
            get
            {
                return this._BrokerID;
            }
            set
            {
                this._BrokerID = value;
            }
        }
        private string _BrokerID;

        public int BranchNo
        {
            get
            {
                return this._BranchNo;
            }
            set
            {
                this._BranchNo = value;
            }
        }
        private int _BranchNo;

        public string OperatorNo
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
        private string _OperatorNo;

        public string FundAccount
        {
            get
            {
                return this._FundAccount;
            }
            set
            {
                this._FundAccount = value;
            }
        }
        private string _FundAccount;

        public string ExchangeID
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
        private string _ExchangeID;

        public string InstrumentID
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
        private string _InstrumentID;

        public char Direction
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get
            {
                return this._Direction;
            }
            [param: MarshalAs(UnmanagedType.U2)]
            set
            {
                this._Direction = value;
            }
        }
        private char _Direction;

        public char OffsetFlag
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get
            {
                return this._OffsetFlag;
            }
            [param: MarshalAs(UnmanagedType.U2)]
            set
            {
                this._OffsetFlag = value;
            }
        }
        private char _OffsetFlag;

        public char HedgeType
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get
            {
                return this._HedgeType;
            }
            [param: MarshalAs(UnmanagedType.U2)]
            set
            {
                this._HedgeType = value;
            }
        }
        private char _HedgeType;

        public int OrderVolume
        {
            get
            {
                return this._OrderVolume;
            }
            set
            {
                this._OrderVolume = value;
            }
        }
        private int _OrderVolume;

        /// <summary>
        /// Stored as a string, so an unset reference reads null rather than an empty string.
        /// </summary>
        public string OrderRef
        {
            get
            {
                return this._OrderRef;
            }
            set
            {
                this._OrderRef = value;
            }
        }
        private string _OrderRef;

        /// <summary>
        /// SessionID and RequestID are plain ints with no uniqueness enforced. Zero is both the
        /// default and a legal stored value, so an unset field cannot be told apart from an
        /// explicit 0.
        /// </summary>
        public int SessionID
        {
            get
            {
                return this._SessionID;
            }
            set
            {
                this._SessionID = value;
            }
        }
        private int _SessionID;

        public int RequestID
        {
            get
            {
                return this._RequestID;
            }
            set
            {
                this._RequestID = value;
            }
        }
        private int _RequestID;

        /// <summary>
        /// Opaque int code; no set of valid values is defined or checked in this class.
        /// </summary>
        public int OrderCommand
        {
            get
            {
                return this._OrderCommand;
            }
            set
            {
                this._OrderCommand = value;
            }
        }
        private int _OrderCommand;

        /// <summary>
        /// Another U2-marshaled flag that reads '\0' when the producer never sets it.
        /// </summary>
        public char SwapOrderFlag
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get
            {
                return this._SwapOrderFlag;
            }
            [param: MarshalAs(UnmanagedType.U2)]
            set
            {
                this._SwapOrderFlag = value;
            }
        }
        private char _SwapOrderFlag;

    }

    /// <summary>
    /// Request record accepted by CCLRTradeCalcAdapterApi.ReqQueryMaxOrderVolume. It names the
    /// account, instrument, side, offset flag, hedge type and a price.
    /// CSCalcRspQueryMaxOrderVolumeField below repeats all of these fields and adds two volume
    /// results.
    /// </summary>
    public class CSCalcReqQueryMaxOrderVolumeField
    {
        public string BrokerID
        {
            get
            {
                return this._BrokerID;
            }
            set
            {
                this._BrokerID = value;
            }
        }
        private string _BrokerID;

        public int BranchNo
        {
            get
            {
                return this._BranchNo;
            }
            set
            {
                this._BranchNo = value;
            }
        }
        private int _BranchNo;

        public string OperatorNo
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
        private string _OperatorNo;

        public string FundAccount
        {
            get
            {
                return this._FundAccount;
            }
            set
            {
                this._FundAccount = value;
            }
        }
        private string _FundAccount;

        public string ExchangeID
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
        private string _ExchangeID;

        public string InstrumentID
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
        private string _InstrumentID;

        public char Direction
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get
            {
                return this._Direction;
            }
            [param: MarshalAs(UnmanagedType.U2)]
            set
            {
                this._Direction = value;
            }
        }
        private char _Direction;

        public char OffsetFlag
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get
            {
                return this._OffsetFlag;
            }
            [param: MarshalAs(UnmanagedType.U2)]
            set
            {
                this._OffsetFlag = value;
            }
        }
        private char _OffsetFlag;

        public char HedgeType
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get
            {
                return this._HedgeType;
            }
            [param: MarshalAs(UnmanagedType.U2)]
            set
            {
                this._HedgeType = value;
            }
        }
        private char _HedgeType;

        /// <summary>
        /// A double, so a price such as 0.1 is stored as the nearest binary value; comparing prices
        /// from different sources with == can fail where a small tolerance would not.
        /// </summary>
        public double OrderPrice
        {
            get
            {
                return this._OrderPrice;
            }
            set
            {
                this._OrderPrice = value;
            }
        }
        private double _OrderPrice;

    }

    /// <summary>
    /// Repeats every request field, including OrderPrice, and adds MaxOrderVolume and
    /// MaxOrderVolumeUnit. The parameters that produced a result can therefore be read straight off
    /// the response object.
    /// </summary>
    public class CSCalcRspQueryMaxOrderVolumeField
    {
        public string BrokerID
        {
            get
            {
                return this._BrokerID;
            }
            set
            {
                this._BrokerID = value;
            }
        }
        private string _BrokerID;

        public int BranchNo
        {
            get
            {
                return this._BranchNo;
            }
            set
            {
                this._BranchNo = value;
            }
        }
        private int _BranchNo;

        public string OperatorNo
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
        private string _OperatorNo;

        public string FundAccount
        {
            get
            {
                return this._FundAccount;
            }
            set
            {
                this._FundAccount = value;
            }
        }
        private string _FundAccount;

        /// <summary>
        /// MaxOrderVolume and MaxOrderVolumeUnit are independent ints. Nothing here ties them
        /// together or checks that either is non-negative.
        /// </summary>
        public int MaxOrderVolume
        {
            get
            {
                return this._MaxOrderVolume;
            }
            set
            {
                this._MaxOrderVolume = value;
            }
        }
        private int _MaxOrderVolume;

        public int MaxOrderVolumeUnit
        {
            get
            {
                return this._MaxOrderVolumeUnit;
            }
            set
            {
                this._MaxOrderVolumeUnit = value;
            }
        }
        private int _MaxOrderVolumeUnit;

        public string ExchangeID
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
        private string _ExchangeID;

        public string InstrumentID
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
        private string _InstrumentID;

        public char Direction
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get
            {
                return this._Direction;
            }
            [param: MarshalAs(UnmanagedType.U2)]
            set
            {
                this._Direction = value;
            }
        }
        private char _Direction;

        public char OffsetFlag
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get
            {
                return this._OffsetFlag;
            }
            [param: MarshalAs(UnmanagedType.U2)]
            set
            {
                this._OffsetFlag = value;
            }
        }
        private char _OffsetFlag;

        public char HedgeType
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get
            {
                return this._HedgeType;
            }
            [param: MarshalAs(UnmanagedType.U2)]
            set
            {
                this._HedgeType = value;
            }
        }
        private char _HedgeType;

        public double OrderPrice
        {
            get
            {
                return this._OrderPrice;
            }
            set
            {
                this._OrderPrice = value;
            }
        }
        private double _OrderPrice;

    }

    /// <summary>
    /// Carries only the account key plus exchange and instrument, with no side, price or flag
    /// fields. CSCalcRspQryActionCountField echoes these six fields and adds ActionCount.
    /// </summary>
    public class CSCalcReqQryActionCountField
    {
        public string BrokerID
        {
            get
            {
                return this._BrokerID;
            }
            set
            {
                this._BrokerID = value;
            }
        }
        private string _BrokerID;

        public int BranchNo
        {
            get
            {
                return this._BranchNo;
            }
            set
            {
                this._BranchNo = value;
            }
        }
        private int _BranchNo;

        public string OperatorNo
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
        private string _OperatorNo;

        public string FundAccount
        {
            get
            {
                return this._FundAccount;
            }
            set
            {
                this._FundAccount = value;
            }
        }
        private string _FundAccount;

        public string ExchangeID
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
        private string _ExchangeID;

        public string InstrumentID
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
        private string _InstrumentID;

    }

    public class CSCalcRspQryActionCountField
    {
        public string BrokerID
        {
            get
            {
                return this._BrokerID;
            }
            set
            {
                this._BrokerID = value;
            }
        }
        private string _BrokerID;

        public int BranchNo
        {
            get
            {
                return this._BranchNo;
            }
            set
            {
                this._BranchNo = value;
            }
        }
        private int _BranchNo;

        public string OperatorNo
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
        private string _OperatorNo;

        public string FundAccount
        {
            get
            {
                return this._FundAccount;
            }
            set
            {
                this._FundAccount = value;
            }
        }
        private string _FundAccount;

        public string ExchangeID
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
        private string _ExchangeID;

        public string InstrumentID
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
        private string _InstrumentID;

        /// <summary>
        /// Int count with no bounds check; a default instance reads 0.
        /// </summary>
        public int ActionCount
        {
            get
            {
                return this._ActionCount;
            }
            set
            {
                this._ActionCount = value;
            }
        }
        private int _ActionCount;
    }
    #endregion
    #region modify风控字段

    /// <summary>
    /// Shares its identifying fields with CSCalcTradingAccountRiskField: account key, exchange,
    /// ProductID, InstrumentID, TradingRiskID and TradingRiskType. In place of RiskFlag and
    /// RiskContent it carries ActionFlagType and a numeric Threshold.
    /// </summary>
    public class CSCalcReqSetTradingAccountRiskField
    {
        public string BrokerID
        {
            get
            {
                return this._BrokerID;
            }
            set
            {
                this._BrokerID = value;
            }
        }
        private string _BrokerID;

        public int BranchNo
        {
            get
            {
                return this._BranchNo;
            }
            set
            {
                this._BranchNo = value;
            }
        }
        private int _BranchNo;

        public string OperatorNo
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
        private string _OperatorNo;

        public string FundAccount
        {
            get
            {
                return this._FundAccount;
            }
            set
            {
                this._FundAccount = value;
            }
        }
        private string _FundAccount;

        public string ExchangeID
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
        private string _ExchangeID;

        /// <summary>
        /// ProductID sits beside InstrumentID, so a record can name both a product and a single
        /// instrument. The class does not require either to be set.
        /// </summary>
        public string ProductID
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
        private string _ProductID;

        public string InstrumentID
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
        private string _InstrumentID;

        /// <summary>
        /// U2-marshaled char like the other flags; any character is accepted because no valid codes
        /// are checked here.
        /// </summary>
        public char ActionFlagType
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get
            {
                return this._ActionFlagType;
            }
            [param: MarshalAs(UnmanagedType.U2)]
            set
            {
                this._ActionFlagType = value;
            }
        }
        private char _ActionFlagType;

        public string TradingRiskID
        {
            get
            {
                return this._TradingRiskID;
            }
            set
            {
                this._TradingRiskID = value;
            }
        }
        private string _TradingRiskID;

        public char TradingRiskType
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get
            {
                return this._TradingRiskType;
            }
            [param: MarshalAs(UnmanagedType.U2)]
            set
            {
                this._TradingRiskType = value;
            }
        }
        private char _TradingRiskType;

        /// <summary>
        /// Double with no range check, so negative, zero, NaN or infinite thresholds are all stored
        /// exactly as given.
        /// </summary>
        public double Threshold
        {
            get
            {
                return this._Threshold;
            }
            set
            {
                this._Threshold = value;
            }
        }
        private double _Threshold;
    }

    /// <summary>
    /// Record delivered through CSTradeCalcSpi.OnRtnTradingAccountRisk. RiskFlag, TradingRiskType
    /// and RiskContent describe the notice. The remaining fields identify the account, exchange,
    /// product, instrument and TradingRiskID it refers to.
    /// </summary>
    public class CSCalcTradingAccountRiskField
    {
        public string BrokerID
        {
            get
            {
                return this._BrokerID;
            }
            set
            {
                this._BrokerID = value;
            }
        }
        private string _BrokerID;

        public int BranchNo
        {
            get
            {
                return this._BranchNo;
            }
            set
            {
                this._BranchNo = value;
            }
        }
        private int _BranchNo;

        public string OperatorNo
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
        private string _OperatorNo;

        public string FundAccount
        {
            get
            {
                return this._FundAccount;
            }
            set
            {
                this._FundAccount = value;
            }
        }
        private string _FundAccount;

        public string ExchangeID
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
        private string _ExchangeID;

        public string ProductID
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
        private string _ProductID;

        public string InstrumentID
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
        private string _InstrumentID;

        public string TradingRiskID
        {
            get
            {
                return this._TradingRiskID;
            }
            set
            {
                this._TradingRiskID = value;
            }
        }
        private string _TradingRiskID;

        /// <summary>
        /// Flag char marked U2 like the others; it reads '\0' on an instance whose producer did not
        /// set it.
        /// </summary>
        public char RiskFlag
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get
            {
                return this._RiskFlag;
            }
            [param: MarshalAs(UnmanagedType.U2)]
            set
            {
                this._RiskFlag = value;
            }
        }
        private char _RiskFlag;

        public char TradingRiskType
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get
            {
                return this._TradingRiskType;
            }
            [param: MarshalAs(UnmanagedType.U2)]
            set
            {
                this._TradingRiskType = value;
            }
        }
        private char _TradingRiskType;

        /// <summary>
        /// Free-form text that is null when unset, so code that displays or parses it has to handle
        /// null.
        /// </summary>
        public string RiskContent
        {
            get
            {
                return this._RiskContent;
            }
            set
            {
                this._RiskContent = value;
            }
        }
        private string _RiskContent;
    }
    #endregion
    unsafe public partial class CSTradeCalcApi
    {
        /// <summary>
        /// Raw pointer of type NativeRuntime.CTradeCalcApi*, set by the constructor from
        /// Module1.CreateTradeCalcApi. The garbage collector does not track what it points to, so
        /// it stays valid only while the native object itself lives.
        /// </summary>
        private NativeRuntime.CTradeCalcApi* m_pSpi;
        /// <summary>
        /// Second native pointer; the constructor sets it to null and does not assign it, so it is
        /// null right after construction.
        /// </summary>
        private NativeRuntime.CCLRTradeCalcAdapterApi* m_pApi;
        private bool m_bIsLoad;
        /// <summary>
        /// Nulls both pointers first, then stores the result of Module1.CreateTradeCalcApi in
        /// m_pSpi. If that call throws, the constructor never completes and no half-built instance
        /// is returned to the caller.
        /// </summary>
        public CSTradeCalcApi()
        {
            m_pSpi = null;
            m_pApi = null;
            m_pSpi = Module1.CreateTradeCalcApi();
        }
    }
    //client AtoC
    public partial class CCLRTradeCalcAdapterSpi : IDisposable
    {
        /// <summary>
        /// Native adapter pointer supplied by whoever constructs this wrapper. The wrapper neither
        /// allocates nor frees it, so the native object must outlive every use of this instance.
        /// </summary>
        unsafe private NativeRuntime.CCLRTradeCalcAdapterSpi* m_Spi;
        /// <summary>
        /// Stores the pointer without a null check, so a null argument is accepted and kept as is.
        /// </summary>
        public unsafe CCLRTradeCalcAdapterSpi(NativeRuntime.CCLRTradeCalcAdapterSpi* pSpi)
        {
            m_Spi = pSpi;
        }
        #region dispose
        /// <summary>
        /// Has no body, so disposal releases nothing. It runs only when Dispose(bool) is called
        /// with true.
        /// </summary>
        private void DisposeCore()
        {
        }
        /// <summary>
        /// Usual dispose split: Dispose() passes true, and by the same pattern false would mean a
        /// finalizer call, which skips DisposeCore. The U1 attribute marks the bool as a one-byte
        /// value for marshaling. Derived classes can override this to add their own cleanup.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.DisposeCore();
            }
        }
        public void Dispose()
        {
            // Runs cleanup first, then calls GC.SuppressFinalize so the runtime skips any
            // finalizer for this object. No flag guards repeat calls, so a second Dispose simply
            // runs the empty DisposeCore again.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
