using Prironor.Business.Core.Services;
using Prironor.Common.Converters;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;

namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// Sending and withdrawing of the order panels (no screen types, so it runs anywhere): an
    /// order without contract, account, price or quantity is refused before it is sent.
    /// </summary>
    public static class OrderEntry
    {
        /// <summary>Why the order cannot be sent, or null when it can.</summary>
        public static string Check(ReqEntrustField req, UserBase user)
        {
            if (string.IsNullOrEmpty(req?.EntrustCode))
                return "请输入合约\\代码";
            if (user == null)
                return "请选择资金账号";
            if (req.EntrustAmount <= 0)
                return "委托数量不能为0";
            if (req.EntrustPrice <= 0)
                return "委托价格不能为空";
            return null;
        }

        /// <summary>Checks and sends the order; returns whether it was sent.</summary>
        public static bool Send(ReqEntrustField req, UserBase user)
        {
            var error = Check(req, user);
            if (error != null)
            {
                NLogger.LogBusiError(error);
                return false;
            }
            req.FundAccount = user.AccountID;
            req.OperatorNo = user.OperatorNo;
            NLogger.LogBusiBasic($" {req.FundAccount} {req.EntrustCode} {EntrustConverter.GetBs(req.EntrustBs)} {EntrustConverter.GetKp(req.EntrustKp)} {req.EntrustPrice} {req.EntrustAmount}");
            return ClientService.GetInstance().Entrust(req, user);
        }

        /// <summary>Withdraws a pending order (a final-state order is left alone).</summary>
        public static bool Withdraw(RspQryOrder order, UserBase user, int requestId)
        {
            if (order == null || order.IsFinalState || user == null)
            {
                return false;
            }
            return ClientService.GetInstance().Withdraw(new ReqWithdrawField
            {
                RequestID = requestId,
                EntrustNo = order.EntrustNo,
                ConfirmId = order.ConfirmId,
                SessionNo = order.SessionNo,
                EntrustReference = order.EntrustReference,
                ExchangeType = order.ExchangeType,
                EntrustCode = order.EntrustCode,
                InitDate = order.InitDate,
                ProdAccount = order.ProdAccount,
            }, user);
        }
    }
}
