/*
 * Holds the data behind an options order-entry screen. OptionInfo is a plain record of one
 * contract, mostly in strings, and OptionOrderModel is the bindable order model that lists such
 * records in OptionInfos and keeps the current one in SelectedOptionInfo. Nearly every
 * OptionOrderModel property goes through the inherited GetValue and SetValue keyed by a lambda
 * naming itself; AmountPerHand is a plain auto-property. Neither class derives anything, so
 * callers must fill each derived field; a LimitUpPrice of 1.2 with a SettlementPrice of 1.0 needs
 * LimitUpPriceDiffWithPreSquarePrice set to 0.2 by hand.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using CommonDataInterfaceCenter;
using HSUCF.WPF.Core;

namespace OptionsCommonLibs
{
    /// <summary>
    /// 期权数据集合
    /// </summary>
    public class OptionInfo
    {
        /// <summary>
        /// 期权市场代码
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 展示数据（presnetation)
        /// </summary>
        public string DisplayPath { get; set; }

        /// <summary>
        /// 原始数据 （PrimaryCode）
        /// </summary>
        public string OriginalValue { get; set; }

        /// <summary>
        /// 期权代码
        /// </summary>
        public string PrimaryCode { get; set; }

        /// <summary>
        /// 期权的标的代码
        /// </summary>
        public string ParentPrimaryCode { get; set; }

        /// <summary>
        /// 层级
        /// </summary>
        public int OptionlLevel { get; set; }

        /// <summary>
        /// 每手数量
        /// </summary>
        public string AmountPerHand { get; set; }

        /// <summary>
        /// 最小波动单位（ 股指系列：0.0001）
        /// </summary>
        public double OptPriceStep { get; set; }

        /// <summary>
        /// 施权价
        /// </summary>
        public string OptUpPrice { get; set; }

        /// <summary>
        /// 施权价下限价格
        /// </summary>
        public string OptDownPrice { get; set; }

        /// <summary>
        /// 期权代码
        /// </summary>
        public string OptionCode { get; set; }

        /// <summary>
        /// 期权方向
        /// </summary>
        public string DirectionType { get; set; }

        /// <summary>
        /// 记录代码ID
        /// </summary>
        public int RecordId { get; set; }

        /// <summary>
        /// 可用数量
        /// </summary>
        public string EnableAmount { get; set; }

        /// <summary>
        /// 正股代码
        /// </summary>
        public string StockCode { get; set; }

        /// <summary>
        /// 正股名称
        /// </summary>
        public string StockName { get; set; }

        /// <summary>
        /// 最新价
        /// </summary>
        public string NewPrice { get; set; }

        /// <summary>
        /// 行权价
        /// </summary>
        public string ExercisePrice { get; set; }

        /// <summary>
        /// Plain auto-property like every OptionInfo member, so assigning it raises no change
        /// notification from this class. OptionInfo items reach the view through
        /// OptionOrderModel.OptionInfos, an ObservableCollection, which announces items being
        /// added, removed or replaced but not edits to a field of an item already in it; a caller
        /// that changes this value on a listed item and needs the view to follow has to replace the
        /// item or the collection.
        /// </summary>
        public string LastSelectedOptionCode { get; set; }
    }

    /// <summary>
    /// 期权下单数据集合
    /// </summary>
	
    public class OptionOrderModel : ViewModelBase
    {
		#region 界面数据显示

		/// <summary>
		/// 期权代码
		/// </summary>
		public string OptionCode { get { return GetValue(() => OptionCode); } set { SetValue(() => OptionCode, value); } }

		/// <summary>
		/// 期权名称
		/// </summary>
		public string OptionName { get { return GetValue(() => OptionName); } set { SetValue(() => OptionName, value); } }

        /// <summary>
        /// 合约乘数
        /// </summary>
        public string AmountPerHand { get; set; }

		/// <summary>
		/// 期权类型
		/// </summary>
		public string OptionType { get { return GetValue(() => OptionType); } set { SetValue(() => OptionType, value); } }

		/// <summary>
		/// 期权颜色
		/// </summary>
		public string OptionColor { get { return GetValue(() => OptionColor); } set { SetValue(() => OptionColor, value); } }

		/// <summary>
		/// 期权现价
		/// </summary>
		public string OptionNowPrice { get { return GetValue(() => OptionNowPrice); } set { SetValue(() => OptionNowPrice, value); } }

		/// <summary>
		/// 期权涨跌
		/// </summary>
		public string RiseAndFallRange { get { return GetValue(() => RiseAndFallRange); } set { SetValue(() => RiseAndFallRange, value); } }

        /// <summary>
        /// 期权涨跌额
        /// </summary>
        public string RiseAndFallValue { get { return GetValue(() => RiseAndFallValue); } set { SetValue(() => RiseAndFallValue, value); } }

		/// <summary>
		/// 开平仓
		/// </summary>
		public int PositionType { get { return GetValue(() => PositionType); } set { SetValue(() => PositionType, value); } }

		/// <summary>
		/// 多空
		/// </summary>
		public string DirectionType { get { return GetValue(() => DirectionType); } set { SetValue(() => DirectionType, value); } }

		/// <summary>
		/// 期权涨跌符号
		/// </summary>
		public string RiseAndFallFlag { get { return GetValue(() => RiseAndFallFlag); } set { SetValue(() => RiseAndFallFlag, value); } }

		/// <summary>
		/// 涨跌幅箭头资源Key
		/// </summary>
		public string ArrowResourceKey { get { return GetValue(() => ArrowResourceKey); } set { SetValue(() => ArrowResourceKey, value); } }

		/// <summary>
		/// 委托类型列举
		/// </summary>
		public List<EntrustType> EntrustTypes { get { return GetValue(() => EntrustTypes); } set { SetValue(() => EntrustTypes, value); } }

		/// <summary>
		/// 选中的委托类型
		/// </summary>
		public EntrustType SelectedEntrustType { get { return GetValue(() => SelectedEntrustType); } set { SetValue(() => SelectedEntrustType, value); } }

		/// <summary>
		/// 委托价格
		/// </summary>
		public double EntrustPrice { get { return GetValue(() => EntrustPrice); } set { SetValue(() => EntrustPrice, value); } }

		/// <summary>
		/// 委托数量
		/// </summary>
		public int EntrustAmount { get { return GetValue(() => EntrustAmount); } set { SetValue(() => EntrustAmount, value); } }

		/// <summary>
		/// 买入价
		/// </summary>
		public string BuyInPrice { get { return GetValue(() => BuyInPrice); } set { SetValue(() => BuyInPrice, value); } }
		/// <summary>
		/// 卖出价
		/// </summary>
		public string SaleOutPrice { get { return GetValue(() => SaleOutPrice); } set { SetValue(() => SaleOutPrice, value); } }

		/// <summary>
		/// 委托最大量
		/// </summary>
		public string MaxEntrustAmountStr { get { return GetValue(() => MaxEntrustAmountStr); } set { SetValue(() => MaxEntrustAmountStr, value); } }

		/// <summary>
		/// 涨停价
		/// </summary>
		public string LimitUpPrice { get { return GetValue(() => LimitUpPrice); } set { SetValue(() => LimitUpPrice, value); } }

		#region 卖五档价格数量

		/// <summary>
		/// 卖五价
		/// </summary>
		public string SalePrice5 { get { return GetValue(() => SalePrice5); } set { SetValue(() => SalePrice5, value); } }
		/// <summary>
		/// 卖四价
		/// </summary>
		public string SalePrice4 { get { return GetValue(() => SalePrice4); } set { SetValue(() => SalePrice4, value); } }
		/// <summary>
		/// 卖三价
		/// </summary>
		public string SalePrice3 { get { return GetValue(() => SalePrice3); } set { SetValue(() => SalePrice3, value); } }
		/// <summary>
		/// 卖二价
		/// </summary>
		public string SalePrice2 { get { return GetValue(() => SalePrice2); } set { SetValue(() => SalePrice2, value); } }
		/// <summary>
		/// 卖一价
		/// </summary>
		public string SalePrice1 { get { return GetValue(() => SalePrice1); } set { SetValue(() => SalePrice1, value); } }
		/// <summary>
		/// 卖一量
		/// </summary>
		public string SaleAmount1 { get { return GetValue(() => SaleAmount1); } set { SetValue(() => SaleAmount1, value); } }
		/// <summary>
		/// 卖二量
		/// </summary>
		public string SaleAmount2 { get { return GetValue(() => SaleAmount2); } set { SetValue(() => SaleAmount2, value); } }
		/// <summary>
		/// 卖三量
		/// </summary>
		public string SaleAmount3 { get { return GetValue(() => SaleAmount3); } set { SetValue(() => SaleAmount3, value); } }
		/// <summary>
		/// 卖四量
		/// </summary>
		public string SaleAmount4 { get { return GetValue(() => SaleAmount4); } set { SetValue(() => SaleAmount4, value); } }
		/// <summary>
		/// 卖五量
		/// </summary>
		public string SaleAmount5 { get { return GetValue(() => SaleAmount5); } set { SetValue(() => SaleAmount5, value); } }

		#endregion
		#region 买五档价格数量

		/// <summary>
		/// 买五价
		/// </summary>
		public string BuyPrice5 { get { return GetValue(() => BuyPrice5); } set { SetValue(() => BuyPrice5, value); } }
		/// <summary>
		/// 买四价
		/// </summary>
		public string BuyPrice4 { get { return GetValue(() => BuyPrice4); } set { SetValue(() => BuyPrice4, value); } }
		/// <summary>
		/// 买三价
		/// </summary>
		public string BuyPrice3 { get { return GetValue(() => BuyPrice3); } set { SetValue(() => BuyPrice3, value); } }
		/// <summary>
		/// 买二价
		/// </summary>
		public string BuyPrice2 { get { return GetValue(() => BuyPrice2); } set { SetValue(() => BuyPrice2, value); } }
		/// <summary>
		/// 买一价
		/// </summary>
		public string BuyPrice1 { get { return GetValue(() => BuyPrice1); } set { SetValue(() => BuyPrice1, value); } }
		/// <summary>
		/// 买一量
		/// </summary>
		public string BuyAmount1 { get { return GetValue(() => BuyAmount1); } set { SetValue(() => BuyAmount1, value); } }
		/// <summary>
		/// 买二量
		/// </summary>
		public string BuyAmount2 { get { return GetValue(() => BuyAmount2); } set { SetValue(() => BuyAmount2, value); } }
		/// <summary>
		/// 买三量
		/// </summary>
		public string BuyAmount3 { get { return GetValue(() => BuyAmount3); } set { SetValue(() => BuyAmount3, value); } }
		/// <summary>
		/// 买四量
		/// </summary>
		public string BuyAmount4 { get { return GetValue(() => BuyAmount4); } set { SetValue(() => BuyAmount4, value); } }
		/// <summary>
		/// 买五量
		/// </summary>
		public string BuyAmount5 { get { return GetValue(() => BuyAmount5); } set { SetValue(() => BuyAmount5, value); } }

		/// <summary>
		/// 跌停价
		/// </summary>
		public string LimitDownPrice { get { return GetValue(() => LimitDownPrice); } set { SetValue(() => LimitDownPrice, value); } }

		/// <summary>
		/// 昨日结算价
		/// </summary>
		public string SettlementPrice { get { return GetValue(() => SettlementPrice); } set { SetValue(() => SettlementPrice, value); } }

		/// <summary>
		/// 买入最大委托量
		/// </summary>
		public int MaxBuyEntrustAmount { get { return GetValue(() => MaxBuyEntrustAmount); } set { SetValue(() => MaxBuyEntrustAmount, value); } }
		/// <summary>
		/// 卖出最大委托量
		/// </summary>
		public int MaxSaleEntrustAmount { get { return GetValue(() => MaxSaleEntrustAmount); } set { SetValue(() => MaxSaleEntrustAmount, value); } }

		/// <summary>
		/// 是否备兑
		/// </summary>
		public bool IsCovered { get { return GetValue(() => IsCovered); } set { SetValue(() => IsCovered, value); } }

		/// <summary>
		/// 是否FOK
		/// </summary>
		public bool IsFok { get { return GetValue(() => IsFok); } set { SetValue(() => IsFok, value); } }

		/// <summary>
		/// 是否允许追单
		/// </summary>
		public bool IsEnableTrace { get { return GetValue(() => IsEnableTrace); } set { SetValue(() => IsEnableTrace, value); } }

		#endregion

		#region 辅助计算字段

		/// <summary>
		/// 价格精度
		/// </summary>
		public double OptPriceStep { get { return GetValue(() => OptPriceStep); } set { SetValue(() => OptPriceStep, value); } }

		/// <summary>
		/// 涨停价与昨日结算价差=涨停价-昨日结算价
		/// </summary>
		public double LimitUpPriceDiffWithPreSquarePrice { get { return GetValue(() => LimitUpPriceDiffWithPreSquarePrice); } set { SetValue(() => LimitUpPriceDiffWithPreSquarePrice, value); } }

		/// <summary>
		/// 跌停价与昨日结算价差=跌停价-昨日结算价
		/// </summary>
		public double LimitDownPriceDiffWithPreSquarePrice { get { return GetValue(() => LimitDownPriceDiffWithPreSquarePrice); } set { SetValue(() => LimitDownPriceDiffWithPreSquarePrice, value); } }

		#region 卖五档价格数量与昨日结算价差

		/// <summary>
		/// 卖五价差
		/// </summary>
		public double SalePrice5DiffWithPreSquarePrice { get { return GetValue(() => SalePrice5DiffWithPreSquarePrice); } set { SetValue(() => SalePrice5DiffWithPreSquarePrice, value); } }
		/// <summary>
		/// 卖四价差
		/// </summary>
		public double SalePrice4DiffWithPreSquarePrice { get { return GetValue(() => SalePrice4DiffWithPreSquarePrice); } set { SetValue(() => SalePrice4DiffWithPreSquarePrice, value); } }
		/// <summary>
		/// 卖三价差
		/// </summary>
		public double SalePrice3DiffWithPreSquarePrice { get { return GetValue(() => SalePrice3DiffWithPreSquarePrice); } set { SetValue(() => SalePrice3DiffWithPreSquarePrice, value); } }
		/// <summary>
		/// 卖二价差
		/// </summary>
		public double SalePrice2DiffWithPreSquarePrice { get { return GetValue(() => SalePrice2DiffWithPreSquarePrice); } set { SetValue(() => SalePrice2DiffWithPreSquarePrice, value); } }
		/// <summary>
		/// 卖一价差
		/// </summary>
		public double SalePrice1DiffWithPreSquarePrice { get { return GetValue(() => SalePrice1DiffWithPreSquarePrice); } set { SetValue(() => SalePrice1DiffWithPreSquarePrice, value); } }

		#endregion
		#region 买五档价格数量与昨日结算价差

		/// <summary>
		/// 买一价差
		/// </summary>
		public double BuyPrice1DiffWithPreSquarePrice { get { return GetValue(() => BuyPrice1DiffWithPreSquarePrice); } set { SetValue(() => BuyPrice1DiffWithPreSquarePrice, value); } }
		/// <summary>
		/// 买二价差
		/// </summary>
		public double BuyPrice2DiffWithPreSquarePrice { get { return GetValue(() => BuyPrice2DiffWithPreSquarePrice); } set { SetValue(() => BuyPrice2DiffWithPreSquarePrice, value); } }
		/// <summary>
		/// 买三价差
		/// </summary>
		public double BuyPrice3DiffWithPreSquarePrice { get { return GetValue(() => BuyPrice3DiffWithPreSquarePrice); } set { SetValue(() => BuyPrice3DiffWithPreSquarePrice, value); } }
		/// <summary>
		/// 买四价差
		/// </summary>
		public double BuyPrice4DiffWithPreSquarePrice { get { return GetValue(() => BuyPrice4DiffWithPreSquarePrice); } set { SetValue(() => BuyPrice4DiffWithPreSquarePrice, value); } }
		/// <summary>
		/// 买五价差
		/// </summary>
		public double BuyPrice5DiffWithPreSquarePrice { get { return GetValue(() => BuyPrice5DiffWithPreSquarePrice); } set { SetValue(() => BuyPrice5DiffWithPreSquarePrice, value); } }

		#endregion

		#endregion

		#endregion

		/// <summary>
		/// 期权信息集合
		/// </summary>
		public ObservableCollection<OptionInfo> OptionInfos { get { return GetValue(() => OptionInfos); } set { SetValue(() => OptionInfos, value); } }

		/// <summary>
		/// 选中的期权信息
		/// </summary>
		public OptionInfo SelectedOptionInfo { get { return GetValue(() => SelectedOptionInfo); } set { SetValue(() => SelectedOptionInfo, value); } }

		/// <summary>
		/// 切换期权是否启用
		/// </summary>
		public bool OptionComboBoxIsEnabled { get { return GetValue(() => OptionComboBoxIsEnabled); } set { SetValue(() => OptionComboBoxIsEnabled, value); } }

		/// <summary>
		/// Stored through the inherited GetValue and SetValue under its own property name, like the
		/// other bound members of this model. It is independent of SaleOutDirectionTypeIsEnabled:
		/// nothing in this class links the two, so both may be true or both false at once, and the
		/// code that assigns one decides what the other should be.
		/// </summary>
		public bool BuyInDirectionTypeIsEnabled { get { return GetValue(() => BuyInDirectionTypeIsEnabled); } set { SetValue(() => BuyInDirectionTypeIsEnabled, value); } }

		/// <summary>
		/// Separate slot from BuyInDirectionTypeIsEnabled; this class applies no rule between the
		/// two enable flags.
		/// </summary>
		public bool SaleOutDirectionTypeIsEnabled { get { return GetValue(() => SaleOutDirectionTypeIsEnabled); } set { SetValue(() => SaleOutDirectionTypeIsEnabled, value); } }

		/// <summary>
		/// This flag, SaleOutDirectionTypeIsChecked and the DirectionType string are three separate
		/// stored values. The class does not make the two checked flags exclusive, nor does it
		/// update DirectionType when either changes, so any caller that sets a checked flag must
		/// also set the other flag and DirectionType to match, or the view can show both directions
		/// checked or a direction that differs from DirectionType.
		/// </summary>
		public bool BuyInDirectionTypeIsChecked { get { return GetValue(() => BuyInDirectionTypeIsChecked); } set { SetValue(() => BuyInDirectionTypeIsChecked, value); } }

		/// <summary>
		/// Counterpart of BuyInDirectionTypeIsChecked; setting it leaves that flag and
		/// DirectionType unchanged, so the caller keeps all three consistent.
		/// </summary>
		public bool SaleOutDirectionTypeIsChecked { get { return GetValue(() => SaleOutDirectionTypeIsChecked); } set { SetValue(() => SaleOutDirectionTypeIsChecked, value); } }

		/// <summary>
		/// 买开按钮是否启用
		/// </summary>
		public bool BuyInButtonIsEnabled { get { return GetValue(() => BuyInButtonIsEnabled); } set { SetValue(() => BuyInButtonIsEnabled, value); } }

        /// <summary>
        /// 卖平按钮是否启用
        /// </summary>
        public bool SaleOutButtonIsEnabled { get { return GetValue(() => SaleOutButtonIsEnabled); } set { SetValue(() => SaleOutButtonIsEnabled, value); } }
    }
}
