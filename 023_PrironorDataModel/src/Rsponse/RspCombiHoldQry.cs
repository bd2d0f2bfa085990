/*
 * Holds one row from a combination holding query and raises PropertyChanged when the amounts,
 * prices, profit, market value, margin or real ratio change. Identity and descriptive fields such
 * as codes, names, dates and TemplateRatio are plain auto-properties that raise no notification.
 * The stored figures do not depend on one another: setting LastPrice or HoldAmount does not
 * recompute MarketValue, IncomeBalance or RealRatio, so whoever fills the object must set each
 * one.
 */
using Prironor.DataModel.BusinessFrame;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 原请求：RspCombiHoldQry
    /// </summary>
    public class RspCombiHoldQry:INotifyPropertyChanged
    {
        ///// <summary>
        ///// 请求编号
        ///// </summary>
        public int RequestID
        {
            // RequestID, ErrorNo and ErrorInfo raise no change notification when set.
            get;
            set;
        }
        /// <summary>
        /// 0表示成功，错误号
        /// </summary>
        public int ErrorNo
        {
            get;
            set;
        }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo
        {
            get;
            set;
        }

        /// <summary>
        /// 证券营业部
        /// </summary>
        public int BranchNo { get; set; }
        /// <summary>
        /// 组合代码
        /// </summary>
        public string CombiNo
        {
            get;
            set;
        }
        /// <summary>
        /// 产品账号
        /// </summary>
        public string ProdAccount { get; set; }
        /// <summary>
        /// 组合资产类别
        /// </summary>
        public char CombiAssetKind { get; set; }
        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 货币代码
        /// </summary>
        public string MoneyType { get; set; }
        /// <summary>
        /// 证券代码(重置后)
        /// </summary>
        public string StockCodeReset { get; set; }
        /// <summary>
        /// 中文名称
        /// </summary>
        public string CodeName { get; set; }
        /// <summary>
        /// 买卖方向
        /// </summary>
        public char EntrustBs { get; set; }

        /// <summary>
        /// Each notifying property pairs a private backing field with a setter that assigns first
        /// and then raises the event. It does this every time, even when the value has not changed.
        /// </summary>
        private int _CurrentAmount;
        /// <summary>
        /// 当前数量
        /// </summary>
        public int CurrentAmount
        {
            get { return _CurrentAmount; }
            set 
            { 
                _CurrentAmount = value;
                OnPropertyChanged("CurrentAmount");
            }
        }
        private int _HoldAmount;
        /// <summary>
        /// 股票余额
        /// </summary>
        public int HoldAmount
        {
            get { return _HoldAmount; }
            set 
            {
                _HoldAmount = value;
                OnPropertyChanged("HoldAmount");
            }
        }

        private int _EnableAmount;
        /// <summary>
        /// 可用余额
        /// </summary>
        public int EnableAmount
        {
            get { return _EnableAmount; }
            set 
            {
                _EnableAmount = value;
                OnPropertyChanged("EnableAmount");
            }
        }
        private double _CostPrice;
        /// <summary>
        /// 成本价
        /// </summary>
        public double CostPrice
        {
            get { return _CostPrice; }
            set 
            { 
                _CostPrice = value;
                OnPropertyChanged("CostPrice");
            }
        }
        /// <summary>
        /// The backing field is named in lower camel case, unlike its neighbours, but the event
        /// still carries the name "LastPrice".
        /// </summary>
        private double _lastPrice;
        /// <summary>
        /// 最新价
        /// </summary>
        public double LastPrice
        {
            get { return _lastPrice; }
            set 
            {
                _lastPrice = value;
                OnPropertyChanged("LastPrice");
            }
        }
        private double _IncomeBalance;
        /// <summary>
        /// 参考盈亏
        /// </summary>
        public double IncomeBalance
        {
            get { return _IncomeBalance; }
            set 
            { 
                _IncomeBalance = value;
                OnPropertyChanged("IncomeBalance");
            }
        }
        /// <summary>
        /// MarketValue is stored as given; it is not computed from LastPrice and an amount.
        /// </summary>
        private double _MarketValue;
        /// <summary>
        /// 股票市值
        /// </summary>
        public double MarketValue
        {
            get { return _MarketValue; }
            set 
            {
                _MarketValue = value;
                OnPropertyChanged("MarketValue");
            }
        }
        private double _HoldMargin;
        /// <summary>
        /// 持仓占用保证金
        /// </summary>
        public double HoldMargin
        {
            get { return _HoldMargin; }
            set 
            { 
                _HoldMargin = value;
                OnPropertyChanged("HoldMargin");
            }
        }
        /// <summary>
        /// 更新日期
        /// </summary>
        public int UpdateDate { get; set; }
        /// <summary>
        /// 建仓日期
        /// </summary>
        public int EstablishData { get; set; }
        /// <summary>
        /// 模板股票比率
        /// </summary>
        public double TemplateRatio { get; set; }
        /// <summary>
        /// RealRatio notifies on change, while TemplateRatio above is a plain auto-property, so
        /// only the real ratio refreshes bindings.
        /// </summary>
        private double _RealRatio;
        /// <summary>
        /// 实盘股票比率(实际比例)
        /// </summary>
        public double RealRatio 
        {
            get { return _RealRatio; }
            set
            {
                _RealRatio = value;
                OnPropertyChanged("RealRatio");
            }
        }
        /// <summary>
        /// 位置
        /// </summary>
        public string PositionStr { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Public, so code outside the class can raise a notification for any name, including names
        /// that are not properties here.
        /// </summary>
        public void OnPropertyChanged(string propertyName)
        {
            // With no subscribers, the null-conditional call does nothing.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
