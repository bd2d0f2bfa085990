using Prironor.DataModel.BusinessFrame;
using System;


namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 撤单请求字段
    /// </summary>
    public class ReqWithdrawField : ReqLMEStrategyVerify
    {
        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit { get; set; }
        /// <summary>
        /// 委托编号
        /// </summary>
        public Int32 EntrustNo { get; set; }
        /// <summary>
        /// 交易市场
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 产品代码
        /// </summary>
        public string EntrustCode { get; set; }
        /// <summary>
        /// 【仅对撤单查询有意义】回报索引ID
        /// </summary>
        public string ConfirmId { get; set; }
        /// <summary>
        /// 会话ID
        /// </summary>
        public int SessionNo { get; set; }
        /// <summary>
        /// 委托场合
        /// </summary>
        public string EntrustOccasion { get; set; }
        /// <summary>
        /// 分投套参考信息
        /// </summary>
        public string EntrustReference { get; set; }
        /// <summary>
        /// 委托申请编号
        /// </summary>
        public string WithdrawReference { get; set; }
        /// <summary>
        /// 委托日期
        /// </summary>
        public Int32 InitDate { get; set; }
        /// <summary>
        /// 客户端请求ID
        /// </summary>
        public Int32 RequestID { get; set; }
        /// <summary>
        /// PT登录账号
        /// </summary>
        public string PtinvestAccount { get; set; }
        /// <summary>
        /// 账号体系
        /// </summary>
        public char BatchFlag { get; set; }
        /// <summary>
        /// 申请操作员
        /// </summary>
        public string PropAuditOperatorNo { get; set; }   //报盘操作员
        /// <summary>
        /// 申请站点
        /// </summary>
        public string PropAuditOpStation { get; set; }//操作站点
        /// <summary>
        /// 交易员号(非必填)
        /// </summary>
        public string TraderId { get; set; }
        /// <summary>
        /// 产品账号
        /// </summary>
        public string ProdAccount { get; set; }
        /// <summary>
        /// 经纪人编号
        /// </summary>
        public string BrokerId { get; set; }

        /// <summary>
        /// 资金账号
        /// </summary>
        public string FundAccount { get; set; }

        /// <summary>
        /// 接入平台类型
        /// </summary>
        public char AccessPlatType { get; set; }

        /// <summary>
        /// 委托来源
        /// </summary>
        public Int32 SubSysId { get; set; }
        /// <summary>
        /// 电话号码
        /// </summary>
        public string TelePhone { get; set; }
    }
}
