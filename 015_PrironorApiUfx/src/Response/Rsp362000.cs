/*
 * Holds the 登录/操作员交易权限查询 (login and operator trade rights) response and fills part of it from an
 * IT2UnPacker. Parser reads error_no and error_info, then the login, operator, session and token
 * fields. The block of properties from CompanyName to ForeignFlag is never assigned by Parser.
 * AccountContent, AccountName and AccountStatus are read from the same operator_no, operator_name
 * and oper_status fields as OperatorNo, OperatorName and OperStatus. After parsing, each of these
 * pairs therefore holds equal values.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 登录/操作员交易权限查询 
    /// </summary>
    public class Rsp362000 : IApiRsp
    {
        /// <summary>
        /// RequestID is not assigned by Parser.
        /// </summary>
        public int RequestID { get; set; }
        public int ErrorNo { get; set; }
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 操作方式
        /// </summary>
        public char OpEntrustWay { get; set; }
        /// <summary>
        /// 登录站点
        /// </summary>
        public string OpStation { get; set; }
        /// <summary>
        /// 初始日期
        /// </summary>
        public int InitDate { get; set; }
        /// <summary>
        ///  初始时间
        /// </summary>
        public int CurrTime { get; set; }
        /// <summary>
        /// 系统状态
        /// </summary>
        public char SysStatus { get; set; }
        public int BranchNo { get; set; }
        /// <summary>
        /// 操作员名称
        /// </summary>
        public string OperatorName { get; set; }
        /// <summary>
        /// 操作员代码
        /// </summary>
        public string OperatorNo { get; set; }
        /// <summary>
        /// 操作员状态
        /// </summary>
        public char OperStatus { get; set; }
        /// <summary>
        /// 账户内容
        /// </summary>
        public string AccountContent { get; set; }
        /// <summary>
        /// 账户名称
        /// </summary>
        public string AccountName { get; set; }
        /// <summary>
        /// 账户状态
        /// </summary>
        public char AccountStatus { get; set; }
        /// <summary>
        /// 角色类型
        /// </summary>
        public char RoleType { get; set; }
        /// <summary>
        /// 会话号
        /// </summary>
        public int SessionNo { get; set; }
        /// <summary>
        /// 操作类型
        /// </summary>
        public int ActionIn { get; set; }
        /// <summary>
        /// 登录备注
        /// </summary>
        public string LoginRemark { get; set; }
        /// <summary>
        /// 用户令牌
        /// </summary>
        public string UserToken { get; set; }
        /// <summary>
        /// Parser assigns none of the properties from here to ForeignFlag. They keep whatever value
        /// the object already had, which on a new instance is null, 0 or '\0'.
        /// </summary>
        public string CompanyName { get; set; }  //投资系统返回参数
        public string ContentType { get; set; }  //投资系统返回参数
        public int CorpClientGroup { get; set; }  //投资系统返回参数
        public int CorpRiskLevel { get; set; }    //投资系统返回参数
        public int CorpEndDate { get; set; }      //投资系统返回参数
        public char ValidFlag { get; set; }       //投资系统返回参数
        public int FundaccountCount { get; set; }  //投资系统返回参数
        public string TradeUnit { get; set; }      //投资系统返回参数
        public string ClientRights { get; set; }   //权益
        public char LastOpEntrustWay { get; set; } //最近一次登录的委托方式
        public string LastOpStation { get; set; }   //最近一次登录站点
        public int SysnodeId { get; set; }          //系统节点
        public char AssetProp { get; set; }         //资产属性
        public char ProductFlag { get; set; }       //是否是产品账户
        public char MessageFlag { get; set; }       // 信息类操作标志[1 有信息类权限/0 无信息类权限]
        public char TabconfirmFlag { get; set; }    //数据核对功能标志[0 无/1 有]
        public int LastDate { get; set; }   //最近一次登录日期
        public char ForeignFlag { get; set; }   //是否境外账户

        /// <summary>
        /// Parser reads 19 fields and stores each getter result without checks; an empty UserToken,
        /// for example, is kept as is.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ErrorNo = unPacker.GetInt("error_no");
            ErrorInfo = unPacker.GetStr("error_info");
            OpEntrustWay = unPacker.GetChar("op_entrust_way");
            OpStation = unPacker.GetStr("op_station");
            InitDate = unPacker.GetInt("init_date"); 
            CurrTime = unPacker.GetInt("curr_time");
            SysStatus = unPacker.GetChar("sys_status");           
            BranchNo = unPacker.GetInt("branch_no");
            AccountContent = unPacker.GetStr("operator_no");
            AccountName = unPacker.GetStr("operator_name");
            AccountStatus = unPacker.GetChar("oper_status");
            RoleType = unPacker.GetChar("role_type");
            // OperatorNo, OperatorName and OperStatus repeat the three reads just above, so each
            // of those wire fields is fetched twice.
            OperatorNo = unPacker.GetStr("operator_no");
            OperatorName = unPacker.GetStr("operator_name");
            OperStatus = unPacker.GetChar("oper_status");
            // SessionNo is read from pt_session_no, whose name differs from the property name.
            SessionNo = unPacker.GetInt("pt_session_no");
            UserToken = unPacker.GetStr("user_token");
            ActionIn = unPacker.GetInt("action_in");
            // LoginRemark is the only getter call among these response classes that passes a
            // second argument, a single space.
            LoginRemark = unPacker.GetStr("login_remark"," ");

        }
    }
}
