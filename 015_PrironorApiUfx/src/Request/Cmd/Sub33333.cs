using Prironor.Api.Ufx.T2Conn;

using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request.Cmd
{
    /// <summary>
    /// 策略指令主推--订阅。
    /// </summary>
    public class Sub33333 : ISubscriber
    {
        /// <summary>
        /// 主题号
        /// </summary>
        public int IssueType { get { return 33333; } }

        /// <summary>
        /// 主题名
        /// </summary>
        public string TopicName() { return "stg.cmd"; }


        /// <summary>
        /// op_branch_no
        /// </summary>
        public int OpBranchNo { get; set; }
        /// <summary>
        /// op_entrust_way
        /// </summary>
        public char OpEntrustWay { get; set; }
        /// <summary>
        /// op_station
        /// 操作站点
        /// </summary>
        public string OpStation { get; set; }
        /// <summary>
        /// branch_no
        /// 营业部
        /// </summary>
        public int BranchNo { get; set; }
        /// <summary>
        /// fund_account
        /// 资金账户
        /// </summary>
        public string FundAccount { get; set; }
        /// <summary>
        /// password
        /// 密码
        /// 备注：通过 Pwd 解密
        /// </summary>
        public string Password { get; set; }
        /// <summary>
        /// 用户令牌
        /// </summary>
        public string UserToken { get; set; }

        /// <summary>
        /// 操作员，作为订阅过滤条件 UserID
        /// </summary>
        public string OperatorNo { get; set; }
        /// <summary>
        /// 交易账户
        /// </summary>
        public string TraderAccount { get; set; }
        /// <summary>
        /// 解密密码
        /// </summary>
        public string Pwd { get { return Tool.Decrypt(Password); } }

        /// <summary>
        /// Only OperatorNo is used as the filter, under the key UserID; every other property is
        /// ignored when subscribing.
        /// </summary>
        public void InitFilter(Comm.IMC2SubscribeParameter param)
        {
            // A null or empty OperatorNo is passed through as it stands.
            param.SetFilter("UserID", OperatorNo);
        }
    }
}
