/*
 * View-model types for a multi-leg option risk panel. MCombOptionHoldItem is one row of a T-quote:
 * a call cell and a put cell (McomTCodeItem), four buy/sell check flags, and four matching enable
 * flags. Each check setter passes the change through InnerCallSelectPath to the external
 * CheckAction delegate, but only after SetContainer has stored the owning MultipleCombRiskManager.
 * Before that, checks are stored without notice, and GetMultiplier, which reads that owner's
 * contract lists, cannot run. Rows sort by expiry month, then strike. MCombPortfolio groups
 * selected detail items under a Guid and a name.
 */
using HSUCF.Core;
using HSUCF.Log;
using HSUCF.Properties;
using HSUCF.WPF.Core;
using HSUCF.WPF.Controls;
using IUV.Common.Models;
using IUV.Component.Quote;
using IUV.Core;
using SELLAFEN.CalculateModule;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Application = System.Windows.Application;
using HSUCF.Communication.Models;

namespace SELLAFEN.MultipleCombRiskManager
{
    /// <summary>
    /// 港股期权:T字代码栏位，带选择动作
    /// </summary>
    public class MCombOptionHoldItem : Region, IComparable<MCombOptionHoldItem>
    {
        //委托 外部自定义更新照作。
        private MultipleCombRiskManager parent;
        /// <summary>
        /// Called with the row, the new checked state, the buy/sell side, and true for the call
        /// side or false for the put side; the bool it returns is ignored.
        /// </summary>
        private Func<MCombOptionHoldItem, bool, EntrustBS, bool, bool> _CheckAction;

        /// <summary>初始化选择状态
        /// </summary>
        public void InitStatus()
        {
            // Checks are cleared before the enable flags. Each check setter calls
            // InnerCallSelectPath, so once the row has a parent the delegate receives four false
            // notifications here.
            CallSellChecked = false;
            CallBuyChecked = false;
            PutBuyChecked = false;
            PutSellChecked = false;

            CallSellEnabled = false;
            CallBuyEnabled = false;

            PutBuyEnabled = false;
            PutSellEnabled = false;
        }

        /// <summary>ctor
        /// </summary>
        public MCombOptionHoldItem()
        {
            // The row has no parent yet in the constructor, so these assignments never reach the
            // check delegate.
            CallSellChecked = false;
            CallBuyChecked = false;
            PutBuyChecked = false;
            PutSellChecked = false;

            // Both cells are created here so a new row has a non-null call and put cell before any
            // data arrives.
            CallCode = new McomTCodeItem();
            PutCode = new McomTCodeItem();

            //默认 false ，全关闭
            CallSellEnabled = false;
            CallBuyEnabled = false;

            PutBuyEnabled = false;
            PutSellEnabled = false;
        }

        /// <summary>认购
        /// </summary>
        public McomTCodeItem CallCode
        {
            get { return GetValue(() => CallCode); }
            set { SetValue(() => CallCode, value); }
        }

        /// <summary>认沽
        /// </summary>
        public McomTCodeItem PutCode
        {
            get { return GetValue(() => PutCode); }
            set { SetValue(() => PutCode, value); }
        }

        /// <summary>期权基础类型(现货 HSI,ETF-02800,ETF-02828....)
        /// </summary>
        public string OptionUnderlyingType
        {
            get { return GetValue(() => OptionUnderlyingType); }
            set { SetValue(() => OptionUnderlyingType, value); }
        }

        /// <summary>期权交易市场代码
        /// </summary>
        public string MarketCode
        {
            get { return GetValue(() => MarketCode); }
            set { SetValue(() => MarketCode, value); }
        }

        /// <summary>期权市场委托代码
        /// </summary>
        public string IUVOptionMarketCode
        {
            get { return GetValue(() => IUVOptionMarketCode); }
            set { SetValue(() => IUVOptionMarketCode, value); }
        }

        /// <summary>是否认购期权
        /// </summary>
        public bool IsCall
        {
            get { return GetValue(() => IsCall); }
            set { SetValue(() => IsCall, value); }
        }

        /// <summary>认购卖出
        /// </summary>
        public bool CallSellChecked
        {
            get { return GetValue(() => CallSellChecked); }
            set
            {
                SetValue(() => CallSellChecked, value);
                // This runs on every assignment, whether or not the value changed. It passes the
                // stored value read back, not the incoming one.
                InnerCallSelectPath(CallSellChecked, EntrustBS.Sell);
            }
        }

        /// <summary>认购买进
        /// </summary>
        public bool CallBuyChecked
        {
            get { return GetValue(() => CallBuyChecked); }
            set
            {
                SetValue(() => CallBuyChecked, value);
                InnerCallSelectPath(CallBuyChecked, EntrustBS.Buy);
            }
        }

        /// <summary>行权价
        /// </summary>
        public string ExercisePrice
        {
            get { return GetValue(() => ExercisePrice); }
            set { SetValue(() => ExercisePrice, value); }
        }

        /// <summary>到期月份
        /// </summary>
        public string ExpiryMonth
        {
            get { return GetValue(() => ExpiryMonth); }
            set { SetValue(() => ExpiryMonth, value); }
        }

        /// <summary>认沽卖出
        /// </summary>
        public bool PutSellChecked
        {
            get { return GetValue(() => PutSellChecked); }
            set
            {
                SetValue(() => PutSellChecked, value);
                // The trailing false marks the put side. Sell and buy use the same EntrustBS
                // values as on the call side.
                InnerCallSelectPath(PutSellChecked, EntrustBS.Sell, false);
            }
        }

        /// <summary>认沽买进
        /// </summary>
        public bool PutBuyChecked
        {
            get { return GetValue(() => PutBuyChecked); }
            set
            {
                SetValue(() => PutBuyChecked, value);
                InnerCallSelectPath(PutBuyChecked, EntrustBS.Buy, false);
            }
        }

        /// <summary>认购买进是否允许
        /// </summary>
        public bool CallBuyEnabled
        {
            get { return GetValue(() => CallBuyEnabled); }
            set { SetValue(() => CallBuyEnabled, value); }
        }

        /// <summary>认购卖出是否允许
        /// </summary>
        public bool CallSellEnabled
        {
            get { return GetValue(() => CallSellEnabled); }
            set { SetValue(() => CallSellEnabled, value); }
        }

        /// <summary>认沽买进是否允许
        /// </summary>
        public bool PutBuyEnabled
        {
            get { return GetValue(() => PutBuyEnabled); }
            set { SetValue(() => PutBuyEnabled, value); }
        }

        /// <summary>认沽卖出是否允许
        /// </summary>
        public bool PutSellEnabled
        {
            get { return GetValue(() => PutSellEnabled); }
            set { SetValue(() => PutSellEnabled, value); }
        }

        /// <summary>数量乘数
        /// </summary>
        public int Multiplier
        {
            get { return GetValue(() => Multiplier); }
            set { SetValue(() => Multiplier, value); }
        }


        //处理选择动作
        //布尔值:代码区分哪个认购(True),或者认沽(False)
        private void InnerCallSelectPath(bool isChecked, EntrustBS bs, bool isCall = true)
        {
            // A row not yet placed in a container has no parent. Check changes then stop here,
            // even when a delegate has been assigned.
            if (parent == null)
                return;

            if (_CheckAction != null)
                _CheckAction(this, isChecked, bs, isCall);
        }

        /// <summary>获取合约乘数
        /// </summary>
        /// <param name="selectItem"></param>
        /// <param name="SelectOption"></param>
        /// <returns></returns>
        public int GetMultiplier(MCombHoldSelectItem selectItem,MCombOptionHoldItem SelectOption)
        {
            // Stays 0 when no contract matches the selected item's OptionCode.
            Int32 result = 0;
            // Items whose market text is not the description of MarketCode.港股 are looked up in
            // ContractCodes and return Multiplier. Items that match it are looked up in
            // StockOptionCodes and return AmountPerHand. Both lookups take the first match and go
            // through parent, so SetContainer must have run first.
            if (selectItem.MarketCode != SELLAFEN.MultipleCombRiskManager.MarketCode.港股.GetDescription())
            {
                //恒生期权 从 港股系统 合约品种中 匹配
                var q = parent.ContractCodes.FirstOrDefault(h => h.ContractCode == selectItem.OptionCode);
                if (q != null)
                    result = q.Multiplier;
            }
            else
            {
                //从股票期权合约 中匹配
                var q = parent.StockOptionCodes.FirstOrDefault(h => h.OptionCode == selectItem.OptionCode);
                if (q != null)
                    result = q.AmountPerHand;
            }
            return result;
        }

        //选择操作方式
        [JsonIgnore]
        public Func<MCombOptionHoldItem, bool, EntrustBS, bool, bool> CheckAction
        {
            // The delegate carries JsonIgnore, so serializing a row skips it and a deserialized
            // row has none until one is assigned again.
            get { return _CheckAction; }
            set { _CheckAction = value; }
        }

        #region OVERRIDE METHOD

        public override void SetContainer(IContainer container)
        {
            base.SetContainer(container);
            // The cast throws InvalidCastException if the container is not a
            // MultipleCombRiskManager. This assignment is what enables check notifications and
            // GetMultiplier.
            parent = (MultipleCombRiskManager)container;
        }

        #endregion

        #region COMPARE

        /// <summary>
        /// Orders rows by expiry month first, then by strike. A null other sorts before this row,
        /// and the result is always clamped to -1, 0 or 1.
        /// </summary>
        public int CompareTo(MCombOptionHoldItem other)
        {
            //null compare is greater
            if (other == null)
                return 1;

            if (this == other) return 0;
            var iResult = 0;
            try
            {
                //月份通常为个位数,原始文本格式为字符串
                var iThisMonth = int.Parse(this.ExpiryMonth);
                var iOtherMonth = int.Parse(other.ExpiryMonth);

                // The month result is scaled by 10 so its sign outweighs the strike result that is
                // added next. Example: month "3" vs "6" gives -10; adding +1 for strike "25000" vs
                // "24000" gives -9, which is clamped to -1. If either month fails to parse, the
                // empty catch leaves 0 and the strike alone decides the order.
                iResult = iThisMonth.CompareTo(iOtherMonth) * 10;

            }
            catch
            {
            }
            //行权价,通常风格是固定的
            iResult += this.ExercisePrice.CompareTo(other.ExercisePrice);

            // The strike was compared as strings, not as numbers, so ordering within a month
            // follows string comparison of the ExercisePrice text.
            if (iResult > 0)
            {
                iResult = 1;
            }
            else if (iResult < 0)
                iResult = -1;

            return iResult;
        }

        #endregion
    }

    /// <summary>
    /// One option cell of a T row, holding the contract code, its name, a code variant that carries
    /// the call/put marker, and two position values.
    /// </summary>
    public class McomTCodeItem : HSUCF.WPF.Core.ViewModelBase
    {
        public McomTCodeItem()
        {
            // Position and SellPosition start at -1, not 0. Code that reads them sees -1 until a
            // value is assigned.
            Position = -1;
            SellPosition = -1;
        }

        public Int32 Position
        {
            get { return GetValue(() => Position); }
            set { SetValue(() => Position, value); }
        }

        public Int32 SellPosition
        {
            get { return GetValue(() => SellPosition); }
            set { SetValue(() => SellPosition, value); }
        }

        /// <summary>合约代码
        /// </summary>
        public String OptionCode
        {
            get { return GetValue(() => OptionCode); }
            set
            {
                SetValue(() => OptionCode, value);
            }
        }

        /// <summary>合约代码附带认购沽
        /// </summary>
        public String OptionPutCallCode
        {
            get { return GetValue(() => OptionPutCallCode); }
            set { SetValue(() => OptionPutCallCode, value); }
        }

        /// <summary>合约名称
        /// </summary>
        public String OptionName
        {
            get { return GetValue(() => OptionName); }
            set { SetValue(() => OptionName, value); }
        }
    }

    /// <summary>
    /// 多腿风控组合
    /// </summary>
    public class MCombPortfolio : Region
    {
        /// <summary>
        /// The holder is untyped, and its property carries JsonIgnore, so it is not written when a
        /// portfolio is serialized.
        /// </summary>
        private Object _Owner;

        public MCombPortfolio()
        {
            // Each new portfolio gets a fresh Guid. When Json.NET deserializes one, it sets Id
            // through the public setter, replacing the Guid made here.
            Id = Guid.NewGuid();
            // Details starts as an empty collection, so code that adds legs does not need a null
            // check on a new portfolio.
            Details = new ObservableCollection<MCombHoldSelectItem>();
        }

        /// <summary>持有者
        /// </summary>
        [JsonIgnore]
        public Object Owner
        {
            get { return _Owner; }
            set { _Owner = value; }
        }

        private MultipleCombRiskManager parent;
        private Guid iD;

        #region OVERRIDE METHOD

        public override void SetContainer(IContainer container)
        {
            base.SetContainer(container);
        }

        #endregion

        /// <summary>组合ID
        /// </summary>
        public Guid Id
        {
            // Unlike the other properties, Id uses a plain field, not GetValue/SetValue, so the
            // change notification used by the other properties does not apply to it.
            get { return iD; }
            set { iD = value; }
        }

        /// <summary>组合名称
        /// </summary>
        public String Name
        {
            get { return GetValue(() => Name); }
            set { SetValue(() => Name, value); }
        }

        /// <summary>明细列表
        /// </summary>
        public ObservableCollection<MCombHoldSelectItem> Details
        {
            get { return GetValue(() => Details); }
            set { SetValue(() => Details, value); }
        }

        /// <summary>期权市场
        /// </summary>
        public MarketTranslate OptionMarket
        {
            get { return GetValue(() => OptionMarket); }
            set { SetValue(() => OptionMarket, value); }
        }

        /// <summary>标的产品
        /// </summary>
        public MCombUnderlyingProduct UnderlyingProduct
        {
            // UnderlyingProduct is set on its own and is not tied by any code here to the entries
            // in AllUnderlyingProducts.
            get { return GetValue(() => UnderlyingProduct); }
            set { SetValue(() => UnderlyingProduct, value); }
        }

        /// <summary>所有标的产品
        /// </summary>
        public List<MCombUnderlyingProduct> AllUnderlyingProducts
        {
            get { return GetValue(() => AllUnderlyingProducts); }
            set { SetValue(() => AllUnderlyingProducts, value); }
        }
    }
}
