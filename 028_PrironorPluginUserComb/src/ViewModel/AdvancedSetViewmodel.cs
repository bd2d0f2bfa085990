/*
 * Exposes one UserCombLegModel to an advanced-settings view. Every property reads from or writes
 * to that leg, so the leg is the only place values are stored. Setters raise PropertyChanged under
 * their own property name. The constructor fills three lists of localized names, and one of those
 * lists depends on the leg's exchange type. The OCFlag and StopPriceType getters translate stored
 * codes before returning them.
 */
using Prironor.Common.Extend;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using System.Collections.Generic;
using System.ComponentModel;

namespace Prironor.Plugin.UserComb.ViewModel
{
    /// <summary>
    /// 高级设置视图模型类
    /// </summary>
    public class AdvancedSetViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// The leg must not be null, because ExchangeType is read below and a null leg throws
        /// there. The three lists are built only here, so a later change of Leg does not rebuild
        /// them for a different exchange type.
        /// </summary>
        public AdvancedSetViewModel(UserCombLegModel leg)
        {
            Leg = leg;

            ModeNameList = new List<string>();
            ModeNameList.Add(ResourceUtility.LoadString("strModeAggressiveName"));
            ModeNameList.Add(ResourceUtility.LoadString("strModePassiveName"));


            // The six base entries are added in a fixed order, so each name keeps the same
            // position on every call.
            OCFlagNameList = new List<string>();
            OCFlagNameList.Add(ResourceUtility.LoadString("strAutoPriorityCloseToday"));
            OCFlagNameList.Add(ResourceUtility.LoadString("strAutoPriorityClose"));
            OCFlagNameList.Add(ResourceUtility.LoadString("strAutoForbidCloseToday"));
            OCFlagNameList.Add(ResourceUtility.LoadString("strAutoForbidClose"));
            OCFlagNameList.Add(ResourceUtility.LoadString("strOpenPositions"));
            OCFlagNameList.Add(ResourceUtility.LoadString("strClosePposition"));

            //支持平今的品种 增加下拉选项
            if (leg.ExchangeType.IsSupportCloseToday())
            {
                // This entry is appended last and only when IsSupportCloseToday is true, so the
                // list holds seven names for such exchanges and six otherwise.
                OCFlagNameList.Add(ResourceUtility.LoadString("strArbCloseToday"));
            }

            StopPriceNameList = new List<string>();
            StopPriceNameList.Add(ResourceUtility.LoadString("strSPTypeLimit"));
            StopPriceNameList.Add(ResourceUtility.LoadString("strSPTypeMarket"));
            StopPriceNameList.Add(ResourceUtility.LoadString("strSPTypeMarketTolerance"));
            StopPriceNameList.Add(ResourceUtility.LoadString("strSPTypeQueue"));
        }

        private UserCombLegModel _Leg;
        /// <summary>
        /// Assigning a new leg raises only "Leg", not the names of the pass-through properties,
        /// even though all of their values change with it.
        /// </summary>
        public UserCombLegModel Leg
        {
            get { return _Leg; }
            set
            {
                _Leg = value;
                RaisePropertyChanged("Leg");
            }
        }

        /// <summary>
        /// Code is read-only and has no notification, so it reflects the current leg only when
        /// re-read.
        /// </summary>
        public string Code
        {
            get { return _Leg.Contract; }
        }

        public int Mode
        {
            get { return _Leg.Mode; }
            set
            {
                _Leg.Mode = value;
                RaisePropertyChanged("Mode");
            }
        }
        public List<string> ModeNameList { get; set; }

        public char OCFlag
        {
            get
            {
                // A stored '5' is shown as 'A'. The setter does not reverse this, so picking 'A'
                // writes 'A' into the leg, and the original '5' is lost once a value is set.
                if (_Leg.OCFlag == '5')//单独的手动更改flag
                    return 'A';
                else
                    return _Leg.OCFlag;
            }
            set
            {
                _Leg.OCFlag = value;
                RaisePropertyChanged("OCFlag");
            }
        }

        public List<string> OCFlagNameList { get; set; }

        /// <summary>
        /// BaseSize has no setter here, so it can be changed only on the leg itself.
        /// </summary>
        public double BaseSize
        {
            get { return _Leg.BaseSize; }
        }

        public double MinSustainSize
        {
            get { return _Leg.MinSustainSize; }
            // Setters do not compare against the current value, so every assignment raises
            // PropertyChanged, even when the value is unchanged.
            set
            {
                _Leg.MinSustainSize = value;
                RaisePropertyChanged("MinSustainSize");
            }
        }

        /// <summary>
        /// 对手盘与价差 
        /// </summary>
        public bool IsUseSustainPriceDepth                          
        {
            get { return _Leg.IsUseSustainPriceDepth; }
            set
            {
                _Leg.IsUseSustainPriceDepth = value;
                RaisePropertyChanged("IsUseSustainPriceDepth");
            }
        }

        public bool IsUseStopLossTick
        {
            get { return _Leg.IsUseStopLossTick; }
            set
            {
                _Leg.IsUseStopLossTick = value;
                RaisePropertyChanged("IsUseStopLossTick");
            }
        }

        public double StopLossTick
        {
            get { return _Leg.StopLossTick; }
            set
            {
                _Leg.StopLossTick = value;
                RaisePropertyChanged("StopLossTick");
            }
        }

        public bool IsUsePriceDepth //穿透检验   价差选项是否启用
        {
            get { return _Leg.IsUsePriceDepth; }
            set
            {
                _Leg.IsUsePriceDepth = value;
                RaisePropertyChanged("IsUsePriceDepth");
            }
        }

        public double TimeTick
        {
            get { return _Leg.TimeTick; }
            set
            {
                _Leg.TimeTick = value;
                RaisePropertyChanged("TimeTick");
            }
        }

        public bool IsUseTimeTick
        {
            get { return _Leg.IsUseTimeTick; }
            set
            {
                _Leg.IsUseTimeTick = value;
                RaisePropertyChanged("IsUseTimeTick");
            }
        }

        public char StopPriceType //挂单类型
        {
            get
            {
                // A char of 0, the default for an unset field, reads as '1'. The leg itself keeps
                // 0 until the setter writes a value.
                if (_Leg.StopPriceType == 0)
                    return '1';
                else
                    return _Leg.StopPriceType;
            }
            set
            {
                _Leg.StopPriceType = value;
                RaisePropertyChanged("StopPriceType");
            }
        }

        public List<string> StopPriceNameList { get; set; }

        public bool IsBaseSizeTrade
        {
            get { return _Leg.IsBaseSizeTrade; }
            set
            {
                _Leg.IsBaseSizeTrade = value;
                RaisePropertyChanged("IsBaseSizeTrade");
            }
        }

        public double PriceDepth
        {
            get { return _Leg.PriceDepth; }
            set
            {
                _Leg.PriceDepth = value;
                RaisePropertyChanged("PriceDepth");
            }
        }

        public double MinMoveTick
        {
            get { return _Leg.MinMoveTick; }
            set
            {
                _Leg.MinMoveTick = value;
                RaisePropertyChanged("MinMoveTick");
            }
        }

        public double ActiveRegion
        {
            get { return _Leg.ActiveRegion; }
            set
            {
                _Leg.ActiveRegion = value;
                RaisePropertyChanged("ActiveRegion");
            }
        }


        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the event only when there are subscribers. propertyName must match a property
        /// name exactly, or listeners bound to that property will not refresh.
        /// </summary>
        public void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
