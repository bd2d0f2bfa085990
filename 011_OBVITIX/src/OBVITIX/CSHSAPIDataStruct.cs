/*
 * Defines mutable data holders, mostly in Req…/Rsp… pairs. Each private field is exposed by a
 * public property whose getter returns it and whose setter stores the value with no check or
 * conversion. Most Rsp classes repeat properties of the matching Req class under the same names
 * and types and add more, so values can be copied across by name. No class calls another or shares
 * state. Unset members keep their type defaults: null for strings, 0 for numbers and '\0' for
 * chars. Every char property marks its getter return and setter parameter with
 * MarshalAs(UnmanagedType.U2), which matters only across an unmanaged interop boundary.
 */
using System.Runtime.InteropServices;

namespace OBVITIX
{
    /// <summary>
    /// Pairs an integer code with a message string, and nothing ties the two together. ErrorMsg can
    /// be set while ErrorID stays 0, and the reverse also holds.
    /// </summary>
    public class CSHSRspInfoField
    {
        /// <summary>
        /// Starts at 0 because int fields default to zero, so a new instance reports ErrorID 0 even
        /// if no code was ever assigned. A reader cannot tell that apart from an explicit 0.
        /// </summary>
        private int errorID;
        /// <summary>
        /// Starts as null, so reading ErrorMsg.Length on an instance whose setter never ran throws
        /// NullReferenceException.
        /// </summary>
        private string errorMsg;
        public int ErrorID
        {
            get
            {
                return this.errorID;
            }

            set
            {
                // Any int is kept as given, negative values included: storing -1 reads back as -1.
                this.errorID = value;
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
    /// Holds four strings for an authentication request, and none of them is checked. Empty or null
    /// values pass through untouched, so rejecting them is left to whoever reads the instance.
    /// </summary>
    public class CSHSReqAuthenticateField
    {
        private string accountID;
        /// <summary>
        /// The setter stores the reference it is given and the getter hands back that same string,
        /// with no transformation in between.
        /// </summary>
        private string password;
        private string appID;
        private string authCode;
        /// <summary>
        /// Not shared with the AccountID of any other class here; each class keeps its own copy and
        /// must be filled separately.
        /// </summary>
        public string AccountID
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

        public string AppID
        {
            get
            {
                return appID;
            }

            set
            {
                appID = value;
            }
        }

        public string AuthCode
        {
            get
            {
                return authCode;
            }

            set
            {
                authCode = value;
            }
        }
    }

    /// <summary>
    /// Carries the same AccountID, AppID and AuthCode properties as CSHSReqAuthenticateField but
    /// has no Password. Copying a response into a new request by property name therefore leaves
    /// Password at null.
    /// </summary>
    public class CSHSRspAuthenticateField
    {
        private string accountID;
        private string appID;
        private string authCode;
        public string AccountID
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

        public string AppID
        {
            get
            {
                return appID;
            }

            set
            {
                appID = value;
            }
        }

        public string AuthCode
        {
            get
            {
                return authCode;
            }

            set
            {
                authCode = value;
            }
        }
    }

    /// <summary>
    /// Holds six values for a login request. AccountID and Password have the same names and types
    /// as in CSHSReqAuthenticateField, but the two classes share no base type, so neither can stand
    /// in for the other.
    /// </summary>
    public class CSHSReqUserLoginField
    {
        private string accountID;
        private string password;
        /// <summary>
        /// A single UTF-16 code unit rather than a string, so only one character fits. It reads
        /// '\0' until the setter runs.
        /// </summary>
        private char userApplicationType;
        private string userApplicationInfo;
        private string macAddress;
        private string ipAddress;
        public string AccountID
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
            // This attribute has no effect when managed code calls the getter. It tells the
            // interop marshaler to pass the char as a 2-byte unsigned integer, so 'A' crosses as
            // 65 and any code unit up to 0xFFFF fits without narrowing.
            [return: MarshalAs(UnmanagedType.U2)]
            get
            {
                return userApplicationType;
            }

            // The same U2 marshaling applies to the incoming value, so both directions use the
            // same 16-bit width.
            [param: MarshalAs(UnmanagedType.U2)]
            set
            {
                userApplicationType = value;
            }
        }

        /// <summary>
        /// A free-form string that sits beside UserApplicationType, but nothing checks that one is
        /// set whenever the other is.
        /// </summary>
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

        /// <summary>
        /// The response class names its matching properties LastIPAddress and LastMacAddress.
        /// Copying by name does not link them to IPAddress and MacAddress here.
        /// </summary>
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

    /// <summary>
    /// Holds eighteen fields for a login response: string identifiers, int day and time values, two
    /// char flags, and one int for each exchange-named time property. It repeats AccountID,
    /// UserApplicationType and UserApplicationInfo from CSHSReqUserLoginField under the same names
    /// and types.
    /// </summary>
    public class CSHSRspUserLoginField
    {
        /// <summary>
        /// Held as an int, so leading zeros are not kept. A branch value written as 007 is stored
        /// and read back as 7.
        /// </summary>
        private int branchID;
        private string accountID;
        private string userName;
        /// <summary>
        /// Both day fields are plain ints, and nothing orders preTradingDay relative to tradingDay.
        /// Equal values, reversed values and zeros are all stored as set.
        /// </summary>
        private int tradingDay;
        private int preTradingDay;
        private char billConfirmFlag;
        /// <summary>
        /// Same int type as SessionID in the order-response, action and exercise classes below. A
        /// value read here can be assigned to any of them without conversion.
        /// </summary>
        private int sessionID;
        private char userApplicationType;
        private string userApplicationInfo;
        /// <summary>
        /// Held as a string rather than a number, so comparing two values is a string comparison,
        /// where "10" sorts before "9".
        /// </summary>
        private string riskLevel;
        private string lastMacAddress;
        private string lastIPAddress;
        /// <summary>
        /// Held as an int with no unit or format enforced; it stays 0 when unset.
        /// </summary>
        private int lastLoginTime;
        /// <summary>
        /// The five exchange-named time fields are independent ints. Setting one leaves the others
        /// at whatever they held, which is 0 if they were never set.
        /// </summary>
        private int czceTime;
        private int dceTime;
        private int shfeTime;
        private int cffexTime;
        private int ineTime;
        public int BranchID
        {
            get
            {
                return this.branchID;
            }

            set
            {
                this.branchID = value;
            }
        }

        public string AccountID
        {
            get
            {
                return accountID;
            }

            set
            {
                accountID = value;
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

        /// <summary>
        /// Returns the stored int unchanged. A value that was never set reads as 0, which is
        /// indistinguishable from a real 0.
        /// </summary>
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

        public int PreTradingDay
        {
            get
            {
                return preTradingDay;
            }

            set
            {
                preTradingDay = value;
            }
        }

        /// <summary>
        /// A char flag rather than a bool, so more than two states can be stored. An unset flag
        /// reads '\0', and the setter rejects no value.
        /// </summary>
        public char BillConfirmFlag
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get
            {
                return billConfirmFlag;
            }

            [param: MarshalAs(UnmanagedType.U2)]
            set
            {
                billConfirmFlag = value;
            }
        }

        public int SessionID
        {
            get
            {
                return sessionID;
            }

            set
            {
                sessionID = value;
            }
        }

        public char UserApplicationType
        {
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

        /// <summary>
        /// The getter may return null if no login response value was ever assigned.
        /// </summary>
        public string RiskLevel
        {
            get
            {
                return riskLevel;
            }

            set
            {
                riskLevel = value;
            }
        }

        public string LastMacAddress
        {
            get
            {
                return lastMacAddress;
            }

            set
            {
                lastMacAddress = value;
            }
        }

        public string LastIPAddress
        {
            get
            {
                return lastIPAddress;
            }

            set
            {
                lastIPAddress = value;
            }
        }

        /// <summary>
        /// No conversion happens between this int and any date or time type; callers receive the
        /// raw number.
        /// </summary>
        public int LastLoginTime
        {
            get
            {
                return lastLoginTime;
            }

            set
            {
                lastLoginTime = value;
            }
        }

        public int CZCETime
        {
            get
            {
                return czceTime;
            }

            set
            {
                czceTime = value;
            }
        }

        public int DCETime
        {
            get
            {
                return dceTime;
            }

            set
            {
                dceTime = value;
            }
        }

        public int SHFETime
        {
            get
            {
                return shfeTime;
            }

            set
            {
                shfeTime = value;
            }
        }

        public int CFFEXTime
        {
            get
            {
                return cffexTime;
            }

            set
            {
                cffexTime = value;
            }
        }

        public int INETime
        {
            get
            {
                return ineTime;
            }

            set
            {
                ineTime = value;
            }
        }
    }

    /// <summary>
    /// Holds the current and new password strings plus a char type. Nothing here checks that
    /// NewPassword differs from Password or that either one is non-null.
    /// </summary>
    public class CSHSReqUserPasswordUpdateField
    {
        /// <summary>
        /// Holds a single char with no allowed set enforced, so any code unit is stored, including
        /// '\0' when unset.
        /// </summary>
        private char passwordType;
        private string password;
        private string newPassword;
        public char PasswordType
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get
            {
                return this.passwordType;
            }

            [param: MarshalAs(UnmanagedType.U2)]
            set
            {
                this.passwordType = value;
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

        /// <summary>
        /// Independent of Password: setting NewPassword does not clear or copy Password, and the
        /// reverse also holds.
        /// </summary>
        public string NewPassword
        {
            get
            {
                return newPassword;
            }

            set
            {
                newPassword = value;
            }
        }
    }

    /// <summary>
    /// Declares no members, so an instance carries no data. Equals is not overridden, so two
    /// instances compare equal only when they are the same reference.
    /// </summary>
    public class CSHSRspUserPasswordUpdateField
    {
    }

    /// <summary>
    /// Holds twelve settable fields, none validated: four strings, four chars and four doubles.
    /// CSHSRspOrderInsertField repeats all twelve under the same names and types.
    /// </summary>
    public class CSHSReqOrderInsertField
    {
        /// <summary>
        /// Held as a string, so a numeric-looking reference like "00012" keeps its leading zeros.
        /// The same OrderRef name and type appear in CSHSRspOrderInsertField,
        /// CSHSReqOrderActionField and CSHSRspOrderActionField.
        /// </summary>
        private string orderRef;
        private string exchangeID;
        private string instrumentID;
        private char direction;
        private char offsetFlag;
        private char hedgeType;
        /// <summary>
        /// A binary double, so a decimal price is stored as the nearest representable value. For
        /// example, 0.1 + 0.2 evaluates to 0.30000000000000004, so exact equality tests on prices
        /// can fail.
        /// </summary>
        private double orderPrice;
        /// <summary>
        /// A double rather than an int, so a fraction like 2.5 is accepted as readily as 3. Whole
        /// numbers up to 2^53 are stored exactly.
        /// </summary>
        private double orderVolume;
        /// <summary>
        /// A string, unlike the char-typed flags around it, so it can hold text of any length. An
        /// empty string and null are both accepted and remain distinct.
        /// </summary>
        private string orderCommand;
        /// <summary>
        /// Nothing relates this to orderVolume: MinVolume 10 with OrderVolume 5 is stored as given.
        /// </summary>
        private double minVolume;
        /// <summary>
        /// An independent double that stays 0.0 when unset, which a reader cannot tell apart from
        /// an explicit zero.
        /// </summary>
        private double springPrice;
        private char swapOrderFlag;
        public string OrderRef
        {
            get
            {
                return this.orderRef;
            }

            set
            {
                this.orderRef = value;
            }
        }

        public string ExchangeID
        {
            get
            {
                return exchangeID;
            }

            set
            {
                exchangeID = value;
            }
        }

        public string InstrumentID
        {
            get
            {
                return instrumentID;
            }

            set
            {
                instrumentID = value;
            }
        }

        public char Direction
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get
            {
                return direction;
            }

            // The setter stores any char; this class does no mapping to a fixed set of values.
            [param: MarshalAs(UnmanagedType.U2)]
            set
            {
                direction = value;
            }
        }

        public char OffsetFlag
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get
            {
                return offsetFlag;
            }

            [param: MarshalAs(UnmanagedType.U2)]
            set
            {
                offsetFlag = value;
            }
        }

        public char HedgeType
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get
            {
                return hedgeType;
            }

            [param: MarshalAs(UnmanagedType.U2)]
            set
            {
                hedgeType = value;
            }
        }

        public double OrderPrice
        {
            get
            {
                return orderPrice;
            }

            set
            {
                orderPrice = value;
            }
        }

        /// <summary>
        /// Returns exactly the double that was stored; the class does no rounding to a lot size or
        /// other step.
        /// </summary>
        public double OrderVolume
        {
            get
            {
                return orderVolume;
            }

            set
            {
                orderVolume = value;
            }
        }

        public string OrderCommand
        {
            get
            {
                return orderCommand;
            }

            set
            {
                orderCommand = value;
            }
        }

        public double MinVolume
        {
            get
            {
                return minVolume;
            }

            set
            {
                minVolume = value;
            }
        }

        public double SpringPrice
        {
            get
            {
                return springPrice;
            }

            set
            {
                springPrice = value;
            }
        }

        public char SwapOrderFlag
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get
            {
                return swapOrderFlag;
            }

            [param: MarshalAs(UnmanagedType.U2)]
            set
            {
                swapOrderFlag = value;
            }
        }
    }

    /// <summary>
    /// Repeats all twelve CSHSReqOrderInsertField properties with identical names and types and
    /// adds seven more: AccountID, OrderSysID, BrokerOrderID, SessionID, OrderStatus, InsertTime
    /// and ExchangeAccountID, nineteen in total.
    /// </summary>
    public class CSHSRspOrderInsertField
    {
        private string accountID;
        /// <summary>
        /// orderSysID and brokerOrderID are separate strings, and setting one never fills the
        /// other.
        /// </summary>
        private string orderSysID;
        private string brokerOrderID;
        private int sessionID;
        private string orderRef;
        private string instrumentID;
        private string exchangeID;
        private char direction;
        private char offsetFlag;
        private char hedgeType;
        private double orderPrice;
        private double orderVolume;
        /// <summary>
        /// A char like the OrderStatus of the action, exercise, lock and quote response classes, so
        /// the same char-literal comparisons work on all of them.
        /// </summary>
        private char orderStatus;
        private string orderCommand;
        /// <summary>
        /// An int with no unit or format enforced; it stays 0 when unset.
        /// </summary>
        private int insertTime;
        private double minVolume;
        private double springPrice;
        private char swapOrderFlag;
        /// <summary>
        /// A separate string from accountID. The two may hold different values, and nothing links
        /// them.
        /// </summary>
        private string exchangeAccountID;
        public string AccountID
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

        public string OrderSysID
        {
            get
            {
                return orderSysID;
            }

            set
            {
                orderSysID = value;
            }
        }

        public string BrokerOrderID
        {
            get
            {
                return brokerOrderID;
            }

            set
            {
                brokerOrderID = value;
            }
        }

        public int SessionID
        {
            get
            {
                return sessionID;
            }

            set
            {
                sessionID = value;
            }
        }

        public string OrderRef
        {
            get
            {
                return orderRef;
            }

            set
            {
                orderRef = value;
            }
        }

        public string InstrumentID
        {
            get
            {
                return instrumentID;
            }

            set
            {
                instrumentID = value;
            }
        }

        public string ExchangeID
        {
            get
            {
                return exchangeID;
            }

            set
            {
                exchangeID = value;
            }
        }

        public char Direction
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get
            {
                return direction;
            }

            [param: MarshalAs(UnmanagedType.U2)]
            set
            {
                direction = value;
            }
        }

        public char OffsetFlag
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get
            {
                return offsetFlag;
            }

            [param: MarshalAs(UnmanagedType.U2)]
            set
            {
                offsetFlag = value;
            }
        }

        public char HedgeType
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get
            {
                return hedgeType;
            }

            [param: MarshalAs(UnmanagedType.U2)]
            set
            {
                hedgeType = value;
            }
        }

        public double OrderPrice
        {
            get
            {
                return orderPrice;
            }

            set
            {
                orderPrice = value;
            }
        }

        public double OrderVolume
        {
            get
            {
                return orderVolume;
            }

            set
            {
                orderVolume = value;
            }
        }

        /// <summary>
        /// The getter returns the stored char as is; no status history is kept, so each set
        /// overwrites the previous value.
        /// </summary>
        public char OrderStatus
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get
            {
                return orderStatus;
            }

            [param: MarshalAs(UnmanagedType.U2)]
            set
            {
                orderStatus = value;
            }
        }

        public string OrderCommand
        {
            get
            {
                return orderCommand;
            }

            set
            {
                orderCommand = value;
            }
        }

        public int InsertTime
        {
            get
            {
                return insertTime;
            }

            set
            {
                insertTime = value;
            }
        }

        public double MinVolume
        {
            get
            {
                return minVolume;
            }

            set
            {
                minVolume = value;
            }
        }

        public double SpringPrice
        {
            get
            {
                return springPrice;
            }

            set
            {
                springPrice = value;
            }
        }

        public char SwapOrderFlag
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get
            {
                return swapOrderFlag;
            }

            [param: MarshalAs(UnmanagedType.U2)]
            set
            {
                swapOrderFlag = value;
            }
        }

        public string ExchangeAccountID
        {
            get
            {
                return exchangeAccountID;
            }

            set
            {
                exchangeAccountID = value;
            }
        }
    }

    /// <summary>
    /// Carries five values, OrderSysID and ExchangeID alongside SessionID, OrderRef and
    /// OrderActionRef, and requires none of them. The class does not check that any particular
    /// combination is filled.
    /// </summary>
    public class CSHSReqOrderActionField
    {
        private string orderSysID;
        private string exchangeID;
        /// <summary>
        /// Defaults to 0, so an action built without setting it carries SessionID 0.
        /// </summary>
        private int sessionID;
        private string orderRef;
        /// <summary>
        /// CSHSRspOrderActionField repeats this under the same name and type.
        /// </summary>
        private string orderActionRef;
        public string OrderSysID
        {
            get
            {
                return this.orderSysID;
            }

            set
            {
                this.orderSysID = value;
            }
        }

        public string ExchangeID
        {
            get
            {
                return exchangeID;
            }

            set
            {
                exchangeID = value;
            }
        }

        public int SessionID
        {
            get
            {
                return sessionID;
            }

            set
            {
                sessionID = value;
            }
        }

        public string OrderRef
        {
            get
            {
                return orderRef;
            }

            set
            {
                orderRef = value;
            }
        }

        public string OrderActionRef
        {
            get
            {
                return orderActionRef;
            }

            set
            {
                orderActionRef = value;
            }
        }
    }

    /// <summary>
    /// Repeats all five CSHSReqOrderActionField properties and adds AccountID, OrderStatus and
    /// InsertTime, eight fields in total.
    /// </summary>
    public class CSHSRspOrderActionField
    {
        private string accountID;
        private string orderSysID;
        private string exchangeID;
        private int sessionID;
        private string orderRef;
        private char orderStatus;
        /// <summary>
        /// An int here as in CSHSRspOrderInsertField, so insert times from the two responses can be
        /// compared directly.
        /// </summary>
        private int insertTime;
        private string orderActionRef;
        public string AccountID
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

        public string OrderSysID
        {
            get
            {
                return orderSysID;
            }

            set
            {
                orderSysID = value;
            }
        }

        public string ExchangeID
        {
            get
            {
                return exchangeID;
            }

            set
            {
                exchangeID = value;
            }
        }

        public int SessionID
        {
            get
            {
                return sessionID;
            }

            set
            {
                sessionID = value;
            }
        }

        public string OrderRef
        {
            get
            {
                return orderRef;
            }

            set
            {
                orderRef = value;
            }
        }

        public char OrderStatus
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get
            {
                return orderStatus;
            }

            [param: MarshalAs(UnmanagedType.U2)]
            set
            {
                orderStatus = value;
            }
        }

        public int InsertTime
        {
            get
            {
                return insertTime;
            }

            set
            {
                insertTime = value;
            }
        }

        public string OrderActionRef
        {
            get
            {
                return orderActionRef;
            }

            set
            {
                orderActionRef = value;
            }
        }
    }

    /// <summary>
    /// Holds six fields: three strings, a double volume, and two chars, ExerciseType and HedgeType,
    /// all stored without checks.
    /// </summary>
    public class CSHSReqExerciseOrderInsertField
    {
        private string exerciseRef;
        private string exchangeID;
        private string instrumentID;
        /// <summary>
        /// The same double type as OrderVolume in the order classes, so a value like 1.5 is
        /// accepted; nothing checks for a whole number.
        /// </summary>
        private double orderVolume;
        private char exerciseType;
        private char hedgeType;
        public string ExerciseRef
        {
            get
            {
                return this.exerciseRef;
            }

            set
            {
                this.exerciseRef = value;
            }
        }

        public string ExchangeID
        {
            get
            {
                return exchangeID;
            }

            set
            {
                exchangeID = value;
            }
        }

        public string InstrumentID
        {
            get
            {
                return instrumentID;
            }

            set
            {
                instrumentID = value;
            }
        }

        public double OrderVolume
        {
            get
            {
                return orderVolume;
            }

            set
            {
                orderVolume = value;
            }
        }

        public char ExerciseType
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get
            {
                return exerciseType;
            }

            [param: MarshalAs(UnmanagedType.U2)]
            set
            {
                exerciseType = value;
            }
        }

        public char HedgeType
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get
            {
                return hedgeType;
            }

            [param: MarshalAs(UnmanagedType.U2)]
            set
            {
                hedgeType = value;
            }
        }
    }

    /// <summary>
    /// Repeats all six CSHSReqExerciseOrderInsertField properties and adds AccountID, SessionID,
    /// ExerciseOrderSysID, OrderStatus and InsertTime, eleven fields in total.
    /// </summary>
    public class CSHSRspExerciseOrderInsertField
    {
        private string accountID;
        private int sessionID;
        /// <summary>
        /// Has the same property name and type that CSHSReqExerciseOrderActionField takes, so it
        /// can be copied into an exercise action request unchanged.
        /// </summary>
        private string exerciseOrderSysID;
        private string exerciseRef;
        private string exchangeID;
        private string instrumentID;
        private double orderVolume;
        private char exerciseType;
        private char hedgeType;
        private char orderStatus;
        private int insertTime;
        public string AccountID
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

        public int SessionID
        {
            get
            {
                return sessionID;
            }

            set
            {
                sessionID = value;
            }
        }

        public string ExerciseOrderSysID
        {
            get
            {
                return exerciseOrderSysID;
            }

            set
            {
                exerciseOrderSysID = value;
            }
        }

        public string ExerciseRef
        {
            get
            {
                return exerciseRef;
            }

            set
            {
                exerciseRef = value;
            }
        }

        public string ExchangeID
        {
            get
            {
                return exchangeID;
            }

            set
            {
                exchangeID = value;
            }
        }

        public string InstrumentID
        {
            get
            {
                return instrumentID;
            }

            set
            {
                instrumentID = value;
            }
        }

        public double OrderVolume
        {
            get
            {
                return orderVolume;
            }

            set
            {
                orderVolume = value;
            }
        }

        public char ExerciseType
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get
            {
                return exerciseType;
            }

            [param: MarshalAs(UnmanagedType.U2)]
            set
            {
                exerciseType = value;
            }
        }

        public char HedgeType
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get
            {
                return hedgeType;
            }

            [param: MarshalAs(UnmanagedType.U2)]
            set
            {
                hedgeType = value;
            }
        }

        public char OrderStatus
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get
            {
                return orderStatus;
            }

            [param: MarshalAs(UnmanagedType.U2)]
            set
            {
                orderStatus = value;
            }
        }

        public int InsertTime
        {
            get
            {
                return insertTime;
            }

            set
            {
                insertTime = value;
            }
        }
    }

    /// <summary>
    /// Holds five fields, ExchangeID, ExerciseOrderSysID, ExerciseRef, SessionID and
    /// ExecOrderActionRef, and requires none of them.
    /// </summary>
    public class CSHSReqExerciseOrderActionField
    {
        private string exchangeID;
        private string exerciseOrderSysID;
        private string exerciseRef;
        private int sessionID;
        /// <summary>
        /// Named ExecOrderActionRef rather than OrderActionRef, as the order-action classes use.
        /// Code that copies by property name will not map one onto the other.
        /// </summary>
        private string execOrderActionRef;
        public string ExchangeID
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

        public string ExerciseOrderSysID
        {
            get
            {
                return exerciseOrderSysID;
            }

            set
            {
                exerciseOrderSysID = value;
            }
        }

        public string ExerciseRef
        {
            get
            {
                return exerciseRef;
            }

            set
            {
                exerciseRef = value;
            }
        }

        public int SessionID
        {
            get
            {
                return sessionID;
            }

            set
            {
                sessionID = value;
            }
        }

        public string ExecOrderActionRef
        {
            get
            {
                return execOrderActionRef;
            }

            set
            {
                execOrderActionRef = value;
            }
        }
    }

    /// <summary>
    /// Repeats all five CSHSReqExerciseOrderActionField properties and adds AccountID and
    /// OrderStatus. Unlike CSHSRspOrderActionField, it has no InsertTime.
    /// </summary>
    public class CSHSRspExerciseOrderActionField
    {
        private string accountID;
        private string exchangeID;
        private string exerciseOrderSysID;
        private string exerciseRef;
        private int sessionID;
        private char orderStatus;
        private string execOrderActionRef;
        public string AccountID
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

        public string ExchangeID
        {
            get
            {
                return exchangeID;
            }

            set
            {
                exchangeID = value;
            }
        }

        public string ExerciseOrderSysID
        {
            get
            {
                return exerciseOrderSysID;
            }

            set
            {
                exerciseOrderSysID = value;
            }
        }

        public string ExerciseRef
        {
            get
            {
                return exerciseRef;
            }

            set
            {
                exerciseRef = value;
            }
        }

        public int SessionID
        {
            get
            {
                return sessionID;
            }

            set
            {
                sessionID = value;
            }
        }

        public char OrderStatus
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get
            {
                return orderStatus;
            }

            [param: MarshalAs(UnmanagedType.U2)]
            set
            {
                orderStatus = value;
            }
        }

        public string ExecOrderActionRef
        {
            get
            {
                return execOrderActionRef;
            }

            set
            {
                execOrderActionRef = value;
            }
        }
    }

    /// <summary>
    /// Holds four fields: two strings, a char LockType and a double OrderVolume. It has no
    /// InstrumentID property and uses UnderlyingInstrID instead.
    /// </summary>
    public class CSHSReqLockInsertField
    {
        private string exchangeID;
        /// <summary>
        /// The only instrument field in this class; CSHSRspLockInsertField repeats it under the
        /// same name.
        /// </summary>
        private string underlyingInstrID;
        private char lockType;
        private double orderVolume;
        public string ExchangeID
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

        public string UnderlyingInstrID
        {
            get
            {
                return underlyingInstrID;
            }

            set
            {
                underlyingInstrID = value;
            }
        }

        /// <summary>
        /// Stored as one char with no allowed set; an unset lock type reads '\0'.
        /// </summary>
        public char LockType
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get
            {
                return lockType;
            }

            [param: MarshalAs(UnmanagedType.U2)]
            set
            {
                lockType = value;
            }
        }

        public double OrderVolume
        {
            get
            {
                return orderVolume;
            }

            set
            {
                orderVolume = value;
            }
        }
    }

    /// <summary>
    /// Repeats all four CSHSReqLockInsertField properties and adds AccountID, LockOrderSysID,
    /// UnderlyingAccountID, OrderStatus and InsertTime, nine fields in total.
    /// </summary>
    public class CSHSRspLockInsertField
    {
        private string accountID;
        private string lockOrderSysID;
        private string exchangeID;
        private string underlyingInstrID;
        private char lockType;
        private double orderVolume;
        /// <summary>
        /// A separate string from accountID, and nothing requires the two to match.
        /// </summary>
        private string underlyingAccountID;
        private char orderStatus;
        private int insertTime;
        public string AccountID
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

        public string LockOrderSysID
        {
            get
            {
                return lockOrderSysID;
            }

            set
            {
                lockOrderSysID = value;
            }
        }

        public string ExchangeID
        {
            get
            {
                return exchangeID;
            }

            set
            {
                exchangeID = value;
            }
        }

        public string UnderlyingInstrID
        {
            get
            {
                return underlyingInstrID;
            }

            set
            {
                underlyingInstrID = value;
            }
        }

        public char LockType
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get
            {
                return lockType;
            }

            [param: MarshalAs(UnmanagedType.U2)]
            set
            {
                lockType = value;
            }
        }

        public double OrderVolume
        {
            get
            {
                return orderVolume;
            }

            set
            {
                orderVolume = value;
            }
        }

        public string UnderlyingAccountID
        {
            get
            {
                return underlyingAccountID;
            }

            set
            {
                underlyingAccountID = value;
            }
        }

        public char OrderStatus
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get
            {
                return orderStatus;
            }

            [param: MarshalAs(UnmanagedType.U2)]
            set
            {
                orderStatus = value;
            }
        }

        public int InsertTime
        {
            get
            {
                return insertTime;
            }

            set
            {
                insertTime = value;
            }
        }
    }

    /// <summary>
    /// Holds only two strings, ExchangeID and InstrumentID, with no price, volume or char flag, so
    /// these two setters are the only values an instance can carry.
    /// </summary>
    public class CSHSReqForQuoteInsertField
    {
        private string exchangeID;
        private string instrumentID;
        public string ExchangeID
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

        public string InstrumentID
        {
            get
            {
                return instrumentID;
            }

            set
            {
                instrumentID = value;
            }
        }
    }

    /// <summary>
    /// Repeats both request strings and adds AccountID and an OrderStatus char, four fields in
    /// total, with no system ID or insert time.
    /// </summary>
    public class CSHSRspForQuoteInsertField
    {
        private string accountID;
        private string exchangeID;
        private string instrumentID;
        private char orderStatus;
        public string AccountID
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

        public string ExchangeID
        {
            get
            {
                return exchangeID;
            }

            set
            {
                exchangeID = value;
            }
        }

        public string InstrumentID
        {
            get
            {
                return instrumentID;
            }

            set
            {
                instrumentID = value;
            }
        }

        public char OrderStatus
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get
            {
                return orderStatus;
            }

            [param: MarshalAs(UnmanagedType.U2)]
            set
            {
                orderStatus = value;
            }
        }
    }

    /// <summary>
    /// Holds eight fields: four strings, three chars and one double volume. CombDirection and
    /// Direction are separate chars, so setting one does not change the other.
    /// </summary>
    public class CSHSReqCombActionInsertField
    {
        private string exchangeID;
        private string instrumentID;
        private string combStrategyID;
        /// <summary>
        /// combPositionID and combStrategyID are independent strings. The class neither derives one
        /// from the other nor checks that both are set.
        /// </summary>
        private string combPositionID;
        private char combDirection;
        /// <summary>
        /// A double here as in the other request classes, and it stays 0.0 when unset.
        /// </summary>
        private double orderVolume;
        private char hedgeType;
        private char direction;
        public string ExchangeID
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

        public string InstrumentID
        {
            get
            {
                return instrumentID;
            }

            set
            {
                instrumentID = value;
            }
        }

        public string CombStrategyID
        {
            get
            {
                return combStrategyID;
            }

            set
            {
                combStrategyID = value;
            }
        }

        public string CombPositionID
        {
            get
            {
                return combPositionID;
            }

            set
            {
                combPositionID = value;
            }
        }

        public char CombDirection
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get
            {
                return combDirection;
            }

            [param: MarshalAs(UnmanagedType.U2)]
            set
            {
                combDirection = value;
            }
        }

        public double OrderVolume
        {
            get
            {
                return orderVolume;
            }

            set
            {
                orderVolume = value;
            }
        }

        public char HedgeType
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get
            {
                return hedgeType;
            }

            [param: MarshalAs(UnmanagedType.U2)]
            set
            {
                hedgeType = value;
            }
        }

        /// <summary>
        /// Independent of CombDirection. Declaration order has no effect outside the class, because
        /// callers reach the private fields only through these properties.
        /// </summary>
        public char Direction
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get
            {
                return direction;
            }

            [param: MarshalAs(UnmanagedType.U2)]
            set
            {
                direction = value;
            }
        }
    }
}
