/*
 * Converts quote snapshot, order and hold responses from Prironor.DataModel into SELLAFEN's
 * contract, option, entrust and hold types, translating single-character codes and exchange
 * strings along the way. The record converters share the small code mappers (ConvertToExchange,
 * ConvertToOptionType, ConvertEntrustStatus, ConvertFuturesDirection, ConvertEntrustBS), so
 * changing a mapper changes every record that uses it. ConvertBackFuturesDirection and
 * ConvertBackExchange reverse two of those mappings for outgoing data. Unrecognized codes never
 * throw: exchanges pass through unchanged, option type falls back to Call, direction to BuyOpen or
 * '1', and sides other than '1' become Sell.
 */
using System;
using SELLAFEN;

namespace Prironor.Common.Extend
{
    /// <summary>
    /// 期权转换类
    /// </summary>
    public class OptionConvert
    {
        /// <summary>
        /// 下单转换
        /// </summary>
        /// <param name="rsp"></param>
        /// <returns></returns>
        public static ContractCodeQueryResponse ConvertToContract(Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot rsp)
        {
            // Builds the contract view of a snapshot; ProductType then decides the product class
            // and whether the option-only fields are filled.
            ContractCodeQueryResponse cont = new ContractCodeQueryResponse();

            cont.ContractCode = rsp.Code;
            cont.ContractCodeName = rsp.CodeName;
            cont.ExchangeType = ConvertToExchange(rsp.ExchangeType);
            cont.ContractType = rsp.HqTypeCode;
            // Both dates are copied as the text of their stored values, with no reformatting.
            cont.OpenDate = rsp.MarketDate.ToString();
            cont.ExpireDate = rsp.ExeEndDate.ToString();
            // Takes the two digits just before the last two of ExeEndDate: for 12345678, 12345678
            // / 100 = 123456 and 123456 % 100 = 56.
            cont.DeliverMonth = rsp.ExeEndDate / 100 % 100;

            // The three checks are independent; a ProductType other than '2', '7' or '1' leaves
            // ProductClass, OptionsType and StrikePrice at their defaults, and spot ('1') never
            // sets the option fields.
            if (rsp.ProductType == '2')
            {
                cont.ProductClass = ProductClassType.ETFOption;
                cont.OptionsType = ConvertToOptionType(rsp.OptionsType);
                cont.StrikePrice = rsp.ExePrice;
            }
            if (rsp.ProductType == '7')
            {
                cont.ProductClass = ProductClassType.StockOption;
                cont.OptionsType = ConvertToOptionType(rsp.OptionsType);
                cont.StrikePrice = rsp.ExePrice;
            }
            if (rsp.ProductType == '1')
            {
                cont.ProductClass = ProductClassType.Spot;
            }
            cont.Multiplier = (int)rsp.ContractUnit;
            cont.PriceTick = rsp.PriceStep;
            return cont;
        }

        /// <summary>
        /// 期权信息转换
        /// </summary>
        /// <param name="rsp"></param>
        /// <returns></returns>
        public static OptionCodeItem ConvertToOption(Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot rsp)
        {
            // Fills an option record from the same snapshot type; note ContractCode comes from
            // CodeEngName while OptionCode comes from Code.
            OptionCodeItem option = new OptionCodeItem();

            //代码
            option.OptionCode = rsp.Code;

            //名称
            option.OptionName = rsp.CodeName;

            //合约代码
            option.ContractCode = rsp.CodeEngName;

            //标的证券代码
            option.StockCode = rsp.UnderlyingCode;

            //行权价
            option.ExercisePrice = rsp.ExePrice;

            // Exercise style follows ProductType: '2' gives Amarican, '7' gives European, and any
            // other value leaves OptionMode at its default.
            if (rsp.ProductType == '2')
            {
                option.OptionMode = OptionStyle.Amarican;
            }
            if (rsp.ProductType == '7')
            {
                option.OptionMode = OptionStyle.European;
            }

            // Unlike the style, the option type is mapped for every ProductType, so a non-option
            // snapshot still gets Call unless OptionsType is '2' or 'P'.
            option.OptionType = ConvertToOptionType(rsp.OptionsType);

            //交易所
            option.ExchangeType = ConvertToExchange(rsp.ExchangeType);

            //价格变动单位
            option.PriceStep = rsp.PriceStep;

            //首个交易日
            option.BeginDate = rsp.MarketDate;

            //行权开始日
            option.ExeBeginDate = rsp.ExeBeginDate;

            //行权结束日
            option.ExeEndDate = rsp.ExeEndDate;

            //最后交易日
            option.EndDate = rsp.ExeDate;


            //每张交易合约的标的资产数量
            option.AmountPerHand = (int)rsp.ContractUnit;
            return option;
        }

        /// <summary>
        /// 股指期货委托转换
        /// </summary>
        /// <param name="order"></param>
        /// <returns></returns>
        public static FutureEntrustQueryResponse ConvertToFutuEntrust(DataModel.Rsponse.RspQryOrder order)
        {
            // ExchangeType is converted to the exchange name through ConvertToExchange.
            FutureEntrustQueryResponse fut = new FutureEntrustQueryResponse() { ContractCode = order.EntrustCode, ContractName = order.CodeName };

            // Amounts, balances and prices are copied directly without scaling.
            fut.BusinessAmount = order.BusinessAmount;

            fut.BusinessBalance = order.BusinessBalance;

            fut.BusinessPrice = order.BusinessPrice;

            // The withdraw reason is stored as its text form.
            fut.CancleInfo = order.WithdrawReason.ToString();

            fut.EntrustAmount = order.EntrustAmount;

            // Same rule as ConvertEntrustBS: only '1' is Buy, any other character is Sell.
            fut.EntrustBS = order.EntrustBs == '1' ? EntrustBS.Buy : EntrustBS.Sell;

            // The futures record keeps the entrust number and time as strings, whereas
            // ConvertToOptionEntrust assigns them as they are.
            fut.EntrustNo = order.EntrustNo.ToString();

            fut.EntrustStatus = ConvertEntrustStatus(order.EntrustStatus);

            fut.ErrorInfo = order.ErrorInfo;

            fut.ExchangeType = ConvertToExchange(order.ExchangeType);

            fut.EntrustPrice = order.EntrustPrice;

            fut.EntrustTime = order.EntrustTime.ToString();

            fut.EntrustDate = order.InitDate;

            fut.SessionId = order.SessionNo;

            // The open/close flag goes through ConvertFuturesDirection, so unknown flags become
            // BuyOpen.
            fut.FuturesDirection = ConvertFuturesDirection(order.EntrustKp);

            fut.OrderRef = order.EntrustReference;

            return fut;
        }

        /// <summary>
        /// 期权的委托数据转换
        /// </summary>
        /// <param name="order"></param>
        /// <returns></returns>
        public static OptionEntrustItem ConvertToOptionEntrust(DataModel.Rsponse.RspQryOrder order)
        {
            // Builds the option entrust view of an order; ContractCode and OptionCode both receive
            // EntrustCode.
            OptionEntrustItem ent = new OptionEntrustItem();

            ent.BusinessPrice = order.BusinessPrice;

            ent.BatchNo = order.BatchNo;

            ent.BusinessAmount = order.BusinessAmount;

            ent.BusinessBalance = order.BusinessBalance;

            ent.CancelInfo = order.WithdrawReason.ToString();

            ent.ExchangeType = ConvertToExchange(order.ExchangeType);

            ent.EntrustAmount = order.EntrustAmount;

            ent.EntrustBS = ConvertEntrustBS(order.EntrustBs);

            ent.EntrustPrice = order.EntrustPrice;

            ent.EntrustNo = order.EntrustNo;

            ent.EntrustStatus = ConvertEntrustStatus(order.EntrustStatus);

            ent.EntrustTime = order.EntrustTime;

            // The open/close direction uses the same mapper as the futures entrust record.
            ent.EntrustOC = ConvertFuturesDirection(order.EntrustKp);

            ent.ContractCode = order.EntrustCode;

            ent.OptionCode = order.EntrustCode;

            ent.OptionName = order.CodeName;

            ent.StockCode = order.UnderlyingCode;

            // FundAccount identifies the account the order belongs to.
            ent.AccountID = order.FundAccount;

            return ent;
        }

        /// <summary>
        /// 委托方向
        /// </summary>
        /// <param name="bs"></param>
        /// <returns></returns>
        public static EntrustBS ConvertEntrustBS(char bs)
        {
            // Only '1' means Buy; every other character, including '\0', yields Sell.
            return bs == '1' ? EntrustBS.Buy : EntrustBS.Sell;
        }

        /// <summary>
        /// 委托状态
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        public static EntrustStatus ConvertEntrustStatus(char status)
        {
            // Fallback for any status character that is not a single decimal digit.
            EntrustStatus est = EntrustStatus.OtherError;

            int sid;
            // A digit is cast straight to the enum by its numeric value, so '3' becomes
            // (EntrustStatus)3; this relies on the enum's numbers matching the status codes, and a
            // digit with no matching member still produces that raw value. Letters such as 'a'
            // fail the parse and return OtherError.
            if (int.TryParse(status.ToString(), out sid))
                return (EntrustStatus)sid;

            return est;
        }

        /// <summary>
        /// 买卖方向
        /// </summary>
        /// <param name="direction"></param>
        /// <returns></returns>
        public static FuturesDirection ConvertFuturesDirection(char direction)
        {
            // Any character other than '1' to '4' keeps this BuyOpen default.
            FuturesDirection fut = FuturesDirection.BuyOpen;
            /// 1	买入(多)
            /// 2	卖出(空)
            /// 3	买入平今(所有交易所)
            /// 4	卖出平今(所有交易所)
            switch (direction)
            {
                /// 多开
                case '1': fut = FuturesDirection.BuyOpen; break;
                /// 空开
                case '2': fut = FuturesDirection.SaleOpen; break;
                /// 买平
                case '3': fut = FuturesDirection.SaleClose; break;
                /// 卖平
                case '4': fut = FuturesDirection.BuyClose; break;
            }

            // The mapping is '1' BuyOpen, '2' SaleOpen, '3' SaleClose, '4' BuyClose, matched
            // exactly by ConvertBackFuturesDirection so a round trip keeps the original code.
            return fut;
        }

        /// <summary>
        /// 买卖方向逆转
        /// </summary>
        /// <param name="direction"></param>
        /// <returns></returns>
        public static char ConvertBackFuturesDirection(FuturesDirection direction)
        {
            // Enum values outside the four handled cases come back as '1'.
            char fut = '1';
            /// 1	买入(多)
            /// 2	卖出(空)
            /// 3	买入平今(所有交易所)
            /// 4	卖出平今(所有交易所)
            switch (direction)
            {
                /// 多开
                case FuturesDirection.BuyOpen: fut = '1'; break;
                /// 空开
                case FuturesDirection.SaleOpen: fut = '2'; break;
                /// 买平
                case FuturesDirection.SaleClose: fut = '3'; break;
                /// 卖平
                case FuturesDirection.BuyClose: fut = '4'; break;
            }

            return fut;
        }

        /// <summary>
        /// 期权类型
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static OptionType ConvertToOptionType(char type)
        {
            /// 1/C	认购期权
            /// 2/P	认沽期权
            OptionType otp = OptionType.Call;

            // Accepts both the numeric and the letter form of each code; anything else stays Call.
            switch (type)
            {
                case '1':
                case 'C':
                    otp = OptionType.Call;
                    break;
                case '2':
                case 'P':
                    otp = OptionType.Put;
                    break;
            }

            return otp;
        }

        /// <summary>
        /// 交易所转换(基础返回是数字)
        /// </summary>
        /// <param name="exchange"></param>
        /// <returns></returns>
        public static string ConvertToExchange(string exchange)
        {
            // Null and empty strings are returned as they are, so callers may still receive null.
            if (String.IsNullOrEmpty(exchange))
                return exchange;

            string exchg = exchange;

            // The case labels require the ExchangeConst codes to be compile-time string constants,
            // compared with case-sensitive ordinal equality.
            switch (exchange)
            {
                case ExchangeConst.Code1:
                    exchg = ExchangeConst.Name1;
                    break;

                case ExchangeConst.Code2:
                    exchg = ExchangeConst.Name2;
                    break;

                case ExchangeConst.Code3:
                    exchg = ExchangeConst.Name3;
                    break;
                case ExchangeConst.Code4:
                    exchg = ExchangeConst.Name4;
                    break;
                case ExchangeConst.Code5:
                    exchg = ExchangeConst.Name5;
                    break;
                case ExchangeConst.Code6:
                    exchg = ExchangeConst.Name6;
                    break;
                case ExchangeConst.Code7:
                    exchg = ExchangeConst.Name7;
                    break;
            }
            // A code not in the table is returned unchanged rather than rejected.
            return exchg;
        }

        /// <summary>
        /// 交易所转换(反向解析)
        /// </summary>
        /// <param name="exchange"></param>
        /// <returns></returns>
        public static string ConvertBackExchange(string exchange)
        {
            // Mirrors ConvertToExchange; null or empty input is returned as it is.
            if (String.IsNullOrEmpty(exchange))
                return exchange;

            string exchg = exchange;

            switch (exchange)
            {
                case ExchangeConst.Name1:
                    exchg = ExchangeConst.Code1;
                    break;

                case ExchangeConst.Name2:
                    exchg = ExchangeConst.Code2;
                    break;
                case ExchangeConst.Name3:
                    exchg = ExchangeConst.Code3;
                    break;
                case ExchangeConst.Name4:
                    exchg = ExchangeConst.Code4;
                    break;
                case ExchangeConst.Name5:
                    exchg = ExchangeConst.Code5;
                    break;
                case ExchangeConst.Name6:
                    exchg = ExchangeConst.Code6;
                    break;
                case ExchangeConst.Name7:
                    exchg = ExchangeConst.Code7;
                    break;
            }
            // A name not in the table is returned unchanged, so an already-coded value passes
            // through.
            return exchg;
        }

        /// <summary>
        /// 转换持有类型
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static OptionHoldDirection ConvertHoldType(Prironor.DataModel.Rsponse.RspQryHold item)
        {
            // A hedge flag of '4' marks a covered position and takes precedence over the side.
            if (item.Hedge == '4')
                return OptionHoldDirection.Covered;

            // Otherwise the side decides: '1' is Buy and any other character is Sell.
            return item.EntrustBs == '1' ? OptionHoldDirection.Buy : OptionHoldDirection.Sell;
        }
    }
}
