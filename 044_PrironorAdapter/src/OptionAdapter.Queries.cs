using System;
using System.IO;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Request;
using SELLAFEN;

namespace Prironor.Adapter
{
    /// <summary>
    /// The IDataApi members the data center (032) calls beyond the older set in OptionAdapter.cs.
    /// </summary>
    public partial class OptionAdapter
    {
        /// <summary>Folder of the settings Save/Load keep per account and module.</summary>
        private const string SaveFolderFmt = "Config/User/{0}/{1}";

        public ETFApplyResonse ETFApply(ETFApplyRequest requset)
        {
            // The trade service offers no ETF creation request.
            return new ETFApplyResonse() { IsError = true, ErrorInfo = "交易接口不支持ETF申购", ApplyCode = requset.StockCode };
        }

        public ETFRedeemResponse ETFRedeem(ETFRedeemRequest request)
        {
            // The trade service offers no ETF redemption request.
            return new ETFRedeemResponse() { IsError = true, ErrorInfo = "交易接口不支持ETF赎回", RedeemCode = request.StockCode, Account = request.Account };
        }

        public StockCoveredLockResponse StockCoveredLock(StockCoveredLockRequest request)
        {
            // The trade service offers no covered-stock lock request.
            var result = new StockCoveredLockResponse();
            result.HasError = true;
            result.ErrorInfo = "交易接口不支持备兑锁定";
            return result;
        }

        /// <summary>
        /// The lockable amount is the enable amount of the account's hold in the stock.
        /// </summary>
        public StockCoveredAvalibleAmountQueryResponse StockCoveredAvalibleAmountQuery(StockCoveredAvalibleAmountQueryRequest request)
        {
            var result = new StockCoveredAvalibleAmountQueryResponse();
            result.ExchangeType = request.ExchangeType;
            result.StockCode = request.StockCode;
            var hold = ClientService.GetInstance().GetHoldByUserBase(user).FirstOrDefault(h => h.EntrustCode == request.StockCode);
            if (hold != null)
            {
                result.StockName = hold.CodeName;
                result.EnableAmount = hold.EnableAmount;
            }
            return result;
        }

        /// <summary>
        /// Asks the trade service how many contracts the order could take; the reply counts only
        /// if it arrives within 500 ms, as the option entrust waits.
        /// </summary>
        public OptionEnableAmountResponse OptionEnableAmountQuery(OptionEnableAmountRequest request)
        {
            var result = new OptionEnableAmountResponse() { OptionCode = request.OptionCode };
            var req = new ReqCheckAmountField
            {
                EntrustCode = request.OptionCode,
                ExchangeType = Converts.OptionConvert.ConvertBackExchange(request.ExchangeType),
                EntrustBs = request.EntrustBS == EntrustBS.EntrustBuy ? '1' : '2',
                EntrustKp = Converts.OptionConvert.ConvertBackFuturesDirection(request.EntrustOC),
                EntrustPrice = request.EntrustPrice
            };
            using (var done = new ManualResetEventSlim(false))
            {
                ClientService.GetInstance().ReqCheckAmount(req, user, rsp =>
                {
                    if (rsp.ErrorNo == 0)
                    {
                        result.EnableAmount = rsp.EnableAmount;
                        result.MaxEntrustAmount = rsp.MaxEntrustAmount;
                    }
                    done.Set();
                });
                done.Wait(500);
            }
            return result;
        }

        public FutureEntrustQueryResponse QueryFutureEntrustByEntrustNo(FutureQryEntrustRequest request)
        {
            var order = ClientService.GetInstance().GetOrderByUserBase(user, "").FirstOrDefault(o =>
                o.EntrustNo.ToString() == request.EntrustNo
                || (o.SessionNo == request.SessionId && o.EntrustReference == request.OrderRef));
            return order == null ? null : Converts.OptionConvert.ConvertToFutuEntrust(order);
        }

        public StockOptionEntrustResponse QueryOptioneEntrustByEntrustNo(int entrustNo)
        {
            var order = ClientService.GetInstance().GetOrderByUserBase(user, "").FirstOrDefault(o => o.EntrustNo == entrustNo);
            if (order == null)
            {
                return null;
            }
            var result = new StockOptionEntrustResponse();
            result.EntrustNo = order.EntrustNo;
            result.StockCode = order.EntrustCode;
            result.EntrustBS = Converts.OptionConvert.ConvertEntrustBS(order.EntrustBs);
            result.EntrustPrice = order.EntrustPrice;
            result.EntrustAmount = order.EntrustAmount;
            result.EntrustStatus = Converts.OptionConvert.ConvertEntrustStatus(order.EntrustStatus);
            return result;
        }

        public StockQryBalanceResponse QueryStockBalance(string AccountID)
        {
            var result = new StockQryBalanceResponse();
            var fund = ClientService.GetInstance().GetSecuFundInfoByUserBase(user);
            if (fund != null)
            {
                result.CurrentBalance = fund.CurrentBalance;
                result.EnableBalance = fund.EnableBalance;
                result.FundBalance = fund.FundBalance;
            }
            return result;
        }

        /// <summary>
        /// Sends the stock order; the result comes back through the order pushes. Returns the
        /// request id, or -1 when the order could not be sent.
        /// </summary>
        public int StockEntrustAsync(StockEntrustRequest request)
        {
            var req = new ReqEntrustField
            {
                EntrustCode = request.StockCode,
                EntrustBs = request.EntrustBS == EntrustBS.EntrustBuy ? '1' : '2',
                EntrustPrice = request.EntrustPrice,
                EntrustAmount = request.EntrustAmount,
                EntrustProp = request.EntrustProp,
                ExchangeType = Converts.OptionConvert.ConvertBackExchange(request.ExchangeType)
            };
            return ClientService.GetInstance().Entrust(req, user) ? req.RequestID : -1;
        }

        /// <summary>
        /// Withdraws the order with this entrust number. Returns the request id, or -1 when the
        /// order is unknown or the withdraw could not be sent.
        /// </summary>
        public int StockWithdrawAsync(int entrustNo)
        {
            var order = ClientService.GetInstance().GetOrderByUserBase(user, "").FirstOrDefault(o => o.EntrustNo == entrustNo);
            if (order == null)
            {
                return -1;
            }
            var req = new ReqWithdrawField
            {
                ConfirmId = entrustNo.ToString(),
                EntrustNo = entrustNo,
                EntrustCode = order.EntrustCode,
                ExchangeType = order.ExchangeType
            };
            return ClientService.GetInstance().Withdraw(req, user) ? req.RequestID : -1;
        }

        public void Save(string AccountID, string ModelName, string Name, string objectJson)
        {
            string folder = string.Format(SaveFolderFmt, AccountID, ModelName);
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, Name + ".json"), objectJson);
        }

        public T Load<T>(string AccountID, string ModelName, string Name) where T : class
        {
            string file = Path.Combine(string.Format(SaveFolderFmt, AccountID, ModelName), Name + ".json");
            return File.Exists(file) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(file)) : null;
        }
    }
}
