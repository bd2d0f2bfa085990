/*
 * Describes a user-built combination. Its defaults are ExchangeType "UserComb", subtraction price
 * merging, the CustomComb type and AllowLoss at double.MaxValue. Entries are kept in two
 * ConcurrentDictionary collections, LeftCodes and RightCodes, each mapping a string key to a
 * CompositionCodeInfo. Each side is thread-safe on its own, but a change spanning both sides is
 * not atomic. Nothing here raises change notifications.
 */
using System.Collections.Concurrent;

namespace Prironor.DataModel.Common
{
    public class CustomArbitrage
    {
        /// <summary>
        /// 代码
        /// </summary>
        public string Code
        {
            // Code always returns CodeName and its setter discards the value, so renaming must go
            // through CodeName.
            get { return this.CodeName; }
            set { }
        }

        /// <summary>
        /// 代码名称
        /// </summary>
        public string CodeName
        {
            get;
            set;
        }

        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeType
        {
            get;
            set;
        }

        /// <summary>
        /// 价格计算方式 如减差或者除差
        /// </summary>
        public PriceMergeModes PriceMergeMode { get; set; }

        /// <summary>
        /// 是否指定开平
        /// </summary>
        public bool IsSpecifyKp { get; set; }

        /// <summary>
        /// 是否指定保值
        /// </summary>
        public bool IsSpecifyHedge { get; set; }

        /// <summary>
        /// 组合最大亏损
        /// </summary>
        public double AllowLoss { get; set; }

        /// <summary>
        /// 组合是否上报 '0'上报，'1'不报
        /// </summary>
        public char ReportFlag { get; set; }

        /// <summary>
        /// 组合合约组合类型
        /// </summary>
        public CombinationType CombType { get; set; }

        /// <summary>
        /// 组合的腿
        /// </summary>
        public ConcurrentDictionary<string, CompositionCodeInfo> LeftCodes { get; set; }

        /// <summary>
        /// 组合的腿
        /// </summary>
        public ConcurrentDictionary<string, CompositionCodeInfo> RightCodes { get; set; }

        /// <summary>
        /// ReportFlag is left as the NUL char, neither of the two values its summary names.
        /// CodeName stays null, which also makes Code null.
        /// </summary>
        public CustomArbitrage()
        {
            this.ExchangeType = "UserComb";
            this.AllowLoss = double.MaxValue;
            this.CombType = CombinationType.CustomComb;
            this.PriceMergeMode = PriceMergeModes.Subtraction;
            this.LeftCodes = new ConcurrentDictionary<string, CompositionCodeInfo>();
            this.RightCodes = new ConcurrentDictionary<string, CompositionCodeInfo>();
        }
    }
}
