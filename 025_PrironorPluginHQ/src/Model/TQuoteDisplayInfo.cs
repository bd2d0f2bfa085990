/*
 * Holds one display row of an option quote board: a shared strike and expiry section plus a call
 * side and a put side, exposed as properties whose setters raise PropertyChanged only when the new
 * value differs from the stored one. SetCall and SetPut copy a RspQryHQSnapshot into their side,
 * formatting prices with FmtDigits through GetPrice and volumes through GetVol. Identity and
 * contract fields are filled only on first use, while quotes, Greeks and volumes are overwritten
 * on every call. SetPut formats with FmtDigits but never sets it, so on a fresh row its text
 * depends on SetCall having set FmtDigits first. UpdateUnderlyingPrice recolors both sides by
 * comparing ExePriceNum with the underlying's last price, and GetStatus turns a trading status
 * code into text.
 */
namespace Prironor.Plugin.HQ.Model
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Media;
    using System.ComponentModel;
    using Prironor.DataModel.Hq.Rsponse;
    using Prironor.Common.Utilities;

    /// <summary>
    /// 行情展示信息实体
    /// </summary>
    public class TQuoteDisplayInfo : INotifyPropertyChanged
    {
        #region 属性定义
        
        /// <summary>
        /// 行权价
        /// </summary>
        private string _ExePrice;
        /// <summary>
        /// Strike price as display text. Like every notifying property here, the setter stores the
        /// value and raises PropertyChanged with its own name only when it differs; strings compare
        /// by content, so assigning an equal string raises nothing. SetCall uses its blankness as
        /// the marker that contract details still have to be loaded.
        /// </summary>
        public string ExePrice
        {
            get { return _ExePrice; }
            set
            {
                if (_ExePrice != value)
                {
                    _ExePrice = value;
                    OnPropertyChanged("ExePrice");
                }
            }
        }

        /// <summary>
        /// 行权价的背景渲染
        /// </summary>
        private SolidColorBrush _ExePirceBGBrush;
        /// <summary>
        /// Brush for the strike cell's background; the setter compares with !=, which for brushes
        /// compares object references, so a new brush object raises a change even if it paints the
        /// same color.
        /// </summary>
        public SolidColorBrush ExePirceBGBrush
        {
            get { return _ExePirceBGBrush; }
            set
            {
                if (_ExePirceBGBrush != value)
                {
                    _ExePirceBGBrush = value;
                    OnPropertyChanged("ExePirceBGBrush");
                }
            }
        }

        /// <summary>
        /// 标的代码
        /// </summary>
        public string UnderlyingCode;

        /// <summary>
        /// 当前月份
        /// </summary>
        public string CurrMonth;

        /// <summary>
        /// 行权价(数值)
        /// </summary>
        public double ExePriceNum;

        /// <summary>
        /// 与标的最新价的差值
        /// </summary>
        public double AvgPriceNum;

        /// <summary>
        /// 到期日
        /// </summary>
        private int _ExeEndDate;
        /// <summary>
        /// Expiry date as an int, copied from the snapshot by SetCall only while ExePrice is still
        /// blank; its encoding comes from RspQryHQSnapshot and is not interpreted here.
        /// </summary>
        public int ExeEndDate
        {
            get { return _ExeEndDate; }
            set
            {
                if (_ExeEndDate != value)
                {
                    _ExeEndDate = value;
                    OnPropertyChanged("ExeEndDate");
                }
            }
        }

        /// <summary>
        /// 行权日
        /// </summary>
        private int _ExeDate;
        public int ExeDate
        {
            get { return _ExeDate; }
            set
            {
                if (_ExeDate != value)
                {
                    _ExeDate = value;
                    OnPropertyChanged("ExeDate");
                }
            }
        }

        /// <summary>
        /// 合约单位
        /// </summary>
        private double _ContractUnit;
        public double ContractUnit
        {
            get { return _ContractUnit; }
            set
            {
                if (_ContractUnit != value)
                {
                    _ContractUnit = value;
                    OnPropertyChanged("ContractUnit");
                }
            }
        }

        /// <summary>
        /// 合约行权方式
        /// </summary>
        private string _ExeType = "欧式";
        /// <summary>
        /// Exercise style text; it starts as the literal 欧式 and is replaced by SetCall with a
        /// resource string chosen by comparing the snapshot's exercise begin and end dates.
        /// </summary>
        public string ExeType
        {
            get { return _ExeType; }
            set
            {
                if (_ExeType != value)
                {
                    _ExeType = value;
                    OnPropertyChanged("ExeType");
                }
            }
        }
        
        /// <summary>
        /// 默认的背景色
        /// </summary>
        public SolidColorBrush DefaultBackGroundBrush { get; set; }

        /// <summary>
        /// 小数点个数
        /// </summary>
        public int Digits;

        /// <summary>
        /// 数值显示的格式串
        /// </summary>
        public string FmtDigits;
        /// <summary>
        /// 变盘标识
        /// </summary>
        public int CodeChange;

        public double UnderlyingLastPrice;
        /// <summary>
        /// 上一行CALL的最新价用于对比价格
        /// </summary>
        public double CallPxCmpBase;

        #region CALL

        /// <summary>
        /// 认购背景色
        /// </summary>
        private SolidColorBrush _CallBackGroundBrush;
        /// <summary>
        /// Background of the call half of the row; set only by UpdateUnderlyingPrice, which picks
        /// the in-the-money or out-of-the-money brush.
        /// </summary>
        public SolidColorBrush CallBackGroundBrush
        {
            get { return _CallBackGroundBrush; }
            set
            {
                if (_CallBackGroundBrush != value)
                {
                    _CallBackGroundBrush = value;
                    OnPropertyChanged("CallBackGroundBrush");
                }
            }
        }
        
        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeType;

        /// <summary>
        /// 认购合约
        /// </summary>
        public RspQryHQSnapshot CallCodeInfo;

        /// <summary>
        /// 认购合约代码
        /// </summary>
        private string _CallCode;
        /// <summary>
        /// Call contract code. While it is null or whitespace, the next SetCall treats the row as
        /// having no call yet and records this code, CallCodeInfo and CallPxCmpBase from that
        /// snapshot; once filled, later snapshots still update the quote fields but leave these
        /// three alone.
        /// </summary>
        public string CallCode
        {
            get { return _CallCode; }
            set
            {
                if (_CallCode != value)
                {
                    _CallCode = value;
                    OnPropertyChanged("CallCode");
                }
            }
        }

        /// <summary>
        /// Rho
        /// </summary>
        private double _CallRho;
        /// <summary>
        /// Greek copied unchanged from each snapshot. Because double != is true for NaN against any
        /// value, a NaN here raises PropertyChanged on every SetCall, while an equal finite value
        /// raises nothing.
        /// </summary>
        public double CallRho
        {
            get { return _CallRho; }
            set
            {
                if (_CallRho != value)
                {
                    _CallRho = value;
                    OnPropertyChanged("CallRho");
                }
            }
        }

        /// <summary>
        /// Theta
        /// </summary>
        private double _CallTheta;
        public double CallTheta
        {
            get { return _CallTheta; }
            set
            {
                if (_CallTheta != value)
                {
                    _CallTheta = value;
                    OnPropertyChanged("CallTheta");
                }
            }
        }

        /// <summary>
        /// Vega
        /// </summary>
        private double _CallVega;
        public double CallVega
        {
            get { return _CallVega; }
            set
            {
                if (_CallVega != value)
                {
                    _CallVega = value;
                    OnPropertyChanged("CallVega");
                }
            }
        }

        /// <summary>
        /// Gamma
        /// </summary>
        private double _CallGamma;
        public double CallGamma
        {
            get { return _CallGamma; }
            set
            {
                if (_CallGamma != value)
                {
                    _CallGamma = value;
                    OnPropertyChanged("CallGamma");
                }
            }
        }

        /// <summary>
        /// Delta
        /// </summary>
        private double _CallDelta;
        public double CallDelta
        {
            get { return _CallDelta; }
            set
            {
                if (_CallDelta != value)
                {
                    _CallDelta = value;
                    OnPropertyChanged("CallDelta");
                }
            }
        }

        /// <summary>
        /// 隐含波动率
        /// </summary>
        private double _CallImpliedVolatility;
        /// <summary>
        /// Implied volatility scaled to percent by SetCall: a snapshot IV of 0.25 is stored as 25.
        /// </summary>
        public double CallImpliedVolatility
        {
            get { return _CallImpliedVolatility; }
            set
            {
                if (_CallImpliedVolatility != value)
                {
                    _CallImpliedVolatility = value;
                    OnPropertyChanged("CallImpliedVolatility");
                }
            }
        }

        /// <summary>
        /// Put-side implied volatility, filled by SetPut with the same times-100 scaling as
        /// CallImpliedVolatility; it sits among the call members but belongs to the put side.
        /// </summary>
        private double _PutImpliedVolatility;
        public double PutImpliedVolatility
        {
            get { return _PutImpliedVolatility; }
            set
            {
                if (_PutImpliedVolatility != value)
                {
                    _PutImpliedVolatility = value;
                    OnPropertyChanged("PutImpliedVolatility");
                }
            }
        }
        /// <summary>
        /// 时间价值
        /// </summary>
        private string _CallTimeValue;
        /// <summary>
        /// Time value as text in the FmtDigits format; the constructor starts it as an empty string
        /// rather than null.
        /// </summary>
        public string CallTimeValue
        {
            get { return _CallTimeValue; }
            set
            {
                if (_CallTimeValue != value)
                {
                    _CallTimeValue = value;
                    OnPropertyChanged("CallTimeValue");
                }
            }
        }

        /// <summary>
        /// 内在价值
        /// </summary>
        private string _CallIntrinsicValue;
        public string CallIntrinsicValue
        {
            get { return _CallIntrinsicValue; }
            set
            {
                if (_CallIntrinsicValue != value)
                {
                    _CallIntrinsicValue = value;
                    OnPropertyChanged("CallIntrinsicValue");
                }
            }
        }

        /// <summary>
        /// 实际杠杆
        /// </summary>
        private double _CallRealLever;
        public double CallRealLever
        {
            get { return _CallRealLever; }
            set
            {
                if (_CallRealLever != value)
                {
                    _CallRealLever = value;
                    OnPropertyChanged("CallRealLever");
                }
            }
        }

        /// <summary>
        /// 理论杠杆
        /// </summary>
        private double _CallLevel;
        public double CallLevel
        {
            get { return _CallLevel; }
            set
            {
                if (_CallLevel != value)
                {
                    _CallLevel = value;
                    OnPropertyChanged("CallLevel");
                }
            }
        }

        /// <summary>
        /// 溢价比例
        /// </summary>
        private double _CallPremiumPercent;
        public double CallPremiumPercent
        {
            get { return _CallPremiumPercent; }
            set
            {
                if (_CallPremiumPercent != value)
                {
                    _CallPremiumPercent = value;
                    OnPropertyChanged("CallPremiumPercent");
                }
            }
        }

        /// <summary>
        /// 成交量
        /// </summary>
        private string _CallVol = "-";
        /// <summary>
        /// Traded volume text from GetVol; it starts as "-", the same text GetVol returns for a
        /// volume below 1e-6, so an untouched row looks like a row with no trades.
        /// </summary>
        public string CallVol
        {
            get { return _CallVol; }
            set
            {
                if (_CallVol != value)
                {
                    _CallVol = value;
                    OnPropertyChanged("CallVol");
                }
            }
        }

        /// <summary>
        /// 持仓量
        /// </summary>
        private double _CallOpenInterestVol;
        public double CallOpenInterestVol
        {
            get { return _CallOpenInterestVol; }
            set
            {
                if (_CallOpenInterestVol != value)
                {
                    _CallOpenInterestVol = value;
                    OnPropertyChanged("CallOpenInterestVol");
                }
            }
        }

        /// <summary>
        /// 委卖数量
        /// </summary>
        private double _CallSaleVol;
        public double CallSaleVol
        {
            get { return _CallSaleVol; }
            set
            {
                if (_CallSaleVol != value)
                {
                    _CallSaleVol = value;
                    OnPropertyChanged("CallSaleVol");
                }
            }
        }

        /// <summary>
        /// 委卖价格
        /// </summary>
        private string _CallSalePrice;
        /// <summary>
        /// Ask price text from GetPrice, which shows "-" instead of the price when the ask quantity
        /// is below 1e-6.
        /// </summary>
        public string CallSalePrice
        {
            get { return _CallSalePrice; }
            set
            {
                if (_CallSalePrice != value)
                {
                    _CallSalePrice = value;
                    OnPropertyChanged("CallSalePrice");
                }
            }
        }

        /// <summary>
        /// 委买价格
        /// </summary>
        private string _CallBuyPrice;
        public string CallBuyPrice
        {
            get { return _CallBuyPrice; }
            set
            {
                if (_CallBuyPrice != value)
                {
                    _CallBuyPrice = value;
                    OnPropertyChanged("CallBuyPrice");
                }
            }
        }

        /// <summary>
        /// 委买数量
        /// </summary>
        private double _CallBuyVol;
        public double CallBuyVol
        {
            get { return _CallBuyVol; }
            set
            {
                if (_CallBuyVol != value)
                {
                    _CallBuyVol = value;
                    OnPropertyChanged("CallBuyVol");
                }
            }
        }

        /// <summary>
        /// 合约涨跌
        /// </summary>
        private string _CallChange = "-";
        /// <summary>
        /// Price change text; SetCall formats it only when BusinessAmount is at least 1e-6, so a
        /// contract with no trades shows "-" even if PxChange is nonzero.
        /// </summary>
        public string CallChange
        {
            get { return _CallChange; }
            set
            {
                if (_CallChange != value)
                {
                    _CallChange = value;
                    OnPropertyChanged("CallChange");
                }
            }
        }

        /// <summary>
        /// 合约涨幅
        /// </summary>
        private double _CallChangePercent;
        public double CallChangePercent
        {
            get { return _CallChangePercent; }
            set
            {
                if (_CallChangePercent != value)
                {
                    _CallChangePercent = value;
                    OnPropertyChanged("CallChangePercent");
                }
            }
        }

        /// <summary>
        /// 最新价
        /// </summary>
        private string _CallLastPrice;
        public string CallLastPrice
        {
            get { return _CallLastPrice; }
            set
            {
                if (_CallLastPrice != value)
                {
                    _CallLastPrice = value;
                    OnPropertyChanged("CallLastPrice");
                }
            }
        }

        /// <summary>
        /// 最新价颜色
        /// </summary>
        private SolidColorBrush _CallLastPxColor;
        /// <summary>
        /// Color of the last price text; SetCall and SetPut pick GreenColor when the change percent
        /// is negative and RedColor otherwise, including zero.
        /// </summary>
        public SolidColorBrush CallLastPxColor
        {
            get { return _CallLastPxColor; }
            set
            {
                if (_CallLastPxColor != value)
                {
                    _CallLastPxColor = value;
                    OnPropertyChanged("CallLastPxColor");
                }
            }
        }

        /// <summary>
        /// 保证金
        /// </summary>
        private double _CallMargin;
        public double CallMargin
        {
            get { return _CallMargin; }
            set
            {
                if (_CallMargin != value)
                {
                    _CallMargin = value;
                    OnPropertyChanged("CallMargin");
                }
            }
        }

        /// <summary>
        /// 停牌状态
        /// </summary>
        private string _CallStatus;
        /// <summary>
        /// Status text, refreshed by SetCall only for ProductType '7' through the shared resource's
        /// lookup; for other product types it keeps whatever it held, initially null.
        /// </summary>
        public string CallStatus
        {
            get { return _CallStatus; }
            set
            {
                if (_CallStatus != value)
                {
                    _CallStatus = value;
                    OnPropertyChanged("CallStatus");
                }
            }
        }
        #endregion

        /// <summary>
        /// 卖委托
        /// </summary>
        private string _CallRVol;
        public string CallRVol
        {
            get { return _CallRVol; }
            set
            {
                if (_CallRVol != value)
                {
                    _CallRVol = value;
                    OnPropertyChanged("CallRVol");
                }
            }
        }  
        
        /// <summary>
        /// 买委托
        /// </summary>
        private string _CallOVol;
        public string CallOVol
        {
            get { return _CallOVol; }
            set
            {
                if (_CallOVol != value)
                {
                    _CallOVol = value;
                    OnPropertyChanged("CallOVol");
                }
            }
        }
        
        /// <summary>
        /// 最新成交量
        /// </summary>
        private string _CallCVol;
        public string CallCVol
        {
            get { return _CallCVol; }
            set
            {
                if (_CallCVol != value)
                {
                    _CallCVol = value;
                    OnPropertyChanged("CallCVol");
                }
            }
        }  
        
        #region PUT
        /// <summary>
        /// Put counterpart of CallPxCmpBase: the PrevSettlement of the first snapshot SetPut
        /// receives while PutCode is blank; later snapshots do not change it.
        /// </summary>
        public double PutPxCmpBase;

        /// <summary>
        /// 认沽背景色
        /// </summary>
        private SolidColorBrush _PutBackGroundBrush;
        /// <summary>
        /// Put half background; UpdateUnderlyingPrice always gives it the opposite brush to
        /// CallBackGroundBrush.
        /// </summary>
        public SolidColorBrush PutBackGroundBrush
        {
            get { return _PutBackGroundBrush; }
            set
            {
                if (_PutBackGroundBrush != value)
                {
                    _PutBackGroundBrush = value;
                    OnPropertyChanged("PutBackGroundBrush");
                }
            }
        }

        /// <summary>
        /// 认沽合约
        /// </summary>
        public RspQryHQSnapshot PutCodeInfo;

        /// <summary>
        /// 认沽合约代码
        /// </summary>
        private string _PutCode;
        /// <summary>
        /// Put contract code; blank means SetPut has not yet recorded a put, and its next call
        /// fills this, PutCodeInfo and PutPxCmpBase.
        /// </summary>
        public string PutCode
        {
            get { return _PutCode; }
            set
            {
                if (_PutCode != value)
                {
                    _PutCode = value;
                    OnPropertyChanged("PutCode");
                }
            }
        }

        /// <summary>
        /// Rho
        /// </summary>
        private double _PutRho;
        public double PutRho
        {
            get { return _PutRho; }
            set
            {
                if (_PutRho != value)
                {
                    _PutRho = value;
                    OnPropertyChanged("PutRho");
                }
            }
        }

        /// <summary>
        /// Theta
        /// </summary>
        private double _PutTheta;
        public double PutTheta
        {
            get { return _PutTheta; }
            set
            {
                if (_PutTheta != value)
                {
                    _PutTheta = value;
                    OnPropertyChanged("PutTheta");
                }
            }
        }

        /// <summary>
        /// Vega
        /// </summary>
        private double _PutVega;
        public double PutVega
        {
            get { return _PutVega; }
            set
            {
                if (_PutVega != value)
                {
                    _PutVega = value;
                    OnPropertyChanged("PutVega");
                }
            }
        }

        /// <summary>
        /// Gamma
        /// </summary>
        private double _PutGamma;
        public double PutGamma
        {
            get { return _PutGamma; }
            set
            {
                if (_PutGamma != value)
                {
                    _PutGamma = value;
                    OnPropertyChanged("PutGamma");
                }
            }
        }

        /// <summary>
        /// Delta
        /// </summary>
        private double _PutDelta;
        public double PutDelta
        {
            get { return _PutDelta; }
            set
            {
                if (_PutDelta != value)
                {
                    _PutDelta = value;
                    OnPropertyChanged("PutDelta");
                }
            }
        }

        /// <summary>
        /// 时间价值
        /// </summary>
        private string _PutTimeValue;
        public string PutTimeValue
        {
            get { return _PutTimeValue; }
            set
            {
                if (_PutTimeValue != value)
                {
                    _PutTimeValue = value;
                    OnPropertyChanged("PutTimeValue");
                }
            }
        }

        /// <summary>
        /// 内在价值
        /// </summary>
        private string _PutIntrinsicValue;
        public string PutIntrinsicValue
        {
            get { return _PutIntrinsicValue; }
            set
            {
                if (_PutIntrinsicValue != value)
                {
                    _PutIntrinsicValue = value;
                    OnPropertyChanged("PutIntrinsicValue");
                }
            }
        }

        /// <summary>
        /// 实际杠杆
        /// </summary>
        private double _PutRealLever;
        public double PutRealLever
        {
            get { return _PutRealLever; }
            set
            {
                if (_PutRealLever != value)
                {
                    _PutRealLever = value;
                    OnPropertyChanged("PutRealLever");
                }
            }
        }

        /// <summary>
        /// 理论杠杆
        /// </summary>
        private double _PutLevel;
        public double PutLevel
        {
            get { return _PutLevel; }
            set
            {
                if (_PutLevel != value)
                {
                    _PutLevel = value;
                    OnPropertyChanged("PutLevel");
                }
            }
        }

        /// <summary>
        /// 溢价比例
        /// </summary>
        private double _PutPremiumPercent;
        public double PutPremiumPercent
        {
            get { return _PutPremiumPercent; }
            set
            {
                if (_PutPremiumPercent != value)
                {
                    _PutPremiumPercent = value;
                    OnPropertyChanged("PutPremiumPercent");
                }
            }
        }

        /// <summary>
        /// 成交量
        /// </summary>
        private string _PutVol="-";
        public string PutVol
        {
            get { return _PutVol; }
            set
            {
                if (_PutVol != value)
                {
                    _PutVol = value;
                    OnPropertyChanged("PutVol");
                }
            }
        }

        /// <summary>
        /// 持仓量
        /// </summary>
        private double _PutOpenInterestVol;
        public double PutOpenInterestVol
        {
            get { return _PutOpenInterestVol; }
            set
            {
                if (_PutOpenInterestVol != value)
                {
                    _PutOpenInterestVol = value;
                    OnPropertyChanged("PutOpenInterestVol");
                }
            }
        }

        /// <summary>
        /// 委卖数量
        /// </summary>
        private double _PutSaleVol;
        public double PutSaleVol
        {
            get { return _PutSaleVol; }
            set
            {
                if (_PutSaleVol != value)
                {
                    _PutSaleVol = value;
                    OnPropertyChanged("PutSaleVol");
                }
            }
        }

        /// <summary>
        /// 委卖价格
        /// </summary>
        private String _PutSalePrice = "-";
        /// <summary>
        /// Put ask text; unlike CallSalePrice it starts as "-", and GetPrice keeps it "-" whenever
        /// the ask quantity is below 1e-6.
        /// </summary>
        public String PutSalePrice
        {
            get { return _PutSalePrice; }
            set
            {
                if (_PutSalePrice != value)
                {
                    _PutSalePrice = value;
                    OnPropertyChanged("PutSalePrice");
                }
            }
        }

        /// <summary>
        /// 委买价格
        /// </summary>
        private string _PutBuyPrice = "-";
        public string PutBuyPrice
        {
            get { return _PutBuyPrice; }
            set
            {
                if (_PutBuyPrice != value)
                {
                    _PutBuyPrice = value;
                    OnPropertyChanged("PutBuyPrice");
                }
            }
        }

        /// <summary>
        /// 委买数量
        /// </summary>
        private double _PutBuyVol;
        public double PutBuyVol
        {
            get { return _PutBuyVol; }
            set
            {
                if (_PutBuyVol != value)
                {
                    _PutBuyVol = value;
                    OnPropertyChanged("PutBuyVol");
                }
            }
        }

        /// <summary>
        /// 合约涨跌
        /// </summary>
        private string _PutChange;
        /// <summary>
        /// Put change text; it starts null, while CallChange starts as "-", and SetPut replaces it
        /// on each call with GetPrice gated on BusinessAmount.
        /// </summary>
        public string PutChange
        {
            get { return _PutChange; }
            set
            {
                if (_PutChange != value)
                {
                    _PutChange = value;
                    OnPropertyChanged("PutChange");
                }
            }
        }

        /// <summary>
        /// 合约涨幅
        /// </summary>
        private double _PutChangePercent;
        public double PutChangePercent
        {
            get { return _PutChangePercent; }
            set
            {
                if (_PutChangePercent != value)
                {
                    _PutChangePercent = value;
                    OnPropertyChanged("PutChangePercent");
                }
            }
        }

        /// <summary>
        /// 最新价
        /// </summary>
        private string _PutLastPrice;
        public string PutLastPrice
        {
            get { return _PutLastPrice; }
            set
            {
                if (_PutLastPrice != value)
                {
                    _PutLastPrice = value;
                    OnPropertyChanged("PutLastPrice");
                }
            }
        }

        /// <summary>
        /// 最新价颜色
        /// </summary>
        private SolidColorBrush _PutLastPxColor;
        public SolidColorBrush PutLastPxColor
        {
            get { return _PutLastPxColor; }
            set
            {
                if (_PutLastPxColor != value)
                {
                    _PutLastPxColor = value;
                    OnPropertyChanged("PutLastPxColor");
                }
            }
        }

        /// <summary>
        /// 保证金
        /// </summary>
        private double _PutMargin;
        public double PutMargin
        {
            get { return _PutMargin; }
            set
            {
                if (_PutMargin != value)
                {
                    _PutMargin = value;
                    OnPropertyChanged("PutMargin");
                }
            }
        }

        /// <summary>
        /// 停牌状态
        /// </summary>
        private string _PutStatus;
        /// <summary>
        /// Put status text, set by SetPut only for ProductType '7' through the shared resource's
        /// status lookup, not through GetStatus.
        /// </summary>
        public string PutStatus
        {
            get { return _PutStatus; }
            set
            {
                if (_PutStatus != value)
                {
                    _PutStatus = value;
                    OnPropertyChanged("PutStatus");
                }
            }
        }

        /// <summary>
        /// 卖委托
        /// </summary>
        private string _PutRVol;
        public string PutRVol
        {
            get { return _PutRVol; }
            set
            {
                if (_PutRVol != value)
                {
                    _PutRVol = value;
                    OnPropertyChanged("PutRVol");
                }
            }
        }

        /// <summary>
        /// 买委托
        /// </summary>
        private string _PutOVol;
        public string PutOVol
        {
            get { return _PutOVol; }
            set
            {
                if (_PutOVol != value)
                {
                    _PutOVol = value;
                    OnPropertyChanged("PutOVol");
                }
            }
        }
        #endregion

        #endregion

        #region 构造和析构函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public TQuoteDisplayInfo()
        {
            // Time and intrinsic values start as empty strings on both sides; the other text
            // fields start null or "-" as their initializers give.
            CallTimeValue = string.Empty;
            CallIntrinsicValue = string.Empty;
            PutIntrinsicValue = string.Empty;
            PutTimeValue = string.Empty;
            // Brushes come from the TQGlobalResourse singleton; both last-price colors start red,
            // matching what SetCall and SetPut choose for a zero or positive change.
            DefaultBackGroundBrush = TQGlobalResourse.GetInstance().ColorTransparent;
            CallLastPxColor = TQGlobalResourse.GetInstance().RedColor;
            PutLastPxColor = TQGlobalResourse.GetInstance().RedColor;
        }

        #endregion
        #region 方法

        /// <summary>
        /// 属性变化响应
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for the given name and does nothing when no handler is attached;
        /// every notifying setter above calls it only after storing a changed value, and outside
        /// code may call it directly for any name.
        /// </summary>
        public void OnPropertyChanged(String Name)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(Name));
            }
        }

        /// <summary>
        /// 设置认购价格信息
        /// </summary>
        /// <param name="code"></param>
        public void SetCall(RspQryHQSnapshot code)
        {
            // Digits and FmtDigits are set once, from the first snapshot seen while FmtDigits is
            // blank: with Digits 3 the format string becomes "F3", so 1.5 later prints as "1.500".
            // Later snapshots with a different Digits don't change it.
            if (string.IsNullOrWhiteSpace(FmtDigits))
            {
                Digits = code.Digits;
                FmtDigits = string.Format("F{0}", code.Digits);
            }
            // Contract details load while ExePrice is blank. ExePrice is assigned only for
            // ProductType '2' or '7', so for any other type this block runs again on every
            // SetCall.
            if (string.IsNullOrWhiteSpace(ExePrice))
            {
                ExchangeType = code.ExchangeType;
                ContractUnit = code.ContractUnit;
                ExeEndDate = code.ExeEndDate;
                ExeDate = code.ExeDate;
                // Equal exercise begin and end dates select the strEuropean resource string; any
                // difference selects strAmerican.
                if (code.ExeBeginDate == code.ExeEndDate)
                {
                    ExeType = ResourceUtility.LoadString("strEuropean");
                }
                else
                {
                    ExeType = ResourceUtility.LoadString("strAmerican");
                }

                // For ProductType '2' the strike goes through GetPrice with an amount of 9, which
                // is above 1e-6, so GetPrice never returns "-" here and always applies FmtDigits.
                if (code.ProductType == '2')
                {
                    CodeChange = 0;
                    ExePrice = GetPrice(code.ExePrice, 9);
                }
                else if (code.ProductType == '7')
                {
                    // For ProductType '7', a ContractUnit of exactly 10000 gives CodeChange 0 and
                    // the normal FmtDigits strike; any other unit gives CodeChange 1.
                    CodeChange = (code.ContractUnit == 10000) ? 0 : 1;
                    if (CodeChange == 1)
                    {
                        // With CodeChange 1 the strike always shows three decimals plus an A
                        // suffix and ignores FmtDigits: an ExePrice of 2.45 shows as "2.450A".
                        ExePrice = string.Format("{0:F3}A", code.ExePrice);
                    }
                    else
                    {
                        ExePrice = GetPrice(code.ExePrice, 9);
                    }
                }
            }
            // First call snapshot for this row: CallPxCmpBase takes PrevSettlement, and
            // CallCodeInfo keeps a reference to this snapshot object, which later calls don't
            // replace.
            if (string.IsNullOrWhiteSpace(CallCode))
            {
                CallPxCmpBase = code.PrevSettlement;
                CallCodeInfo = code;
                CallCode = code.Code;
            }
            // From here every field is overwritten on each call; the setters raise PropertyChanged
            // only where the value actually changed.
            CallRho = code.Rho;
            CallTheta = code.Theta;
            CallVega = code.Vega;
            CallGamma = code.Gamma;
            CallDelta = code.Delta;
            // FmtDigits is never blank at this point, since the first block sets it when blank, so
            // both values get the fixed decimal count taken from the first snapshot.
            CallTimeValue = code.ValueTime.ToString(FmtDigits);
            CallIntrinsicValue = code.ValueIntrinsic.ToString(FmtDigits);
            CallRealLever = code.RealLever;
            CallLevel = code.Lever;
            CallPremiumPercent = code.PremiumPercent;
            // Volume text via GetVol, which yields "-" for zero and scales large values according
            // to the UI language.
            CallVol = GetVol(code.BusinessAmount);
            CallOpenInterestVol = code.HoldAmount;
            CallSaleVol = code.SaleAmount;
            // Bid and ask prices each use their own quantity as the GetPrice amount, so an empty
            // side of the book shows "-" while the other side still shows its price.
            CallSalePrice = GetPrice(code.SalePx, code.SaleAmount);
            CallBuyPrice = GetPrice(code.BuyPx, code.BuyAmount);
            CallBuyVol = code.BuyAmount;
            // Change and last price are gated on BusinessAmount: with BusinessAmount 0 both show
            // "-" regardless of PxChange and LastPx.
            CallChange = GetPrice(code.PxChange, code.BusinessAmount);
            CallChangePercent = code.PxChangeRate;
            CallLastPrice = GetPrice(code.LastPx, code.BusinessAmount);
            CallImpliedVolatility = code.IV*100;
            // CallChangePercent was assigned just above, so this reads the new snapshot's
            // PxChangeRate: -0.5 gives green, while 0 or 1.2 give red.
            CallLastPxColor = (CallChangePercent < 0) ? TQGlobalResourse.GetInstance().GreenColor : TQGlobalResourse.GetInstance().RedColor;
            if (code.ProductType == '7')
            {
                CallStatus = TQGlobalResourse.GetInstance().GetSoptStatus(code.TradeStatus);
            }
        }

        /// <summary>
        /// 设置认沽
        /// </summary>
        /// <param name="code"></param>
        public void SetPut(RspQryHQSnapshot code)
        {
            // SetPut has no FmtDigits, strike or contract-detail step; it only records the put
            // identity on first use and then refreshes the quotes.
            if (string.IsNullOrWhiteSpace(PutCode))
            {
                PutPxCmpBase = code.PrevSettlement;
                PutCodeInfo = code;
                PutCode = code.Code;
            }
            PutRho = code.Rho;
            PutTheta = code.Theta;
            PutVega = code.Vega;
            PutGamma = code.Gamma;
            PutDelta = code.Delta;
            // If nothing has set FmtDigits yet it is null, and double.ToString then uses the
            // general "G" format, so 0.1 shows as "0.1" instead of a fixed decimal count; GetPrice
            // below behaves the same way.
            PutTimeValue = code.ValueTime.ToString(FmtDigits);
            PutIntrinsicValue = code.ValueIntrinsic.ToString(FmtDigits);
            PutRealLever = code.RealLever;
            PutLevel = code.Lever;
            PutPremiumPercent = code.PremiumPercent;
            PutVol = GetVol(code.BusinessAmount);
            PutOpenInterestVol = code.HoldAmount;
            PutSaleVol = code.SaleAmount;
            PutSalePrice = GetPrice(code.SalePx, code.SaleAmount);
            PutBuyPrice = GetPrice(code.BuyPx, code.BuyAmount);
            PutBuyVol = code.BuyAmount;
            PutChange = GetPrice(code.PxChange, code.BusinessAmount);
            PutChangePercent = code.PxChangeRate;
            PutLastPrice = GetPrice(code.LastPx, code.BusinessAmount);
            PutImpliedVolatility = code.IV*100;
            PutLastPxColor = (PutChangePercent < 0) ? TQGlobalResourse.GetInstance().GreenColor : TQGlobalResourse.GetInstance().RedColor;
            // PutStatus, like CallStatus, changes only for ProductType '7'.
            if (code.ProductType == '7')
            {
                PutStatus = TQGlobalResourse.GetInstance().GetSoptStatus(code.TradeStatus);
            }
        }
        
        /// <summary>
        /// 刷新标的价格
        /// </summary>
        /// <param name="lastPrice"></param>
        public void UpdateUnderlyingPrice(double lastPrice)
        {
            // AvgPriceNum is the absolute distance between underlying and strike: ExePriceNum 2.5
            // with lastPrice 2.7 gives 0.2, and lastPrice 2.3 also gives 0.2.
            AvgPriceNum = Math.Abs(lastPrice - ExePriceNum);
            // A strike strictly below the underlying paints the call in-the-money and the put
            // out-of-the-money. Equality falls to the else branch, so with strike 2.5 and price
            // 2.5 the put gets InTheMoneyBG.
            if (ExePriceNum < lastPrice)
            {
                CallBackGroundBrush = TQGlobalResourse.GetInstance().InTheMoneyBG;
                PutBackGroundBrush = TQGlobalResourse.GetInstance().OutOfTheMoneyBG;
            }
            else
            {
                CallBackGroundBrush = TQGlobalResourse.GetInstance().OutOfTheMoneyBG;
                PutBackGroundBrush = TQGlobalResourse.GetInstance().InTheMoneyBG;
            }
        }

        /// <summary>
        /// 获取数量
        /// </summary>
        /// <param name="vol"></param>
        /// <returns></returns>
        public string GetVol(double vol)
        {
            // Any volume below 1e-6, including zero and negatives, shows as "-".
            if (vol < 1e-6)
            {
                return "-";
            }
            // The Chinese UI scales by 万 (10,000) from 10000 up: 25000 becomes "2.50万", while 9999
            // stays "9999".
            if (LangManager.IsChineseLang())
            {
                if (vol < 10000)
                {
                    return vol.ToString();
                }
                else
                {
                    return string.Format("{0:0.00}万", vol / 10000);
                }
            }
            else
            {
                // Other languages keep values below one million as plain numbers and then use M, B
                // and T from 1e6, 1e9 and 1e12: 2,500,000 becomes "2.50M" and 3e9 becomes "3.00B".
                if (vol < 1e6)
                {
                    return vol.ToString();
                }
                else if (vol >= 1e6 && vol < 1e9)
                {
                    return string.Format("{0:0.00}M", vol / 1e6);
                }
                else if (vol >= 1e9 && vol < 1e12)
                {
                    return string.Format("{0:0.00}B", vol / 1e9);
                }
                else if (vol >= 1e12)
                {
                    return string.Format("{0:0.00}T", vol / 1e12);
                }
            }

            // Reached only when none of the range tests holds, as for NaN in the non-Chinese
            // branch, which then prints through the plain ToString.
            return vol.ToString();
        }

        /// <summary>
        /// 获取价格
        /// </summary>
        /// <param name="price"></param>
        /// <param name="amount"></param>
        /// <returns></returns>
        public string GetPrice(double price, double amount)
        {
            // A quantity below 1e-6 means there is no price to show, so "-" replaces the number;
            // otherwise the price is formatted with FmtDigits, e.g. 0.0512 with "F4" gives
            // "0.0512".
            if (amount < 1e-6)
            {
                return "-";
            }
            return price.ToString(FmtDigits);
        }

        /// <summary>
        /// 获取状态
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        public string GetStatus(string status)
        {
            // The code-to-text table is rebuilt on every call; keys are compared case-sensitively,
            // so "t" does not match "T".
            Dictionary<string, string> map = new Dictionary<string, string>();
            map.Add("1", "全天停牌");
            map.Add("C", "集合竞价");
            map.Add("T", "连续交易");
            map.Add("B", "休市");
            map.Add("E", "闭市");
            map.Add("M", "熔断(盘中集合竞价)");
            map.Add("N", "熔断(暂停交易至闭市）");
            map.Add("P", "临时停牌");
            map.Add("S", "启动(开市前)");
            map.Add("U", "收盘集合竞价");
            map.Add("V", "波动性中断");
            // Null returns an empty string, a known code returns its text ("T" gives 连续交易), and
            // any other code comes back unchanged, so "X" returns "X".
            if (status == null)
            {
                return "";
            }
            else if (map.ContainsKey(status))
            {
                return map[status];
            }
            return status;
        }
        #endregion
    }
}
