/*
 * Holds one position row for the exercise plugin. It combines key and identity fields from a hold
 * query response, option details from a market snapshot, and quantities and margin that change
 * over time. The constructors copy a RspQryHold and fill the contract fields either from a
 * snapshot passed in or from the latest one held by PublicDataService; when no snapshot is found,
 * those fields keep their defaults. The Updata overloads refresh only the changing quantities, and
 * GetKeyInfo exposes HoldKey so callers can match a fresh response to an existing row. Only the
 * quantity, margin and InValue properties raise PropertyChanged.
 */
#region Using

using System.ComponentModel;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel;

using Prironor.Business.Core.Services;
#endregion

namespace Prironor.Plugin.Exercise.Model
{
    public class ExeHoldInfo : INotifyPropertyChanged
    {
        #region ======= propety Changed =======
        /// <summary>
        /// 属性改变事件
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Invokes PropertyChanged with the given name when at least one handler is attached; the
        /// string literals passed in must match the property names for bindings to refresh.
        /// </summary>
        private void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }


        #endregion

        #region ======== field =======

        /// <summary>
        /// 合成键
        /// </summary>
        public string HoldKey { get; set; }

        /// <summary>
        /// 市场
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 代码
        /// </summary>
        public string EntrustCode { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string CodeName { get; set; }

        /// <summary>
        /// Left at its default when the constructors find no snapshot, so consumers should not
        /// assume it was filled.
        /// </summary>
        public OptionType OptType { get; set; }

        /// <summary>
        /// 标的代码
        /// </summary>
        public string UnderlyingCode { get; set; }

        /// <summary>
        /// 买卖方向
        /// </summary>
        public char EntrustBs { get; set; }


        /// <summary>
        /// 投机套保标志
        /// </summary>
        public char HedgeType { get; set; }

        /// <summary>
        /// 行权价
        /// </summary>
        public double ExercisePrice { get; set; }

        /// <summary>
        /// 单位
        /// </summary>
        public double ContractUnit { get; set; }



        /// <summary>
        /// 持仓数
        /// </summary>
        public int HoldAmount
        {
            get { return mHoldAmount; }
            set
            {
                // Skips the event when the value is unchanged; Updata relies on this, so copying
                // an equal value raises nothing.
                if (mHoldAmount != value)
                {
                    mHoldAmount = value;

                    RaisePropertyChanged("HoldAmount");
                }
            }
        }
        private int mHoldAmount;

        /// <summary>
        /// 可用数
        /// </summary>
        public int EnableAmount
        {
            get { return mEnableAmount; }
            set
            {
                if (mEnableAmount != value)
                {
                    mEnableAmount = value;

                    RaisePropertyChanged("EnableAmount");
                }
            }
        }
        private int mEnableAmount;

        /// <summary>
        /// 真实可用数量
        /// </summary>
        public int RealEnableAmount
        {
            get { return mRealEnableAmount; }
            set
            {
                if (mRealEnableAmount != value)
                {
                    mRealEnableAmount = value;

                    RaisePropertyChanged("RealEnableAmount");
                }
            }
        }
        private int mRealEnableAmount;
        /// <summary>
        /// 组合冻结数
        /// </summary>
        public int ComboFrozenAmount { get; set; }

        /// <summary>
        /// 持仓保证金
        /// </summary>
        public double HoldMargin
        {
            get { return mHoldMargin; }
            set
            {
                // Exact double comparison: any change in margin, however small, counts as
                // different and raises the event.
                if (mHoldMargin != value)
                {
                    mHoldMargin = value;
                    RaisePropertyChanged("HoldMargin");
                }
            }
        }
        private double mHoldMargin;

        /// <summary>
        /// 净持仓
        /// </summary>
        public int NetAmount
        {
            get { return mNetAmount; }
            set
            {
                if (mNetAmount != value)
                {
                    mNetAmount = value;

                    RaisePropertyChanged("NetAmount");
                }
            }
        }
        private int mNetAmount;

        /// <summary>
        /// No constructor or Updata overload here sets this, so it stays '\0' until a caller
        /// assigns it.
        /// </summary>
        public char InValue
        {
            get { return mInValue; }
            set
            {
                if (mInValue != value)
                {
                    mInValue = value;

                    RaisePropertyChanged("InValue");
                }
            }
        }

        private char mInValue;
        /// <summary>
        /// 资金账号
        /// </summary>
        public string FundAccount { get; set; }

        #endregion

        #region ======== construction ===========

        public ExeHoldInfo()
        {
            // The explicit zero matches the int default; every other member stays at its default.
            this.ComboFrozenAmount = 0;
        }

        /// <summary>
        /// Requires a non-null hold, since its members are read without a check. Unlike the
        /// two-argument constructor, this one takes UnderlyingCode from the hold and does not
        /// assign NetAmount, so NetAmount stays 0.
        /// </summary>
        public ExeHoldInfo(RspQryHold hold)
        {
            this.HoldKey = hold.GetHoldKey();

            this.ExchangeType = hold.ExchangeType;
            this.EntrustCode = hold.EntrustCode;

            this.HoldAmount = hold.HoldAmount;
            this.EnableAmount = hold.EnableAmount;
            this.RealEnableAmount = hold.RealEnableAmount;
            this.HedgeType = hold.Hedge;

            this.UnderlyingCode = hold.UnderlyingCode;
            this.EntrustBs = hold.EntrustBs;
            this.FundAccount = hold.FundAccount;

            this.HoldMargin = hold.HoldMargin;

            //获取合约相关信息
            RspQryHQSnapshot code =
                PublicDataService.GetInstance().GetLastHQ(hold.EntrustCode, hold.ExchangeType);
            // GetLastHQ may return null, for example when no snapshot is held for this code and
            // exchange; OptType, ExercisePrice, CodeName and ContractUnit then keep their
            // defaults.
            if (code != null)
            {
                this.OptType = code.GetOptionType();
                this.ExercisePrice = code.ExePrice;
                this.CodeName = code.CodeName;
                this.ContractUnit = code.ContractUnit;
            }
        }

        public ExeHoldInfo(RspQryHold hold, RspQryHQSnapshot code)
        {
            this.HoldKey = hold.GetHoldKey();

            this.ExchangeType = hold.ExchangeType;
            this.EntrustCode = hold.EntrustCode;

            this.HoldAmount = hold.HoldAmount;
            this.EnableAmount = hold.EnableAmount;
            this.RealEnableAmount = hold.RealEnableAmount;
            this.HedgeType = hold.Hedge;
            this.EntrustBs = hold.EntrustBs;
            this.FundAccount = hold.FundAccount;
            this.HoldMargin = hold.HoldMargin;
            // NetAmount starts equal to the hold's enable amount, so an EnableAmount of 5 gives a
            // NetAmount of 5.
            this.NetAmount = hold.EnableAmount;

            //获取合约相关信息
            if (code != null)
            {
                this.OptType = code.GetOptionType();
                this.ExercisePrice = code.ExePrice;
                this.CodeName = code.CodeName;
                this.ContractUnit = code.ContractUnit;
                // Here UnderlyingCode comes from the snapshot, so with a null snapshot it stays
                // null even if the hold carries one.
                this.UnderlyingCode = code.UnderlyingCode;
            }

        }
        #endregion

        #region ========override =========

        /// <summary>
        /// Returns the key built by GetHoldKey at construction; the parameterless constructor
        /// leaves it null.
        /// </summary>
        public string GetKeyInfo()
        {
            return this.HoldKey;
        }

        /// <summary>
        /// Compares the four changing values; when any differs, copies all four and returns true,
        /// leaving NetAmount and the identity fields untouched. Example: stored HoldAmount 10 and
        /// EnableAmount 8, incoming 10 and 6, gives true, and only EnableAmount raises its event
        /// because the HoldAmount setter sees no change.
        /// </summary>
        public bool Updata(RspQryHold nData)
        {
            if (this.HoldAmount != nData.HoldAmount || this.EnableAmount != nData.EnableAmount
                || this.RealEnableAmount != nData.RealEnableAmount || this.HoldMargin != nData.HoldMargin)
            {
                this.HoldAmount = nData.HoldAmount;
                this.EnableAmount = nData.EnableAmount;
                this.RealEnableAmount = nData.RealEnableAmount;
                this.HoldMargin = nData.HoldMargin;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same pattern for a row built elsewhere, but NetAmount is also compared and copied, so a
        /// change only in NetAmount still returns true.
        /// </summary>
        public bool Updata(ExeHoldInfo nData)
        {
            if (this.HoldAmount != nData.HoldAmount || this.EnableAmount != nData.EnableAmount
                || this.RealEnableAmount != nData.RealEnableAmount || this.HoldMargin != nData.HoldMargin
                || this.NetAmount != nData.NetAmount)
            {
                this.HoldAmount = nData.HoldAmount;
                this.EnableAmount = nData.EnableAmount;
                this.RealEnableAmount = nData.RealEnableAmount;
                this.HoldMargin = nData.HoldMargin;
                this.NetAmount = nData.NetAmount;
                return true;
            }
            return false;
        }
        #endregion
    }
}
