/*
 * Holds the state of one option arbitrage group for a WPF view, along with two small records for
 * held positions and pending-order differences. OAGroupTradeSum derives from ViewModelBase, and
 * its [NotifyProperty] members are the bindable ones. Several setters keep derived values in step.
 * The Ks and Kb fill counts add up into CallBusinessNum or PutBusinessNum. Each count setter then
 * rebuilds an "entrust/business" display string: CallEntrust, PutEntrust or UnderlyingEntrust.
 * OAOptionHoldInfo and OAOptionHangInfo are plain holders without change notification.
 */
using HSUCF.WPF.Core;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Timers;
using System.Windows;

namespace SELLAFEN.OptionArbitrage
{
    public class OAGroupTradeSum : ViewModelBase
    {
        /// <summary>
        /// Sets the defaults: no code list, zero counts and amounts, the Underlying trade type, and
        /// automatic re-entrust switched on. The per-leg count properties are not assigned here, so
        /// the display strings are only built when one of those setters runs.
        /// </summary>
        public OAGroupTradeSum()
        {
            OTGroupTradeCodes = null;
            EntrustNum = 0;
            BusinessNum = 0;
            GroupAmount = 0;
            TradeType = OptionGroupTradeType.Underlying; 
            LastWithDrawTime = 0;
            GroupBusinessAmount = 0;
            AutoReEntrust = true;
        } 
        /// <summary>
        /// JsonIgnore leaves this flag out of serialized JSON. When Newtonsoft builds the object
        /// through this parameterless constructor, the flag therefore comes back as true.
        /// </summary>
        [JsonIgnore] // 是否自动重挂
        public bool AutoReEntrust { get; set; } 

        // 合计名
        public string TradeSumName { get; set; }

        [NotifyProperty] // 分组号
        public int GroupID { get; set; }

        [NotifyProperty] // 策略号
        public int GroupTradeID { get; set; }

        [NotifyProperty] // 是否选中
        public bool IsChecked { get; set; }

        // 合约代码列表
        public List<OAGroupTradeCode> OTGroupTradeCodes { get; set; }
        
        [NotifyProperty] // 组名称
        public string GroupName { get; set; }

        [NotifyProperty] // 组交易类型
        public OptionGroupTradeType TradeType { get; set; }

        [NotifyProperty] //组开平方向
        public OptionGroupOCDirection GroupOCDirection { get; set; }

        [NotifyProperty] //组买卖方向
        public EntrustBS GroupBSDirection { get; set; }


        [NotifyProperty] // 初始阈值
        public double BeforeThreshold { get; set; }

        [NotifyProperty] // 结束阈值
        public double AfterThreshold { get; set; }

        [NotifyProperty] // 最小撤单时间
        public int LastWithDrawTime { get; set; }

        [NotifyProperty] // 组交易数量             (用作委托数量)
        public int GroupAmount { get; set; }

        [NotifyProperty] // 组成交数量
        public int GroupBusinessAmount { get; set; }

        [NotifyProperty]// 认购委托数
        public int CallEntrustNum
        {
            // The value is kept in the base class's storage and read or written through
            // GetValue/SetValue, using a lambda that names the property.
            get { return GetValue<int>(() => CallEntrustNum); }
            set
            {
                SetValue<int>(() => CallEntrustNum, value);
                // The display string is rebuilt after the new value is stored, so the format picks
                // up the new count. For example, 10 entrusted and 4 filled gives "10/4".
                this.CallEntrust = string.Format(@"{0}/{1}", this.CallEntrustNum, this.CallBusinessNum);
            }
        }
                                                        
        [NotifyProperty]// 认购已成交数(开开)
        public int KsCallBusinessNum
        {
            get { return GetValue<int>(() => KsCallBusinessNum); }
            set
            {
                SetValue<int>(() => KsCallBusinessNum, value);
                // Assigning either fill leg recomputes the total. For example, Ks=3 and Kb=2 give
                // CallBusinessNum=5, and that setter then rebuilds CallEntrust, so one assignment
                // refreshes the string in two steps.
                this.CallBusinessNum = this.KsCallBusinessNum + this.KbCallBusinessNum;
            }
        }

        [NotifyProperty]// 认购已成交数(开平)            
        public int KbCallBusinessNum
        {
            get { return GetValue<int>(() => KbCallBusinessNum); }
            set
            {
                SetValue<int>(() => KbCallBusinessNum, value);
                this.CallBusinessNum = this.KsCallBusinessNum + this.KbCallBusinessNum;
            }
        }

        [NotifyProperty] // 认购已成交数
        public int CallBusinessNum
        {
            get { return GetValue<int>(() => CallBusinessNum); }
            set
            {
                SetValue<int>(() => CallBusinessNum, value);
                // This also refreshes CallEntrust when the total is set directly. A direct value
                // is replaced by the Ks+Kb sum the next time either leg is assigned.
                this.CallEntrust = string.Format(@"{0}/{1}", this.CallEntrustNum, this.CallBusinessNum);
            }
        }


        [NotifyProperty] // 认购
        public string CallEntrust { get; set; }

        [NotifyProperty] // 认沽委托数
        public int PutEntrustNum
        {
            get { return GetValue<int>(() => PutEntrustNum); }
            set
            {
                SetValue<int>(() => PutEntrustNum, value);
                this.PutEntrust = string.Format(@"{0}/{1}", this.PutEntrustNum, this.PutBusinessNum);
            }
        }
                                                        
        [NotifyProperty] // 认沽已成交数(开开)
        public int KsPutBusinessNum
        {
            get { return GetValue<int>(() => KsPutBusinessNum); }
            set
            {
                SetValue<int>(() => KsPutBusinessNum, value);
                // Mirrors the call side: the put total is always recomputed as Ks+Kb, which in
                // turn rebuilds PutEntrust.
                this.PutBusinessNum = this.KsPutBusinessNum + this.KbPutBusinessNum;
            }
        }

        [NotifyProperty] // 认沽已成交数(开平)
        public int KbPutBusinessNum
        {
            get { return GetValue<int>(() => KbPutBusinessNum); }
            set
            {
                SetValue<int>(() => KbPutBusinessNum, value);
                this.PutBusinessNum = this.KsPutBusinessNum + this.KbPutBusinessNum;
            }
        }

        [NotifyProperty] // 认沽已成交数
        public int PutBusinessNum
        {
            get { return GetValue<int>(() => PutBusinessNum); }
            set
            {
                SetValue<int>(() => PutBusinessNum, value);
                this.PutEntrust = string.Format(@"{0}/{1}", this.PutEntrustNum, this.PutBusinessNum);
            }
        }

        [NotifyProperty] // 认沽
        public string PutEntrust { get; set; }

        [NotifyProperty] // 标的委托数
        public int UnderlyingEntrustNum
        {
            get { return GetValue<int>(() => UnderlyingEntrustNum); }
            set
            {
                SetValue<int>(() => UnderlyingEntrustNum, value);
                // The underlying has no Ks/Kb split, so its fill count is assigned directly and
                // only its own two setters rebuild UnderlyingEntrust.
                this.UnderlyingEntrust = string.Format(@"{0}/{1}", this.UnderlyingEntrustNum, this.UnderlyingBusinessNum);
            }
        }

        [NotifyProperty] // 标的已成交数
        public int UnderlyingBusinessNum
        {
            get { return GetValue<int>(() => UnderlyingBusinessNum); }
            set
            {
                SetValue<int>(() => UnderlyingBusinessNum, value);
                this.UnderlyingEntrust = string.Format(@"{0}/{1}", this.UnderlyingEntrustNum, this.UnderlyingBusinessNum);
            }
        }

        [NotifyProperty] // 标的
        public string UnderlyingEntrust { get; set; }

        /// <summary>
        /// These summary counts are plain properties. No per-leg setter in this class updates them,
        /// so they must be set separately.
        /// </summary>
        [NotifyProperty] // 委托数汇总     
        public int EntrustNum { get; set; }

        [NotifyProperty] // 已成交数汇总     
        public int BusinessNum { get; set; }

        [NotifyProperty] // 组套利状态
        public OptionGroupArbStatus ArbStatus { get; set; }

        [NotifyProperty] // 委托时间
        public string EntrustTime { get; set; }

        [NotifyProperty] // 撤单时间
        public string WithDrawTime { get; set; }

        [NotifyProperty] // 追价委托时间
        public string ReEntrustTime { get; set; }
    }

    // 持仓信息类
    public class OAOptionHoldInfo
    {
        /// <summary>
        /// Defaults to no contract, the NetHold direction and a zero amount.
        /// </summary>
        public OAOptionHoldInfo()
        {
            this.OptionCode = null;
            this.BSDirection = OptionHoldDirection.NetHold;
            this.HoldAmount = 0;
        }
        public OAOptionCode OptionCode { get; set; } // 合约

        public OptionHoldDirection BSDirection { get; set; } // 方向

        public int HoldAmount { get; set;} // 持仓数量
    }
    // 合约挂单信息类
    public class OAOptionHangInfo
    {
        /// <summary>
        /// Defaults to no contract, the Sell direction and a zero difference. Callers set the real
        /// values after construction.
        /// </summary>
        public OAOptionHangInfo()
        {
            OptionCode = null;
            BSDirection = EntrustBS.Sell;
            DiffAmount = 0;
        }
        public OAOptionCode OptionCode { get; set; } // 合约

        public EntrustBS BSDirection { get; set; } // 方向

        public int DiffAmount { get; set; } // 差额数量
    }
}
