using System;
using System.Collections.Generic;
using System.Linq;
using Prironor.DataModel.Common;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// One order row of the order query and the order push, kept up to date by later pushes
    /// (UpdateValue) and by its fills (UpdateValue with a fill).
    /// </summary>
    public class RspQryOrder
    {
        public RspQryOrder()
        {
        }

        /// <summary>
        /// Order row built from an order push of the given account.
        /// </summary>
        public RspQryOrder(UserBase info, PushOrderRtn rsp)
        {
            UserInfo = info;
            FundAccount = rsp.FundAccount;
            OperatorNo = rsp.OperatorNo;
            InitDate = rsp.InitDate;
            CurrDate = rsp.CurrDate;
            EntrustNo = rsp.EntrustNo;
            EntrustTime = rsp.EntrustTime;
            EntrustStatus = rsp.EntrustStatus;
            EntrustType = rsp.EntrustType;
            EntrustCode = string.IsNullOrWhiteSpace(rsp.ArbitCode) ? rsp.Code : rsp.ArbitCode;
            ArbitCode = rsp.ArbitCode;
            CodeName = rsp.CodeName;
            ExchangeType = rsp.ExchangeType;
            EntrustBs = rsp.EntrustBs;
            EntrustKp = rsp.FuturesDirection;
            Hedge = rsp.HedgeType;
            EntrustPrice = rsp.EntrustPrice;
            EntrustAmount = rsp.EntrustAmount;
            BusinessAmount = rsp.BusinessAmount;
            BusinessBalance = rsp.BusinessBalance;
            BusinessPrice = rsp.BusinessPrice;
            WithdrawAmount = rsp.WithdrawAmount;
            GuadanAmount = rsp.EntrustAmount - rsp.BusinessAmount - rsp.WithdrawAmount;
            WithdrawReason = rsp.WithdrawReason;
            BatchNo = rsp.BatchNo;
            EntrustProp = rsp.EntrustProp;
            EntrustReference = rsp.EntrustReference;
            SessionNo = rsp.SessionNo;
            SerialNo = rsp.SerialNo;
            RequestID = rsp.RequestID;
            ErrorNo = rsp.ErrorNo;
            ErrorInfo = rsp.ErrorInfo;
            ErrorMessage = rsp.ErrorMessage;
            DirectNo = rsp.DirectNo;
            ConfirmId = rsp.ConfirmId;
            CombiNo = rsp.CombiNo;
            InstructNo = rsp.InstructNo;
            PositionStr = rsp.PositionStr;
            WeaveType = rsp.WeaveType;
            VolumeCondition = rsp.VolumeCondition;
            TimeCondition = rsp.TimeCondition;
            FexMinVolume = rsp.FexMinVolume;
            SpringPrice = rsp.SpringPrice;
            ValidDate = rsp.ValidData;
            OrderCommand = rsp.OrderCommand;
            ForcecloseReason = rsp.ForcedropReason;
            TraderId = rsp.TraderId;
            ProdAccount = rsp.ProdAccount;
            BrokerId = rsp.BrokerId;
            AccessPlatType = rsp.AccessPlatType;
        }

        /// <summary>
        /// Price and amount typed into the order grid for an order change.
        /// </summary>
        public double NewEntrustPrice { get; set; }
        public int NewEntrustAmount { get; set; }
        public int WithdrawReason { get; set; }

        /// <summary>
        /// Filled, cancelled, partly filled then cancelled, or rejected: no later change can come.
        /// </summary>
        public bool IsFinalState
        {
            get { return IsFinal(EntrustStatus); }
        }

        /// <summary>
        /// Whether a report may move an order from status oldStatus to newStatus: a final state
        /// is never left, so a late report cannot roll a status back.
        /// </summary>
        public static bool IsNewStatus(char oldStatus, char newStatus)
        {
            return oldStatus != newStatus && !IsFinal(oldStatus);
        }

        private static bool IsFinal(char status)
        {
            return status == (char)Common.EntrustStatus.Filled || status == (char)Common.EntrustStatus.Cancelled
                || status == (char)Common.EntrustStatus.PartFilledAndCancelled || status == (char)Common.EntrustStatus.Rejected;
        }

        /// <summary>
        /// Text the order grid's search box matches: code and name in upper case, then the underlying.
        /// </summary>
        public string FilterString
        {
            get { return string.Format("{0} {1} {2}", (EntrustCode ?? "").ToUpper(), (CodeName ?? "").ToUpper(), UnderlyingCode); }
        }

        /// <summary>
        /// Key that ties fills to their order: the account and the entrust number.
        /// </summary>
        public string GetOrderKey()
        {
            return string.Format("{0}-{1}", FundAccount, EntrustNo);
        }

        /// <summary>
        /// The fills of this order among the given ones (same account and entrust number).
        /// </summary>
        public List<RspQryBusiness> GetBusinesses(List<RspQryBusiness> businesses)
        {
            return businesses.Where(x => x.FundAccount == FundAccount && x.EntrustNo == EntrustNo).ToList();
        }

        /// <summary>
        /// Display text of the entrust status.
        /// </summary>
        public string GetStatusName()
        {
            return DataDictionary.GetInstance().GetDisp<char>(DataDictionary.DictNoEntrustStatus, EntrustStatus);
        }

        /// <summary>
        /// Key under which fills that came before their order wait for it (same as GetOrderKey).
        /// </summary>
        public string MatchKey
        {
            get { return GetOrderKey(); }
        }

        /// <summary>
        /// Takes the state of a later report of the same order. Returns whether anything shown changed.
        /// A final state is never left, and filled amounts never go back.
        /// </summary>
        public bool UpdateValue(RspQryOrder newer)
        {
            if (newer == null || ReferenceEquals(newer, this)) return false;
            if (IsFinalState && !newer.IsFinalState) return false;
            bool changed = EntrustStatus != newer.EntrustStatus || WithdrawAmount != newer.WithdrawAmount
                || (newer.BusinessAmount > BusinessAmount) || ErrorMessage != newer.ErrorMessage;
            EntrustStatus = newer.EntrustStatus;
            WithdrawAmount = newer.WithdrawAmount;
            if (newer.BusinessAmount > BusinessAmount)
            {
                BusinessAmount = newer.BusinessAmount;
                BusinessBalance = newer.BusinessBalance;
                BusinessPrice = newer.BusinessPrice;
            }
            if (!string.IsNullOrEmpty(newer.ErrorMessage)) ErrorMessage = newer.ErrorMessage;
            if (!string.IsNullOrEmpty(newer.CodeName)) CodeName = newer.CodeName;
            GuadanAmount = Math.Max(0, EntrustAmount - BusinessAmount - WithdrawAmount);
            return changed;
        }

        /// <summary>
        /// Takes one fill. The fill carries the running total of its order (BusinessAmountTot), so
        /// a fill the order already counts changes nothing. Returns whether the order changed.
        /// </summary>
        public bool UpdateValue(RspQryBusiness trade)
        {
            if (trade == null || trade.BusinessAmountTot <= BusinessAmount) return false;
            BusinessBalance += (trade.BusinessAmountTot - BusinessAmount) * trade.BusinessPrice;
            BusinessAmount = trade.BusinessAmountTot;
            BusinessPrice = BusinessBalance / BusinessAmount;
            if (!IsFinalState || EntrustStatus == (char)Common.EntrustStatus.Filled)
            {
                EntrustStatus = BusinessAmount + WithdrawAmount >= EntrustAmount ? (char)Common.EntrustStatus.Filled : (char)Common.EntrustStatus.PartFilled;
            }
            GuadanAmount = Math.Max(0, EntrustAmount - BusinessAmount - WithdrawAmount);
            return true;
        }

        /// <summary>
        /// Takes the new price and amount of an order-change report. Returns whether either changed.
        /// </summary>
        public bool UpdateChange(RspQryOrder changed)
        {
            if (changed == null) return false;
            bool diff = EntrustPrice != changed.EntrustPrice || EntrustAmount != changed.EntrustAmount || EntrustStatus != changed.EntrustStatus;
            EntrustPrice = changed.EntrustPrice;
            EntrustAmount = changed.EntrustAmount;
            EntrustStatus = changed.EntrustStatus;
            GuadanAmount = Math.Max(0, EntrustAmount - BusinessAmount - WithdrawAmount);
            return diff;
        }

        public char AccessPlatType { get; set; }
        public string ArbitCode { get; set; }
        public char AssetProp { get; set; }
        public System.DateTime? AutoWithdrawTimeDt { get; set; }
        public int BatchNo { get; set; }
        public string BrokerId { get; set; }
        public int BusinessAmount { get; set; }
        public double BusinessBalance { get; set; }
        public double BusinessPrice { get; set; }
        public string ChildCmdId { get; set; }
        public string CmdId { get; set; }
        public string CodeName { get; set; }
        public string CombiNo { get; set; }
        public string ConfirmId { get; set; }
        public int CurrDate { get; set; }
        public int DirectNo { get; set; }
        public int EntrustAmount { get; set; }
        public char EntrustBs { get; set; }
        public string EntrustCode { get; set; }
        public char EntrustKp { get; set; }
        public int EntrustNo { get; set; }
        public double EntrustPrice { get; set; }
        public string EntrustProp { get; set; }
        public string EntrustReference { get; set; }
        public char EntrustStatus { get; set; }
        public int EntrustTime { get; set; }
        public char EntrustType { get; set; }
        public string ErrorInfo { get; set; }
        public string ErrorMessage { get; set; }
        public int ErrorNo { get; set; }
        public string ExchangeType { get; set; }
        public int FexMinVolume { get; set; }
        public char ForcecloseReason { get; set; }
        public string FundAccount { get; set; }
        public int GuadanAmount { get; set; }
        public char Hedge { get; set; }
        public int InitDate { get; set; }
        public string InstructNo { get; set; }
        public string OperatorNo { get; set; }
        public int OrderCommand { get; set; }
        public string PositionStr { get; set; }
        public string ProdAccount { get; set; }
        public int RequestID { get; set; }
        public int SerialNo { get; set; }
        public int SessionNo { get; set; }
        public double SpringPrice { get; set; }
        public string StpOrderRef { get; set; }
        public char TimeCondition { get; set; }
        public string TraderId { get; set; }
        public string UnderlyingCode { get; set; }
        public UserBase UserInfo { get; set; }
        public int ValidDate { get; set; }
        public char VolumeCondition { get; set; }
        public char WeaveType { get; set; }
        public int WithdrawAmount { get; set; }
    }
}

namespace Prironor.DataModel.Rsponse
{
    public static class RspQryOrderEx
    {
        /// <summary>
        /// The fund account alone, as for the other rows.
        /// </summary>
        public static string GetUserKey(this RspQryOrder rsp)
        {
            return string.Format("{0}", rsp.FundAccount);
        }
    }
}
