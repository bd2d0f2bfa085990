/*
 * Holds the operator and session details of one reply, set in Parser from named fields of an
 * IT2UnPacker. Parser copies the system date, time and status, the branch, the operator identity
 * and role, the session number, the user token and the login flags one to one. It does not read
 * error_no or error_info. ErrorNo and ErrorInfo, like RequestID, therefore stay at their defaults
 * unless they are set outside Parser.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp8020000 : IApiRsp
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        /// <summary>
        /// 委托方式
        /// </summary>
        public char OpEntrustWay { get; set; }

        /// <summary>
        /// 站点地址
        /// </summary>
        public string OpStation { get; set; }

        /// <summary>
        /// 系统日期
        /// </summary>
        public int InitDate { get; set; }

        /// <summary>
        /// 系统时间
        /// </summary>
        public int CurrTime { get; set; }

        /// <summary>
        /// 系统状态
        /// </summary>
        public char SysStatus { get; set; }

        /// <summary>
        /// 分支合并号
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        /// 操作员代码
        /// </summary>
        public string OperatorNo { get; set; }

        /// <summary>
        /// 操作员名称
        /// </summary>
        public string OperatorName { get; set; }

        /// <summary>
        /// 操作员状态
        /// </summary>
        public char OperStatus { get; set; }

        /// <summary>
        /// 操作员类型
        /// </summary>
        public string OperatorKind { get; set; }

        /// <summary>
        /// 角色类型
        /// </summary>
        public char RoleType { get; set; }

        /// <summary>
        /// 会话编号
        /// </summary>
        public int PtSessionNo { get; set; }

        /// <summary>
        /// 用户令牌
        /// </summary>
        public string UserToken { get; set; }

        /// <summary>
        /// 是否首次登录
        /// </summary>
        public int ActionIn { get; set; }

        /// <summary>
        /// 登录备注
        /// </summary>
        public string LoginRemark { get; set; }

        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            OpEntrustWay = unPacker.GetChar("op_entrust_way");
            OpStation = unPacker.GetStr("op_station");
            // InitDate and CurrTime are kept as plain ints, with no date or time conversion here.
            InitDate = unPacker.GetInt("init_date");
            CurrTime = unPacker.GetInt("curr_time");
            SysStatus = unPacker.GetChar("sys_status");
            BranchNo = unPacker.GetInt("branch_no");
            OperatorNo = unPacker.GetStr("operator_no");
            OperatorName = unPacker.GetStr("operator_name");
            OperStatus = unPacker.GetChar("oper_status");
            OperatorKind = unPacker.GetStr("operator_kind");
            RoleType = unPacker.GetChar("role_type");
            // PtSessionNo comes from "pt_session_no", the same key that Rsp6500000 and Rsp6500001
            // read into SessionNo.
            PtSessionNo = unPacker.GetInt("pt_session_no");
            // UserToken is stored exactly as the unpacker returns it. Nothing here checks or
            // transforms it.
            UserToken = unPacker.GetStr("user_token");
            // ActionIn is read as an int, so any meaning as a flag is left to the code that reads
            // this property.
            ActionIn = unPacker.GetInt("action_in");
            LoginRemark = unPacker.GetStr("login_remark");
        }
    }
}
