/*
 * Describes one product: its account, display name, the broker accounts attached to it and its
 * strategy group list. The constructor creates both lists empty, so a new instance can be
 * enumerated and appended to without null checks, though a setter can still replace either list.
 */
using System.Collections.Generic;
using System.Windows;

namespace Prironor.DataModel.Common
{
    public class CombProduct
    {
        /// <summary>
        /// 账户
        /// </summary>
        public string ProdAccount
        {
            get;
            set;
        }

        /// <summary>
        /// 产品名
        /// </summary>
        public string ProductName { get; set; }

        /// <summary>
        /// 账户下挂账户列表
        /// </summary>
        public List<UserBase> BrokerAccountList
        {
            get;
            set;
        }
        /// <summary>
        /// 策略组（模型组合）信息，只有下挂账户点击添加帐户的保存时才会有
        /// </summary>
        public List<StrategyNameInfo> StrategyNameList
        {
            get;
            set;
        }

        public CombProduct()
        {
            this.BrokerAccountList = new List<UserBase>();
            this.StrategyNameList = new List<StrategyNameInfo>();
        }
    }
}
