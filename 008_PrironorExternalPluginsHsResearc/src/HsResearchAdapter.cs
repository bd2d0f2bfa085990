/*
 * Implements ITradeInterface on top of the process-wide AdapterBase instance, turning its
 * snapshots, holdings, order records and trade records into Common* types through ResearchConvert.
 * Query methods read AdapterBase again on every call and build new collections, most of them
 * filtered to the underlying codes "510050" and "510300". Order and withdraw methods send one
 * request per item under AdapterBase's CurrentUser. The constructor hooks AdapterBase's order and
 * business events to CommonEntrustTableReceived, so a caller must set that property to receive
 * pushed entrust tables. The pricing and Greek methods forward their arguments to OptionUtility
 * unchanged.
 */
using CommonDataInterfaceCenter;
using Prironor.Adapter.Common;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prironor.ExternalPlugins.HsResearchAdapter
{
    public class HsResearchAdapter : ITradeInterface
    {
        public HsResearchAdapter()
        {
            // Each new instance adds its own pair of handlers to the shared AdapterBase events.
            // Events raised before an instance is constructed are not delivered to it.
            AdapterBase.GetInstance().OrderReceieved += HsResearchAdapter_OrderReceieved;
            AdapterBase.GetInstance().BusinessReceieved += HsResearchAdapter_BusinessReceieved;
        }
        /// <summary>
        /// Both event handlers deliver converted entrust tables through this delegate. If it is
        /// left null, the null-conditional calls mean received orders and trades are dropped
        /// without any error.
        /// </summary>
        public CommonEntrustTableReceivedHander CommonEntrustTableReceived { get; set; }

        /// <summary>
        /// This is an explicit interface implementation, so it can only be called through an
        /// ITradeInterface reference. It returns ErrorNo 0 without calling AdapterBase.
        /// </summary>
        CommonErrorInfo ITradeInterface.Login()
        {
            return new CommonErrorInfo() { ErrorNo = 0 };
        }

        private void HsResearchAdapter_OrderReceieved(RspQryOrder obj)
        {
            // Only order records whose EntrustStatus is the character '5' or '6' are converted and
            // forwarded. Records with any other status are ignored.
            if (obj.EntrustStatus == '5' || obj.EntrustStatus == '6')
            {
                CommonEntrustTableReceived?.Invoke(ResearchConvert.ConvertToEntrustTable(obj));
            }
        }

        private void HsResearchAdapter_BusinessReceieved(RspQryBusiness obj)
        {
            // Trade records are forwarded without any status check. Each one goes through the
            // ResearchConvert overload that takes RspQryBusiness.
            CommonEntrustTableReceived?.Invoke(ResearchConvert.ConvertToEntrustTable(obj));
        }

        public void GetAllOptionMarketByFilter(CommonOptionMarketFilter filter)
        {
            // The callback captures filter and reads filter.EventName each time a snapshot
            // arrives. Changing EventName after subscribing therefore changes who receives later
            // updates, and a null EventName drops them.
            AdapterBase.GetInstance().Subscribe(filter.Id, filter.Optionlist, (snapshot) =>
            {
                CommonMarketInfo info = ResearchConvert.ConvertToMarketInfo(snapshot);
                filter.EventName?.Invoke(info);
            });
        }
        //标的合约
        public void GetAllSecMarket(string id)
        {

        }

        public void GetEvent(string id)
        {
        }
        //期权合约
        public Dictionary<string, CommonMarketInfo> GetMarketData()
        {
            Dictionary<string, CommonMarketInfo> result = new Dictionary<string, CommonMarketInfo>();
            // Snapshots are fetched with the argument "10" and then narrowed to the two underlying
            // codes. Results are keyed by snapshot.Code, and Dictionary.Add throws
            // ArgumentException if two kept snapshots share a code.
            var snapshots = AdapterBase.GetInstance().GetCodes("10");
            foreach (var snapshot in snapshots)
            {
                if (snapshot.UnderlyingCode == "510300" || snapshot.UnderlyingCode == "510050")
                {
                    CommonMarketInfo info = ResearchConvert.ConvertToMarketInfo(snapshot);
                    result.Add(snapshot.Code, info);
                }
            }
            return result;
        }
        //标的信息
        public Dictionary<string, CommonSecMarketInfo> GetMarketSecData()
        {
            Dictionary<string, CommonSecMarketInfo> result = new Dictionary<string, CommonSecMarketInfo>();
            var underlyings = AdapterBase.GetInstance().GetUnderlyingCodes();
            foreach (var underlying in underlyings)
            {
                // GetLatestQuote is called once for each underlying, and the result is keyed by
                // SubjectCode. If the same SubjectCode appears twice, Add throws
                // ArgumentException.
                var snapshot = AdapterBase.GetInstance().GetLatestQuote(underlying.SubjectCode, underlying.ExchangeType);
                result.Add(underlying.SubjectCode, ResearchConvert.ConvertToSecMarketInfo(snapshot));
            }
            return result;
        }
        //期权300
        public Dictionary<string, List<CommonOptionInfo>> GetOption300()
        {
            Dictionary<string, List<CommonOptionInfo>> result = new Dictionary<string, List<CommonOptionInfo>>();
            var snapshots = AdapterBase.GetInstance().GetCodes("10");
            foreach (var snapshot in snapshots)
            {
                if (snapshot.UnderlyingCode == "510300")
                {
                    // Options are grouped by the string form of ExeEndDate. For example, three
                    // "510300" snapshots where two share an ExeEndDate produce two keys, with
                    // lists of 2 and 1 entries. Within a key, entries keep the order GetCodes
                    // returned them in.
                    string key = snapshot.ExeEndDate.ToString();
                    if (!result.ContainsKey(key))
                    {
                        result.Add(key, new List<CommonOptionInfo>());
                    }
                    CommonOptionInfo info = ResearchConvert.ConvertToOptionInfo(snapshot);
                    result[key].Add(info);
                }
            }
            return result;
        }
        //期权50
        public Dictionary<string, List<CommonOptionInfo>> GetOption50()
        {
            Dictionary<string, List<CommonOptionInfo>> result = new Dictionary<string, List<CommonOptionInfo>>();
            var snapshots = AdapterBase.GetInstance().GetCodes("10");
            foreach (var snapshot in snapshots)
            {
                // This uses the same grouping as GetOption300, applied to underlying "510050".
                if (snapshot.UnderlyingCode == "510050")
                {
                    string key = snapshot.ExeEndDate.ToString();
                    if (!result.ContainsKey(key))
                    {
                        result.Add(key, new List<CommonOptionInfo>());
                    }
                    CommonOptionInfo info = ResearchConvert.ConvertToOptionInfo(snapshot);
                    result[key].Add(info);
                }
            }
            return result;
        }

        //期权合约 包括50和300
        public Dictionary<string, CommonOptionInfo> GetOptionData()
        {
            Dictionary<string, CommonOptionInfo> result = new Dictionary<string, CommonOptionInfo>();
            // Unlike the other option queries, GetCodes is passed an empty string here. The key is
            // option_code taken from the converted info rather than snapshot.Code, and a repeated
            // key makes Add throw.
            var snapshots = AdapterBase.GetInstance().GetCodes("");
            foreach (var snapshot in snapshots)
            {
                if (snapshot.UnderlyingCode == "510050" || snapshot.UnderlyingCode == "510300")
                {
                    CommonOptionInfo info = ResearchConvert.ConvertToOptionInfo(snapshot);
                    result.Add(info.option_code, info);
                }
            }
            return result;
        }

        public Dictionary<string, List<string>> GetOptionDateDic()
        {
            Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();
            var underyings = AdapterBase.GetInstance().GetUnderlyingCodes();
            foreach (var underlying in underyings)
            {
                if (underlying.SubjectCode == "510050" || underlying.SubjectCode == "510300")
                {
                    // Only the first underlying seen for each TargetCode calls GetOptionMonth;
                    // later underlyings with the same TargetCode are skipped. The value list keeps
                    // GetOptionMonth's order and any repeated dates, unlike GetRemainingDate300
                    // and GetRemainingDate50, which remove repeats.
                    if (!result.ContainsKey(underlying.TargetCode))
                    {
                        var months = AdapterBase.GetInstance().GetOptionMonth(underlying.SubjectCode);
                        result.Add(underlying.TargetCode, months.Select((m) => { return m.ExeEndDate.ToString(); }).ToList());
                    }
                }
            }
            return result;
        }

        public List<CommonHoldInfo> GetOptionHold(string optionCode = "", char optholdType = ' ')
        {
            var holds = AdapterBase.GetInstance().GetHolds(AdapterBase.GetInstance().CurrentUser);
            // Every holding whose EntrustCode equals optionCode and whose OptionType equals
            // optholdType is returned; an empty code or a space type matches any value, and no
            // match gives an empty list.
            var items = holds.FindAll((h) => { return (optionCode == "" || h.EntrustCode == optionCode) && (optholdType == ' ' || optholdType == h.OptionType); });
            // Conversion keeps the order of the filtered holdings returned by GetHolds.
            return items.Select((h) => { return ResearchConvert.ConvertToHoldInfo(h); }).ToList();
        }

        public CommonOptionDealTableFilter GetOptionTradeDealList(string id)
        {
            // Only Id is set on the returned filter. No AdapterBase call is made.
            return new CommonOptionDealTableFilter() { Id = id };
        }

        public CommonOptionEnturstTableFilter GetOptionTradeEntrustList(string id)
        {
            // As with the deal list, only Id is set and AdapterBase is not queried.
            return new CommonOptionEnturstTableFilter() { Id = id};
        }

        public CommonOptionHoldTableFilter GetOptionTradeHoldList(string id)
        {
            // HoldTables is created up front, so the returned filter has a non-null list even when
            // CurrentUser has no holdings. One table is added for each holding.
            CommonOptionHoldTableFilter filter = new CommonOptionHoldTableFilter() { Id = id, HoldTables = new List<CommonHoldTable>()};
            var holds = AdapterBase.GetInstance().GetHolds(AdapterBase.GetInstance().CurrentUser);
            foreach (var hold in holds)
            {
                CommonHoldTable table = new CommonHoldTable();

                filter.HoldTables.Add(table);
            }
            return filter;
        }

        public List<string> GetOptionType()
        {
            // Returns the TargetCode of every underlying in GetUnderlyingCodes order. The list is
            // not limited to the two codes used elsewhere, and repeated values are kept.
            return AdapterBase.GetInstance().GetUnderlyingCodes().Select((u) => { return u.TargetCode; }).ToList();
        }

        public Dictionary<string, string> GetRemainingDate300()
        {
            var months = AdapterBase.GetInstance().GetOptionMonth("510300");
            Dictionary<string, string> result = new Dictionary<string, string>();
            foreach (var month in months)
            {
                // The first month wins for each ExeEndDate string. For example, months with dates
                // A, A, B give two keys, and A holds the RemainingDays of the first A entry.
                if (!result.ContainsKey(month.ExeEndDate.ToString()))
                {
                    result.Add(month.ExeEndDate.ToString(), month.RemainingDays.ToString());
                }
            }
            return result;
        }

        public Dictionary<string, string> GetRemainingDate50()
        {
            var months = AdapterBase.GetInstance().GetOptionMonth("510050");
            Dictionary<string, string> result = new Dictionary<string, string>();
            foreach (var month in months)
            {
                // This uses the same first-wins rule as GetRemainingDate300, applied to underlying
                // "510050".
                if (!result.ContainsKey(month.ExeEndDate.ToString()))
                {
                    result.Add(month.ExeEndDate.ToString(), month.RemainingDays.ToString());
                }
                
            }
            return result;
        }

        public Dictionary<int, CommonWithdrawReturn> OptionWithdraw(List<CommonOptionWithdrawParameter> WithdrawList)
        {
            Dictionary<int, CommonWithdrawReturn> result = new Dictionary<int, CommonWithdrawReturn>();
            foreach (var item in WithdrawList)
            {
                var reqWithdraw = ResearchConvert.ConvertToReqWithdrawField(item);
                // Withdraw runs before the result is recorded. If a second item repeats an
                // EntrustNo, its request is still sent, then Add throws, and no later items are
                // sent.
                int errno = AdapterBase.GetInstance().Withdraw(reqWithdraw, AdapterBase.GetInstance().CurrentUser);
                result.Add(item.EntrustNo, new CommonWithdrawReturn() { ErroNo = errno });
            }
            return result;
        }

        public Dictionary<string, CommonEntrustReturn> sendEntrust(List<CommonEntrustInfo> entrustInfos)
        {
            Dictionary<string, CommonEntrustReturn> result = new Dictionary<string, CommonEntrustReturn>();
            // Orders are sent one at a time under CurrentUser. Results are keyed by OptionCode, so
            // for two orders on the same option the result of the later one is kept.
            foreach (var item in entrustInfos)
            {
                var entryustRequest = ResearchConvert.ConvertToReqEntrustField(item);
                int errno = AdapterBase.GetInstance().Entrust(entryustRequest, AdapterBase.GetInstance().CurrentUser);
                result[item.OptionCode] = new CommonEntrustReturn() { ErroNo = errno };
            }
            return result;
        }

        public void T2Uint(string id)
        {

        }

        /// <summary>
        /// This and the following Calc and OptionPrice methods pass all six arguments by position
        /// to the OptionUtility method with the same name. The results, including behaviour at zero
        /// volatility or zero expiration time, come entirely from OptionUtility.
        /// </summary>
        public double CalcDeltaCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend)
        {
            return OptionUtility.CalcDeltaCall(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);
        }

        public double CalcDeltaPut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend)
        {
            return OptionUtility.CalcDeltaPut(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);
        }

        public double CalcGamMaCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend)
        {
            return OptionUtility.CalcGamMaCall(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);
        }

        public double CalcGamMaPut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend)
        {
            return OptionUtility.CalcGamMaPut(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);
        }

        public double CalcThetaCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend)
        {
            return OptionUtility.CalcThetaCall(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);
        }

        public double CalcThetaPut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend)
        {
            return OptionUtility.CalcThetaPut(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);
        }

        public double CalcVegaCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend)
        {
            return OptionUtility.CalcVegaCall(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);
        }

        public double CalcVegaPut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend)
        {
            return OptionUtility.CalcVegaPut(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);
        }


        public double CalcRhoCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend)
        {
            return OptionUtility.CalcRhoCall(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);
        }

        public double CalcRhoPut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend)
        {
            return OptionUtility.CalcRhoPut(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);
        }

        public double OptionPriceCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend)
        {
            return OptionUtility.OptionPriceCall(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);
        }

        public double OptionPricePut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dVolatility, double dExpirationTime, double dDividend)
        {
            return OptionUtility.OptionPricePut(dCurrentPrice, dStrikePrice, dRiskFreeRate, dVolatility, dExpirationTime, dDividend);
        }

        public double InverseVolCall(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dExpirationTime, double dOptionPrice, double dFloatTop, double dFloatFloor, double dDividend)
        {
            // The implied-volatility methods take an option price and two float bounds instead of
            // a volatility. They pass all eight arguments on in the same order.
            return OptionUtility.InverseVolCall(dCurrentPrice, dStrikePrice, dRiskFreeRate, dExpirationTime, dOptionPrice, dFloatTop, dFloatFloor, dDividend);
        }

        public double InverseVolPut(double dCurrentPrice, double dStrikePrice, double dRiskFreeRate, double dExpirationTime, double dOptionPrice, double dFloatTop, double dFloatFloor, double dDividend)
        {
            return OptionUtility.InverseVolPut(dCurrentPrice, dStrikePrice, dRiskFreeRate, dExpirationTime, dOptionPrice, dFloatTop, dFloatFloor, dDividend);
        }

        /// <summary>
        /// The account and password arguments are ignored, and ErrorNo 0 is returned. Later trading
        /// calls run under whatever user AdapterBase.CurrentUser already holds.
        /// </summary>
        public CommonErrorInfo TradeLogin(string account, string password)
        {
            return new CommonErrorInfo()
            {
                ErrorNo = 0
            };
        }

        public Operator GetMTOperator()
        {
            // The Operator is built from CurrentUser's AccountID and Password. If CurrentUser is
            // null, the member access throws NullReferenceException.
            UserBase user = AdapterBase.GetInstance().CurrentUser;
            return new Operator()
            {
                OperatorNo = user.AccountID,
                OperatorPass = user.Password,
            };
        }

        public void TradeLoginOut()
        {
        }
    }
}
