/*
 * Holds the state of one entrust-and-withdraw task: account and model identifiers, the entrust
 * numbers received, price offset settings, timing limits and the callbacks that outside code plugs
 * in. The constructor seeds the response tracker with the entrust amount and sets default limits.
 * Properties marked JsonIgnore (timeout, update object and all delegates) are left out when
 * Newtonsoft serializes the object, so only plain data is written.
 */
using SELLAFEN.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;

namespace SELLAFEN.DataCenter
{
    public class WithdrawInfo
    {
        /// <summary>
        /// 构造
        /// </summary>
        public WithdrawInfo(int EntrustAmount)
        {
            // Entrust numbers map to a bool flag, and ConcurrentDictionary lets several threads
            // add or update entries without outside locking.
            EntrustNos = new ConcurrentDictionary<string, bool>();
            this.Response = new ResponseManger();
            // The response tracker is registered with the same amount stored below. EntrustAmount
            // can only be set here, but Response has a public setter, so replacing it can break
            // this match.
            this.Response.AddEntrsut(EntrustAmount);
            this.EntrustAmount = EntrustAmount;
            this.IsFinish = false;
            // Default limits are at most 2 withdraw rounds, 3 seconds apart. NeedWithdraw,
            // AutoWithdraw and HasError are not set here, so they start false, and Offset starts
            // at 0.
            this.MaxWithDrawTimes = 2;
            this.NeedRedeem = true;
            this.WithdrawTimespan = TimeSpan.FromSeconds(3);
        }

        /// <summary>
        /// 账户
        /// </summary>
        public TriggerInfos Acount { get; set; }
        /// <summary>
        /// 模型ID
        /// </summary>
        public string ModelID { get; set; }
        /// <summary>
        /// 账户ID
        /// </summary>
        public string AccountID { get; set; }
        /// <summary>
        /// 委托号
        /// </summary>
        public ConcurrentDictionary<string, bool> EntrustNos { get; set; }

        public EntrustBS EntrustBS { get; set; }

        public double Offset { get; set; }



        public OffsetType OffsetType { get; set; }

        /// <summary>
        /// 标的类型
        /// </summary>
        public UnderlyingTypeEnum UnderlyingType { get; set; }

        /// <summary>
        /// 基差
        /// </summary>
        public Handicap Handicap { get; set; }
        /// <summary>
        /// 时间间隔
        /// </summary>
        public TimeSpan WithdrawTimespan { get; set; }

        /// <summary>
        /// 是否完成任务
        /// </summary>
        public bool IsFinish { get; set; }

        /// <summary>
        /// 需要撤单?
        /// </summary>
        public bool NeedWithdraw { get; set; }

        /// <summary>
        /// 自动撤单
        /// </summary>
        public bool AutoWithdraw { get; set; }


        public bool NeedRedeem { get; set; }

        /// <summary>
        /// 当处于撤单状态时，出现异常后，表示后续的撤单不再进行
        /// </summary>
        public bool HasError { get; set; }
        /// <summary>
        /// 最后期限
        /// </summary>
        public DateTime EndTime { get; set; }

        public int MaxWithDrawTimes { get; set; }

        public string Code { get; set; }

        public string Market { get; set; }

        public string Key { get; set; }

        /// <summary>
        /// 委托数量
        /// </summary>
        public int EntrustAmount { get; private set; }

        /// <summary>
        /// 超时
        /// </summary>
        [JsonIgnore]
        public Timeout Timeout { get; set; }

        /// <summary>
        /// Publicly settable, unlike EntrustAmount, which only the constructor sets.
        /// </summary>
        public ResponseManger Response { get; set; }
        /// <summary>
        /// 最后一次推送的信息
        /// </summary>
        public QueryResponse LastResponse { get; set; }

        /// <summary>
        /// Ignored members are not restored from JSON, so after deserialization they are null until
        /// assigned again.
        /// </summary>
        [JsonIgnore]
        public IUpdateResponse UpdateObject { get; set; }

        [JsonIgnore]
        public Action<WithdrawInfo, QueryResponse> ErrorAction { get; set; }
        [JsonIgnore]
        public Action<WithdrawInfo, Request> RequestAction { get; set; }
        [JsonIgnore]
        public Action<WithdrawInfo, QueryResponse> ResponseAction { get; set; }
        /// <summary>
        /// These Func callbacks return values (limit price, withdraw permission, entrust request).
        /// They are null until assigned, so they must be set before anything invokes them.
        /// </summary>
        [JsonIgnore]
        public Func<WithdrawInfo, double> GetLimitPrice { get; set; }
        [JsonIgnore]
        public Func<WithdrawInfo, bool> CanWithdraw { get; set; }
        [JsonIgnore]
        public Action<WithdrawInfo> FinishEvent { get; set; }

        [JsonIgnore]
        public Func<WithdrawInfo, Request> GetEntrust { get; set; }

        [JsonIgnore]
        public Action<WithdrawInfo, QueryResponse> OrderResponseInfo { get; set; }

        /// <summary>
        /// Like the other delegates, this notification callback holds no default handler.
        /// </summary>
        [JsonIgnore]
        public Action<WithdrawInfo> EndTimeNotify { get; set; }
    }
}
