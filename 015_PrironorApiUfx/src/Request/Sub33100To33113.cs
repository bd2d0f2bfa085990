/*
 * Defines subscriber descriptors for several push topics and two packed subscription requests. The
 * five ISubscriber classes each return a topic name and set filters from their properties; those
 * carrying credentials put Pwd, the Tool.Decrypt result, into a password filter. SubI33106 and
 * SubI33105 implement IApiMcReq: InitParams declares columns on a T2 packer and adds values,
 * sending the password as raw bytes from Crypto.EncodeExCSharp. SubI33106 packs one row, while
 * SubI33105 packs one row per list entry, and Merge grows or shrinks that list. Both use IssueType
 * as text for GetKey.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;

namespace Prironor.Api.Ufx.Request
{
    #region 33100单笔组合匹配推送
    /// <summary>
    /// 单笔组合成交推送（委托流水在内）
    /// </summary>
    public class Sub33100 : ISubscriber
    {
        public int RequestID { get; set; }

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
        /// 资金账号
        /// </summary>
        public string FundAccount { get; set; }

        /// <summary>
        /// 交易密码加密串
        /// </summary>
        public string Password { get; set; }
        
        /// <summary>
        /// MD5校验字串
        /// </summary>
        public string UserToken { get; set; }

        /// <summary>
        /// 交易类型
        /// </summary>
        public int IssueType
        {
            get
            {
                // Because this is a constant, the issue_type filter always carries "33100".
                return 33100;
            }
        }
        /// <summary>
        /// 期货组合代码
        /// </summary>
        public string FutuCode { get; set; }
        /// <summary>
        /// 订阅功能号 固定为620001 资金查询
        /// </summary>
        public int FunctionID
        {
            get
            {
                return 620001;
            }
        }
        public string Pwd
        {
            get
            {
                // Calls Tool.Decrypt on every read; InitFilter reads it once, for the password
                // filter.
                return Tool.Decrypt(Password);
            }
        }

        #region ISubscriber 成员

        public string TopicName()
        {
            // Sub33102 returns the same topic string; the two differ in their issue_type value and
            // in sending futu_code rather than arbit_code.
            return "futu.comb_quote";
        }

        public void InitFilter(IMC2SubscribeParameter param)
        {
            // Sets eight filters. Int and char properties go through ToString, and string
            // properties pass as they are, so an unset string property is passed as null.
            param.SetFilter("op_branch_no", OpBranchNo.ToString());
            param.SetFilter("op_entrust_way", OpEntrustWay.ToString());
            param.SetFilter("op_station", OpStation);
            param.SetFilter("branch_no", BranchNo.ToString());
            param.SetFilter("fund_account", FundAccount);
            // The filter gets the value returned by Pwd, not the stored Password string.
            param.SetFilter("password", Pwd);
            param.SetFilter("issue_type", IssueType.ToString());
            param.SetFilter("futu_code", FutuCode);
        }
        #endregion
    }
    #endregion

    #region 33101成交业务推送
    /// <summary>
    /// Subscriber for the futu.entrustbusiness_push topic, filtered by operator fields, branch,
    /// account, Pwd, issue type 33101 and the no-report flag.
    /// </summary>
    public class Sub33101 : ISubscriber
    {
        public int RequestID { get; set; }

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
        /// 资金账号
        /// </summary>
        public string FundAccount { get; set; }

        /// <summary>
        /// 交易密码加密串
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// MD5校验字串
        /// </summary>
        public string UserToken { get; set; }

        /// <summary>
        /// 交易类型
        /// </summary>
        public int IssueType
        {
            get
            {
                return 33101;
            }
        }
        /// <summary>
        /// 不上报交易所标志
        /// </summary>
        public char NoreportFlag { get; set; }
        /// <summary>
        /// 订阅功能号 固定为620001 资金查询
        /// </summary>
        public int FunctionID
        {
            get
            {
                return 620001;
            }
        }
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
            return "futu.entrustbusiness_push";
        }

        public void InitFilter(IMC2SubscribeParameter param)
        {
            param.SetFilter("op_branch_no", OpBranchNo.ToString());
            param.SetFilter("op_entrust_way", OpEntrustWay.ToString());
            param.SetFilter("op_station", OpStation);
            param.SetFilter("branch_no", BranchNo.ToString());
            param.SetFilter("fund_account", FundAccount);
            param.SetFilter("password", Pwd);
            param.SetFilter("issue_type", IssueType.ToString());
            // NoreportFlag has no default in this class, so an unset flag is sent as the
            // one-character string holding '\0'.
            param.SetFilter("noreport_flag", NoreportFlag.ToString());
        }
        #endregion
    }
    #endregion

    #region 33102套利组合申报回报推送
    /// <summary>
    /// Subscriber on the same topic as Sub33100, sending issue type 33102 and an arbit_code filter
    /// in place of futu_code.
    /// </summary>
    public class Sub33102 : ISubscriber
    {
        public int RequestID { get; set; }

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
        /// 资金账号
        /// </summary>
        public string FundAccount { get; set; }

        /// <summary>
        /// 交易密码加密串
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// MD5校验字串
        /// </summary>
        public string UserToken { get; set; }

        /// <summary>
        /// 交易类型
        /// </summary>
        public int IssueType
        {
            get
            {
                return 33102;
            }
        }
        /// <summary>
        /// 期货组合代码
        /// </summary>
        public string ArbitCode { get; set; }
        /// <summary>
        /// 订阅功能号 固定为620001 资金查询
        /// </summary>
        public int FunctionID
        {
            get
            {
                return 620001;
            }
        }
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
            return "futu.comb_quote";
        }

        public void InitFilter(IMC2SubscribeParameter param)
        {
            param.SetFilter("op_branch_no", OpBranchNo.ToString());
            param.SetFilter("op_entrust_way", OpEntrustWay.ToString());
            param.SetFilter("op_station", OpStation);
            param.SetFilter("branch_no", BranchNo.ToString());
            param.SetFilter("fund_account", FundAccount);
            param.SetFilter("password", Pwd);
            param.SetFilter("issue_type", IssueType.ToString());
            // ArbitCode takes the place FutuCode holds in Sub33100; the other seven filters are
            // built the same way.
            param.SetFilter("arbit_code", ArbitCode);
        }
        #endregion
    }
    #endregion

    #region 33105交易所状态变化通知
    /// <summary>
    /// Subscriber for the futu.exchange_status topic with issue type 33105, narrowed by
    /// futu_exch_type.
    /// </summary>
    public class Sub33105 : ISubscriber
    {
        public int RequestID { get; set; }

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
        /// 资金账号
        /// </summary>
        public string FundAccount { get; set; }

        /// <summary>
        /// 交易密码加密串
        /// </summary>
        public string Password { get; set; }
        
        /// <summary>
        /// MD5校验字串
        /// </summary>
        public string UserToken { get; set; }

        /// <summary>
        /// 交易类型
        /// </summary>
        public int IssueType
        {
            get
            {
                return 33105;
            }
        }
        /// <summary>
        /// 期货交易所类型
        /// </summary>
        public string FutuExchType { get; set; }
        /// <summary>
        /// 订阅功能号 固定为620001 资金查询
        /// </summary>
        public int FunctionID
        {
            get
            {
                return 620001;
            }
        }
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
            return "futu.exchange_status";
        }

        public void InitFilter(IMC2SubscribeParameter param)
        {
            param.SetFilter("op_branch_no", OpBranchNo.ToString());
            param.SetFilter("op_entrust_way", OpEntrustWay.ToString());
            param.SetFilter("op_station", OpStation);
            param.SetFilter("branch_no", BranchNo.ToString());
            param.SetFilter("fund_account", FundAccount);
            param.SetFilter("password", Pwd);
            param.SetFilter("issue_type", IssueType.ToString());
            // FutuExchType is passed as it is, so it is null when unset.
            param.SetFilter("futu_exch_type", FutuExchType);
        }
        #endregion
    }
    #endregion

    #region icss33113通知推送
    /// <summary>
    /// The lightest subscriber in this file: it filters only on branch, account and issue type
    /// 33113, with no operator or password filters.
    /// </summary>
    public class Sub33113 : ISubscriber
    {
        public int RequestID { get; set; }
        /// <summary>
        /// 分支机构
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        /// 资金账号
        /// </summary>
        public string FundAccount { get; set; }

        /// <summary>
        /// 交易类型
        /// </summary>
        public int IssueType { get { return 33113; } }

        /// <summary>
        /// 订阅功能号 固定为620001 资金查询
        /// </summary>
        public int FunctionID
        {
            get
            {
                return 620001;
            }
        }

        #region ISubscriber 成员

        public string TopicName()
        {
            return "futu.ClientNotice_push";
        }

        public void InitFilter(IMC2SubscribeParameter param)
        {
            param.SetFilter("branch_no", BranchNo.ToString());
            param.SetFilter("fund_account", FundAccount);
            param.SetFilter("issue_type", IssueType.ToString());
        }

        #endregion
    }
    #endregion

    #region 交易所订阅
    /// <summary>
    /// Request that packs a single eight-column record of operator, account and issue type. Unlike
    /// SubI33105, it has no futu_exch_type column and never reads list.
    /// </summary>
    public class SubI33106 : IApiMcReq
    {
        public int RequestID { get; set; }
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
        /// 资金账号
        /// </summary>
        public string FundAccount { get; set; }

        /// <summary>
        /// 交易密码加密串
        /// </summary>
        public string Password { get; set; }
        
        /// <summary>
        /// MD5校验字串
        /// </summary>
        public string UserToken { get; set; }


        /// <summary>
        /// 交易类型--2 取消
        /// 33105 订阅
        /// </summary>
        public int IssueType { get; set; }

        /// <summary>
        /// There is no initializer, so list stays null until it is assigned.
        /// </summary>
        public List<string> list { get; set; }

        /// <summary>
        /// 订阅功能号 固定为620001 资金查询
        /// </summary>
        public int FunctionID
        {
            get
            {
                return 620001;
            }
        }


        #region IApiMcReq 成员

        public string GetKey()
        {
            // The key is only the issue type as text, so two requests with the same IssueType
            // return the same key whatever their accounts. IssueType 33105 gives "33105".
            return IssueType.ToString();
        }

        public byte[] Pwd
        {
            get
            {
                // Converts Password with Tool.PwdString2Byte and passes the bytes to
                // Crypto.EncodeExCSharp, computing the result again on every read.
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }

        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            // password is declared TYPE_RAW so that it takes the byte array from Pwd rather than
            // the Password string.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("issue_type", T2PackerFieldType.TYPE_INT, 16000000, 4);
            
            // Adds eight values in field order, which makes exactly one record.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(Pwd);
            packer.AddValue(UserToken);

            packer.AddValue(FundAccount);
            packer.AddValue(IssueType);
        }

        /// <summary>
        /// The body is empty, so merging leaves this request unchanged in every mode.
        /// </summary>
        public void Merge(IApiMcReq req, ReqMergeType mod)
        {
        }

        #endregion
    }
    #endregion

    #region 交易订阅
    /// <summary>
    /// Like SubI33106, but adds a futu_exch_type column and packs one row per entry in list.
    /// </summary>
    public class SubI33105 : IApiMcReq
    {
        public int RequestID { get; set; }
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
        /// 资金账号
        /// </summary>
        public string FundAccount { get; set; }

        /// <summary>
        /// 交易密码加密串
        /// </summary>
        public string Password { get; set; }
        
        /// <summary>
        /// MD5校验字串
        /// </summary>
        public string UserToken { get; set; }


        /// <summary>
        /// 交易类型--2 取消
        /// 33105 订阅
        /// </summary>
        public int IssueType { get; set; }

        /// <summary>
        /// There is no initializer, and both InitParams and Merge enumerate it, so it must be
        /// assigned before either is called.
        /// </summary>
        public List<string> list { get; set; }

        /// <summary>
        /// 订阅功能号 固定为620001 资金查询
        /// </summary>
        public int FunctionID
        {
            get
            {
                return 620001;
            }
        }


        #region IApiMcReq 成员

        public string GetKey()
        {
            // A SubI33106 and a SubI33105 with equal IssueType return equal keys.
            return IssueType.ToString();
        }

        public byte[] Pwd
        {
            get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }

        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("issue_type", T2PackerFieldType.TYPE_INT, 16000000, 4);

            // This ninth column takes the current list entry on each row.
            packer.AddField("futu_exch_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // Packs one row per list entry. For list ["X", "Y"], the two rows differ only in their
            // last value. An empty list declares the nine columns but adds no values. Pwd is
            // evaluated again for every row.
            foreach (var e in list)
            {
                packer.AddValue(OpBranchNo);
                packer.AddValue(OpEntrustWay);
                packer.AddValue(OpStation);
                packer.AddValue(BranchNo);
                packer.AddValue(Pwd);
                packer.AddValue(UserToken);

                packer.AddValue(FundAccount);
                packer.AddValue(IssueType);
                packer.AddValue(e);
            }
        }

        public void Merge(IApiMcReq req, ReqMergeType mod)
        {
            if (mod == ReqMergeType.MergeAdd)
            {
                // Appends each entry of req.list that is not already present, after the existing
                // entries.
                foreach (var se in req.list)
                {
                    if (!list.Contains(se))
                        list.Add(se);
                }
            }
            // Removes the first occurrence of each entry of req.list that is present, and skips
            // entries that are absent.
            if (mod == ReqMergeType.MergeDel)
            {
                foreach (var se in req.list)
                {
                    if (list.Contains(se))
                        list.Remove(se);
                }
            }
        }

        #endregion
    }
    #endregion
}
