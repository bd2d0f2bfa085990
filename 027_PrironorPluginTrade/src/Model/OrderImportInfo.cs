/*
 * Defines the column identifiers for importing ordinary orders and the row model that holds one
 * imported order. Unlike the condition-order row, this row keeps side, direction, hedge and trade
 * type as chars and price and amount as doubles. Only its selection flag raises change
 * notifications.
 */
using Prironor.DataModel.Common;
using Prironor.DataModel;
using Prironor.DataModel.Rsponse;
using HSUCF.WPF.Core;

namespace Prironor.Plugin.Trade.Model
{
    /// <summary>
    /// 委托导入列标识
    /// </summary>
    class OrderExcelColumnID
    {
        /// <summary>
        /// 交易所代码
        /// </summary>
        public const string Exchange = "Exchange";
        /// <summary>
        /// 合约代码
        /// </summary>
        public const string Contract = "Contract";
        /// <summary>
        /// 资产账户
        /// </summary>
        public const string FundAccount = "FundAccount";
        /// <summary>
        /// 买卖方向
        /// </summary>
        public const string Bs = "Bs";
        /// <summary>
        /// 期货开平方向
        /// </summary>
        public const string FutuDirection = "OpenClose";
        /// <summary>
        /// 委托价格
        /// </summary>
        public const string EntrustPrice = "EntrustPrice";
        /// <summary>
        /// 委托数量
        /// </summary>
        public const string EntrustAmount = "EntrustAmount";
        /// <summary>
        /// 投机套保
        /// </summary>
        public const string Hedge = "Hedge";
        /// <summary>
        /// 触发价格
        /// </summary>
        public const string SpringPrice = "SpringPrice";
        /// <summary>
        /// 最小成交量
        /// </summary>
        public const string MinVolumn = "MinVolumn";
        /// <summary>
        /// 委托属性
        /// </summary>
        public const string EntrustProp = "EntrustProp";
        /// <summary>
        /// 时间类型
        /// </summary>
        public const string TimeCondition = "TimeCondition";
        /// <summary>
        /// 成交类型
        /// </summary>
        public const string WeaveType = "WeaveType";
        /// <summary>
        /// 产品账户
        /// </summary>
        public const string ProductNo = "ProductNo";
        /// <summary>
        /// 策略编号
        /// </summary>
        public const string StrategyNo = "StrategyNo";
    }

    /// <summary>
    /// One row of an order import; starts selected, and IsSelect is the only property whose changes
    /// a bound view is told about.
    /// </summary>
    public class OrderImportInfo : HSUCF.WPF.Core.ObservableObject
    {        
        private bool isSelect;        

        public OrderImportInfo()
        {
            this.IsSelect = true;            
        }

        public bool IsSelect
        {
            get
            {
                return this.isSelect;
            }
            set
            {
                if (this.isSelect != value)
                {
                    this.isSelect = value;
                    this.RaisePropertyChanged("IsSelect");
                }
            }
        }

        /// <summary>
        /// The order columns are plain auto-properties, so changing them after binding does not
        /// refresh a view.
        /// </summary>
        public string FundAccount { get; set; }
        public string Exchange { get; set; }
        public string ContractCode { get; set; }
        /// <summary>
        /// Bs, Direction, Hedge and WeaveType hold single-character codes and stay '\0' until
        /// assigned.
        /// </summary>
        public char Bs { get; set; }
        public char Direction { get; set; }
        /// <summary>
        /// EntrustAmount is a double like the price, so this model does not by itself limit amounts
        /// to whole numbers.
        /// </summary>
        public double EntrustPrice { get; set; }
        public double EntrustAmount { get; set; }
        public char Hedge { get; set; }
        /// <summary>
        /// EntrustProp stays a string, the same type that OrderCommandInfo.EntrustProp compares
        /// against its EntrustProp constants.
        /// </summary>
        public string EntrustProp { get; set; }
        public char WeaveType { get; set; }
        public string ProductNo { get; set; }
        public string StrategyNo { get; set; }       
    }
}
