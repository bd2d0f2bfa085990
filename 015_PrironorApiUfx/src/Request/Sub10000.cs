/*
 * Describes a subscription to the ims.futu.entrustpush topic. TopicName supplies the topic, and
 * InitFilter narrows it either to a set of trader accounts or, when no accounts are listed, to one
 * operator number. IssueType is fixed at 10000, and Pwd returns Tool.Decrypt of Password each time
 * it is read.
 */
using System;
using System.Collections.Generic;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 委托推送
    /// </summary>
    public class Sub10000 : ISubscriber
    {
        /// <summary>
        /// 操作分支机构
        /// </summary>
        public int OpBranchNo { get; set; }
        /// <summary>
        /// 委托方式
        /// </summary>
        public char OpEntrustWay { get; set; }
        /// <summary>
        /// 委托站点
        /// </summary>
        public string OpStation { get; set; }
        /// <summary>
        /// 分支机构
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        /// 交易密码加密串
        /// </summary>
        public string Password { get; set; }
        
        /// <summary>
        /// MD5校验字串
        /// </summary>
        public string UserToken { get; set; }

        /// <summary>
        /// 交易类型，固定订阅为10000
        /// </summary>
        public int IssueType { get { return 10000; } }
        /// <summary>
        /// 操作员号
        /// </summary>
        public string OperatorNo { get; set; }
        /// <summary>
        /// 资金账号列表
        /// </summary>
        public List<string> FundAccounts=new List<string>();
        /// <summary>
        /// 取密码清文
        /// </summary>
        public string Pwd
        {
            get
            {
                return Tool.Decrypt(Password);
            }
        }

        #region ISubscriber 成员

        public string TopicName()
        {
            return "ims.futu.entrustpush";
        }

        public void InitFilter(IMC2SubscribeParameter param)
        {
            // Starts empty so the account branch can append to it.
            string _fds = string.Empty;
            // Accounts are joined with control character 0x2 between them. ["A1", "B2"] builds
            // "A1\x02B2\x02", and TrimEnd leaves "A1\x02B2". TrimEnd strips every trailing 0x2, so
            // a trailing empty account disappears. A null or empty list sets only the operator_no
            // filter.
            if (FundAccounts != null && FundAccounts.Count > 0)
            {
                var dt = (char)0x2;
               foreach (var e in FundAccounts)
               {
                   _fds += e;
                   _fds += dt;
               } _fds = _fds.TrimEnd(dt);
                param.SetFilter("trader_account", _fds);
            } else
                param.SetFilter("operator_no", OperatorNo);
        }

        #endregion
    }
}
