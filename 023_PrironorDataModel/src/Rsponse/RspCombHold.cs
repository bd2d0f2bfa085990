/*
 * Keeps a holding record that raises PropertyChanged when any of its properties except RequestID
 * and ErrorNo changes. It also adds helpers that clone the record, build string keys from it and
 * reset it. Each notifying setter first stores its backing field and then calls OnPropertyChanged
 * with a literal property name, so a bound view sees the new value. The static extension class
 * reads the record's fields to form hyphen-joined keys, and ClearHoldData zeroes only the held
 * amount.
 */
using Prironor.DataModel.BusinessFrame;
using Prironor.DataModel.Common;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Rsp通用：RspCombHold
    /// </summary>
    public class RspCombHold : INotifyPropertyChanged
    {
        /// <summary>
        /// Raised by every property setter except those of RequestID and ErrorNo.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(String Name)
        {
            // The null-conditional call makes raising a no-op when nothing has subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(Name));
        }
        /// <summary>
        /// RequestID and ErrorNo are auto-properties, so changing them raises no PropertyChanged
        /// event.
        /// </summary>
        public int RequestID
        {
            get;
            set;
        }
        /// <summary>
        /// 0表示成功 错误号 为非0
        /// </summary>
        public int ErrorNo
        {
            get;
            set;
        }
        private String _ErrorInfo;
        /// <summary>
        /// 错误信息
        /// </summary>
        public String ErrorInfo
        {
            get => _ErrorInfo;
            set
            {
                // Setters assign and notify without comparing against the old value, so assigning
                // the same value again still raises an event.
                _ErrorInfo = value;
                // The event name is a string literal; renaming the property without also changing
                // this string leaves bindings listening for the old name.
                OnPropertyChanged("ErrorInfo");
            }
        }

        private String _TraderId;
        /// <summary>
        /// 交易ID
        /// </summary>
        public String TraderId
        {
            get => _TraderId;
            set
            {
                _TraderId = value;
                OnPropertyChanged("TraderId");
            }
        }

        private UserBase _UserInfo;
        /// <summary>
        /// 用户接单
        /// </summary>
        public UserBase UserInfo
        {
            get => _UserInfo;
            set
            {
                _UserInfo = value;
                OnPropertyChanged("UserInfo");
            }
        }

        private String _FundAccount;
        /// <summary>
        /// 资金账号
        /// </summary>
        public String FundAccount
        {
            get => _FundAccount;
            set
            {
                _FundAccount = value;
                OnPropertyChanged("FundAccount");
            }
        }

        private String _EntrustCode;
        /// <summary>
        /// 证券代码
        /// </summary>
        public String EntrustCode
        {
            get => _EntrustCode;
            set
            {
                _EntrustCode = value;
                OnPropertyChanged("EntrustCode");
            }
        }

        private String _ExchangeType;
        /// <summary>
        /// 交易所类别 0 空头 1 多头
        /// </summary>
        public String ExchangeType
        {
            get => _ExchangeType;
            set
            {
                _ExchangeType = value;
                OnPropertyChanged("ExchangeType");
            }
        }

        private Char _HedgeType;
        /// <summary>
        /// 投机套保
        /// </summary>
        public Char HedgeType
        {
            get => _HedgeType;
            set
            {
                _HedgeType = value;
                OnPropertyChanged("HedgeType");
            }
        }

        private Char _EntrustBs;
        /// <summary>
        /// 买卖方向
        /// </summary>
        public Char EntrustBs
        {
            get => _EntrustBs;
            set
            {
                _EntrustBs = value;
                OnPropertyChanged("EntrustBs");
            }
        }

        private Int32 _HoldAmount;
        /// <summary>
        /// 股票余额
        /// </summary>
        public Int32 HoldAmount
        {
            get => _HoldAmount;
            set
            {
                _HoldAmount = value;
                OnPropertyChanged("HoldAmount");
            }
        }

        private Int32 _EnableAmount;
        /// <summary>
        /// 可用余额
        /// </summary>
        public Int32 EnableAmount
        {
            get => _EnableAmount;
            set
            {
                _EnableAmount = value;
                OnPropertyChanged("EnableAmount");
            }
        }

        private Double _HoldMargin;
        /// <summary>
        /// 占用金额
        /// </summary>
        public Double HoldMargin
        {
            get => _HoldMargin;
            set
            {
                _HoldMargin = value;
                OnPropertyChanged("HoldMargin");
            }
        }

        /// <summary>
        /// Net  RspCombHold.Copy()
        /// </summary>
        public RspCombHold Copy()
        {
            // Builds a new instance through the property setters, so each assignment fires
            // PropertyChanged on the new object, which has no subscribers yet. TraderId and
            // UserInfo are not assigned, so the copy keeps their default null values. Listeners
            // attached to the source are not carried over.
            return new RspCombHold()
            {
                RequestID = this.RequestID,
                ErrorNo = this.ErrorNo,
                ErrorInfo = this.ErrorInfo,
                FundAccount = this.FundAccount,
                EntrustCode = this.EntrustCode,
                ExchangeType = this.ExchangeType,
                HedgeType = this.HedgeType,
                EntrustBs = this.EntrustBs,
                HoldAmount = this.HoldAmount,
                EnableAmount = this.EnableAmount,
                HoldMargin = this.HoldMargin
            };
        }

    }

    /// <summary>
    /// 这个增加了ErrorNo 不太适合放到EnusHold里..
    /// </summary>
    public static class RspExchCombHoldEx
    {
        /// <summary>
        /// Net  RspCombHold.GetHoldKey()
        /// </summary>
        public static string GetHoldKey(this RspCombHold hold)
        {
            // Joins code, direction, hedge type and fund account with hyphens, and a null account
            // becomes an empty string. For example, EntrustCode "600000", EntrustBs 'B', HedgeType
            // '0' and no account give "600000-B-0-". An unset char field is written into the key
            // as the '\0' character.
            return String.Format("{0}-{1}-{2}-{3}", hold.EntrustCode, hold.EntrustBs, hold.HedgeType, hold.FundAccount ?? String.Empty);
        }

        public static string GetSecuHoldKey(this RspCombHold hold)
        {
            // Uses exchange type in place of direction and hedge type. Two holdings that differ
            // only in EntrustBs or HedgeType therefore share this key, while their GetHoldKey
            // values differ.
            return String.Format("{0}-{1}-{2}", hold.ExchangeType, hold.EntrustCode, hold.FundAccount ?? String.Empty);

        }
        public static string GetUserKey(this RspCombHold hold)
        {
            // String.Format writes a null argument as an empty string, so a missing account yields
            // "" here too.
            return String.Format("{0}", hold.FundAccount);
        }

        /// <summary>
        /// Net  RspCombHold.Clear()
        /// </summary>
        public static void ClearHoldData(this RspCombHold hold)
        {
            // Only HoldAmount is reset, which raises its change event; EnableAmount, HoldMargin
            // and the identifying fields keep their values.
            hold.HoldAmount = 0;
        }

    }
}
