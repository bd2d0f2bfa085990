/*
 * Converts the service's snapshot, order and hold records into the response types used with the
 * SELLAFEN namespace, and maps single-character wire codes and exchange strings in both
 * directions. Snapshots become contract or option descriptions, orders become futures or option
 * entrust items, and a hold yields its direction. Side, status, open/close and option-type codes
 * each map to an enum, and most of these mappings fall back to a fixed default when a code is not
 * recognised. The class has no fields, so its static methods can be called in any order.
 */
using System;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.Request;

using Prironor.Business.Core.Services;
using Prironor.Common;
using SELLAFEN;
using EntrustStatus = SELLAFEN.EntrustStatus;
using OptionType = SELLAFEN.OptionType;

namespace Prironor.Adapter.Converts
{
    public class OptionConvert
    {
        public static ContractCodeQueryResponse ConvertToContract(RspQryHQSnapshot rsp)
        {
            // The snapshot is read without a null check, so passing null throws a
            // NullReferenceException.
            ContractCodeQueryResponse phrase = new ContractCodeQueryResponse();

            phrase.ContractCode = rsp.Code;
            phrase.ContractCodeName = rsp.CodeName;
            phrase.ExchangeType = ConvertToExchange(rsp.ExchangeType);
            phrase.ContractType = rsp.HqTypeCode;

            // Both dates keep their numeric form as text through ToString, with no date formatting
            // applied.
            phrase.OpenDate = rsp.MarketDate.ToString();
            // ExeDate is treated as an integer, so the month taken from it below comes from
            // dropping the last two digits and keeping the next two, e.g. a value ending in 0930
            // gives 9.
            phrase.ExpireDate = rsp.ExeDate.ToString();
            // DeliverMonth is the month of the expiry date (yyyyMMdd).
            phrase.DeliverMonth = rsp.ExeDate / 100 % 100;

            // Codes '2' and '7' both fill option type and strike price, '1' only sets the class,
            // and any other code leaves ProductClass, OptionsType and StrikePrice at the new
            // object's defaults.
            if (rsp.ProductType == '2')
            {
                phrase.ProductClass = ProductClassType.Option;
                phrase.OptionsType = ConvertToOptionType(rsp.OptionsType);
                phrase.StrikePrice = rsp.ExePrice;
            }

            if (rsp.ProductType == '7')
            {
                phrase.ProductClass = ProductClassType.Combination;
                phrase.OptionsType = ConvertToOptionType(rsp.OptionsType);
                phrase.StrikePrice = rsp.ExePrice;
            }
            if (rsp.ProductType == '1')//期货
            {
                phrase.ProductClass = ProductClassType.Futures;
            }
            // The cast truncates any fraction of the contract unit, e.g. 10.9 becomes 10.
            phrase.Multiplier = (int)rsp.ContractUnit;
            phrase.PriceTick = rsp.PriceStep;

            return phrase;
        }

        public static OptionCodeItem ConvertToOption(RspQryHQSnapshot rsp)
        {
            OptionCodeItem item = new OptionCodeItem();
            item.OptionCode = rsp.Code;
            item.OptionName = rsp.CodeName;

            // ContractCode is filled from the English-name field and StockCode from the underlying
            // code.
            item.ContractCode = rsp.CodeEngName;
            item.StockCode = rsp.UnderlyingCode;
            item.ExercisePrice =rsp.ExePrice;

            // ProductType is compared with the numbers 50 and 55; any other value leaves
            // OptionMode at its default.
            if (rsp.ProductType == 50)
            {
                item.OptionMode = OptionStyle.AMERICAN;
            }
            if (rsp.ProductType == 55)
            {
                item.OptionMode = OptionStyle.EUROPEAN;
            }
            item.OptionType = ConvertToOptionType(rsp.OptionsType);
            item.ExchangeType = ConvertToExchange(rsp.ExchangeType);
            item.PriceStep = rsp.PriceStep;
            // The dates are copied as numbers here, unlike ConvertToContract, which turns them
            // into strings.
            item.BeginDate = rsp.MarketDate;
            item.ExeBeginDate = rsp.ExeBeginDate;
            item.ExeEndDate = rsp.ExeEndDate;
            item.EndDate = rsp.ExeDate;
            item.AmountPerHand = (int)rsp.ContractUnit;

            return item;
        }

        /// <summary>
        /// As in ConvertToOptionEntrust, ExchangeType goes through ConvertToExchange; EntrustNo
        /// and EntrustTime are turned into strings.
        /// </summary>
        public static FutureEntrustQueryResponse ConvertToFutuEntrust(RspQryOrder order)
        {
            FutureEntrustQueryResponse item = new FutureEntrustQueryResponse();
            item.ContractCode = order.EntrustCode;
            item.ContractName = order.CodeName;

            item.BusinessAmount = order.BusinessAmount;
            item.BusinessBalance = order.BusinessBalance;
            item.BusinessPrice = order.BusinessPrice;
            // The withdraw reason is stored as its ToString text.
            item.CancleInfo = order.WithdrawReason.ToString();
            item.EntrustAmount = order.EntrustAmount;
            // This inline test gives the same result as ConvertEntrustBS: only '1' is Buy.
            item.EntrustBS = order.EntrustBs == '1' ? EntrustBS.Buy : EntrustBS.Sell;
            item.ExchangeType = ConvertToExchange(order.ExchangeType);
            item.EntrustPrice = order.EntrustPrice;
            item.EntrustTime = order.EntrustTime.ToString();
            item.EntrustDate = order.InitDate;
            item.EntrustNo = order.EntrustNo.ToString();
            item.EntrustStatus = ConvertEntrustStatus(order.EntrustStatus);
            item.ErrorInfo = order.ErrorInfo;
            item.SessionId = order.SessionNo;
            item.FuturesDirection = ConvertFuturesDirection(order.EntrustKp);
            item.OrderRef = order.EntrustReference;
            item.AccountID = order.FundAccount;


            return item;
        }

        /// <summary>
        /// 委托查询
        /// </summary>
        /// <param name="order"></param>
        /// <returns></returns>
        public static OptionEntrustItem ConvertToOptionEntrust(RspQryOrder order)
        {
            OptionEntrustItem item = new OptionEntrustItem();
            item.BusinessPrice = order.BusinessPrice;

            // Unlike the futures conversion, EntrustNo and EntrustTime keep their original types
            // here.
            item.BatchNo = order.BatchNo;
            item.BusinessAmount = order.BusinessAmount;
            item.BusinessBalance = order.BusinessBalance;
            item.CancelInfo = order.WithdrawReason.ToString();
            item.ExchangeType = ConvertToExchange(order.ExchangeType);
            item.EntrustAmount = order.EntrustAmount;
            item.EntrustBS = ConvertEntrustBS(order.EntrustBs);
            item.EntrustPrice = order.EntrustPrice;
            item.EntrustNo = order.EntrustNo;
            item.EntrustStatus = ConvertEntrustStatus(order.EntrustStatus);

            item.EntrustTime = order.EntrustTime;
            // The open/close flag uses the futures direction mapping, so an unknown code reads as
            // Open.
            item.EntrustOC = ConvertFuturesDirection(order.EntrustKp);
            // ContractCode and OptionCode both receive the order's code; OptionName its name.
            item.ContractCode = order.EntrustCode;
            item.OptionCode = order.EntrustCode;
            item.OptionName = order.CodeName;
            item.StockCode = order.UnderlyingCode;
            item.AccountID = order.FundAccount;

            return item;
        }

        /// <summary>
        /// Only '1' maps to Buy; every other character, including an unrecognised one, maps to
        /// Sell.
        /// </summary>
        public static EntrustBS ConvertEntrustBS(char bs)
        {
            if (bs == '1')
                return EntrustBS.Buy;
            else
                return EntrustBS.Sell;
        }

        /// <summary>
        /// A single digit character is cast straight to the enum by its numeric value, e.g. '8'
        /// gives (EntrustStatus)8, so the enum's numbering must match the wire codes. A value with
        /// no defined member still casts without error. Non-digit characters fall back to
        /// Comitted (reported).
        /// </summary>
        public static EntrustStatus ConvertEntrustStatus(char status)
        {
            EntrustStatus result = EntrustStatus.Comitted;

            int st;

            if (Int32.TryParse(status.ToString(), out  st))
            {
                return (EntrustStatus)st;
            }
            return result;
        }

        public static FuturesDirection ConvertFuturesDirection(char direction)
        {
            // Unrecognised characters fall back to Open, the same as '1', so the result cannot
            // tell an unknown code apart from an open.
            FuturesDirection result = FuturesDirection.Open;

            switch (direction)
            {
                case '1':
                    result = FuturesDirection.Open;
                    break;
                case '2':
                    result = FuturesDirection.Close;
                    break;
                case '3':
                    result = FuturesDirection.CloseToday;
                    break;
                case '4':
                    result = FuturesDirection.CloseHistory;
                    break;
            }
            return result;
        }

        public static char ConvertBackFuturesDirection(FuturesDirection direction)
        {
            // This reverses ConvertFuturesDirection: '1' to '4' survive a round trip, while an
            // unrecognised character comes back as '1'.
            char result = '1';

            switch (direction)
            {
                case FuturesDirection.Open:
                    result = '1';
                    break;
                case FuturesDirection.Close:
                    result = '2';
                    break;
                case FuturesDirection.CloseToday:
                    result = '3';
                    break;
                case FuturesDirection.CloseHistory:
                    result = '4';
                    break;
            }
            return result;
        }

        public static OptionType ConvertToOptionType(char type)
        {
            // '1' or 'C' gives Call and '2' or 'P' gives Put; any other character falls back to
            // Call.
            OptionType result = OptionType.Call;
            switch (type)
            {
                case '1':
                case 'C':
                    result = OptionType.Call;
                    break;
                case '2':
                case 'P':
                    result = OptionType.Put;
                    break;
            }
            //1: 认购 2：认沽

            return result;
        }

        public static string ConvertToExchange(string exchange)
        {
            // Null or empty input is returned as it is, and codes not listed in the switch are
            // also returned unchanged, so the result may still be a raw code.
            if (string.IsNullOrEmpty(exchange))
            {
                return exchange;
            }
            string result = exchange;

            // For example, "SH" becomes StaticContent.SH.
            switch (exchange)
            {
                case "HK":
                    {
                        result = StaticContent.HK;
                        break;
                    }
                case "HGT":
                    {
                        result = StaticContent.HGT;
                        break;
                    }
                case "SGT":
                    {
                        result = StaticContent.SGT;
                        break;
                    }
                case "ZZ":
                    {
                        result = StaticContent.ZZ;
                        break;
                    }
                case "SH":
                    {
                        result = StaticContent.SH;
                        break;
                    }
                case "DL":
                    {
                        result = StaticContent.DL;
                        break;
                    }
                case "SZ":
                    {
                        result = StaticContent.SZ;
                        break;
                    }
            }
            return result;
        }

        public static string ConvertBackExchange(string exchange)
        {
            if (string.IsNullOrEmpty(exchange))
            {
                return exchange;
            }
            string result = exchange;

            // Using StaticContent members as case labels requires them to be distinct constants,
            // so for the seven listed codes ConvertBackExchange(ConvertToExchange(x)) returns x.
            switch (exchange)
            {
                case StaticContent.HK:
                    {
                        result = "HK";
                        break;
                    }
                case StaticContent.HGT:
                    {
                        result = "HGT";
                        break;
                    }
                case StaticContent.SGT:
                    {
                        result = "SGT";
                        break;
                    }
                case StaticContent.ZZ:
                    {
                        result = "ZZ";
                        break;
                    }
                case StaticContent.SH:
                    {
                        result = "SH";
                        break;
                    }
                case StaticContent.DL:
                    {
                        result = "DL";
                        break;
                    }
                case StaticContent.SZ:
                    {
                        result = "SZ";
                        break;
                    }
            }

            return result;
        }

        public static OptionHoldDirection ConvertHoldType(RspQryHold item)
        {
            // Hedge '4' is checked first, so a combination hold reports Combination whatever its
            // side; otherwise '1' is Long and anything else is Short.
            if (item.Hedge == '4')
            {
                return OptionHoldDirection.Combination;
            }
            else if (item.EntrustBs == '1')
            {
                return OptionHoldDirection.Long;
            }
            else
            {
                return OptionHoldDirection.Short;
            }
        }
    }
}
