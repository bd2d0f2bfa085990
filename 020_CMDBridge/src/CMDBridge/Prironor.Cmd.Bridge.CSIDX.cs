/*
 * Defines the managed records that carry login, subscription, order, fill, quote-snapshot and
 * command data across the bridge, along with thin wrappers around native pointers. Most types are
 * plain holders with no validation: they use either private fields behind pass-through properties
 * or public fields. Null strings and zero numbers therefore pass through unchanged.
 * Single-character native values are held as sbyte, and the unsafe pointer fields hold raw native
 * addresses that the garbage collector does not track. CCLRTools turns native memory into these
 * records by reading a native command-order block at fixed byte offsets into a new
 * CSSTCmdOrderField.
 */
using System;
using System.Runtime.InteropServices;

namespace CMDBridge
{
    /// <summary>
    /// Error result of a response: an integer code and its message text. They are stored as given,
    /// and nothing checks that the two agree.
    /// </summary>
    public class CSHSRspInfoField
    {
        private int errorId;
        private string errorMsg;

        public int ErrorID
        {
            get
            {
                return errorId;
            }
            set
            {
                errorId = value;
            }
        }

        public string ErrorMsg
        {
            get
            {
                return errorMsg;
            }
            set
            {
                errorMsg = value;
            }
        }
    }

    /// <summary>
    /// Risk notice attached to a command: a one-byte type, a numeric id and free text. As an sbyte,
    /// RiskType holds -128 to 127, the same width as a native signed char.
    /// </summary>
    public class CSHSCmdRiskField
    {
        private sbyte riskType;

        private int riskId;

        private string riskContent;

        public sbyte RiskType
        {
            get
            {
                return riskType;
            }
            set
            {
                riskType = value;
            }
        }

        public int RiskID
        {
            get
            {
                return riskId;
            }
            set
            {
                riskId = value;
            }
        }

        public string RiskContent
        {
            get
            {
                return riskContent;
            }
            set
            {
                riskContent = value;
            }
        }
    }

    /// <summary>
    /// Login request data. Every member is a pass-through property, and no value is trimmed,
    /// length-checked or formatted, so the address strings keep whatever text the caller supplies.
    /// </summary>
    public class CSHSReqUserLoginField
    {
        private string operatorId;

        private string password;

        /// <summary>
        /// This is a two-byte char, unlike the one-byte sbyte flags used elsewhere.
        /// </summary>
        private char userApplicationType;

        private string userApplicationInfo;

        private string macAddress;

        private string ipAddress;

        public string OperatorID
        {
            get
            {
                return operatorId;
            }
            set
            {
                operatorId = value;
            }
        }

        public string Password
        {
            get
            {
                return password;
            }
            set
            {
                password = value;
            }
        }

        public char UserApplicationType
        {
            // The MarshalAs U2 attributes on the getter's return value and the setter's parameter
            // describe the char as an unsigned 2-byte value when the accessors are marshaled. They
            // do not affect plain managed reads and writes.
            [return: MarshalAs(UnmanagedType.U2)]
            get
            {
                return userApplicationType;
            }
            [param: MarshalAs(UnmanagedType.U2)]
            set
            {
                userApplicationType = value;
            }
        }

        public string UserApplicationInfo
        {
            get
            {
                return userApplicationInfo;
            }
            set
            {
                userApplicationInfo = value;
            }
        }

        public string MacAddress
        {
            get
            {
                return macAddress;
            }
            set
            {
                macAddress = value;
            }
        }

        public string IPAddress
        {
            get
            {
                return ipAddress;
            }
            set
            {
                ipAddress = value;
            }
        }
    }

    public partial class CSHSInitCmdField
    {
        /// <summary>
        /// Stored as one signed byte, the width of a native char field.
        /// </summary>
        private sbyte cmdFrameType;

        /// <summary>
        /// TradingDay and ExchangeTime are plain ints. Nothing here checks or converts their
        /// format, so a default instance reports 0 for both.
        /// </summary>
        private int tradingDay;

        private int exchangeTime;

        public sbyte CmdFrameType
        {
            get
            {
                return cmdFrameType;
            }
            set
            {
                cmdFrameType = value;
            }
        }

        public int TradingDay
        {
            get
            {
                return tradingDay;
            }
            set
            {
                tradingDay = value;
            }
        }

        public int ExchangeTime
        {
            get
            {
                return exchangeTime;
            }
            set
            {
                exchangeTime = value;
            }
        }
    }

    /// <summary>
    /// Login reply data. BranchID and TradingDay default to 0 and the strings to null until set, so
    /// a reply that never assigns them looks the same as one carrying those values.
    /// </summary>
    public class CSHSRspUserLoginField
    {
        private int branchId;

        private string operatorId;

        private string userName;

        private int tradingDay;

        private string userApplicationInfo;

        public int BranchID
        {
            get
            {
                return branchId;
            }
            set
            {
                branchId = value;
            }
        }

        public string OperatorID
        {
            get
            {
                return operatorId;
            }
            set
            {
                operatorId = value;
            }
        }

        public string UserName
        {
            get
            {
                return userName;
            }
            set
            {
                userName = value;
            }
        }

        public int TradingDay
        {
            get
            {
                return tradingDay;
            }
            set
            {
                tradingDay = value;
            }
        }

        public string UserApplicationInfo
        {
            get
            {
                return userApplicationInfo;
            }
            set
            {
                userApplicationInfo = value;
            }
        }
    }

    /// <summary>
    /// Key for one quote subscription: exchange plus instrument. CCLRMdAdapterApi.SubscribeQuote
    /// and UnSubscribeQuote take lists of these, one entry per instrument.
    /// </summary>
    public class CSHSSubscribeMarketField
    {
        private string exchangeId;

        private string instrumentId;

        public string ExchangeID
        {
            get
            {
                return exchangeId;
            }
            set
            {
                exchangeId = value;
            }
        }

        public string InstrumentID
        {
            get
            {
                return instrumentId;
            }
            set
            {
                instrumentId = value;
            }
        }
    }

    /// <summary>
    /// Key for one trade subscription, passed in lists to CCLRMdAdapterApi.SubscribeTrade and
    /// UnSubscribeTrade. BranchNo is numeric, while FundAccount is text.
    /// </summary>
    public class CSHSSubscribeTradeField
    {
        private int branchNo;

        private string fundAccount;

        public int BranchNo
        {
            get
            {
                return branchNo;
            }
            set
            {
                branchNo = value;
            }
        }

        public string FundAccount
        {
            get
            {
                return fundAccount;
            }
            set
            {
                fundAccount = value;
            }
        }
    }

    /// <summary>
    /// Query key passed to CCLRTradeAdapterApi.ReqQryMarketData. It has the same two members as
    /// CSHSSubscribeMarketField but is a separate type, so one cannot be passed where the other is
    /// expected.
    /// </summary>
    public class CSHSReqMarketSnapshotField
    {
        private string exchangeId;

        private string instrumentId;

        public string ExchangeID
        {
            get
            {
                return exchangeId;
            }
            set
            {
                exchangeId = value;
            }
        }

        public string InstrumentID
        {
            get
            {
                return instrumentId;
            }
            set
            {
                instrumentId = value;
            }
        }
    }

    /// <summary>
    /// Record handed to CSDBAdapter with each command or order insert, update and query, next to
    /// the command data itself.
    /// </summary>
    public class CSSTCmdDBField
    {
        private string userId;

        private string strategyId;

        private string cmdId;

        private sbyte updateTradeCmdAction;

        private int reqNum;

        private string positionStr;

        public string UserID
        {
            get
            {
                return userId;
            }
            set
            {
                userId = value;
            }
        }

        public string StrategyID
        {
            get
            {
                return strategyId;
            }
            set
            {
                strategyId = value;
            }
        }

        public string CmdID
        {
            get
            {
                return cmdId;
            }
            set
            {
                cmdId = value;
            }
        }

        public sbyte UpdateTradeCmdAction
        {
            get
            {
                return updateTradeCmdAction;
            }
            set
            {
                updateTradeCmdAction = value;
            }
        }

        /// <summary>
        /// Stored as given. CSDBAdapter.QryTradeCmd and QryTradeCmdOrder also take their own reqNum
        /// argument, so the two counts can differ.
        /// </summary>
        public int ReqNum
        {
            get
            {
                return reqNum;
            }
            set
            {
                reqNum = value;
            }
        }

        public string PositionStr
        {
            get
            {
                return positionStr;
            }
            set
            {
                positionStr = value;
            }
        }
    }

    /// <summary>
    /// Child-order record of a command, built from public fields rather than properties.
    /// CCLRTools.STOrderFieldToCSHSEntrust fills most of it from native memory. HedgeType, InitDate
    /// and ErrorMsg are not set there and keep 0 or null.
    /// </summary>
    public class CSSTCmdOrderField
    {
        public string CmdId;

        public string ChildCmdId;

        public int EntrustNo;

        public int SessionNo;

        public string EntrustReference;

        public string ConfirmNo;

        public string FundAccount;

        public string ExchangeType;

        public string Code;

        /// <summary>
        /// EntrustBs, FuturesDirection, HedgeType and EntrustStatus are single signed bytes, each
        /// read from one native byte.
        /// </summary>
        public sbyte EntrustBs;

        /// <summary>
        /// EntrustPrice is read natively as a double. The three amounts below are doubles too, but
        /// the reader loads them from 4-byte ints, which widen exactly.
        /// </summary>
        public double EntrustPrice;

        public double EntrustAmount;

        public double BusinessAmount;

        public double WithdrawAmount;

        public sbyte FuturesDirection;

        public sbyte HedgeType;

        public sbyte EntrustStatus;

        public int InitDate;

        public int EntrustTime;

        public string ErrorMsg;

        public string PositionStr;
    }

    /// <summary>
    /// Minimal fill record: account, code, a one-byte side, price, quantity and an int time.
    /// </summary>
    public class CSHSFill
    {
        public string FundAccount;

        public string Code;

        public sbyte EntrustBs;

        public double BusinessPrice;

        public double BusinessAmount;

        public int BusinessTime;
    }

    /// <summary>
    /// Answer status passed to most CSCMDSpi callbacks. It carries a request id next to the error
    /// code and text, unlike CSHSRspInfoField, which has only the latter two.
    /// </summary>
    public class CSHSAnsInfoField
    {
        public int RequestID;

        public int ErrorID;

        public string ErrorMsg;
    }

    public partial class CSHSEntrustAns
    {
        /// <summary>
        /// Order acknowledgement. It can be keyed by the numeric EntrustNo and SessionID or by the
        /// OrderRef and StpOrderRef strings.
        /// </summary>
        public int EntrustNo;

        public int SessionID;

        public string OrderRef;

        public string StpOrderRef;

        public string FundAccount;

        public string EntrustCode;

        public string ExchangeID;

        /// <summary>
        /// Side, offset, hedge, status and swap flag are one signed byte each. Price and Volume are
        /// doubles.
        /// </summary>
        public sbyte Bs;

        public sbyte OffsetFlag;

        public sbyte Hedge;

        public double Price;

        public double Volume;

        public sbyte OrderStatus;

        public int InsertTime;

        public sbyte SwapOrderFlag;
    }

    /// <summary>
    /// Cancel acknowledgement. It carries the order's EntrustNo and EntrustReference plus a
    /// separate WithdrawReference string. EntrustAmount and WithdrawAmount are kept as separate
    /// doubles.
    /// </summary>
    public class CSHSWithdrawAns
    {
        public string FundAccount;

        public string FuturesAccount;

        public int EntrustNo;

        public string EntrustReference;

        public string StpOrderRef;

        public string WithdrawReference;

        public int SessionNo;

        public string FutuExchType;

        public string ConfirmId;

        public string FutuCode;

        /// <summary>
        /// ActionFlag is one signed byte. The CSHSActionFlag values 48 to 50 all fit in sbyte
        /// range.
        /// </summary>
        public sbyte ActionFlag;

        public double EntrustPrice;

        public double EntrustAmount;

        public double WithdrawAmount;

        public sbyte EntrustStatus;

        public int EntrustTime;
    }

    public partial class CSHSMarketSnapshot
    {
        /// <summary>
        /// Quote snapshot delivered to CCLRTradeAdapterSpi.OnRspQryMarketData. Volumes and balances
        /// are doubles like prices.
        /// </summary>
        public string ExchangeID;

        public string InstrumentID;

        public string ProductID;

        public double LastPrice;

        public double PreSettlementPrice;

        public double PreClosePrice;

        public double OpenPrice;

        public double HighestPrice;

        public double LowestPrice;

        public double TradeVolume;

        public double TradeBalance;

        public double OpenInterest;

        public double ClosePrice;

        public double SettlementPrice;

        public double UpperLimitPrice;

        public double LowerLimitPrice;

        public double TickSize;

        public double PreDelta;

        public double CurrDelta;

        /// <summary>
        /// UpdateTime is a plain int, unlike the double quote values around it.
        /// </summary>
        public int UpdateTime;

        /// <summary>
        /// The five bid and ask levels are separate named fields rather than arrays, so code that
        /// walks the depth must name each level from 1 to 5.
        /// </summary>
        public double BidPrice1;

        public double BidVolume1;

        public double AskPrice1;

        public double AskVolume1;

        public double BidPrice2;

        public double BidVolume2;

        public double AskPrice2;

        public double AskVolume2;

        public double BidPrice3;

        public double BidVolume3;

        public double AskPrice3;

        public double AskVolume3;

        public double BidPrice4;

        public double BidVolume4;

        public double AskPrice4;

        public double AskVolume4;

        public double BidPrice5;

        public double BidVolume5;

        public double AskPrice5;

        public double AskVolume5;

        public double AveragePrice;

        public double PreOpenInterest;

        /// <summary>
        /// One signed byte, the same type CSHSInstrumentStatusField uses for its
        /// InstrumentTradeStatus.
        /// </summary>
        public sbyte InstrumentTradeStatus;

        public double MinLimitedAmount;
    }

    public partial class CSHSEntrustRsp
    {
        /// <summary>
        /// Full order record. It holds two entrust prices (FutuEntrustPrice and FutuEntrustPrice2)
        /// and two codes (FutuCode and SecondCode) next to ArbitCode.
        /// </summary>
        public int EntrustNo;

        public string FuturesAccount;

        public string FutuExchType;

        public string FutuCode;

        public sbyte EntrustBs;

        public sbyte FuturesDirection;

        public sbyte HedgeType;

        public string BrokerId;

        public sbyte AccessPlatType;

        public string ProdAccount;

        public string FundAccount;

        public string OperatorNo;

        /// <summary>
        /// EntrustAmount, TotalBusinessAmount and WithdrawAmount are stored separately. No
        /// remaining quantity is kept here, so any such figure must be computed by the reader.
        /// </summary>
        public double EntrustAmount;

        public double TotalBusinessAmount;

        public double WithdrawAmount;

        public double FutuEntrustPrice;

        public sbyte EntrustStatus;

        public int BranchNo;

        public double AmountPerHand;

        public sbyte ForcedropReason;

        public int InitDate;

        public int EntrustTime;

        public string ConfirmId;

        public double FutuEntrustPrice2;

        public string ArbitCode;

        public string EntrustReference;

        public string StpOrderRef;

        public string ErrorMessage;

        public string PositionStr;

        /// <summary>
        /// SessionID here and SessionNo in other records are both ints.
        /// </summary>
        public int SessionID;

        public string SecondCode;

        public sbyte WeaveType;

        public string WithdrawReference;

        public sbyte TimeCondition;
    }

    /// <summary>
    /// Fill record carrying BusinessAmount and TotalBusinessAmount as separate doubles, alongside
    /// the order's EntrustAmount, WithdrawAmount and status byte.
    /// </summary>
    public class CSHSFillRsp
    {
        public int EntrustNo;

        public string FuturesAccount;

        public string FutuExchType;

        public string BusinessId;

        public string FutuCode;

        public sbyte EntrustBs;

        public sbyte FuturesDirection;

        /// <summary>
        /// FutuBusinessPrice and FutuEntrustPrice are different fields, so a fill price is never
        /// written over the order price.
        /// </summary>
        public double FutuBusinessPrice;

        public double BusinessAmount;

        public sbyte HedgeType;

        public string BrokerId;

        public sbyte AccessPlatType;

        public string FundAccount;

        public string OperatorNo;

        public double EntrustAmount;

        public double TotalBusinessAmount;

        public double WithdrawAmount;

        public double FutuEntrustPrice;

        public sbyte EntrustStatus;

        public int BranchNo;

        public sbyte EntrustType;

        public double AmountPerHand;

        public sbyte ForcedropReason;

        public int InitDate;

        public int BusinessTime;

        public string ConfirmId;

        public double FutuEntrustPrice2;

        public string ArbitCode;

        public string EntrustReference;

        public string StpOrderRef;

        public int SessionID;

        public string PositionStr;
    }

    public partial class CSHSTradeCmdParam
    {
        /// <summary>
        /// Base of CSHSTradeCmd. The public fields describe one trade: strategy key, exchange,
        /// code, a one-byte side, amount, price and account routing strings.
        /// </summary>
        public string StrategyKey;

        public string ExchangeType;

        public string EntrustCode;

        public sbyte EntrustBs;

        public double EntrustAmount;

        public double EntrustPrice;

        public string TraderId;

        public string ProdAccount;

        public string CombiNo;

        /// <summary>
        /// bufferLength and buffer are private, so CSHSTradeCmd inherits them but cannot read them.
        /// buffer is a raw unmanaged byte pointer that the garbage collector neither tracks nor
        /// frees.
        /// </summary>
        private int bufferLength;

        private unsafe byte* buffer;
    }

    /// <summary>
    /// Price and amount change for a child order, identified together by CmdId, ChildCmdId,
    /// SessionNo and EntrustRef. Nothing here checks that these refer to the same order.
    /// </summary>
    public class CSHSModifyOrderPrice
    {
        public string CmdId;

        public string ChildCmdId;

        public int SessionNo;

        public string EntrustRef;

        public double Price;

        public double Amount;
    }

    public partial class CSHSReqEntrustField
    {
        /// <summary>
        /// Order request passed to CCLRTradeAdapterApi.ReqOrderInsert along with a separate
        /// nRequestID.
        /// </summary>
        public string TradeAddress;

        public string OperatorNo;

        public string FundAccount;

        public string ExchangeType;

        public string EntrustCode;

        /// <summary>
        /// EntrustBs, EntrustKp and Hedge are one signed byte each.
        /// </summary>
        public sbyte EntrustBs;

        public sbyte EntrustKp;

        public double EntrustAmount;

        public double EntrustPrice;

        public sbyte Hedge;

        public string EntrustReference;

        public string StpOrderRef;

        public string TraderId;

        public string ProdAccount;

        public string CombiNo;
    }

    public class CSHSReqWithdrawField
    {
        /// <summary>
        /// Cancel request passed to CCLRTradeAdapterApi.ReqOrderAction with its own nRequestID.
        /// </summary>
        public int BranchNo;

        public string OperatorNo;

        public string BrokerId;

        public sbyte AccessPlatType;

        public string ProdAccount;

        public string FundAccount;

        public int EntrustNo;

        public string ExchangeType;

        public string EntrustCode;

        public string ConfirmId;

        public int SessionNo;

        public string EntrustReference;

        public string StpOrderRef;

        public string WithdrawReference;

        /// <summary>
        /// A signed byte. Casting a CSHSActionFlag value (48, 49 or 50) into it stays within range.
        /// </summary>
        public sbyte ActionFlag;

        public double EntrustAmount;

        public double EntrustPrice;

        public int InitDate;
    }

    /// <summary>
    /// Trading state of one instrument. TradingFlag and InstrumentTradeStatus are single signed
    /// bytes.
    /// </summary>
    public class CSHSInstrumentStatusField
    {
        public string ExchangeID;

        public string ProductID;

        public string InstrumentID;

        public sbyte TradingFlag;

        public sbyte InstrumentTradeStatus;
    }

    public partial class CSSTReqCmdInsertField
    {
        /// <summary>
        /// Command insert request, answered through CSCMDSpi.OnRspCmdInsert.
        /// </summary>
        public string UserID;

        public string StrategyID;

        public string TradeAddress;

        public string OperatorID;

        public string AccountID;

        public string ExchangeID;

        public string InstrumentID;

        public sbyte Direction;

        public double OrderPrice;

        /// <summary>
        /// OrderVolume is an int, while OrderPrice is a double.
        /// </summary>
        public int OrderVolume;

        public string Remarks;

        /// <summary>
        /// ExtraParam is an untyped native pointer, and its byte size is held in ExtraParamLen. The
        /// pointer itself says nothing about length, so the two must be set together.
        /// </summary>
        public int ExtraParamLen;

        public unsafe void* ExtraParam;

        public string TraderId;

        public string ProdAccount;

        public string CombiNo;
    }

    public partial class CSSTRspCmdInsertField
    {
        /// <summary>
        /// Reply to a command insert. It repeats the request fields and adds CmdID, run and
        /// strategy status bytes, and order date, time and trading day as ints.
        /// </summary>
        public string UserID;

        public string CmdID;

        public string StrategyID;

        public string TradeAddress;

        public string OperatorID;

        public string AccountID;

        public string ExchangeID;

        public string InstrumentID;

        public sbyte Direction;

        public double OrderPrice;

        public int OrderVolume;

        public int ExtraParamLen;

        /// <summary>
        /// As in the request, ExtraParam pairs with ExtraParamLen.
        /// </summary>
        public unsafe void* ExtraParam;

        public string TraderId;

        public string ProdAccount;

        public string CombiNo;

        public string Remarks;

        public sbyte CmdRunStatus;

        public sbyte StrategyStatus;

        public int OrderDate;

        public int OrderTime;

        public int TradingDay;
    }

    public partial class CSSTCmdField
    {
        /// <summary>
        /// Full command state used by the CSCMDSpi query and push callbacks and by CSDBAdapter
        /// insert, update and query.
        /// </summary>
        public string UserID;

        public string TradeAddress;

        public string OperatorID;

        public string AccountID;

        public string StrategyID;

        public string CmdID;

        public string ExchangeID;

        public string InstrumentID;

        public sbyte Direction;

        public double OrderPrice;

        public int OrderVolume;

        public string TraderId;

        public string ProdAccount;

        public string CombiNo;

        public string Remarks;

        /// <summary>
        /// CSSTCmdDBField carries a PositionStr of its own for CSDBAdapter calls, separate from
        /// this one.
        /// </summary>
        public string PositionStr;

        public sbyte CmdRunStatus;

        public sbyte StrategyStatus;

        public string CmdMessage;

        public int OrderDate;

        public int OrderTime;

        public int TradingDay;

        /// <summary>
        /// TradeAmount and CancelAmount are ints, while TradePrice is a double.
        /// </summary>
        public int TradeAmount;

        public int CancelAmount;

        public double TradePrice;

        public int UpdateTime;

        public int ExtraParamLen;

        /// <summary>
        /// Untyped native pointer whose size is held in ExtraParamLen.
        /// </summary>
        public unsafe void* ExtraParam;
    }

    public partial class CSSTReqCmdActionField
    {
        /// <summary>
        /// Change request for an existing command, identified by CmdID and StrategyID. It carries a
        /// new OrderPrice and OrderVolume plus a native ExtraParam of ExtraParamLen bytes.
        /// </summary>
        public string UserID;

        public string TradeAddress;

        public string OperatorID;

        public string AccountID;

        public string CmdID;

        public string StrategyID;

        public double OrderPrice;

        public int OrderVolume;

        public int ExtraParamLen;

        public unsafe void* ExtraParam;

        public string Remarks;
    }

    public partial class CSSTRspCmdActionField
    {
        /// <summary>
        /// Reply delivered through CSCMDSpi.OnRspCmdAction. It adds exchange, instrument and the
        /// two status bytes.
        /// </summary>
        public string UserID;

        public string TradeAddress;

        public string OperatorID;

        public string AccountID;

        public string CmdID;

        public string StrategyID;

        public string ExchangeID;

        public string InstrumentID;

        public double OrderPrice;

        public int OrderVolume;

        public int ExtraParamLen;

        public unsafe void* ExtraParam;

        public sbyte CmdRunStatus;

        public sbyte StrategyStatus;
    }

    /// <summary>
    /// Command query filter. ReqNum and PositionStr are stored as given, with no bounds check.
    /// </summary>
    public class CSSTReqQryCmdField
    {
        public string UserID;

        public string CmdID;

        public string StrategyID;

        public string TradeAddress;

        public string OperatorID;

        public string AccountID;

        public int ReqNum;

        public string PositionStr;
    }

    /// <summary>
    /// Has the same members as CSSTReqQryCmdField, but it is a distinct type, so the two cannot be
    /// swapped.
    /// </summary>
    public class CSSTReqQryCmdOrderField
    {
        public string UserID;

        public string CmdID;

        public string StrategyID;

        public string TradeAddress;

        public string OperatorID;

        public string AccountID;

        public int ReqNum;

        public string PositionStr;
    }

    public partial class CSSTReqCmdStatusActionField
    {
        /// <summary>
        /// Asks for a change of one command's CmdRunStatus byte.
        /// </summary>
        public string UserID;

        public string TradeAddress;

        public string OperatorID;

        public string AccountID;

        public string CmdID;

        public sbyte CmdRunStatus;
    }

    /// <summary>
    /// Type delivered by CSCMDSpi.OnRspCmdStatusAction. Compared with the request, it adds
    /// StrategyID and StrategyStatus.
    /// </summary>
    public class CSSTCmdStatusField
    {
        public string UserID;

        public string TradeAddress;

        public string OperatorID;

        public string AccountID;

        public string CmdID;

        public string StrategyID;

        public sbyte CmdRunStatus;

        public sbyte StrategyStatus;
    }

    /// <summary>
    /// Begin and end times as plain ints. Nothing here checks that BeginTime comes before EndTime.
    /// </summary>
    public class CSSTSetTradingTimeField
    {
        public int BeginTime;

        public int EndTime;
    }

    public partial class CCLRMdAdapterSpi : IDisposable
    {
        /// <summary>
        /// Native callback object this wrapper points to.
        /// </summary>
        private unsafe ThostFtdcMdSpi* nativeSpi;

        /// <summary>
        /// Stores the pointer as given, null included. Dispose here neither frees it nor clears it.
        /// </summary>
        public unsafe CCLRMdAdapterSpi(ThostFtdcMdSpi* pSpi)
        {
            nativeSpi = pSpi;
        }

        /// <summary>
        /// Overridable step of the dispose pattern. This version does nothing for either value of
        /// disposing.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            // Runs Dispose(true), then tells the runtime to skip any finalizer for this object.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    public partial class CCLRTradeAdapterSpi : IDisposable
    {
        private unsafe StTradeSpi* nativeSpi;

        /// <summary>
        /// Keeps the native trade callback pointer as given, without checking it.
        /// </summary>
        public unsafe CCLRTradeAdapterSpi(StTradeSpi* pSpi)
        {
            nativeSpi = pSpi;
        }

        private void ReleaseResources()
        {
        }

        /// <summary>
        /// Receives the session number of a connecting user. This body neither stores nor uses it.
        /// </summary>
        public void OnUserConnected(int nSessionID)
        {
        }

        public void OnUserDisConnected(int nSessionID)
        {
        }

        public void OnRspQryMarketData(CSHSMarketSnapshot pMarketSnapshot)
        {
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Cleanup runs only when disposing is true, which is the value Dispose() passes. A
            // call with false skips ReleaseResources.
            if (disposing)
            {
                this.ReleaseResources();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    public partial class CSCMDApi : IDisposable
    {
        /// <summary>
        /// The three native pointers used by this API object.
        /// </summary>
        private unsafe StTradeCmdFrm* tradeCmdFrame;

        private unsafe NativeCmdSpi* nativeSpi;

        private unsafe NativeCmdAdapter* nativeAdapter;

        private bool isActive;

        /// <summary>
        /// All pointers start as null, and then tradeCmdFrame is taken from
        /// NativeMethods.GetTradeCmdFrm(). nativeSpi and nativeAdapter remain null after
        /// construction.
        /// </summary>
        public unsafe CSCMDApi()
        {
            tradeCmdFrame = null;
            nativeSpi = null;
            nativeAdapter = null;
            tradeCmdFrame = NativeMethods.GetTradeCmdFrm();
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // ReleaseResources runs only on the Dispose() path, where disposing is true.
            if (disposing)
            {
                this.ReleaseResources();
            }
        }

        public void Dispose()
        {
            // Standard pattern: release through the virtual method, then suppress finalization.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    public partial class CCLRTools
    {
        /// <summary>
        /// Copies a NUL-terminated ANSI C string into a new managed string. Marshal.PtrToStringAnsi
        /// returns null for a null pointer, so callers get null rather than an exception.
        /// </summary>
        public unsafe static string PtrCharToString(sbyte* src)
        {
            return Marshal.PtrToStringAnsi((IntPtr)src);
        }

        /// <summary>
        /// Builds a managed order record by reading a native CmdOrderField at fixed byte offsets
        /// rather than through its declared members. Each offset must match the native layout
        /// exactly; a different layout yields wrong values without any error.
        /// </summary>
        public unsafe static CSSTCmdOrderField STOrderFieldToCSHSEntrust(CmdOrderField* pCmdOrder)
        {
            CSSTCmdOrderField cSSTCmdOrderField = new CSSTCmdOrderField();
            // Offsets are counted in bytes because this is a byte pointer: order + 96 is 96 bytes
            // past the start, not 96 structures.
            byte* order = (byte*)pCmdOrder;
            // Each string is copied up to its first zero byte, so every native text slot must be
            // zero-terminated within itself, or the copy runs on into the next field.
            cSSTCmdOrderField.CmdId = Marshal.PtrToStringAnsi((IntPtr)(order + 96));
            cSSTCmdOrderField.ChildCmdId = Marshal.PtrToStringAnsi((IntPtr)(order + 128));
            // EntrustNo is held as text natively and parsed with atoi. For example, "123" gives
            // 123, while empty or non-numeric text gives 0.
            cSSTCmdOrderField.EntrustNo = NativeMethods.atoi((sbyte*)(order + 260));
            // SessionNo, by contrast, is read as a raw 4-byte int.
            cSSTCmdOrderField.SessionNo = *(int*)(order + 292);
            cSSTCmdOrderField.EntrustReference = Marshal.PtrToStringAnsi((IntPtr)(order + 296));
            // The reads do not follow memory order: ConfirmNo at 228 and FundAccount at 210 lie
            // before EntrustNo at 260.
            cSSTCmdOrderField.ConfirmNo = Marshal.PtrToStringAnsi((IntPtr)(order + 228));
            cSSTCmdOrderField.FundAccount = Marshal.PtrToStringAnsi((IntPtr)(order + 210));
            cSSTCmdOrderField.ExchangeType = Marshal.PtrToStringAnsi((IntPtr)(order + 360));
            cSSTCmdOrderField.Code = Marshal.PtrToStringAnsi((IntPtr)(order + 364));
            // EntrustBs and FuturesDirection are adjacent single bytes at 396 and 397.
            cSSTCmdOrderField.EntrustBs = *(sbyte*)(order + 396);
            cSSTCmdOrderField.EntrustPrice = *(double*)(order + 400);
            // The amounts are 4-byte ints widened into double fields, so an int 5 becomes 5.0.
            // EntrustStatus is one byte at 412, between the entrust and business amounts.
            cSSTCmdOrderField.EntrustAmount = *(int*)(order + 408);
            cSSTCmdOrderField.BusinessAmount = *(int*)(order + 416);
            cSSTCmdOrderField.WithdrawAmount = *(int*)(order + 420);
            cSSTCmdOrderField.FuturesDirection = *(sbyte*)(order + 397);
            cSSTCmdOrderField.EntrustStatus = *(sbyte*)(order + 412);
            cSSTCmdOrderField.EntrustTime = *(int*)(order + 440);
            // HedgeType, InitDate and ErrorMsg are never read, so they keep 0 and null in the
            // returned object.
            cSSTCmdOrderField.PositionStr = Marshal.PtrToStringAnsi((IntPtr)(order + 824));
            return cSSTCmdOrderField;
        }
    }
}
