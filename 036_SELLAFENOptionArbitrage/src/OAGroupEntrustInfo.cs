/*
 * Holds one order placed as part of a group trade: identifiers, amounts, prices, status and
 * re-quote flags. Values are stored either through the inherited GetValue/SetValue or in plain
 * fields. CanWithDraw decides from today's date, the filled amount and the status whether the
 * order can still be cancelled. GetReEntrustAmount works out how much of a withdrawn order to
 * place again and adjusts the figure for stock accounts.
 */
using System;
using HSUCF.WPF.Core;

namespace SELLAFEN.OptionArbitrage
{
    /// <summary>
    /// 组合委托信息表
    /// </summary>
    public class OAGroupEntrustInfo : ViewModelBase
    {
        /// <summary>
        /// Chooses whether GetReEntrustAmount adjusts the remainder for stock; the constructor
        /// defaults it to eSpot.
        /// </summary>
        public OptionGroupAccountType AccountType
        {
            get { return GetValue(() => AccountType); }
            set { SetValue(() => AccountType, value); }
        }

        public int GroupTradeID { get { return GetValue(() => GroupTradeID); } set { SetValue(() => GroupTradeID, value); } }
        /// <summary>
        /// FrontId, SessionId, OrderRef and PriceTick are plain fields, so setting them does not go
        /// through SetValue.
        /// </summary>
        int _FrontId;
        public int FrontId { get{return _FrontId;} set{_FrontId = value;} }
        int _SessionId;
        public int SessionId { get{return _SessionId;} set{_SessionId = value;} }
        string _OrderRef;
        /// <summary>
        /// 报单引用（期货中都用报单引用+期货资金账号作为判断依据）
        /// </summary>
        public string OrderRef { get{return _OrderRef;} set{_OrderRef= value;} }
        public string EntrustNo { get { return GetValue(() => EntrustNo); } set { SetValue(() => EntrustNo, value); } }
        public string ExchangeType { get { return GetValue(() => ExchangeType); } set { SetValue(() => ExchangeType, value); } }
        
        public string EntrustCode { get { return GetValue(() => EntrustCode); } set { SetValue(() => EntrustCode, value); } }
        public string CodeName { get { return GetValue(() => CodeName); } set { SetValue(() => CodeName, value); } }
        public EntrustBS BSDirection { get { return GetValue(() => BSDirection); } set { SetValue(() => BSDirection, value); } }

        public FuturesDirection OCDirection { get { return GetValue(() => OCDirection); } set { SetValue(() => OCDirection, value); } }

        public int EntrustAmount { get { return GetValue(() => EntrustAmount); } set { SetValue(() => EntrustAmount, value); } }
        public int BusinessAmount { get { return GetValue(() => BusinessAmount); } set { SetValue(() => BusinessAmount, value); } }

        public bool NeedReEntrust { get { return GetValue(() => NeedReEntrust); } set { SetValue(() => NeedReEntrust, value); } }
        public double EntrustPrice { get { return GetValue(() => EntrustPrice); } set { SetValue(() => EntrustPrice, value); } }
        public double BusinessPrice { get { return GetValue(() => BusinessPrice); } set { SetValue(() => BusinessPrice, value); } }
        public EntrustStatus EntrustStatus { get { return GetValue(() => EntrustStatus); } set { SetValue(() => EntrustStatus, value); } }
        public char EntrustSubmitStatus { get { return GetValue(() => EntrustSubmitStatus); } set { SetValue(() => EntrustSubmitStatus, value); } }
        public int EntrustDate { get { return GetValue(() => EntrustDate); } set { SetValue(() => EntrustDate, value); } }
        public int EntrustTime { get { return GetValue(() => EntrustTime); } set { SetValue(() => EntrustTime, value); } }
        public string WithDrawTime { get { return GetValue(() => WithDrawTime); } set { SetValue(() => WithDrawTime, value); } }
        public string ReturnTime { get { return GetValue(() => ReturnTime); } set { SetValue(() => ReturnTime, value); } }

        /// <summary>
        /// 是否已经重新报价
        /// </summary>
        public bool ReEntrusted { get { return GetValue(() => ReEntrusted); } set { SetValue(() => ReEntrusted, value); } }

        double _PriceTick;
        public double PriceTick
        {
            get { return _PriceTick; }
            set { _PriceTick = value; }
        }

        public bool AutoReEntrust { get { return GetValue(() => AutoReEntrust); } set { SetValue(() => AutoReEntrust, value); } }

        public OAGroupEntrustInfo()
        {
            this.FrontId = 0;
            this.SessionId = 0;
            this.EntrustAmount = 0;
            this.BusinessAmount = 0;
            this.NeedReEntrust = false;
            this.EntrustPrice = 0;
            this.ReEntrusted = false;
            this.AutoReEntrust = false;
            this.PriceTick = 0;
            // With eSpot as the default, GetReEntrustAmount returns the raw remainder unless the
            // caller switches the account to eStock.
            this.AccountType = OptionGroupAccountType.eSpot;
        }


        /// <summary>
        /// 报单是否可撤单
        /// </summary>
        public bool CanWithDraw()
        {
            // EntrustDate holds a yyyyMMdd integer and is compared with today's local date
            // formatted the same way, so an order from any earlier day is never withdrawable.
            if (EntrustDate != int.Parse(DateTime.Now.ToString("yyyyMMdd")))
                return false;
            // A fully filled order cannot be cancelled, for example 10 entrusted and 10 filled
            // gives false.
            if (BusinessAmount >= EntrustAmount)
                return false;
            // Only submitted, partly dealt or withdrawing orders qualify; every other status
            // returns false.
            if (EntrustStatus == EntrustStatus.eSubmit || EntrustStatus == EntrustStatus.ePartDeal || EntrustStatus == EntrustStatus.eWithdrawing)
                return true;
            else
                return false;

        }

        /// <summary>
        /// 获取重新报价的数量
        /// </summary>
        public int GetReEntrustAmount()
        {
            // The result stays 0 if the order was already re-quoted, is not from today, or is not
            // withdrawn.
            int amount = 0;

            if (!ReEntrusted)
            {
                if (EntrustDate != int.Parse(DateTime.Now.ToString("yyyyMMdd")))
                    return amount;
                // Only withdrawn or partly withdrawn orders count; the unfilled remainder is
                // entrusted minus filled, for example 10 − 4 = 6.
                if (EntrustStatus == EntrustStatus.ePartWithdrawn || EntrustStatus == EntrustStatus.eWithdrawn)
                {
                    amount = EntrustAmount - BusinessAmount;
                }
                // Only a positive remainder goes on to the stock adjustment; any other difference
                // is returned as it is.
                if (amount > 0)
                {
                    if (this.AccountType == OptionGroupAccountType.eStock)
                    {
                        // Stock accounts take the amount from
                        // ArbitrageHelper.GetStockHalfEntrustAmount; other account types keep the
                        // raw remainder.
                        amount = ArbitrageHelper.GetStockHalfEntrustAmount(amount);
                    }
                }
            }
            // ReEntrusted is not changed here, so repeated calls give the same amount until that
            // flag is set to true.
            return amount;
        }
    }
}
