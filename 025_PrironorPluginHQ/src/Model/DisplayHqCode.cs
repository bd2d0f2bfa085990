/*
 * Keeps a display copy of one market snapshot in step with its source and marks when the last, buy
 * or sell price moves. The constructors and ChangeCode subscribe to the source's PropertyChanged
 * and GetDisplayHQCode events and copy every field through UpdateNewHq. RemoveSubscribe detaches
 * those handlers, and ChangeCode detaches them from the old source. While IsLoaded is true, each
 * source change is copied by reflection using HQPropertyInfo.HQPropertyDic. For the three prices,
 * the old and new values are compared first to set the Is...Changed flags. Turning IsLoaded off
 * clears those flags, turning it on recopies the source, and SubList holds child wrappers built
 * from a list of legs.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using Prironor.DataModel.Hq.Rsponse;
using System.Collections.Generic;
using System;

namespace Prironor.Plugin.HQ.Model
{
    /// <summary>
    /// HQ数据改变提示UI类
    /// </summary>
    public class DisplayHqCode : RspQryHQSnapshot
    {
        /// <summary>
        /// Wraps shot with IsLoaded left false, so source changes are ignored until IsLoaded is
        /// set. With a null shot nothing is subscribed and SubList stays null. A call with one
        /// argument binds to this constructor rather than to the overload with the optional
        /// parameter.
        /// </summary>
        public DisplayHqCode(RspQryHQSnapshot shot)
        {
            if (shot == null)
                return;
            _lastCode = shot;
            _lastCode.PropertyChanged += Shot_PropertyChanged;
            _lastCode.GetDisplayHQCode += Shot_GetDisplayHQCode;
            SubList = new ObservableCollection<DisplayHqCode>();
            UpdateNewHq(shot);
        }

        /// <summary>
        /// HQ数据是否刷新数据用来筛选数据不必要刷新情况
        /// </summary>
        bool _isLoaded = false;

        /// <summary>
        /// 设置数据是否显示
        /// </summary>
        /// <param name="shot"></param>
        public DisplayHqCode(RspQryHQSnapshot shot,bool isLoaded=false)
        {
            if (shot == null)
                return;
            // IsLoaded is set before _lastCode is assigned, so turning it on here recopies
            // nothing, because UpdateNewHq returns on null. The real copy comes from the
            // UpdateNewHq call below, which also resets the change flags.
            IsLoaded = isLoaded;
            _lastCode = shot;
            _lastCode.PropertyChanged += Shot_PropertyChanged;
            _lastCode.GetDisplayHQCode += Shot_GetDisplayHQCode;
            SubList = new ObservableCollection<DisplayHqCode>();
            UpdateNewHq(shot);
        }

        /// <summary>
        /// hq数据是否刷新数据用来筛选数据不必要刷新情况
        /// </summary>
        public bool IsLoaded
        {
            get{ return _isLoaded; }
            set
            {
                _isLoaded = value;
                // Turning off clears all three price flags, so nothing stays marked as changed
                // while source changes are being ignored.
                if (!_isLoaded)
                {
                    IsLastPxChanged = false;
                    IsBuyPxChanged = false;
                    IsSalePxChanged = false;
                }
                else
                {
                    // Turning on recopies every field from the source, because changes made while
                    // off were dropped by Shot_PropertyChanged. This also clears the flags and
                    // re-arms the first-value guards.
                    UpdateNewHq(_lastCode);
                }
            }
        }

        /// <summary>
        /// 更改HQcode
        /// </summary>
        /// <param name="shot"></param>
        public void ChangeCode(RspQryHQSnapshot shot)
        {
            if(shot==null)
                return;
            // Detaches from the old source first so its later changes no longer reach this
            // wrapper. The null check covers a wrapper built from a null snapshot.
            if (_lastCode != null)
            {
                _lastCode.PropertyChanged -= Shot_PropertyChanged;
                _lastCode.GetDisplayHQCode -= Shot_GetDisplayHQCode;
            }
            _lastCode = shot;
            _lastCode.PropertyChanged += Shot_PropertyChanged;
            _lastCode.GetDisplayHQCode += Shot_GetDisplayHQCode;
            // The full recopy resets the price flags and first-value guards for the new code.
            // SubList is left as it is.
            UpdateNewHq(shot);
        }
        
        /// <summary>
        /// 更改期权对应legs的List
        /// </summary>
        /// <param name="legs"></param>
        public void ChangeLegsList(List<RspQryHQSnapshot> legs)
        {
            SubList.Clear();
            // Each leg gets a new wrapper through the one-argument constructor, so children start
            // with IsLoaded false and ignore source changes until it is set.
            legs.ForEach(x => SubList.Add(new DisplayHqCode(x)));
        }

        /// <summary>
        /// Source snapshot this wrapper mirrors. It is null only when the wrapper was constructed
        /// from a null snapshot.
        /// </summary>
        RspQryHQSnapshot _lastCode;

        /// <summary>
        /// 减少HQSnapshot订阅监听
        /// </summary>
        public void RemoveSubscribe()
        {
            if (_lastCode != null)
            {
                // Only the handlers are removed. _lastCode is kept, so GetHQSnapshot still returns
                // it and ChangeCode can still detach from it.
                _lastCode.PropertyChanged -= Shot_PropertyChanged;
                _lastCode.GetDisplayHQCode -= Shot_GetDisplayHQCode;
            }
        }

        /// <summary>
        /// 获取对应的HQSnashhot
        /// </summary>
        /// <returns></returns>
        public RspQryHQSnapshot GetHQSnapshot()
        {
            return _lastCode;
        }

        /// <summary>
        /// Handler for the source's GetDisplayHQCode event. It answers with this wrapper rather
        /// than the source snapshot.
        /// </summary>
        private RspQryHQSnapshot Shot_GetDisplayHQCode()
        {
            return this;
        }

        private void Shot_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Changes are dropped while not loaded; setting IsLoaded to true later recopies
            // everything.
            if (!_isLoaded)
                return;
            //改变相应属性
            if (HQPropertyInfo.HQPropertyDic != null && HQPropertyInfo.HQPropertyDic.ContainsKey(e.PropertyName))
            {
                // Only properties found in HQPropertyDic that are both readable and writable are
                // copied. Other property names are ignored.
                var p = HQPropertyInfo.HQPropertyDic[e.PropertyName];
                if (p != null && p.CanRead && p.CanWrite)
                {
                    // The value is read from _lastCode, not from sender.
                    var newValue = p.GetValue(_lastCode, null);
                    switch (e.PropertyName)
                    {
                        case "LastPx":
                            // The first change after a full copy only clears the guard. The break
                            // leaves the switch, so the value is still copied below but no flag is
                            // set.
                            if (_isLastFirstValue)
                            {
                                _isLastFirstValue = false;
                                break;
                            }
                            // Compared before SetValue, so LastPx here is still the old value.
                            // Example: old 10.5 and new 10.6 give 0.1 > 1e-10, so the flag is
                            // true; a repeated 10.6 gives 0, so the flag is false. The cast
                            // unboxes, so the property must hold a double.
                            IsLastPxChanged = Math.Abs(LastPx - (double)newValue) > 1e-10;
                            break;
                        case "BuyPx":
                            if (_isBuyFirstValue)
                            {
                                _isBuyFirstValue = false;
                                break;
                            }
                            // Same comparison as for LastPx, made against the old BuyPx before it
                            // is overwritten.
                            IsBuyPxChanged = Math.Abs(BuyPx - (double)newValue) > 1e-10;
                            break;
                        case "SalePx":
                            if (_isSaleFirstValue)
                            {
                                _isSaleFirstValue = false;
                                break;
                            }
                            // Same comparison as for LastPx, made against the old SalePx before it
                            // is overwritten.
                            IsSalePxChanged = Math.Abs(SalePx - (double)newValue) > 1e-10;
                            break;
                    }
                    // Copies the new value onto this wrapper for every matched property, including
                    // the three prices after their flags have been set.
                    p.SetValue(this, newValue, null);
                }
            }
        }


        /// <summary>
        /// Backing fields for the price-change flags. UpdateNewHq and turning IsLoaded off set them
        /// to false.
        /// </summary>
        bool _isLastPxChanged = false;
        bool _isBuyPxChanged = false;
        bool _isSalePxChanged = false;
        /// <summary>
        /// 最新价格有改变
        /// </summary>
        public bool IsLastPxChanged
        {
            get { return _isLastPxChanged; }
            set
            {
                // Raises a notification only when the flag actually flips, so repeated equal
                // results stay silent.
                if (_isLastPxChanged == value)
                    return;
                _isLastPxChanged = value;
                base.OnPropertyChanged("IsLastPxChanged");
            }
        }
        /// <summary>
        /// 买入价格改变
        /// </summary>
        public bool IsBuyPxChanged
        {
            get { return _isBuyPxChanged; }
            set
            {
                // Notifies only on an actual flip of the buy flag.
                if (_isBuyPxChanged == value)
                    return;
                _isBuyPxChanged = value;
                base.OnPropertyChanged("IsBuyPxChanged");
            }
        }
        /// <summary>
        /// 卖出价格改变
        /// </summary>
        public bool IsSalePxChanged
        {
            get { return _isSalePxChanged; }
            set
            {
                // Notifies only on an actual flip of the sell flag.
                if (_isSalePxChanged == value)
                    return;
                _isSalePxChanged = value;
                base.OnPropertyChanged("IsSalePxChanged");
            }
        }
         /// <summary>
         /// These are true right after each full copy. The next change of that price is then copied
         /// without setting its flag.
         /// </summary>
         bool _isLastFirstValue = true;
         bool _isBuyFirstValue = true;
         bool _isSaleFirstValue = true;

         /// <summary>
         /// 更新
         /// </summary>
         /// <param name="rsp"></param>
         private void UpdateNewHq(RspQryHQSnapshot rsp)
         {
             // Null leaves every field unchanged; the constructor taking isLoaded relies on this
             // when IsLoaded is set before _lastCode.
             if (rsp == null)
                 return;
             //重置
             this.Code = rsp.Code;
             this.CodeName = rsp.CodeName;
             this.UnderlyingCode = rsp.UnderlyingCode;
             this.PxChangeRate = rsp.PxChangeRate;
             this.LastPx = rsp.LastPx;
             this.BuyPx = rsp.BuyPx;
             this.SalePx = rsp.SalePx;
             this.LastAmount = rsp.LastAmount;
             this.Speed = rsp.Speed;
             this.BuyAmount = rsp.BuyAmount;
             this.SaleAmount = rsp.SaleAmount;
             this.PxChange = rsp.PxChange;
             this.BusinessAmount = rsp.BusinessAmount;
             this.BusinessBalance = rsp.BusinessBalance;
             this.HoldAmount = rsp.HoldAmount;
             this.WHouseBad = rsp.WHouseBad;
             this.PrevSettlement = rsp.PrevSettlement;
             this.Premium = rsp.Premium;
             this.PrecFunds = rsp.PrecFunds;
             this.TurnoverRatio = rsp.TurnoverRatio;
             this.OpenPx = rsp.OpenPx;
             this.HighPx = rsp.HighPx;
             this.LowPx = rsp.LowPx;
             this.PreClosePx = rsp.PreClosePx;
             this.VolRatio = rsp.VolRatio;
             this.LastAndOpenPx = rsp.LastAndOpenPx;
             this.ExchangeType = rsp.ExchangeType;
             this.MicAbbr = rsp.MicAbbr;
             this.FinanceName = rsp.FinanceName;
             this.HqLevel = rsp.HqLevel;
             this.HqTypeCode = rsp.HqTypeCode;
             this.TradeStatus = rsp.TradeStatus;
             this.ClosePx = rsp.ClosePx;
             this.AvgPx = rsp.AvgPx;
             this.WavgPx = rsp.WavgPx;
             this.BusinessCount = rsp.BusinessCount;
             this.UpPx = rsp.UpPx;
             this.DownPx = rsp.DownPx;
             this.EntrustRate = rsp.EntrustRate;
             this.TradeSection = rsp.TradeSection;
             this.MarketValue = rsp.MarketValue;
             this.CirculationValue = rsp.CirculationValue;
             this.PrevAmount = rsp.PrevAmount;
             this.AmountDelta = rsp.AmountDelta;
             this.Settlement = rsp.Settlement;
             this.PriceStep = rsp.PriceStep;
             this.WeaveType = rsp.WeaveType;
             this.DynPbRate = rsp.DynPbRate;
             this.SharesPerHand = rsp.SharesPerHand;
             this.ContractUnit = rsp.ContractUnit;
             this.ExerciseType = rsp.ExerciseType;
             this.TotalOfferqty = rsp.TotalOfferqty;
             this.TotalBidqty = rsp.TotalBidqty;
             this.TotalOfferTurnover = rsp.TotalOfferTurnover;
             this.TotalBidTurnover = rsp.TotalBidTurnover;
             this.SubType = rsp.SubType;
             this.PreDelta = rsp.PreDelta;
             this.CurrDelta = rsp.CurrDelta;
             this.UpdateTime = rsp.UpdateTime;
             this.OpenRestriction = rsp.OpenRestriction;
             this.OpenInterest = rsp.OpenInterest;
             this.PreOpenInterest = rsp.PreOpenInterest;
             this.ChangeDirection = rsp.ChangeDirection;
             this.MaxMarketAmount = rsp.MaxMarketAmount;
             this.MaxLimitedAmount = rsp.MaxLimitedAmount;
             this.CombTye = rsp.CombTye;
             this.SpOrArb = rsp.SpOrArb;
             this.Hedge = rsp.Hedge;
             this.CombCodeId = rsp.CombCodeId;
             this.ReportFlag = rsp.ReportFlag;
             this.PxCompareBase = rsp.PxCompareBase;
             this.Digits = rsp.Digits;
             // Depth entries are cleared and then refilled with new FiveRangeHQ copies. Every
             // recopy, whether through ChangeCode or turning IsLoaded on, replaces the existing
             // entries with the source's.
             this.BidGrd.Clear();
             foreach (var item in rsp.BidGrd)
             {
                 FiveRangeHQ grd = new FiveRangeHQ();
                 grd.EntrustCount = item.EntrustCount;
                 grd.EntrustPx = item.EntrustPx;
                 grd.TotalEntrustAmount = item.TotalEntrustAmount;
                 this.BidGrd.Add(grd);
             }
             this.OfferGrp.Clear();
             foreach (var item in rsp.OfferGrp)
             {
                 FiveRangeHQ grd = new FiveRangeHQ();
                 grd.EntrustCount = item.EntrustCount;
                 grd.EntrustPx = item.EntrustPx;
                 grd.TotalEntrustAmount = item.TotalEntrustAmount;
                 this.OfferGrp.Add(grd);
             }
             this.CurrMonth = rsp.CurrMonth;
             this.BuyOrSale = rsp.BuyOrSale;
             this.ProductType = rsp.ProductType;
             this.ExePrice = rsp.ExePrice;
             this.ExeDate = rsp.ExeDate;
             this.ExeBeginDate = rsp.ExeBeginDate;
             this.ExeEndDate = rsp.ExeEndDate;
             this.SoptExePric = rsp.SoptExePric;
             this.Eps = rsp.Eps;
             this.ActivityDegree = rsp.ActivityDegree;
             this.IntrinsicValue = rsp.IntrinsicValue;
             this.TimeValue = rsp.TimeValue;
             this.OriginalExchangeType = rsp.OriginalExchangeType;
             this.TickSize = rsp.TickSize;
             this.DeltaBusinessAmount = rsp.DeltaBusinessAmount;
             this.DeltaHoldAmount = rsp.DeltaHoldAmount;
             this.DeltaBusinessScale = rsp.DeltaBusinessScale;
             this.DataTimestamp = rsp.DataTimestamp;
             this.Amplitude = rsp.Amplitude;
             this.BusinessAmountIn = rsp.BusinessAmountIn;
             this.BusinessAmountOut = rsp.BusinessAmountOut;
             this.CirculationAmount = rsp.CirculationAmount;
             this.TotalShares = rsp.TotalShares;
             this.EntrustDiff = rsp.EntrustDiff;
             this.Bps = rsp.Bps;
             // Freshly copied values count as unchanged.
             IsBuyPxChanged = false;
             IsSalePxChanged = false;
             IsLastPxChanged = false;

             // Re-arms the guards so the first source change after this copy sets no flag.
             _isLastFirstValue = true;
             _isBuyFirstValue = true;
             _isSaleFirstValue = true;
         }

         /// <summary>
         /// 期权组合链List
         /// </summary>
         ObservableCollection<DisplayHqCode> _SubList;
         public ObservableCollection<DisplayHqCode> SubList
         {
             get { return _SubList; }
             set
             {
                 // Notifies only when a different collection instance is assigned. Clear and Add
                 // in ChangeLegsList raise the collection's own change notifications instead.
                 if (_SubList != value)
                 {
                     _SubList = value;
                     OnPropertyChanged("SubList");
                 }
             }
         }
    }
}
