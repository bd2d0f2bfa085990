/*
 * Builds the outgoing requests for six trading functions: exercise or abandonment applications,
 * option orders, combination strategy orders, cancellations, quote requests or split orders, and
 * two-sided quotes. Each request is one class implementing IApiReq. Callers fill its public
 * properties, then pass an IT2Packer to InitParams. InitParams first declares the request's named,
 * typed columns and then appends one value per column in the same order. FunctionID returns a
 * fixed function number equal to the digits in the class name. Each class sends the trading
 * password only as the encrypted bytes of its computed Pwd property, never as the plain Password
 * string.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>	
    /// 委托交易(申请行权/弃权)
    /// </summary>
    public class Req338206 : IApiReq
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// 操作员代码  [用户登录]时返回的当前操作员编码 
        public char OpEntrustWay { get; set; }

        /// 站点地址     [用户登录]时返回的当前操作站点
        public string OpStation { get; set; }

        /// 营业部代码 [用户登录]时返回的当前操作营业部
        public int BranchNo { get; set; }

        /// 资产账户 [用户登录]时返回的当前资产账户
        public string ClientId { get; set; }

        /// 资金账户[用户登录]时返回的当前资金账号
        public string FundAccount { get; set; }

        /// 交易密码
        public string Password { get; set; }

        /// 密码[加密发送] private,hide 加密后的密码
        public byte[] Pwd { get { return Crypto.EncodeExCSharp(Prironor.Api.Ufx.Extend.Tool.PwdString2Byte(Password)); } }

        /// 用户令牌 [用户登录]时返回的令牌
        public string UserToken { get; set; }

        /// 期货账户   [查询期货账户]功能141136的期货账户 
        public string FuturesAccount { get; set; }

        /// 期货代码  [期权合约查询]功能338201的合约代码
        public string FutuCode { get; set; }

        /// 申请标志 0--行权；1--弃权
        public char ApplyFlag { get; set; }

        /// 申请数量 
        public int ApplyAmount { get; set; }

        /// 行权编号 [期权资产查询]功能338210返回的 行权编号
        public int ExerciseNo { get; set; }

        /// 申报方式
        public string EntrustOccasion { get; set; }

        /// 申报席位
        public int SessionNo { get; set; }

        /// 行权合同号
        public string ExerciseReference { get; set; }

        /// 期货交易所 [期权合约查询]功能338201的交易所
        public string FutuExchType { get; set; }

        /// 确认编号 第一次委托时不需要传入；交易所需要确认时，通过第一次委托返回确认编号再次委托时需要传入
        public string ConfirmId { get; set; }

        /// <summary>
        /// Packed last, as the char column exec_report_type. If it is never assigned, it holds the
        /// C# default for char, '\0', and that value is appended.
        /// </summary>
        public char ExecReportType { get; set; }

        /// <summary>
        /// The constant 338206 is separate from RequestID. RequestID is a settable per-call number
        /// that InitParams does not write into the packer.
        /// </summary>
        public int FunctionID
        {
            get { return 338206; }
        }

        /// <summary>
        /// Fills the packer in two phases: every AddField call first, then every AddValue call. The
        /// value calls mirror the field list one to one and in the same order, eighteen of each
        /// here. A new parameter therefore has to go in at the same position in both lists, or
        /// every later value would sit opposite a different column name.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Every column in this file passes the same width and scale arguments, and only the
            // name and the T2PackerFieldType vary. Each type matches the C# type of the value
            // appended at that position: char for TYPE_CHAR, int for TYPE_INT, string for
            // TYPE_STRING, byte[] for TYPE_RAW and double for TYPE_DOUBLE.
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("client_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // The password column is TYPE_RAW because the value appended for it is the byte array
            // from Pwd, not the Password text.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futures_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("apply_flag", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("apply_amount", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("exercise_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("entrust_occasion", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("session_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("exercise_reference", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_exch_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("confirm_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("exec_report_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);


            // Values follow in the exact order of the columns declared above. OpEntrustWay goes
            // under op_entrust_way, OpStation under op_station, and so on down to ExecReportType.
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(ClientId);
            packer.AddValue(FundAccount);
            // Reading Pwd runs PwdString2Byte and EncodeExCSharp on Password at this moment.
            // Password must therefore be set before InitParams is called, and a later change to
            // Password does not alter the array already handed to the packer.
            packer.AddValue(Pwd);
            packer.AddValue(UserToken);
            packer.AddValue(FuturesAccount);
            packer.AddValue(FutuCode);
            // ApplyFlag and ApplyAmount go out as adjacent columns, a char then an int. An unset
            // ApplyAmount is sent as 0, the int default.
            packer.AddValue(ApplyFlag);
            packer.AddValue(ApplyAmount);
            packer.AddValue(ExerciseNo);
            packer.AddValue(EntrustOccasion);
            packer.AddValue(SessionNo);
            packer.AddValue(ExerciseReference);
            packer.AddValue(FutuExchType);
            // AddValue is called for confirm_id whatever ConfirmId holds, including null when it
            // was never assigned, and the column is declared either way. A first submission and a
            // confirming resubmission therefore produce the same column layout.
            packer.AddValue(ConfirmId);
            packer.AddValue(ExecReportType);
        }
    }

    /// <summary>	
    /// 委托交易(非备兑期权委托)
    /// </summary>
    public class Req338208 : IApiReq
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// 操作方式
        public int OpBranchNo { get; set; }

        /// 操作员代码 [用户登录]时返回的当前操作员编码
        public char OpEntrustWay { get; set; }

        /// 站点地址 [用户登录]时返回的当前操作站点
        public string OpStation { get; set; }

        /// 营业部代码 [用户登录]时返回的当前操作营业部
        public int BranchNo { get; set; }

        /// 资产账户 [用户登录]时返回的当前资产账户
        public string ClientId { get; set; }

        /// 资金账户 [用户登录]时返回的当前资金账号
        public string OperatorNo { get; set; }

        /// 交易单元 [用户登录]时返回的当前交易单元，根据委托返回
        public string TradeUnit { get; set; }

        /// 交易密码
        public string Password { get; set; }

        /// 密码类别
        public char PasswordType { get; set; }

        /// 用户令牌 [用户登录]时返回的令牌
        public string UserToken { get; set; }

        /// 期货类型 T--金融期货、C--商品期货、S--股指期货、M--综合期货
        public string ExchangeType { get; set; }

        /// 期货代码 [期权合约查询]功能338201的合约代码
        public string EntrustCode { get; set; }

        /// 买卖方向 买开/买平/卖开/卖平
        public char EntrustBs { get; set; }

        /// 开平方向 0—开仓、1—平仓、2-备兑开仓；3--备兑平仓’
        public char EntrustKp { get; set; }

        /// 套保标志 1--套利、2--套保
        public char Hedge { get; set; }

        /// 委托价格
        public double EntrustPrice { get; set; }

        /// 委托数量
        public int EntrustAmount { get; set; }

        /// 交易编码 
        public string TraderId { get; set; }

        /// 交易编码类别 0--自有交易编码；1--CTP交易编码；3--台湾期货交易编码 默认值：空值
        public char TraderKind { get; set; }

        /// 对应请求号 用户交易请求系统号
        public int SerialNo { get; set; }

        /// 密码[加密发送] private,hide 加密后的密码
        public byte[] Pwd { get { return Crypto.EncodeExCSharp(Prironor.Api.Ufx.Extend.Tool.PwdString2Byte(Password)); } }

        /// <summary>
        /// Function number 338208, returned as a constant independent of every property.
        /// </summary>
        public int FunctionID
        {
            get { return 338208; }
        }

        /// <summary>
        /// Packs nineteen columns and nineteen values. Several column names differ from the
        /// property that supplies them, so columns and values must be matched by position, not by
        /// name.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("client_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // As in the other requests, the password column is raw bytes filled from Pwd, and the
            // password_type char follows directly after it.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // The columns futu_exch_type and futu_code receive ExchangeType and EntrustCode, which
            // are the values appended at the same positions.
            packer.AddField("futu_exch_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_bs", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // The futures_direction column carries EntrustKp, the open/close code, and hedge_type
            // carries Hedge.
            packer.AddField("futures_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("hedge_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // The futu_entrust_price column is TYPE_DOUBLE and is fed from EntrustPrice. The price
            // is passed on as a double with no rounding or scaling done in this method.
            packer.AddField("futu_entrust_price", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
            packer.AddField("entrust_amount", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("trader_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("trader_kind", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("serial_no", T2PackerFieldType.TYPE_INT, 16000000, 4);

            // The value order mirrors the nineteen declared columns, beginning with OpBranchNo for
            // op_branch_no.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(ClientId);
            packer.AddValue(TradeUnit);
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            packer.AddValue(ExchangeType);
            packer.AddValue(EntrustCode);
            packer.AddValue(EntrustBs);
            packer.AddValue(EntrustKp);
            packer.AddValue(Hedge);
            packer.AddValue(EntrustPrice);
            packer.AddValue(EntrustAmount);
            packer.AddValue(TraderId);
            // TraderKind is a char, so leaving it unassigned sends '\0' under trader_kind, and
            // SerialNo likewise sends 0.
            packer.AddValue(TraderKind);
            packer.AddValue(SerialNo);
        }
    }


    /// <summary>	
    /// 委托交易(申请组合策略交易)
    /// </summary>
    public class Req338210 : IApiReq
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// 操作方式
        public int OpBranchNo { get; set; }

        /// 操作员代码 [用户登录]时返回的当前操作员编码
        public char OpEntrustWay { get; set; }

        /// 站点地址 [用户登录]时返回的当前操作站点
        public string OpStation { get; set; }

        /// 营业部代码 [用户登录]时返回的当前操作营业部
        public int BranchNo { get; set; }

        /// 资产账户 [用户登录]时返回的当前资产账户
        public string ClientId { get; set; }

        /// 资金账户[用户登录]时返回的当前资金账号
        public string FundAccount { get; set; }

        /// 交易密码
        public string Password { get; set; }

        /// 密码[加密发送] private,hide 加密后的密码
        public byte[] Pwd { get { return Crypto.EncodeExCSharp(Prironor.Api.Ufx.Extend.Tool.PwdString2Byte(Password)); } }

        /// 用户令牌 [用户登录]时返回的令牌
        public string UserToken { get; set; }

        /// 期货交易所  [期权合约查询]功能338201的交易所
        public string FutuExchType { get; set; }

        /// 期货账户 [查询期货账户]功能141136的期货账户
        public string FuturesAccount { get; set; }

        /// 综合套保代码  [组合查询]功能338206的组合代码
        public string ArbitCode { get; set; }

        /// 期货代码 [期权合约查询]功能338201的合约代码
        public string FutuCode { get; set; }

        /// 辅助合约
        public string SecondCode { get; set; }

        /// 买卖方向 买开/买平/卖开/卖平
        public char EntrustBs { get; set; }

        /// 期货方向
        public char FuturesDirection { get; set; }

        /// 套保类型
        public char HedgeType { get; set; }

        /// 期货委托价格
        public double FutuEntrustPrice { get; set; }

        /// 组合方式 
        public char WeaveType { get; set; }

        /// <summary>
        /// Function number 338210 for combination strategy orders, a constant.
        /// </summary>
        public int FunctionID
        {
            get { return 338210; }
        }

        /// <summary>
        /// Packs eighteen columns and eighteen values in matching order. Here every column takes
        /// its value from the property whose name corresponds to it, from OpBranchNo through
        /// WeaveType.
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
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // The exchange and futures account columns come before the three code columns.
            // arbit_code, futu_code and second_code are then sent side by side as strings.
            packer.AddField("futu_exch_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futures_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("arbit_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("second_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_bs", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("futures_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("hedge_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // The price is the only TYPE_DOUBLE column in this request. The column after it,
            // weave_type, is a char taken from WeaveType.
            packer.AddField("futu_entrust_price", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
            packer.AddField("weave_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);

            // Appends the eighteen values in the same sequence as the columns above. Inserting a
            // property here without a matching AddField at the same position shifts every
            // following value.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(ClientId);
            packer.AddValue(FundAccount);
            // Pwd is recomputed from Password on this read. The encrypted bytes are not cached
            // between calls to InitParams.
            packer.AddValue(Pwd);
            packer.AddValue(UserToken);
            packer.AddValue(FutuExchType);
            packer.AddValue(FuturesAccount);
            packer.AddValue(ArbitCode);
            packer.AddValue(FutuCode);
            packer.AddValue(SecondCode);
            packer.AddValue(EntrustBs);
            packer.AddValue(FuturesDirection);
            packer.AddValue(HedgeType);
            packer.AddValue(FutuEntrustPrice);
            packer.AddValue(WeaveType);
        }
    }

    /// <summary>	
    /// 委托交易(撤单)
    /// </summary>
    public class Req338217 : IApiReq
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// 操作员代码 [用户登录]时返回的当前操作员编码
        public int OpBranchNo { get; set; }

        /// 操作站点 [用户登录]时返回的当前操作站点
        public char OpEntrustWay { get; set; }

        /// 操作员代码 [用户登录]时返回的当前操作站点
        public string OpStation { get; set; }

        /// 指数账户 [查询期指账户]功能144503可以查询指数账户
        public string PtinvestAccount { get; set; }

        /// 营业部代码 [用户登录]时返回的当前操作营业部
        public int BranchNo { get; set; }

        /// 资金账户 [用户登录]时返回的当前资金账号
        public string FundAccount { get; set; }

        /// 资金账户 [用户登录]时返回的当前资金账号
        public string OperatorNo { get; set; }

        /// 密码类型
        public char PasswordType { get; set; }

        /// 用户令牌 [用户登录]时返回的令牌
        public string UserToken { get; set; }

        /// 期货交易所 [期权合约查询]功能338201的交易所
        public string ExchangeType { get; set; }

        /// 委托编号 第一次委托时不需要传入；交易所需要确认时，通过第一次委托返回确认编号再次委托时需要传入 
        public int EntrustNo { get; set; }

        /// 确认编号 第一次委托时不需要传入；交易所需要确认时，通过第一次委托返回确认编号再次委托时需要传入
        public string ConfirmId { get; set; }

        /// 申报席位
        public int SessionNo { get; set; }

        /// 申报方式
        public string EntrustOccasion { get; set; }

        /// 委托合同号
        public string EntrustReference { get; set; }

        /// 交易密码
        public string Password { get; set; }

        /// 密码[加密发送] private,hide 加密后的密码
        public byte[] Pwd { get { return Crypto.EncodeExCSharp(Prironor.Api.Ufx.Extend.Tool.PwdString2Byte(Password)); } }

        /// <summary>
        /// Function number 338217 for cancellations, a constant.
        /// </summary>
        public int FunctionID
        {
            get { return 338217; }
        }

        /// <summary>
        /// Packs twelve columns and twelve values. Unlike the other requests in this file,
        /// user_token is the first column, and the value list also starts with UserToken, so the
        /// positions stay aligned.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // The encrypted Pwd bytes again fill the raw password column. This request declares no
            // client_id or password_type column.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("futu_exch_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("confirm_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("session_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("entrust_occasion", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_reference", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // Values follow the twelve-column order above, from UserToken down to
            // EntrustReference.
            packer.AddValue(UserToken);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(FundAccount);
            packer.AddValue(Pwd);
            // ExchangeType supplies the futu_exch_type column.
            packer.AddValue(ExchangeType);
            // EntrustNo is an int, so an unassigned value is sent as 0. ConfirmId, EntrustOccasion
            // and EntrustReference are strings and go out as null if never set.
            packer.AddValue(EntrustNo);
            packer.AddValue(ConfirmId);
            packer.AddValue(SessionNo);
            packer.AddValue(EntrustOccasion);
            packer.AddValue(EntrustReference);
        }
    }

    /// <summary>	
    /// 委托交易（申请报价/拆分委托）
    /// </summary>
    public class Req338218 : IApiReq
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// 操作方式
        public int OpBranchNo { get; set; }

        /// 操作员代码[用户登录]时返回的当前操作员编码
        public char OpEntrustWay { get; set; }

        /// 操作站点[用户登录]时返回的当前操作站点
        public string OpStation { get; set; }

        /// 营业部代码[用户登录]时返回的当前操作营业部
        public int BranchNo { get; set; }

        /// 资产账户 [用户登录]时返回的当前资产账户
        public string ClientId { get; set; }

        /// 资金账户[用户登录]时返回的当前资金账号
        public string FundAccount { get; set; }

        /// 交易密码
        public string Password { get; set; }

        /// 密码类别
        public char PasswordType { get; set; }

        /// 用户令牌[用户登录]时返回的令牌
        public string UserToken { get; set; }

        /// 期货交易所[期权合约查询]功能338201的交易所
        public string FutuExchType { get; set; }

        /// 期货账户[查询期货账户]功能141136的期货账户
        public string FuturesAccount { get; set; }

        /// 期货代码[期权合约查询]功能338201的合约代码
        public string FutuCode { get; set; }

        /// 申报合同号
        public string ForquoteReference { get; set; }

        /// 密码[加密发送] private,hide 加密后的密码
        public byte[] Pwd { get { return Prironor.Api.Ufx.Impl.Crypto.EncodeExCSharp(Prironor.Api.Ufx.Extend.Tool.PwdString2Byte(Password)); } }

        /// <summary>
        /// Function number 338218 for quote requests and split orders, a constant.
        /// </summary>
        public int FunctionID
        {
            get { return 338218; }
        }

        /// <summary>
        /// Packs thirteen columns and thirteen values. The first ten columns, op_branch_no through
        /// futu_exch_type, are the account, login and password header. They are followed by
        /// futures_account, futu_code and forquote_reference.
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
            packer.AddField("futu_exch_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futures_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // forquote_reference is the last column and is filled from ForquoteReference.
            packer.AddField("forquote_reference", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // The thirteen values mirror the column list, so ForquoteReference is appended last to
            // match forquote_reference.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(ClientId);
            packer.AddValue(FundAccount);
            // Pwd is evaluated here, so Password must already hold the trading password when
            // InitParams runs.
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            packer.AddValue(FutuExchType);
            packer.AddValue(FuturesAccount);
            packer.AddValue(FutuCode);
            packer.AddValue(ForquoteReference);
        }
    }

    /// <summary>	
    /// 委托交易(报价)
    /// </summary>
    public class Req338219 : IApiReq
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// 操作方式
        public int OpBranchNo { get; set; }

        /// 操作员代码 [用户登录]时返回的当前操作员编码
        public char OpEntrustWay { get; set; }

        /// 操作站点 [用户登录]时返回的当前操作站点
        public string OpStation { get; set; }

        /// 营业部代码 [用户登录]时返回的当前操作营业部
        public int BranchNo { get; set; }

        /// <summary>
        /// Sent as the string column client_id, fifth in both the column and value lists of this
        /// request.
        /// </summary>
        public string ClientId { get; set; }

        /// 资金账号 [用户登录]时返回的当前资金账号
        public string FundAccount { get; set; }

        /// 交易密码
        public string Password { get; set; }

        /// 密码类别
        public char PasswordType { get; set; }

        /// 用户令牌 [用户登录]时返回的令牌
        public string UserToken { get; set; }

        /// 期货交易所
        public string FutuExchType { get; set; }

        /// 期货账户
        public string FuturesAccount { get; set; }

        /// 期货代码
        public string FutuCode { get; set; }

        /// 买方向
        public char BuyFuturesDirection { get; set; }

        /// 买套保类别
        public char BuyHedgeType { get; set; }

        /// 买委托价格
        public double BuyQuotePrice { get; set; }

        /// 买委托数量
        public int BuyQuoteAmount { get; set; }

        /// 买委托合同号
        public string BuyEntrustReference { get; set; }

        /// 卖方向
        public char SellFuturesDirection { get; set; }

        /// 卖套保类别
        public char SellHedgeType { get; set; }

        /// 卖委托价格
        public double SellQuotePrice { get; set; }

        /// 卖委托数量
        public int SellQuoteAmount { get; set; }

        /// 卖委托合同号
        public string SellEntrustReference { get; set; }

        /// 询价编号
        public string InquiryId { get; set; }

        /// 确认编号（第一次委托时不需要传入；交易所需要确认时，
        /// 通过第一次委托返回确认编号再次委托时需要传入）
        public string ForquoteConfirmId { get; set; }

        /// 申报方式
        public string EntrustOccasion { get; set; }

        /// 报价合同号
        public string QuoteReference { get; set; }

        /// 密码[加密发送] private,hide 加密后的密码
        public byte[] Pwd { get { return Prironor.Api.Ufx.Impl.Crypto.EncodeExCSharp(Prironor.Api.Ufx.Extend.Tool.PwdString2Byte(Password)); } }

        /// <summary>
        /// Function number 338219 for two-sided quotes, a constant.
        /// </summary>
        public int FunctionID
        {
            get { return 338219; }
        }

        /// <summary>
        /// Packs twenty-six columns and twenty-six values. There are ten header columns
        /// (op_branch_no through futu_exch_type), then futures_account and futu_code, then a
        /// five-column buy block, a five-column sell block and four trailing columns, giving 10 + 2
        /// + 5 + 5 + 4 = 26.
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
            packer.AddField("futu_exch_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futures_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // The buy block runs direction, hedge type, price, amount, reference. The sell block
            // below repeats the same five kinds of column in the same order, so both sides of the
            // quote travel in one request.
            packer.AddField("buy_futures_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("buy_hedge_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // Quote prices are TYPE_DOUBLE columns fed from the double properties, and quote
            // amounts are TYPE_INT columns fed from the int properties.
            packer.AddField("buy_quote_price", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
            packer.AddField("buy_quote_amount", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("buy_entrust_reference", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // The sell block starts here and mirrors the buy block column for column, with the
            // sell_ prefix.
            packer.AddField("sell_futures_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("sell_hedge_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("sell_quote_price", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
            packer.AddField("sell_quote_amount", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("sell_entrust_reference", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Four trailing string columns close the row. The confirmation value goes under
            // forquote_confirm_id, and this request declares no column named confirm_id.
            packer.AddField("inquiry_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("forquote_confirm_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_occasion", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("quote_reference", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // The values follow the same ten-header, buy, sell, trailing layout as the columns,
            // one value per column.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(ClientId);
            packer.AddValue(FundAccount);
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            packer.AddValue(FutuExchType);
            packer.AddValue(FuturesAccount);
            packer.AddValue(FutuCode);
            // These are the buy-side values in block order. Swapping any two of them would send,
            // for example, the amount under the price column.
            packer.AddValue(BuyFuturesDirection);
            packer.AddValue(BuyHedgeType);
            packer.AddValue(BuyQuotePrice);
            packer.AddValue(BuyQuoteAmount);
            packer.AddValue(BuyEntrustReference);
            // These are the sell-side values, appended in the same order as the buy side above
            // them.
            packer.AddValue(SellFuturesDirection);
            packer.AddValue(SellHedgeType);
            packer.AddValue(SellQuotePrice);
            packer.AddValue(SellQuoteAmount);
            packer.AddValue(SellEntrustReference);
            // ForquoteConfirmId is a string and is appended even when null, so a first submission
            // without a confirmation value still fills every declared column.
            packer.AddValue(InquiryId);
            packer.AddValue(ForquoteConfirmId);
            packer.AddValue(EntrustOccasion);
            packer.AddValue(QuoteReference);
        }
    }
}
