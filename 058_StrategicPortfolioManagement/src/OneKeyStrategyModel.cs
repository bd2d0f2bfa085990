/*
 * Holds the state of one one-key strategy order as bindable properties on top of
 * StrategicBuildModel: allocated, theoretical, chosen, open, close and final quantities, flags,
 * and a collection of child models. Every property here reads and writes through the inherited
 * GetValue/SetValue helpers and passes a lambda that names the property itself, so the class
 * declares no fields of its own. Nothing in the class computes one amount from another. Whoever
 * fills the model must keep the quantities consistent, and several counts are typed as string, so
 * they must be parsed before any arithmetic.
 */
using System.Windows;
using System.Windows.Controls;
using StrategicPortfolioManagement.CustomStructure;
using System.Collections.ObjectModel;

namespace StrategicPortfolioManagement
{
    /// <summary>
    /// Inherits from StrategicBuildModel, which supplies GetValue/SetValue and any further members
    /// the rows carry.
    /// </summary>
    public class OneKeyStrategyModel : StrategicBuildModel
    {
        /// <summary>
        /// 分配的委托数量
        /// </summary>
        public double OrderTotalAmount
        {
            get
            {
                // The lambda only names this property for GetValue; every property below follows
                // the same get/set pattern.
                return GetValue<double>(() => OrderTotalAmount);
            }

            set
            {
                SetValue<double>(() => OrderTotalAmount, value);
            }
        }

        /// <summary>
        /// 理论的持仓数量
        /// </summary>
        public double TheoryHoldAmount
        {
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
            // Typed double here, while OpenInterestModel declares TheoryHoldAmount and
            // ChooseHoldAmount as int, so moving a value into that class needs an explicit cast,
            // which truncates: 12.7 becomes 12.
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
        /// 判断期权Delta值是否正或负
        /// </summary>
        public bool IsCheck
        {
            get
            {
                // Being a bool, it can record only one of two sign states; any finer distinction
                // has to be kept elsewhere.
                return GetValue<bool>(() => IsCheck);
            }

            set
            {
                SetValue<bool>(() => IsCheck, value);
            }
        }

        /// <summary>
        /// 委托令牌
        /// </summary>
        public string EntrustToken
        {
            get
            {
                // Routed through SetValue here, whereas OpenInterestModel keeps a same-named
                // auto-property that bypasses the helpers.
                return GetValue<string>(() => EntrustToken);
            }

            set
            {
                SetValue<string>(() => EntrustToken, value);
            }
        }

        /// <summary>
        /// 是否是证券类型
        /// </summary>
        public string StockType
        {
            get
            {
                // Typed as string rather than bool, so checks on it are text comparisons.
                return GetValue<string>(() => StockType);
            }

            set
            {
                SetValue<string>(() => StockType, value);
            }
        }

        /// <summary>
        /// 冻结持仓
        /// </summary>
        public string FrozenHold
        {
            get
            {
                // Stored as text; parse it before comparing it with the numeric holding amounts.
                return GetValue<string>(() => FrozenHold);
            }

            set
            {
                SetValue<string>(() => FrozenHold, value);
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
            get
            {
                // A string, unlike the double OrderAmountStrategy beside it, so combining the two
                // needs a parse step first.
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
            get
            {
                // The close and open order amounts are separate properties; the class derives
                // neither from the other nor from FinalAmount.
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
            get
            {
                // Assigning a new collection goes through SetValue. Adding or removing children
                // changes the existing ObservableCollection in place and is reported through its
                // CollectionChanged event, not through this setter.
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
            // Not tied to ReplaceModelCollection in this class; setting the flag neither creates
            // nor clears the child collection.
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
            // Maximum and IntervalNum are independent doubles; no check here keeps IntervalNum
            // positive or below Maximum.
            get { return GetValue<double>(() => Maximum); }
            set { SetValue<double>(() => Maximum, value); }
        }

        /// <summary>
        /// 间隔值
        /// </summary>
        public double IntervalNum
        {
            get { return GetValue<double>(() => IntervalNum); }
            set { SetValue<double>(() => IntervalNum, value); }
        }
    }
}
