/*
 * Extends StrategicBuildModel with what a one-key strategy row needs for ordering: a selection
 * flag and token, order, hold and entrust quantities, flags for replaced, added or old strategies,
 * an open/close marker, an upper limit, and a collection of child models. Every property stores
 * its value through the inherited GetValue/SetValue, keyed by a lambda naming the property. The
 * class has no logic of its own, so nothing in it keeps these quantities consistent with each
 * other.
 */
using System.Collections.ObjectModel;
namespace StrategicPortfolioTrading
{
    /// <summary>
    /// 一键策略行情模型
    /// </summary>
    public class OneKeyStrategyModel : StrategicBuildModel
    {
        /// <summary>
        /// These three public fields are not read or written by OrderTotalAmount, IsCheck or
        /// EntrustToken, which go through GetValue/SetValue instead.
        /// </summary>
        public double orderTotalAmount;
        public bool isCheck;
        public string entrustToken;

        /// <summary>
        /// The untyped GetValue/SetValue calls here infer their type from the property, just as the
        /// explicit GetValue&lt;double&gt; form does further down.
        /// </summary>
        public double OrderTotalAmount {
            get {
                return GetValue(() => OrderTotalAmount);
            }
            set {
                SetValue(() => OrderTotalAmount, value);
            }
        }
        public bool IsCheck {
            get {
                return GetValue(() => IsCheck);
            }
            set {
                SetValue(() => IsCheck, value);
            }
        }
        public string EntrustToken {
            get {
                return GetValue(() => EntrustToken);
            }
            set {
                SetValue(() => EntrustToken, value);
            }
        }
        /// <summary>
        /// StockType and FrozenHold have no field of the same name. FrozenHold is a string while
        /// the other amounts are doubles, so numeric use must parse it first.
        /// </summary>
        public string StockType {
            get {
                return GetValue(() => StockType);
            }
            set {
                SetValue(() => StockType, value);
            }
        }
        public string FrozenHold {
            get {
                return GetValue(() => FrozenHold);
            }
            set {
                SetValue(() => FrozenHold, value);
            }
        }
            /// <summary>
        /// 理论的持仓数量
        /// </summary>
        public double TheoryHoldAmount
        {
            // Kept apart from ChooseHoldAmount so the theoretical figure and the one actually
            // entrusted can differ; nothing in this class copies one into the other.
            get
            {
                return GetValue<double>(() => TheoryHoldAmount);
            }

            set
            {
                SetValue<double>(() => TheoryHoldAmount, value);
            }
        }

        /// <summary>
        /// 实际的委托数量
        /// </summary>
        public double ChooseHoldAmount
        {
            get
            {
                return GetValue<double>(() => ChooseHoldAmount);
            }

            set
            {
                SetValue<double>(() => ChooseHoldAmount, value);
            }
        }

        /// <summary>
        /// 策略的策略标的总量
        /// </summary>
        public double OrderAmountStrategy
        {
            get
            {
                return GetValue<double>(() => OrderAmountStrategy);
            }

            set
            {
                SetValue<double>(() => OrderAmountStrategy, value);
            }
        }

        /// <summary>
        /// 策略的总持仓数量
        /// </summary>
        public string HoldAmountStrategy
        {
            // HoldAmountStrategy is a string while OrderAmountStrategy is a double, so compare
            // them only after parsing.
            get
            {
                return GetValue<string>(() => HoldAmountStrategy);
            }

            set
            {
                SetValue<string>(() => HoldAmountStrategy, value);
            }
        }

        /// <summary>
        /// 平仓委托数量
        /// </summary>
        public double CEntrustAmount
        {
            // CEntrustAmount and OEntrustAmount are independent doubles, and no total is derived
            // from them here; FinalAmount is also set from outside rather than computed.
            get
            {
                return GetValue<double>(() => CEntrustAmount);
            }

            set
            {
                SetValue<double>(() => CEntrustAmount, value);
            }
        }

        /// <summary>
        /// 开仓委托数量
        /// </summary>
        public double OEntrustAmount
        {
            get
            {
                return GetValue<double>(() => OEntrustAmount);
            }

            set
            {
                SetValue<double>(() => OEntrustAmount, value);
            }
        }

        /// <summary>
        /// 计算数量
        /// </summary>
        public double FinalAmount
        {
            get
            {
                return GetValue<double>(() => FinalAmount);
            }

            set
            {
                SetValue<double>(() => FinalAmount, value);
            }
        }

        /// <summary>
        /// 存储策略模型--子模型
        /// </summary>
        public ObservableCollection<OneKeyStrategyModelSon> ReplaceModelCollection
        {
            // Assigning through the setter swaps the whole collection instance, while Add or
            // Remove on the current ObservableCollection changes it in place and raises its
            // CollectionChanged.
            get
            {
                return GetValue<ObservableCollection<OneKeyStrategyModelSon>>(() => ReplaceModelCollection);
            }

            set
            {
                SetValue<ObservableCollection<OneKeyStrategyModelSon>>(() => ReplaceModelCollection, value);
            }
        }

        /// <summary>
        /// 是否是替换的模型
        /// </summary>
        public bool IsReplace
        {
            // IsReplace, IsAdd and IsOld are separate flags with no exclusivity enforced here, so
            // more than one can be true at once.
            get { return GetValue<bool>(() => IsReplace); }
            set { SetValue<bool>(() => IsReplace, value); }
        }

        /// <summary>
        /// 是否是购买
        /// </summary>
        public bool IsAdd
        {
            get
            {
                return GetValue<bool>(() => IsAdd);
            }

            set
            {
                SetValue<bool>(() => IsAdd, value);
            }
        }

        /// <summary>
        /// 是否是旧策略
        /// </summary>
        public bool IsOld
        {
            get
            {
                return GetValue<bool>(() => IsOld);
            }

            set
            {
                SetValue<bool>(() => IsOld, value);
            }
        }

        /// <summary>
        /// 开平
        /// </summary>
        public string EntrustOc
        {
            // EntrustOc is kept as text, and this class does not check which values it accepts.
            get
            {
                return GetValue<string>(() => EntrustOc);
            }

            set
            {
                SetValue<string>(() => EntrustOc, value);
            }
        }

        /// <summary>
        /// 最大值
        /// </summary>
        public double Maximum
        {
            // Maximum is stored as given; nothing here clamps the amount properties to it.
            get { return GetValue<double>(() => Maximum); }
            set { SetValue<double>(() => Maximum, value); }
        }
    }
}
