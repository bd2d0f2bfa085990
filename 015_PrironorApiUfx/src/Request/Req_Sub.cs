/*
 * Builds the two exchange subscription requests, subscribe and cancel, which write account and
 * contract fields into a T2 packer. Each class keeps a list of codes. When the list is empty,
 * InitParams writes one account-level record; otherwise it writes one record per code and repeats
 * the account fields on every row. Merge grows or shrinks that list from another request, and
 * GetKey joins branch number and fund account into a string. FunctionID is a constant per class,
 * 620001 for subscribe and 620002 for cancel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    #region  17001 订阅
    /// <summary>
    /// 交易所订阅 17001
    /// </summary>
    public class ReqSubcriber : IApiMcReq
    {
        /// <summary>
        /// 请求号
        /// </summary>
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
        /// 交易密码加密串
        /// </summary>
        public string Password { get; set; }
        
        /// <summary>
        /// MD5校验字串
        /// </summary>
        public string UserToken { get; set; }

        /// <summary>
        /// 操作员
        /// </summary>
        public string OperatorNo { get; set; }

        /// <summary>
        /// 资金账号
        /// </summary>
        public string FundAccount { get; set; }

        /// <summary>
        /// 交易类型--1 订阅 2 取消订阅 --33101--33100-33102
        /// </summary>
        public int IssueType { get; set; }
        /// <summary>
        /// 持仓明细串
        /// </summary>
        public string PositionStr { get; set; }
        /// <summary>
        /// 不上报交易所标志-根据交易所有不同取值
        /// </summary>
        public char NoReportFlag { get; set; }

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 订阅功能号 固定为620001 资金查询
        /// </summary>
        public int FunctionID
        {
            get
            {
                // The value does not depend on IssueType or any other property, so every instance
                // reports the same function number.
                return 620001;
            }
        }
    

        //申报40单的时候都填写40个代码

        public List<string> list { get; set; } = new List<string>();

        /// <summary>
        /// 默认不上报标志 = 1
        /// </summary>
        public ReqSubcriber()
        {
            // NoReportFlag starts as '1', so a caller that never sets it still sends that value in
            // noreport_flag; the other properties keep their type defaults (0, '\0', null).
            NoReportFlag = '1';
        }

        /// <summary>
        /// The layout declared on the packer, and so the values that follow, depends only on
        /// whether list holds any codes.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Empty list: one account-level record with thirteen columns, no code columns and no
            // exchange_type, so ExchangeType is not sent on this path.
            if (list.Count == 0)
            {
                packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
                packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
                packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
                packer.AddField("password", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);

                packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                // trade_unit and trader_account are declared here, and both receive FundAccount
                // below.
                packer.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("trader_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);

                packer.AddField("issue_type", T2PackerFieldType.TYPE_INT, 16000000, 4);

                packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("noreport_flag", T2PackerFieldType.TYPE_CHAR, 16000000, 4);

                // Values are added in the same order as the thirteen fields declared above, one
                // value for each column.
                packer.AddValue(OpBranchNo);
                packer.AddValue(OpEntrustWay);
                packer.AddValue(OpStation);
                packer.AddValue(BranchNo);
                packer.AddValue(Password);
                packer.AddValue(UserToken);

                // FundAccount is added three times and fills fund_account, trade_unit and
                // trader_account in turn.
                packer.AddValue(FundAccount);
                packer.AddValue(FundAccount);
                packer.AddValue(FundAccount);
                packer.AddValue(OperatorNo);
                packer.AddValue(IssueType);
                packer.AddValue(PositionStr);
                packer.AddValue(NoReportFlag);
            }
            else
            {
                // Non-empty list: the layout differs from the empty case. operator_no moves up to
                // follow branch_no, trade_unit is dropped and exchange_type is added, and three
                // code columns follow.
                packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
                packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
                packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
                packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                
                packer.AddField("password", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);

                packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("trader_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                
                packer.AddField("issue_type", T2PackerFieldType.TYPE_INT, 16000000, 4);

                packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("noreport_flag", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
                packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                //添加套利的逻辑 order second
                if (IssueType == 10003 || IssueType == 33102)
                {
                    // Issue types 10003 and 33102 name the first two code columns arbit_code and
                    // arbicontract_id; any other issue type names them futu_code and
                    // contract_code. The third column is stock_code either way, so every row has
                    // sixteen columns.
                    packer.AddField("arbit_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                    packer.AddField("arbicontract_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                    packer.AddField("stock_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                }
                else
                {
                    packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                    packer.AddField("contract_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                    packer.AddField("stock_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                }

                // One row per code, in list order. For list ["c1", "c2"], two rows are packed;
                // each carries the same thirteen account values and then its code three times,
                // filling whichever three code columns were chosen above.
                foreach (var e in list)
                {
                    packer.AddValue(OpBranchNo);
                    packer.AddValue(OpEntrustWay);
                    packer.AddValue(OpStation);
                    packer.AddValue(BranchNo);
                    packer.AddValue(OperatorNo);
                    packer.AddValue(Password);
                    packer.AddValue(UserToken);

                    // FundAccount fills both fund_account and trader_account on this path.
                    packer.AddValue(FundAccount);
                    packer.AddValue(FundAccount);
                    packer.AddValue(IssueType);
                    packer.AddValue(PositionStr);
                    packer.AddValue(NoReportFlag);
                    packer.AddValue(ExchangeType);
                    // The same code goes into all three code columns of the row.
                    packer.AddValue(e);
                    packer.AddValue(e);
                    packer.AddValue(e);
                }
                                                    



            }



        }
        /// <summary>
        /// 获取主键
        /// </summary>
        /// <returns></returns>
        public string GetKey()
        {
            // Delegates to the virtual GetSelfKey, so a subclass override changes what GetKey
            // returns.
            return GetSelfKey();
        }
        /// <summary>
        /// 可被继承重载
        /// </summary>
        /// <returns></returns>
        public virtual string GetSelfKey()
        {
            // Adding an int to a string concatenates them. BranchNo 8888 with FundAccount "1001"
            // gives "88881001", and a null FundAccount gives just "8888".
            return BranchNo+FundAccount;
        }
        /// <summary>
        /// 合并
        /// </summary>
        /// <param name="req"></param>
        /// <param name="mod"></param>
        public void Merge(IApiMcReq req, ReqMergeType mod)
        {
            // MergeAdd appends each code from req.list that is not already present, keeping the
            // existing order and putting new codes at the end. List [a, b] merged with [b, c]
            // becomes [a, b, c]. req.list is enumerated directly, so it must not be null.
            if (mod == ReqMergeType.MergeAdd)
            {
                foreach (var e in req.list)
                {
                    if (!list.Contains(e))
                        list.Add(e);
                }
            }
            // MergeDel removes the codes of req.list that are found here, and ignores the ones
            // that are absent. List.Remove drops only the first match, so a code held twice keeps
            // one copy. A mode that is neither add nor delete leaves the list unchanged.
            if (mod == ReqMergeType.MergeDel)
            {
                foreach (var e in req.list)
                {
                    if (list.Contains(e))
                        list.Remove(e);
                }
            }
        }
    }
    #endregion

    #region 17002 取消订阅
    /// <summary>
    /// 交易所取消订阅 17002
    /// </summary>
    public class ReqUnSubcribe : IApiMcReq
    {
        /// <summary>
        /// 请求号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 交易类型--1 订阅 2 取消订阅 33101
        /// </summary>
        public int IssueType { get; set; }
        /// <summary>
        /// 分支机构
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        /// 资金账号
        /// </summary>
        public string FundAccount { get; set; }
        /// <summary>
        /// 操作站点
        /// </summary>
        public string OpStation { get; set; }
      
        /// <summary>
        /// 订阅功能号 固定为620002 资金查询
        /// </summary>
        public int FunctionID
        {
            get
            {
                // The constant does not depend on IssueType.
                return 620002;
            }
        }
   

        //申报40单的时候都填写40个代码

        public List<string> list { get; set; } = new List<string>();


        /// <summary>
        /// Follows the same two shapes as the subscribe request but is much narrower: only issue
        /// type, branch and account columns, plus two code columns when list holds codes.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Empty list: one four-value record in which FundAccount fills both fund_account and
            // trader_account. OpStation is packed on neither path.
            if (list.Count == 0)
            {
                packer.AddField("issue_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("branch_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("trader_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);

                packer.AddValue(IssueType);
                packer.AddValue(BranchNo);
                packer.AddValue(FundAccount);
                packer.AddValue(FundAccount);
            }
            else
            {
                packer.BeginPack();
                packer.AddField("issue_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("branch_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("trader_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                packer.AddField("contract_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                // One six-value row per code, with the code in futu_code and contract_code. For
                // list ["c1"], the row is IssueType, BranchNo, FundAccount, FundAccount, "c1",
                // "c1".
                foreach (var e in list)
                {
                    packer.AddValue(IssueType);
                    packer.AddValue(BranchNo);
                    packer.AddValue(FundAccount);
                    packer.AddValue(FundAccount);
                    packer.AddValue(e);
                    packer.AddValue(e);
                }
                
            }
        }
        /// <summary>
        /// 获取主键
        /// </summary>
        /// <returns></returns>
        public string GetKey()
        {
            // Uses the same concatenation as the subscribe request's default key, so a cancel and
            // a subscribe for one account give equal keys unless GetSelfKey is overridden.
            return BranchNo + FundAccount;
        }
        /// <summary>
        /// 合并
        /// </summary>
        /// <param name="req"></param>
        /// <param name="mod"></param>
        public void Merge(IApiMcReq req, ReqMergeType mod)
        {
            // Appends each code of req.list that is not yet present, in req's order.
            if (mod == ReqMergeType.MergeAdd)
            {
                foreach (var e in req.list)
                {
                    if (!list.Contains(e))
                        list.Add(e);
                }
            }
            // Removes the first occurrence of each code of req.list that is present here.
            if (mod == ReqMergeType.MergeDel)
            {
                foreach (var e in req.list)
                {
                    if (list.Contains(e))
                        list.Remove(e);
                }
            }
        }
    }
    #endregion






}
