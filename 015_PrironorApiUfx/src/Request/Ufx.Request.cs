/*
 * Builds the parameter rows for ten numbered service calls. Each class implements IApiReq, holds
 * plain settable request values and returns a fixed FunctionID. In InitParams it declares named,
 * typed columns on the IT2Packer it is given, then appends one value per column in the same order.
 * A caller creates a request, sets its properties and then calls InitParams, which reads the
 * properties at that moment, so they must be set first. The password never goes out as text: each
 * class's Pwd getter passes Password through Tool.PwdString2Byte and Crypto.EncodeExCSharp, and
 * InitParams sends that byte array in a TYPE_RAW column. The classes keep no static state, so
 * instances do not affect one another.
 */
using System;

using Prironor.Log;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Request;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// Request for function 339854. It carries a user token, the operator's branch, entrust way and
    /// station, the client and fund account, a password, a single query date and a money type. Each
    /// of these reaches the packer, the password in its converted Pwd form.
    /// </summary>
    public class Req339854 : IApiReq
    {
        /// <summary>
        /// Required by IApiReq. It defaults to 0 and is not part of this request's packed row, so
        /// setting it changes nothing that InitParams sends.
        /// </summary>
        public int RequestID
        {
            get;
            set;
        }

        /// <summary>
        /// Null until assigned. InitParams hands the current reference straight to the packer as
        /// the first value, null included, with no check here.
        /// </summary>
        string userToken;
        public string UserToken
        {
            get
            {
                return this.userToken;
            }
            set
            {
                this.userToken = value;
            }
        }
        Int32 opBranchNo;
        public Int32 OpBranchNo
        {
            get
            {
                return this.opBranchNo;
            }
            set
            {
                this.opBranchNo = value;
            }
        }
        /// <summary>
        /// A Char that is never set holds '\0', and that character is what the op_entrust_way
        /// column receives.
        /// </summary>
        Char opEntrustWay;
        public Char OpEntrustWay
        {
            get
            {
                return this.opEntrustWay;
            }
            set
            {
                this.opEntrustWay = value;
            }
        }
        string opStation;
        public string OpStation
        {
            get
            {
                return this.opStation;
            }
            set
            {
                this.opStation = value;
            }
        }
        Int32 branchNo;
        public Int32 BranchNo
        {
            get
            {
                return this.branchNo;
            }
            set
            {
                this.branchNo = value;
            }
        }
        string clientId;
        public string ClientId
        {
            get
            {
                return this.clientId;
            }
            set
            {
                this.clientId = value;
            }
        }
        string fundAccount;
        public string FundAccount
        {
            get
            {
                return this.fundAccount;
            }
            set
            {
                this.fundAccount = value;
            }
        }
        string password;
        public string Password
        {
            get
            {
                return this.password;
            }
            set
            {
                this.password = value;
            }
        }
        /// <summary>
        /// An Int32 sent as it is to the query_date column. It is 0 when unset, and this class
        /// applies no range or format check to it.
        /// </summary>
        Int32 queryDate;
        public Int32 QueryDate
        {
            get
            {
                return this.queryDate;
            }
            set
            {
                this.queryDate = value;
            }
        }
        string moneyType;
        public string MoneyType
        {
            get
            {
                return this.moneyType;
            }
            set
            {
                this.moneyType = value;
            }
        }

        /// <summary>
        /// Computed on every read and never cached. Password goes through Tool.PwdString2Byte, that
        /// result goes through Crypto.EncodeExCSharp, and the returned byte array is what fills the
        /// password column. Changing Password after a read affects only later reads. InitParams
        /// reads Pwd exactly once per call.
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password));
            }
        }

        /// <summary>
        /// Leaves every backing field at its default: null strings, 0 integers and '\0' characters.
        /// Any value the service needs has to be assigned through the properties before InitParams
        /// runs.
        /// </summary>
        public Req339854()
        {

        }

        /// <summary>
        /// A constant that does not depend on any property. Every instance of this class reports
        /// the same function number.
        /// </summary>
        public int FunctionID
        {
            get
            {
                return 339854;
            }
        }

        /// <summary>
        /// Works in two phases: first the ten column declarations, then the ten values. AddValue
        /// takes no column name, so the packer can only pair each value with the column at the same
        /// position. Adding or moving a column therefore means adding or moving its AddValue call
        /// at the same index.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
    	{
            // This declaration order fixes the row layout for function 339854. Here user_token
            // comes first, ahead of the operator fields.
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("client_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Declared TYPE_RAW because it receives the byte array from Pwd, not the Password
            // string.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("query_date", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("money_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // Ten values in column order. UserToken is first and MoneyType tenth, so position n of
            // this list feeds column n above.
            packer.AddValue(this.UserToken);
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.ClientId);
            packer.AddValue(this.FundAccount);
            // This read of Pwd runs the password conversion once for this call. The bytes land in
            // the eighth column, password.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.QueryDate);
            packer.AddValue(this.MoneyType);

        }
    }

    /// <summary>
    /// Request for function 339856, the widest row here at seventeen columns. It covers operator
    /// context, client and fund account, password and password type, user token, a begin and end
    /// date, futures exchange, account and code filters, a sort direction, a request count and a
    /// position string.
    /// </summary>
    public class Req339856 : IApiReq
    {
        /// <summary>
        /// An IApiReq member that this class's InitParams leaves out of the row. It defaults to 0.
        /// </summary>
        public int RequestID
        {
            get;
            set;
        }

        Int32 opBranchNo;
        public Int32 OpBranchNo
        {
            get
            {
                return this.opBranchNo;
            }
            set
            {
                this.opBranchNo = value;
            }
        }
        Char opEntrustWay;
        public Char OpEntrustWay
        {
            get
            {
                return this.opEntrustWay;
            }
            set
            {
                this.opEntrustWay = value;
            }
        }
        string opStation;
        public string OpStation
        {
            get
            {
                return this.opStation;
            }
            set
            {
                this.opStation = value;
            }
        }
        Int32 branchNo;
        public Int32 BranchNo
        {
            get
            {
                return this.branchNo;
            }
            set
            {
                this.branchNo = value;
            }
        }
        string clientId;
        public string ClientId
        {
            get
            {
                return this.clientId;
            }
            set
            {
                this.clientId = value;
            }
        }
        string fundAccount;
        public string FundAccount
        {
            get
            {
                return this.fundAccount;
            }
            set
            {
                this.fundAccount = value;
            }
        }
        string password;
        public string Password
        {
            get
            {
                return this.password;
            }
            set
            {
                this.password = value;
            }
        }
        /// <summary>
        /// Sent in its own TYPE_CHAR column, directly after the password bytes. It is '\0' if never
        /// set.
        /// </summary>
        Char passwordType;
        public Char PasswordType
        {
            get
            {
                return this.passwordType;
            }
            set
            {
                this.passwordType = value;
            }
        }
        string userToken;
        public string UserToken
        {
            get
            {
                return this.userToken;
            }
            set
            {
                this.userToken = value;
            }
        }
        /// <summary>
        /// BeginDate and EndDate are plain Int32 values sent as they are. Nothing here compares
        /// them, so keeping their order consistent is up to the caller.
        /// </summary>
        Int32 beginDate;
        public Int32 BeginDate
        {
            get
            {
                return this.beginDate;
            }
            set
            {
                this.beginDate = value;
            }
        }
        Int32 endDate;
        public Int32 EndDate
        {
            get
            {
                return this.endDate;
            }
            set
            {
                this.endDate = value;
            }
        }
        string futuExchType;
        public string FutuExchType
        {
            get
            {
                return this.futuExchType;
            }
            set
            {
                this.futuExchType = value;
            }
        }
        string futuresAccount;
        public string FuturesAccount
        {
            get
            {
                return this.futuresAccount;
            }
            set
            {
                this.futuresAccount = value;
            }
        }
        string futuCode;
        public string FutuCode
        {
            get
            {
                return this.futuCode;
            }
            set
            {
                this.futuCode = value;
            }
        }
        /// <summary>
        /// A single character packed into sort_direction, fifteenth in the row. It defaults to
        /// '\0'.
        /// </summary>
        Char sortDirection;
        public Char SortDirection
        {
            get
            {
                return this.sortDirection;
            }
            set
            {
                this.sortDirection = value;
            }
        }
        /// <summary>
        /// Packed as the sixteenth value into request_num. It is 0 if never set, and no bounds are
        /// applied here.
        /// </summary>
        Int32 requestNum;
        public Int32 RequestNum
        {
            get
            {
                return this.requestNum;
            }
            set
            {
                this.requestNum = value;
            }
        }
        /// <summary>
        /// The final column of the row. It is null when unset and is passed through unchanged.
        /// </summary>
        string positionStr;
        public string PositionStr
        {
            get
            {
                return this.positionStr;
            }
            set
            {
                this.positionStr = value;
            }
        }

        /// <summary>
        /// Same derivation as the other requests: Password through Tool.PwdString2Byte, then
        /// Crypto.EncodeExCSharp. A new result is produced on each read.
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password));
            }
        }

        public Req339856()
        {

        }

        /// <summary>
        /// The fixed function number for this request type. It is independent of every property.
        /// </summary>
        public int FunctionID
        {
            get
            {
                return 339856;
            }
        }

        /// <summary>
        /// Declares seventeen columns, then appends seventeen values in matching order. Here
        /// user_token is the ninth column, after password_type, whereas Req339854 puts it first.
        /// Layouts are defined per function and cannot be copied between classes.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
    	{
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("client_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("begin_date", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("end_date", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("futu_exch_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futures_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("sort_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // Trace of the pairing: the first four values fill op_branch_no, op_entrust_way,
            // op_station and branch_no. Pwd is seventh and PasswordType eighth, matching the
            // password and password_type declarations.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.ClientId);
            packer.AddValue(this.FundAccount);
            packer.AddValue(this.Pwd);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.BeginDate);
            packer.AddValue(this.EndDate);
            packer.AddValue(this.FutuExchType);
            packer.AddValue(this.FuturesAccount);
            packer.AddValue(this.FutuCode);
            packer.AddValue(this.SortDirection);
            packer.AddValue(this.RequestNum);
            packer.AddValue(this.PositionStr);

        }
    }

    /// <summary>
    /// Request for function 360412. It packs thirteen columns: user token, operator context,
    /// branch, an account column, the password, a hold date, an exchange column, futures code,
    /// product type, request count and position string.
    /// </summary>
    public class Req360412 : IApiReq
    {
        /// <summary>
        /// Part of IApiReq. It is not packed by this request's InitParams.
        /// </summary>
        public int RequestID
        {
            get;
            set;
        }

        Int32 opBranchNo;
        public Int32 OpBranchNo
        {
            get
            {
                return this.opBranchNo;
            }
            set
            {
                this.opBranchNo = value;
            }
        }
        Char opEntrustWay;
        public Char OpEntrustWay
        {
            get
            {
                return this.opEntrustWay;
            }
            set
            {
                this.opEntrustWay = value;
            }
        }
        string opStation;
        public string OpStation
        {
            get
            {
                return this.opStation;
            }
            set
            {
                this.opStation = value;
            }
        }
        Int32 branchNo;
        public Int32 BranchNo
        {
            get
            {
                return this.branchNo;
            }
            set
            {
                this.branchNo = value;
            }
        }
        string operatorNo;
        public string OperatorNo
        {
            get
            {
                return this.operatorNo;
            }
            set
            {
                this.operatorNo = value;
            }
        }
        string password;
        public string Password
        {
            get
            {
                return this.password;
            }
            set
            {
                this.password = value;
            }
        }
        string userToken;
        public string UserToken
        {
            get
            {
                return this.userToken;
            }
            set
            {
                this.userToken = value;
            }
        }
        string ptinvestAccount;
        public string PtinvestAccount
        {
            get
            {
                return this.ptinvestAccount;
            }
            set
            {
                this.ptinvestAccount = value;
            }
        }
        string tradeUnit;
        public string TradeUnit
        {
            get
            {
                return this.tradeUnit;
            }
            set
            {
                this.tradeUnit = value;
            }
        }
        string futuCode;
        public string FutuCode
        {
            get
            {
                return this.futuCode;
            }
            set
            {
                this.futuCode = value;
            }
        }
        string exchangeType;
        public string ExchangeType
        {
            get
            {
                return this.exchangeType;
            }
            set
            {
                this.exchangeType = value;
            }
        }
        Int32 requestNum;
        public Int32 RequestNum
        {
            get
            {
                return this.requestNum;
            }
            set
            {
                this.requestNum = value;
            }
        }
        string positionStr;
        public string PositionStr
        {
            get
            {
                return this.positionStr;
            }
            set
            {
                this.positionStr = value;
            }
        }
        /// <summary>
        /// An Int32 sent to hold_date, eighth in the row. It is 0 when unset.
        /// </summary>
        Int32 holdDate;
        public Int32 HoldDate
        {
            get
            {
                return this.holdDate;
            }
            set
            {
                this.holdDate = value;
            }
        }
        /// <summary>
        /// A Char sent to futu_product_type. It holds '\0' unless assigned.
        /// </summary>
        Char futuProductType;
        public Char FutuProductType
        {
            get
            {
                return this.futuProductType;
            }
            set
            {
                this.futuProductType = value;
            }
        }

        /// <summary>
        /// Freshly derived on each read from Password, by the same two conversion calls used
        /// throughout this code.
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password));
            }
        }

        public Req360412()
        {

        }

        /// <summary>
        /// The function number 360412. It never varies per instance.
        /// </summary>
        public int FunctionID
        {
            get
            {
                return 360412;
            }
        }

        /// <summary>
        /// Thirteen columns and thirteen values. As in Req339854, user_token leads this row, and
        /// the operator fields follow.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
    	{
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // TYPE_RAW, because the seventh value below is the Pwd byte array.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("hold_date", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("futu_exch_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_product_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // Values follow column order. For example, Pwd is the seventh value and password is
            // the seventh declared column, and RequestNum and PositionStr close the row as the
            // twelfth and thirteenth.
            packer.AddValue(this.UserToken);
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.TradeUnit);
            packer.AddValue(this.Pwd);
            packer.AddValue(this.HoldDate);
            packer.AddValue(this.ExchangeType);
            packer.AddValue(this.FutuCode);
            packer.AddValue(this.FutuProductType);
            packer.AddValue(this.RequestNum);
            packer.AddValue(this.PositionStr);

        }
    }

    /// <summary>
    /// Request for function 362000. It has eleven columns: operator context, input_content and
    /// account_content, password type, the password, and three auth values for key, bound station
    /// and product type.
    /// </summary>
    public class Req362000 : IApiReq
    {
        /// <summary>
        /// Required by IApiReq. It defaults to 0 and is not in this row.
        /// </summary>
        public int RequestID
        {
            get;
            set;
        }

        Int32 opBranchNo;
        public Int32 OpBranchNo
        {
            get
            {
                return this.opBranchNo;
            }
            set
            {
                this.opBranchNo = value;
            }
        }
        Char opEntrustWay;
        public Char OpEntrustWay
        {
            get
            {
                return this.opEntrustWay;
            }
            set
            {
                this.opEntrustWay = value;
            }
        }
        string opStation;
        public string OpStation
        {
            get
            {
                return this.opStation;
            }
            set
            {
                this.opStation = value;
            }
        }
        Int32 branchNo;
        public Int32 BranchNo
        {
            get
            {
                return this.branchNo;
            }
            set
            {
                this.branchNo = value;
            }
        }
        /// <summary>
        /// A Char sent as the fifth column, input_content. It is '\0' when unset.
        /// </summary>
        Char inputContent;
        public Char InputContent
        {
            get
            {
                return this.inputContent;
            }
            set
            {
                this.inputContent = value;
            }
        }
        Char passwordType;
        public Char PasswordType
        {
            get
            {
                return this.passwordType;
            }
            set
            {
                this.passwordType = value;
            }
        }
        /// <summary>
        /// A string packed into auth_key, ninth in the row. It is null unless set.
        /// </summary>
        string authKey;
        public string AuthKey
        {
            get
            {
                return this.authKey;
            }
            set
            {
                this.authKey = value;
            }
        }
        string authBindStation;
        public string AuthBindStation
        {
            get
            {
                return this.authBindStation;
            }
            set
            {
                this.authBindStation = value;
            }
        }
        /// <summary>
        /// The last value in the row, packed as a Char into auth_product_type.
        /// </summary>
        Char authProductType;
        public Char AuthProductType
        {
            get
            {
                return this.authProductType;
            }
            set
            {
                this.authProductType = value;
            }
        }
        /// <summary>
        /// Declared among the properties after the auth values, yet packed sixth, right after
        /// InputContent. Property order in the class has no effect on the row; only the AddValue
        /// sequence does.
        /// </summary>
        string accountContent;
        public string AccountContent
        {
            get
            {
                return this.accountContent;
            }
            set
            {
                this.accountContent = value;
            }
        }
        string password;
        public string Password
        {
            get
            {
                return this.password;
            }
            set
            {
                this.password = value;
            }
        }

        /// <summary>
        /// Derived on every read: Password through Tool.PwdString2Byte, then Crypto.EncodeExCSharp.
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password));
            }
        }

        public Req362000()
        {

        }

        /// <summary>
        /// The fixed function number for this request.
        /// </summary>
        public int FunctionID
        {
            get
            {
                return 362000;
            }
        }

        /// <summary>
        /// Declares eleven columns, then appends eleven values whose positions must match them.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
    	{
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            // input_content and account_content sit together as columns five and six, ahead of
            // password_type and password.
            packer.AddField("input_content", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("account_content", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("auth_key", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("auth_bind_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("auth_product_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);

            // Eleven values. AccountContent is sixth to match account_content, Pwd eighth to match
            // password, and the three auth values fill columns nine to eleven.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.InputContent);
            packer.AddValue(this.AccountContent);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.Pwd);
            packer.AddValue(this.AuthKey);
            packer.AddValue(this.AuthBindStation);
            packer.AddValue(this.AuthProductType);

        }
    }

    /// <summary>
    /// Request for function 362002. Its short row has eight columns: operator context and branch,
    /// an operator number, password type, the password and the user token.
    /// </summary>
    public class Req362002 : IApiReq
    {
        /// <summary>
        /// An IApiReq member that is left out of this row.
        /// </summary>
        public int RequestID
        {
            get;
            set;
        }

        Int32 opBranchNo;
        public Int32 OpBranchNo
        {
            get
            {
                return this.opBranchNo;
            }
            set
            {
                this.opBranchNo = value;
            }
        }
        Char opEntrustWay;
        public Char OpEntrustWay
        {
            get
            {
                return this.opEntrustWay;
            }
            set
            {
                this.opEntrustWay = value;
            }
        }
        string opStation;
        public string OpStation
        {
            get
            {
                return this.opStation;
            }
            set
            {
                this.opStation = value;
            }
        }
        Int32 branchNo;
        public Int32 BranchNo
        {
            get
            {
                return this.branchNo;
            }
            set
            {
                this.branchNo = value;
            }
        }
        string operatorNo;
        public string OperatorNo
        {
            get
            {
                return this.operatorNo;
            }
            set
            {
                this.operatorNo = value;
            }
        }
        /// <summary>
        /// A Char packed sixth, just before the password bytes.
        /// </summary>
        Char passwordType;
        public Char PasswordType
        {
            get
            {
                return this.passwordType;
            }
            set
            {
                this.passwordType = value;
            }
        }
        string password;
        public string Password
        {
            get
            {
                return this.password;
            }
            set
            {
                this.password = value;
            }
        }
        /// <summary>
        /// Packed last, into user_token. It is null when unset.
        /// </summary>
        string userToken;
        public string UserToken
        {
            get
            {
                return this.userToken;
            }
            set
            {
                this.userToken = value;
            }
        }

        /// <summary>
        /// Recomputed on each read from Password through the same two conversion calls.
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password));
            }
        }

        public Req362002()
        {

        }

        /// <summary>
        /// Returns the function number 362002 regardless of state.
        /// </summary>
        public int FunctionID
        {
            get
            {
                return 362002;
            }
        }

        /// <summary>
        /// Declares eight columns and appends eight values in the same order.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
    	{
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // PasswordType is the sixth value and Pwd the seventh, so here the type comes before
            // the password. Req339856 uses the reverse order, and each class has to keep its own.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.OperatorNo);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.Pwd);
            packer.AddValue(this.UserToken);

        }
    }

    /// <summary>
    /// Request for function 362015. It has nine columns: operator context, operator number, the
    /// password, user token, branch, password type and trade unit.
    /// </summary>
    public class Req362015 : IApiReq
    {
        /// <summary>
        /// Required by IApiReq. It defaults to 0 and is not packed here.
        /// </summary>
        public int RequestID
        {
            get;
            set;
        }

        Int32 opBranchNo;
        public Int32 OpBranchNo
        {
            get
            {
                return this.opBranchNo;
            }
            set
            {
                this.opBranchNo = value;
            }
        }
        Char opEntrustWay;
        public Char OpEntrustWay
        {
            get
            {
                return this.opEntrustWay;
            }
            set
            {
                this.opEntrustWay = value;
            }
        }
        string opStation;
        public string OpStation
        {
            get
            {
                return this.opStation;
            }
            set
            {
                this.opStation = value;
            }
        }
        Int32 branchNo;
        public Int32 BranchNo
        {
            get
            {
                return this.branchNo;
            }
            set
            {
                this.branchNo = value;
            }
        }
        /// <summary>
        /// A string sent to operator_no, the fourth column.
        /// </summary>
        string operatorNo;
        public string OperatorNo
        {
            get
            {
                return this.operatorNo;
            }
            set
            {
                this.operatorNo = value;
            }
        }
        /// <summary>
        /// Packed as the ninth and last value, into trade_unit. It is null when unset.
        /// </summary>
        string tradeUnit;
        public string TradeUnit
        {
            get
            {
                return this.tradeUnit;
            }
            set
            {
                this.tradeUnit = value;
            }
        }
        /// <summary>
        /// A Char packed eighth, into password_type, after branch_no.
        /// </summary>
        Char passwordType;
        public Char PasswordType
        {
            get
            {
                return this.passwordType;
            }
            set
            {
                this.passwordType = value;
            }
        }
        string password;
        public string Password
        {
            get
            {
                return this.password;
            }
            set
            {
                this.password = value;
            }
        }
        string userToken;
        public string UserToken
        {
            get
            {
                return this.userToken;
            }
            set
            {
                this.userToken = value;
            }
        }

        /// <summary>
        /// Converted afresh from Password each time it is read.
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password));
            }
        }

        public Req362015()
        {

        }

        /// <summary>
        /// The fixed function number for this request type.
        /// </summary>
        public int FunctionID
        {
            get
            {
                return 362015;
            }
        }

        /// <summary>
        /// Nine columns, then nine values. Here branch_no is declared seventh, after user_token,
        /// instead of directly after op_station as in Req362002. The values below mirror that
        /// placement.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
    	{
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // Trace: OperatorNo is fourth, Pwd fifth, UserToken sixth, BranchNo seventh,
            // PasswordType eighth and TradeUnit ninth. Each matches the column at its index above.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.OperatorNo);
            packer.AddValue(this.Pwd);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.TradeUnit);

        }
    }

    /// <summary>
    /// Request for function 369800. It is the only request here whose row includes its RequestID,
    /// as the third column, request_id.
    /// </summary>
    public class Req369800 : IApiReq
    {
        /// <summary>
        /// Unlike in the other requests, this value is sent: InitParams packs it as request_id. Set
        /// it before the call, because it otherwise goes out as 0.
        /// </summary>
        public int RequestID
        {
            get;
            set;
        }

        Int32 opBranchNo;
        public Int32 OpBranchNo
        {
            get
            {
                return this.opBranchNo;
            }
            set
            {
                this.opBranchNo = value;
            }
        }
        Char opEntrustWay;
        public Char OpEntrustWay
        {
            get
            {
                return this.opEntrustWay;
            }
            set
            {
                this.opEntrustWay = value;
            }
        }

        string opStation;
        public string OpStation
        {
            get
            {
                return this.opStation;
            }
            set
            {
                this.opStation = value;
            }
        }

        Int32 branchNo;
        public Int32 BranchNo
        {
            get
            {
                return this.branchNo;
            }
            set
            {
                this.branchNo = value;
            }
        }

        /// <summary>
        /// A string packed sixth, into operator_no.
        /// </summary>
        string operatorNo;
        public string OperatorNo
        {
            get
            {
                return this.operatorNo;
            }
            set
            {
                this.operatorNo = value;
            }
        }

        string password;
        public string Password
        {
            get
            {
                return this.password;
            }
            set
            {
                this.password = value;
            }
        }

        /// <summary>
        /// A Char packed eighth, just after the password bytes.
        /// </summary>
        Char passwordType;
        public Char PasswordType
        {
            get
            {
                return this.passwordType;
            }
            set
            {
                this.passwordType = value;
            }
        }

        string userToken;
        public string UserToken
        {
            get
            {
                return this.userToken;
            }
            set
            {
                this.userToken = value;
            }
        }

        /// <summary>
        /// Derived per read from Password, by the same Tool and Crypto calls as the other classes.
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password));
            }
        }

        public Req369800()
        {

        }

        /// <summary>
        /// The fixed function number for this request.
        /// </summary>
        public int FunctionID
        {
            get
            {
                return 369800;
            }
        }

        /// <summary>
        /// Declares nine columns, then appends nine values in the same order.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
    	{
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // A TYPE_INT column placed between op_entrust_way and op_station. The third AddValue
            // below must stay RequestID for the pairing to hold.
            packer.AddField("request_id", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // Trace: OpBranchNo first, OpEntrustWay second, RequestID third, then OpStation,
            // BranchNo and OperatorNo. Pwd is seventh, PasswordType eighth and UserToken ninth.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.RequestID);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.OperatorNo);
            packer.AddValue(this.Pwd);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.UserToken);

        }
    }

    /// <summary>
    /// Request whose FunctionID is 6001000. Its row has eight columns: operator context and branch,
    /// input_content, operator_no, password type and the password, which is sent under op_password.
    /// </summary>
    public class Req6001000_wq : IApiReq
    {
        /// <summary>
        /// Part of IApiReq. It is not packed here.
        /// </summary>
        public int RequestID
        {
            get;
            set;
        }

        Int32 opBranchNo;
        public Int32 OpBranchNo
        {
            get
            {
                return this.opBranchNo;
            }
            set
            {
                this.opBranchNo = value;
            }
        }
        Char opEntrustWay;
        public Char OpEntrustWay
        {
            get
            {
                return this.opEntrustWay;
            }
            set
            {
                this.opEntrustWay = value;
            }
        }
        string opStation;
        public string OpStation
        {
            get
            {
                return this.opStation;
            }
            set
            {
                this.opStation = value;
            }
        }
        Int32 branchNo;
        public Int32 BranchNo
        {
            get
            {
                return this.branchNo;
            }
            set
            {
                this.branchNo = value;
            }
        }
        /// <summary>
        /// A Char packed fifth, into input_content. It is '\0' if never assigned.
        /// </summary>
        Char inputContent;
        public Char InputContent
        {
            get
            {
                return this.inputContent;
            }
            set
            {
                this.inputContent = value;
            }
        }
        /// <summary>
        /// A Char packed seventh, directly before the password bytes.
        /// </summary>
        Char passwordType;
        public Char PasswordType
        {
            get
            {
                return this.passwordType;
            }
            set
            {
                this.passwordType = value;
            }
        }
        string authKey;
        public string AuthKey
        {
            get
            {
                return this.authKey;
            }
            set
            {
                this.authKey = value;
            }
        }
        string authBindStation;
        public string AuthBindStation
        {
            get
            {
                return this.authBindStation;
            }
            set
            {
                this.authBindStation = value;
            }
        }
        Char authProductType;
        public Char AuthProductType
        {
            get
            {
                return this.authProductType;
            }
            set
            {
                this.authProductType = value;
            }
        }
        string systemName;
        public string SystemName
        {
            get
            {
                return this.systemName;
            }
            set
            {
                this.systemName = value;
            }
        }
        string contentType;
        public string ContentType
        {
            get
            {
                return this.contentType;
            }
            set
            {
                this.contentType = value;
            }
        }
        string assetProp;
        public string AssetProp
        {
            get
            {
                return this.assetProp;
            }
            set
            {
                this.assetProp = value;
            }
        }
        string accountContent;
        public string AccountContent
        {
            get
            {
                return this.accountContent;
            }
            set
            {
                this.accountContent = value;
            }
        }
        string password;
        public string Password
        {
            get
            {
                return this.password;
            }
            set
            {
                this.password = value;
            }
        }
        string serverKey;
        public string ServerKey
        {
            get
            {
                return this.serverKey;
            }
            set
            {
                this.serverKey = value;
            }
        }

        /// <summary>
        /// Computed from Password on every read by the same two conversion calls.
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password));
            }
        }

        public Req6001000_wq()
        {

        }

        /// <summary>
        /// Returns the integer 6001000. The suffix in the class name has no part in this value.
        /// </summary>
        public int FunctionID
        {
            get
            {
                return 6001000;
            }
        }

        /// <summary>
        /// Declares eight columns, then appends eight values that pair with them by position.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
    	{
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("input_content", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // The password bytes go under the column name op_password in this request, not under
            // password as in the other classes.
            packer.AddField("op_password", T2PackerFieldType.TYPE_RAW, 16000000, 4);

            // Eight values. Pwd is last, which pairs it with op_password, the last declared
            // column.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.InputContent);
            packer.AddValue(this.AccountContent);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.Pwd);

        }
    }

    /// <summary>
    /// Request for function 6411507. Its thirteen columns cover operator context, a ptinvest
    /// account, branch, trade unit, operator number, the password, user token, exchange type,
    /// futures code, request count and position string.
    /// </summary>
    public class Req6411507 : IApiReq
    {
        /// <summary>
        /// An IApiReq member that is not part of this row.
        /// </summary>
        public int RequestID
        {
            get;
            set;
        }

        string userToken;
        public string UserToken
        {
            get
            {
                return this.userToken;
            }
            set
            {
                this.userToken = value;
            }
        }
        Int32 opBranchNo;
        public Int32 OpBranchNo
        {
            get
            {
                return this.opBranchNo;
            }
            set
            {
                this.opBranchNo = value;
            }
        }
        Char opEntrustWay;
        public Char OpEntrustWay
        {
            get
            {
                return this.opEntrustWay;
            }
            set
            {
                this.opEntrustWay = value;
            }
        }
        string opStation;
        public string OpStation
        {
            get
            {
                return this.opStation;
            }
            set
            {
                this.opStation = value;
            }
        }
        /// <summary>
        /// Declared as int rather than Int32. The two names denote the same type in C#, so the
        /// packer receives the same kind of value as in the other classes.
        /// </summary>
        int branchNo;
        public int BranchNo
        {
            get
            {
                return this.branchNo;
            }
            set
            {
                this.branchNo = value;
            }
        }
        string password;
        public string Password
        {
            get
            {
                return this.password;
            }
            set
            {
                this.password = value;
            }
        }
        string operatorNo;
        public string OperatorNo
        {
            get
            {
                return this.operatorNo;
            }
            set
            {
                this.operatorNo = value;
            }
        }
        /// <summary>
        /// A string packed fourth, into ptinvest_account, ahead of branch_no.
        /// </summary>
        string ptinvestAccount;
        public string PtinvestAccount
        {
            get
            {
                return this.ptinvestAccount;
            }
            set
            {
                this.ptinvestAccount = value;
            }
        }
        string tradeUnit;
        public string TradeUnit
        {
            get
            {
                return this.tradeUnit;
            }
            set
            {
                this.tradeUnit = value;
            }
        }
        string exchangeType;
        public string ExchangeType
        {
            get
            {
                return this.exchangeType;
            }
            set
            {
                this.exchangeType = value;
            }
        }
        string futuCode;
        public string FutuCode
        {
            get
            {
                return this.futuCode;
            }
            set
            {
                this.futuCode = value;
            }
        }
        /// <summary>
        /// Also an int, packed twelfth into request_num. It is 0 when unset.
        /// </summary>
        int requestNum;
        public int RequestNum
        {
            get
            {
                return this.requestNum;
            }
            set
            {
                this.requestNum = value;
            }
        }
        /// <summary>
        /// The last value of the row. It is null unless assigned.
        /// </summary>
        string positionStr;
        public string PositionStr
        {
            get
            {
                return this.positionStr;
            }
            set
            {
                this.positionStr = value;
            }
        }
        string clientId;
        public string ClientId
        {
            get
            {
                return this.clientId;
            }
            set
            {
                this.clientId = value;
            }
        }
        string fundAccount;
        public string FundAccount
        {
            get
            {
                return this.fundAccount;
            }
            set
            {
                this.fundAccount = value;
            }
        }
        char hedgeType;
        public char HedgeType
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
        string futucodeType;
        public string FutucodeType
        {
            get
            {
                return this.futucodeType;
            }
            set
            {
                this.futucodeType = value;
            }
        }
        Char entrustBs;
        public Char EntrustBs
        {
            get
            {
                return this.entrustBs;
            }
            set
            {
                this.entrustBs = value;
            }
        }
        Char futuProductType;
        public Char FutuProductType
        {
            get
            {
                return this.futuProductType;
            }
            set
            {
                this.futuProductType = value;
            }
        }

        /// <summary>
        /// Recomputed from Password on every read.
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password));
            }
        }

        public Req6411507()
        {

        }

        /// <summary>
        /// The fixed function number for this request type.
        /// </summary>
        public int FunctionID
        {
            get
            {
                return 6411507;
            }
        }

        /// <summary>
        /// Thirteen columns, then thirteen values in the same sequence.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
    	{
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // In this layout ptinvest_account is the fourth column, so branch_no moves to fifth.
            packer.AddField("ptinvest_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // Trace: PtinvestAccount is fourth, BranchNo fifth, TradeUnit sixth, OperatorNo
            // seventh, Pwd eighth and UserToken ninth. ExchangeType, FutuCode, RequestNum and
            // PositionStr then fill columns ten to thirteen.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.PtinvestAccount);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.TradeUnit);
            packer.AddValue(this.OperatorNo);
            packer.AddValue(this.Pwd);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.ExchangeType);
            packer.AddValue(this.FutuCode);
            packer.AddValue(this.RequestNum);
            packer.AddValue(this.PositionStr);

        }
    }

    /// <summary>
    /// Request for function 6411508. Its eleven columns cover operator context and branch, operator
    /// number, the password, user token, futures code, exchange type, request count and position
    /// string.
    /// </summary>
    public class Req6411508 : IApiReq
    {
        /// <summary>
        /// Required by IApiReq. It is left out of this row.
        /// </summary>
        public int RequestID
        {
            get;
            set;
        }

        Int32 opBranchNo;
        public Int32 OpBranchNo
        {
            get
            {
                return this.opBranchNo;
            }
            set
            {
                this.opBranchNo = value;
            }
        }
        Char opEntrustWay;
        public Char OpEntrustWay
        {
            get
            {
                return this.opEntrustWay;
            }
            set
            {
                this.opEntrustWay = value;
            }
        }
        string opStation;
        public string OpStation
        {
            get
            {
                return this.opStation;
            }
            set
            {
                this.opStation = value;
            }
        }
        Int32 branchNo;
        public Int32 BranchNo
        {
            get
            {
                return this.branchNo;
            }
            set
            {
                this.branchNo = value;
            }
        }
        string operatorNo;
        public string OperatorNo
        {
            get
            {
                return this.operatorNo;
            }
            set
            {
                this.operatorNo = value;
            }
        }
        string password;
        public string Password
        {
            get
            {
                return this.password;
            }
            set
            {
                this.password = value;
            }
        }
        string userToken;
        public string UserToken
        {
            get
            {
                return this.userToken;
            }
            set
            {
                this.userToken = value;
            }
        }
        string ptinvestAccount;
        public string PtinvestAccount
        {
            get
            {
                return this.ptinvestAccount;
            }
            set
            {
                this.ptinvestAccount = value;
            }
        }
        string tradeUnit;
        public string TradeUnit
        {
            get
            {
                return this.tradeUnit;
            }
            set
            {
                this.tradeUnit = value;
            }
        }
        string futuCode;
        public string FutuCode
        {
            get
            {
                return this.futuCode;
            }
            set
            {
                this.futuCode = value;
            }
        }
        string exchangeType;
        public string ExchangeType
        {
            get
            {
                return this.exchangeType;
            }
            set
            {
                this.exchangeType = value;
            }
        }
        /// <summary>
        /// An Int32 packed tenth, into request_num. It is 0 if unset.
        /// </summary>
        Int32 requestNum;
        public Int32 RequestNum
        {
            get
            {
                return this.requestNum;
            }
            set
            {
                this.requestNum = value;
            }
        }
        /// <summary>
        /// Packed eleventh and last, into position_str.
        /// </summary>
        string positionStr;
        public string PositionStr
        {
            get
            {
                return this.positionStr;
            }
            set
            {
                this.positionStr = value;
            }
        }
        Int32 holdDate;
        public Int32 HoldDate
        {
            get
            {
                return this.holdDate;
            }
            set
            {
                this.holdDate = value;
            }
        }
        Char futuProductType;
        public Char FutuProductType
        {
            get
            {
                return this.futuProductType;
            }
            set
            {
                this.futuProductType = value;
            }
        }

        /// <summary>
        /// Derived afresh from Password each time it is read.
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password));
            }
        }

        public Req6411508()
        {

        }

        /// <summary>
        /// Returns the fixed function number 6411508.
        /// </summary>
        public int FunctionID
        {
            get
            {
                return 6411508;
            }
        }

        /// <summary>
        /// Declares eleven columns, then appends eleven values that pair with them by position.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
    	{
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Here futu_code comes before exchange_type, the reverse of Req6411507. The values
            // below keep the order used in this class.
            packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // Trace: Pwd is sixth and UserToken seventh, then FutuCode eighth and ExchangeType
            // ninth, with RequestNum and PositionStr closing the row.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.OperatorNo);
            packer.AddValue(this.Pwd);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.FutuCode);
            packer.AddValue(this.ExchangeType);
            packer.AddValue(this.RequestNum);
            packer.AddValue(this.PositionStr);

        }
    }
}
