/*
 * Describes a subscription to the ims.futu.matchpush topic with IssueType fixed at 10001.
 * InitFilter sets exactly one filter: trader_account when FundAccounts holds entries, otherwise
 * operator_no. Pwd runs Tool.Decrypt on the stored Password each time it is read.
 */
using System;
using System.Collections.Generic;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 成交推送
    /// </summary>
    public class Sub10001 : ISubscriber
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
        /// 交易类型，固定为10001订阅
        /// </summary>
        public int IssueType { get { return 10001; } }
        /// <summary>
        /// 操作员号
        /// </summary>
        public string OperatorNo { get; set; }

        /// <summary>
        /// 资金账号列表
        /// </summary>
        public List<string> FundAccounts = new List<string>();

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
            return "ims.futu.matchpush";
        }

        public void InitFilter(IMC2SubscribeParameter param)
        {
            // Accumulates the joined account list and starts empty.
            string _fds = string.Empty;
            // A null FundAccounts is checked before Count, so it falls through to the operator_no
            // filter just as an empty list does.
            if (FundAccounts != null && FundAccounts.Count > 0)
            {
                // Control character 0x2 separates accounts. ["A1", "B2"] becomes "A1\x02B2" once
                // the trailing separator is trimmed.
                var dt = (char)0x2;
                foreach (var e in FundAccounts)
                {
                    _fds += e;
                    _fds += dt;
                }
                // Removes every trailing 0x2, including separators left behind by empty accounts
                // at the end of the list.
                _fds = _fds.TrimEnd(dt);
                param.SetFilter("trader_account", _fds);
            }
            else
                param.SetFilter("operator_no", OperatorNo);
        }

        #endregion
    }
}
