/*
 * Holds one fill row and ties it to its order. A row is built empty, from a fill push (copying the
 * push's fields and the owning user), or as a reflection copy of another row. GetOrderKey and
 * MatchKey give the account and entrust key that RspQryOrder.GetOrderKey also gives, while
 * GetSummaryKeyByEntrustWithCode adds the code for per-leg running totals. UpdateValue folds a
 * repeated report into an existing row. Fields the push constructor does not copy, such as
 * BusinessAmountTot, CmdId, CloseProfit and UnderlyingCode, stay at their defaults until other
 * code sets them.
 */
using System;
using Prironor.DataModel.Common;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// One fill row of the fill query and the fill push. BusinessAmountTot is the running filled
    /// total of its order up to and including this fill.
    /// </summary>
    public class RspQryBusiness
    {
        public RspQryBusiness()
        {
        }

        /// <summary>
        /// Fill row built from a fill push of the given account.
        /// </summary>
        public RspQryBusiness(UserBase info, PushTradeRtn rsp)
        {
            // The owning user is kept by reference, and every other value is read straight off the
            // push.
            UserInfo = info;
            FundAccount = rsp.FundAccount;
            FuturesAccount = rsp.FuturesAccount;
            OperatorNo = rsp.OperatorNo;
            InitDate = rsp.InitDate;
            CurrDate = rsp.CurrDate;
            CurrTime = rsp.CurrTime;
            JoinInitDate = rsp.JoinInitDate;
            EntrustNo = rsp.EntrustNo;
            BusinessId = rsp.BusinessId;
            BusinessTime = rsp.BusinessTime;
            BusinessAmount = rsp.BusinessAmount;
            BusinessPrice = rsp.BusinessPrice;
            BusinessBalance = rsp.BusinessBalance;
            BusinessFare = rsp.BusinessFare;
            BusinessSerialNo = rsp.BusinessSerialNo;
            EntrustAmount = rsp.EntrustAmount;
            EntrustPrice = rsp.EntrustPrice;
            EntrustStatus = rsp.EntrustStatus;
            // A non-blank arbitrage code takes the place of the single code, so a combination fill
            // is keyed and shown under the combination code; ArbitCode itself is kept as it came.
            // Example: ArbitCode null and Code "A1" give EntrustCode "A1".
            EntrustCode = string.IsNullOrWhiteSpace(rsp.ArbitCode) ? rsp.Code : rsp.ArbitCode;
            ArbitCode = rsp.ArbitCode;
            CodeName = rsp.CodeName;
            ExchangeType = rsp.ExchangeType;
            EntrustBs = rsp.EntrustBs;
            EntrustKp = rsp.FuturesDirection;
            HedgeType = rsp.HedgeType;
            EntrustProp = rsp.EntrustProp;
            EntrustReference = rsp.EntrustReference;
            SessionNo = rsp.SessionNo;
            SerialNo = rsp.SerialNo;
            RequestID = rsp.RequestID;
            ErrorNo = rsp.ErrorNo;
            ErrorInfo = rsp.ErrorInfo;
            CombiNo = rsp.CombiNo;
            InstructNo = rsp.InstructNo;
            PositionStr = rsp.PositionStr;
            RealType = rsp.RealType;
            RealStatus = rsp.RealStatus;
            ReportNo = rsp.ReportNo;
            OrderId = rsp.OrderId;
            OrigOrderId = rsp.OrigOrderId;
            TraderId = rsp.TraderId;
            ProdAccount = rsp.ProdAccount;
            BrokerId = rsp.BrokerId;
            AccessPlatType = rsp.AccessPlatType;
        }

        /// <summary>
        /// Copy of another fill row.
        /// </summary>
        public RspQryBusiness(RspQryBusiness other)
        {
            // Sets every public instance property that has a setter from other; MatchKey has none
            // and is skipped. Values are assigned as read, with no deep copy, and a null other
            // makes GetValue throw.
            foreach (var prop in typeof(RspQryBusiness).GetProperties())
            {
                if (prop.CanWrite) prop.SetValue(this, prop.GetValue(other));
            }
        }

        /// <summary>
        /// Key of the order this fill belongs to (see RspQryOrder.GetOrderKey).
        /// </summary>
        public string GetOrderKey()
        {
            // Example: FundAccount "F1" and EntrustNo 12 give "F1-12"; a null account gives "-12".
            return string.Format("{0}-{1}", FundAccount, EntrustNo);
        }

        /// <summary>
        /// Key under which this fill waits when its order has not come yet.
        /// </summary>
        public string MatchKey
        {
            get { return GetOrderKey(); }
        }

        /// <summary>
        /// Key of the running filled total: account, entrust number and code, so each leg of a
        /// combination order counts apart.
        /// </summary>
        public string GetSummaryKeyByEntrustWithCode()
        {
            // Example: "F1-12-X1". Two legs of order 12 with codes X1 and X2 get separate keys,
            // while GetOrderKey gives both "F1-12".
            return string.Format("{0}-{1}-{2}", FundAccount, EntrustNo, EntrustCode);
        }

        /// <summary>
        /// Takes a repeated report of the same fill. Returns whether anything changed.
        /// </summary>
        public bool UpdateValue(RspQryBusiness newer)
        {
            // A null report or this same instance changes nothing and returns false.
            if (newer == null || ReferenceEquals(newer, this)) return false;
            // The change test runs before the assignments so it compares old values with new ones.
            bool changed = BusinessAmountTot != newer.BusinessAmountTot || EntrustStatus != newer.EntrustStatus
                || CodeName != newer.CodeName || BusinessFare != newer.BusinessFare;
            BusinessAmountTot = newer.BusinessAmountTot;
            EntrustStatus = newer.EntrustStatus;
            // CodeName is replaced only by a non-empty name, so a report without a name keeps the
            // known one; the other three fields are always taken.
            if (!string.IsNullOrEmpty(newer.CodeName)) CodeName = newer.CodeName;
            BusinessFare = newer.BusinessFare;
            return changed;
        }

        public char AccessPlatType { get; set; }
        public string ArbitCode { get; set; }
        public string BrokerId { get; set; }
        public int BusinessAmount { get; set; }
        /// <summary>
        /// Running filled total of the order up to this fill.
        /// RspQryOrder.UpdateValue(RspQryBusiness) ignores a fill whose total is not above the
        /// order's BusinessAmount.
        /// </summary>
        public int BusinessAmountTot { get; set; }
        public double BusinessBalance { get; set; }
        public double BusinessFare { get; set; }
        public string BusinessId { get; set; }
        public double BusinessPrice { get; set; }
        public int BusinessSerialNo { get; set; }
        public int BusinessTime { get; set; }
        public string ChildCmdId { get; set; }
        public double CloseProfit { get; set; }
        public double CloseProfitByDate { get; set; }
        public string CmdId { get; set; }
        public string CodeName { get; set; }
        public string CombiNo { get; set; }
        public int CurrDate { get; set; }
        public int CurrTime { get; set; }
        public int EntrustAmount { get; set; }
        public char EntrustBs { get; set; }
        public string EntrustCode { get; set; }
        public char EntrustKp { get; set; }
        public int EntrustNo { get; set; }
        public double EntrustPrice { get; set; }
        public string EntrustProp { get; set; }
        public string EntrustReference { get; set; }
        public char EntrustStatus { get; set; }
        public string ErrorInfo { get; set; }
        public int ErrorNo { get; set; }
        public string ExchangeType { get; set; }
        public string FundAccount { get; set; }
        public string FuturesAccount { get; set; }
        public char HedgeType { get; set; }
        public int InitDate { get; set; }
        public string InstructNo { get; set; }
        public int JoinInitDate { get; set; }
        public string OperatorNo { get; set; }
        public string OrderId { get; set; }
        public string OrigOrderId { get; set; }
        public string PositionStr { get; set; }
        public string ProdAccount { get; set; }
        public char RealStatus { get; set; }
        public char RealType { get; set; }
        public int ReportNo { get; set; }
        public int RequestID { get; set; }
        public int SerialNo { get; set; }
        public int SessionNo { get; set; }
        public string StpOrderRef { get; set; }
        public string TraderId { get; set; }
        public string UnderlyingCode { get; set; }
        public UserBase UserInfo { get; set; }
    }
}

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// GetUserKey lets fills and orders be keyed by account in the same way.
    /// </summary>
    public static class RspQryBusinessEx
    {
        /// <summary>
        /// The fund account alone, as for the other rows.
        /// </summary>
        public static string GetUserKey(this RspQryBusiness rsp)
        {
            // string.Format turns a null FundAccount into "" rather than null.
            return string.Format("{0}", rsp.FundAccount);
        }
    }
}
