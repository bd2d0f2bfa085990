/*
 * Holds one position row of a combination, as returned in a response, and lets bound views follow
 * changes to part of it. Six properties (CombiNo, CombiName, ProductAccount, HoldAmount,
 * CostPrice, IncomeBalance) store into a backing field and then raise PropertyChanged with their
 * own name. The remaining properties are plain auto-properties and raise nothing when assigned.
 * The event fires on every set, even when the new value equals the old one.
 */
using System.ComponentModel;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 应答组合持仓
    /// </summary>
    public class RspStrategyHold : INotifyPropertyChanged
    {
        /// <summary>
        /// Subscribers receive the property name produced by nameof, so renaming a notifying
        /// property also changes the name they see.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for the given name; when no handler is attached the event is null
        /// and the call does nothing.
        /// </summary>
        private void OnPropertyChanged(string Name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(Name));
            }
        }

        /// <summary>
        /// 返回码
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 返回信息
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 营业部代码
        /// </summary>
        public int BranchNo { get; set; }

        private string _combiNo;
        /// <summary>
        /// 组合代码
        /// </summary>
        public string CombiNo
        {
            get => _combiNo;
            // Stores first and notifies second, so a handler that reads CombiNo inside the event
            // already sees the new value.
            set
            {
                _combiNo = value;
                OnPropertyChanged(nameof(CombiNo));
            }
        }

        /// <summary>
        /// 交易员ID
        /// </summary>
        public string TraderId { get; set; }

        private string _combiName;
        /// <summary>
        /// 组合名称
        /// </summary>
        public string CombiName
        { 
            get => _combiName;
            set
            {
                _combiName = value;
                OnPropertyChanged(nameof(CombiName));
            }
        }

        private string _productAccount;
        /// <summary>
        /// 产品代码
        /// </summary>
        public string ProductAccount 
        {
            get => _productAccount;
            set
            {
                _productAccount = value;
                OnPropertyChanged(nameof(ProductAccount));
            }
        }

        /// <summary>
        /// 组合资产属性
        /// <remarks>
        /// 0 非171非174
        /// 1 171/174
        /// </remarks>
        /// </summary>
        public char CombiAssetKind { get; set; }

        /// <summary>
        /// 交易所类型
        /// <remarks>
        /// 见交易所类型
        /// </remarks>
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 币种
        /// </summary>
        public string MoneyType { get; set; }

        /// <summary>
        /// 证券代码
        /// </summary>
        public string StockCode { get; set; }

        /// <summary>
        /// 组合持仓类型
        /// <remarks>
        /// 1 交易持仓
        /// 2 质押回购持仓
        /// 3 ETF申赎
        /// 4 ETF套利
        /// </remarks>
        /// </summary>
        public char CombiHoldType { get; set; }

        /// <summary>
        /// Share count or bond face amount is kept as an int, so fractional amounts cannot be held
        /// here.
        /// </summary>
        private int _holdAmount;
        /// <summary>
        /// 证券股数/债券面额
        /// </summary>
        public int HoldAmount 
        {
            get => _holdAmount;
            set
            {
                _holdAmount = value;
                OnPropertyChanged(nameof(HoldAmount));
            }
        }

        /// <summary>
        /// This backing field is public; assigning _costPrice directly changes CostPrice without
        /// raising PropertyChanged.
        /// </summary>
        public double _costPrice;
        /// <summary>
        /// 成本价
        /// </summary>
        public double CostPrice 
        {
            get => _costPrice;
            set
            {
                _costPrice = value;
                OnPropertyChanged(nameof(CostPrice));
            } 
        }

        /// <summary>
        /// As with _costPrice, writing _incomeBalance directly skips the notification that the
        /// IncomeBalance setter raises.
        /// </summary>
        public double _incomeBalance;
        /// <summary>
        /// 收益金额
        /// </summary>
        public double IncomeBalance 
        {
            get => _incomeBalance;
            set
            {
                _incomeBalance = value;
                OnPropertyChanged(nameof(IncomeBalance));
            }
        }

        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }
    }
}
