/*
 * Describes a queried order on top of Response's error fields. It holds the fund account, the
 * entrusted amount, price and direction, the traded amount, average price and turnover, the order
 * status and an error flag. AccountID and the three entrust fields are plain auto-properties,
 * while the traded figures, status and error flag go through GetValue and SetValue.
 */
using System;

namespace SELLAFEN
{
    public class QueryResponse : Response
    {
        /// <summary>
        /// 资金账号
        /// </summary>
        public String AccountID { get; set; }

        /// <summary>
        /// 已成交数量
        /// </summary>

        public int BusinessAmount
        {
            get { return GetValue(() => BusinessAmount); }
            set { SetValue(() => BusinessAmount, value); }
        }

        /// <summary>
        /// 成交均价  【成交金额/成交数量】可能为null
        /// </summary>
        public double BusinessPrice
        {
            get { return GetValue(() => BusinessPrice); }
            set { SetValue(() => BusinessPrice, value); }
        }

        /// <summary>
        /// 成交金额
        /// </summary>
        public double BusinessBalance
        {
            get { return GetValue(() => BusinessBalance); }
            set { SetValue(() => BusinessBalance, value); }
        }

        /// <summary>
        /// 委托数量
        /// </summary>
        public int EntrustAmount { get; set; }

        /// <summary>
        /// 委托价格  【对于市价委托为0】
        /// </summary>
        public double EntrustPrice { get; set; }

        /// <summary>
        /// 委托方向
        /// </summary>
        public EntrustBS EntrustBS { get; set; }

        /// <summary>
        /// 委托状态
        /// </summary>
        public EntrustStatus EntrustStatus
        {
            get { return GetValue(() => EntrustStatus); }
            set { SetValue(() => EntrustStatus, value); }
        }

        public ErrorFlagEnum ErrorFlag
        {
            get { return GetValue(() => ErrorFlag); }
            set { SetValue(() => ErrorFlag, value); }
        }

        /// <summary>
        /// 构建自己的委托单键值
        /// </summary>
        public virtual string GetEntrustKey()
        {
            return null;
        }

        /// <summary>
        /// Returns 0 in this class, so any subclass that doesn't override it reports zero.
        /// </summary>
        public virtual int GetHangAmount()
        {
            return 0;
        }
    }
}
