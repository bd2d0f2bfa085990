/*
 * Sends instruction query, insert, audit and cancel requests through the trade API of the current
 * operator user and turns the callbacks into events. It also filters pushed instruction updates
 * down to those belonging to that operator. Each request method picks the user with GetOprUsers,
 * returns -1 when there is none, and otherwise returns the API call's result. Query results and
 * pushes both go out through InstructionNotify, which InstructionCalcService subscribes to for
 * instruction volumes.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using Prironor.Api.TradeApi.Mgr;
using Prironor.Business.Core.Services.Detail;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;

namespace Prironor.Business.Core.Services
{
    /// <summary>
    /// Values are character codes, compared against RspInstruct.ActionType through a (char) cast.
    /// </summary>
    public enum InstructActionType
    {
        /// <summary>新增指令</summary>
        Add = '1',

        /// <summary>撤单(指令新增时主动拒绝或经纪公司撤单)</summary>
        Canceled = '2',

        /// <summary>审批通过</summary>
        Approved = '3',

        /// <summary>审批拒绝(指令审批时主动拒绝)</summary>
        Rejected = '4'
    }

    public class InstructionService
    {
        private static InstructionService _Service = new InstructionService();
        public static InstructionService GetInstance()
        {
            return _Service;
        }

        public event Action<RspInstruct> InstructionNotify;
        public int QryInstruction(ReqQryInstruct req)
        {
            var opr = GetOprUsers();
            if (opr != null)
            {
                // The callback raises InstructionNotify for every returned row, whether or not
                // isEnd marks the last one.
                return ClientTradeApiMgr.GetIntance().TradeApi(opr).ReqQryInstruct(req, (rsp, isEnd) =>
                {
                    if (InstructionNotify != null)
                    {
                        InstructionNotify(rsp);
                    }
                });
            }
            // -1 means no operator user was found and nothing was sent.
            return -1;
        }

        public event Action<RspInstruct> RspInsertInstruction;
        public int InsertInstruction(ReqInsertInstruct req)
        {
            var opr = GetOprUsers();
            if (opr != null)
            {
                return ClientTradeApiMgr.GetIntance().TradeApi(opr).ReqInsertInstruct(req, rsp =>
                {
                    if (RspInsertInstruction != null)
                    {
                        RspInsertInstruction(rsp);
                    }
                });
            }
            return -1;
        }

        public event Action<RspOperateInstruct> RspInstructAudit;
        public int AuditInstruction(ReqAuditInstruct req)
        {
            var opr = GetOprUsers();
            if (opr != null)
            {
                return ClientTradeApiMgr.GetIntance().TradeApi(opr).ReqAuditInstruct(req, rsp =>
                {
                    if (RspInstructAudit != null)
                    {
                        RspInstructAudit(rsp);
                    }
                });
            }
            return -1;
        }

        /// <summary> 撤单 </summary>
        public int CancelInstruction(ReqCancelInstruct req)
        {
            var opr = GetOprUsers();
            if (opr != null)
            {
                // Cancel results are reported through RspInstructAudit, the same event used for
                // audit results.
                return ClientTradeApiMgr.GetIntance().TradeApi(opr).ReqCancelInstruct(req, rsp =>
                {
                    if (RspInstructAudit != null)
                    {
                        RspInstructAudit(rsp);
                    }
                });
            }
            return -1;
        }

        /// <summary> 指令通知 </summary>
        public void OnRtnInstruction(UserBase opr, RspInstruct value)
        {
            if (value == null)
            {
                return;
            }

            // Updates for other operators are dropped without logging or notification.
            if (IsMyInstruction(opr, value))
            {
                // 记录指令日志，权限～投资人账号
                NLogger.LogBusiInfo(string.Format("指令[{0}] {1} {2} {3} {4} 指令数量:{5} 成交数量:{6}"
                    , value.InstructNo
                    , DataModel.Common.DataDictionary.GetInstance().GetDisp<char>(DataModel.Common.DataDictionary.DictNoInstructStatus, value.InstructStatus)
                    , value.EntrustCode
                    , DataModel.Common.DataDictionary.GetInstance().GetDisp<char>(DataModel.Common.DataDictionary.DictNoBS, value.EntrustBs)
                    , DataModel.Common.DataDictionary.GetInstance().GetDisp<char>(DataModel.Common.DataDictionary.DictNoDirection, value.Direction)
                    , value.InstructAmount
                    , value.BusinessAmount), "");

                // 指令变更声音
                if (value.ActionType == (char)InstructActionType.Add)
                {
                    // At most one sound plays per push. An Add action wins even if the status is
                    // also '6', Rejected comes next, and the finished sound plays only for other
                    // actions with status '6'.
                    SoundUtility.GetInstance().PlayInstructAdd();
                }
                else if (value.ActionType == (char)InstructActionType.Rejected)
                {
                    SoundUtility.GetInstance().PlayInstructRejected();
                }
                else if (value.InstructStatus == '6')
                {
                    SoundUtility.GetInstance().PlayInstructFinished();
                }

                if (InstructionNotify != null)
                {
                    InstructionNotify(value);
                }
            }
        }

        /// <summary> 是不是我的指令 </summary>
        private bool IsMyInstruction(UserBase opr, RspInstruct value)
        {
            // Operators whose kind contains 'A' match on the instruction's operator ID. All others
            // match on its trader ID.
            if (opr.OperatorKind.Contains('A'))            // 权限
            {
                return opr.OperatorNo == value.InstructOperatorID;
            }
            return opr.OperatorNo == value.InstructTraderID;
        }

        /// <summary>
        /// The operator user, or else the logged-in user whose login gave an operator kind (the
        /// futures operator: of several, the one the latest login named, else the first), kept here
        /// so that other requests do not go through it.
        /// </summary>
        public UserBase GetOprUsers()
        {
            // The filtered sequence is lazy, so each FirstOrDefault below walks the login users
            // again, and LastLoginAccount is read for each user checked.
            var oprs = UserLoginMgr.GetInstance().GetAllLoginUser().Where(u => !string.IsNullOrEmpty(u.OperatorKind));
            return UserLoginMgr.GetInstance().GetUserOperator()
                ?? oprs.FirstOrDefault(u => u.AccountID == UserLoginMgr.GetInstance().LastLoginAccount) ?? oprs.FirstOrDefault();
        }
    }
}
