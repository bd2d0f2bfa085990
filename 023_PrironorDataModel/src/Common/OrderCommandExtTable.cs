/*
 * Holds two static lookup tables and a default list, all built once when the type is first used,
 * with most display texts loaded through ResourceHelper.LoadString at that moment. The
 * tradeInstruction table keys each OrderCommandExt to a tuple of base OrderCommand, entrust
 * property string, display text, volume condition and time condition. The exchInstructions table
 * lists, in table order, which extensions each exchange code and ProductType pair offers.
 * GetOrderCommandExt filters that table and falls back to four defaults, and GetOrderCommand2Ext
 * searches the result through ParseOrderCommandExt for a plain command. TransToCommand looks up a
 * command from entrust property and conditions; TransFromOrderCommand goes the other way and picks
 * combination rows for "F1" contracts containing "&".
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prironor.DataModel.Common
{
    /// <summary>
    /// 交易指令扩展表。
    /// </summary>
    public class OrderCommandExtTable
    {
        //全部交易指令：交易指令、委托性质、交易指令名称、成交量条件、有效期限制
        private static Dictionary<OrderCommandExt, Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>>
            tradeInstruction =
                new Dictionary<OrderCommandExt, Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>>
        {
            {OrderCommandExt.Limit, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(
                OrderCommand.Limit, EntrustProp.LimitOrder, ResourceHelper.LoadString("strLimitOrder"),
                VolumeCondition.Any, TimeCondition.Gfd )},
            {OrderCommandExt.LimitFOK, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(
                OrderCommand.LimitFOK, EntrustProp.LimitOrder, ResourceHelper.LoadString("strLimitFOK"),
                VolumeCondition.All, TimeCondition.Fok)},
            {OrderCommandExt.LimitFAK, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(
                OrderCommand.LimitFAK, EntrustProp.LimitOrder, ResourceHelper.LoadString("strLimitFAK"),
                VolumeCondition.Any, TimeCondition.Fok)},
            {OrderCommandExt.LimitStopLoss, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(
                OrderCommand.LimitStopLoss, EntrustProp.LimitLossOrder, ResourceHelper.LoadString("strLimitStopLoss"),
                VolumeCondition.Any, TimeCondition.Gfd)},
            {OrderCommandExt.LimitStopProfit, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(
                OrderCommand.LimitStopProfit, EntrustProp.LimitProfit, ResourceHelper.LoadString("strLimitStopProfit"),
                VolumeCondition.Any, TimeCondition.Gfd)},
            {OrderCommandExt.Market, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(
                OrderCommand.Market, EntrustProp.MarketOrder, ResourceHelper.LoadString("strMarketOrder"),
                VolumeCondition.Any, TimeCondition.Gfd)},
            {OrderCommandExt.MarketFOK, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(
                OrderCommand.MarketFOK, EntrustProp.MarketOrder, ResourceHelper.LoadString("strMarketFOK"),
                VolumeCondition.All, TimeCondition.Fok)},
            {OrderCommandExt.MarketFAK, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(
                OrderCommand.MarketFAK, EntrustProp.MarketOrder, ResourceHelper.LoadString("strMarketFAK"),
                VolumeCondition.Any, TimeCondition.Fok)},
            {OrderCommandExt.MarketFAKV, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(
                OrderCommand.MarketFAKV, EntrustProp.MarketOrder, ResourceHelper.LoadString("strMarketFAKV"),
                VolumeCondition.Min, TimeCondition.Fok)},
            {OrderCommandExt.MarketStopLoss, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(
                OrderCommand.MarketStopLoss, EntrustProp.StopLossOrder, ResourceHelper.LoadString("strMarketStopLoss"),
                VolumeCondition.Any, TimeCondition.Gfd)},
            {OrderCommandExt.MarketStopProfit, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(
                OrderCommand.MarketStopProfit, EntrustProp.StopProfitOrder,
                ResourceHelper.LoadString("strMarketStopProfit"), VolumeCondition.Any, TimeCondition.Gfd)},
            {OrderCommandExt.Market5FAK, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(
                OrderCommand.Market5FAK, EntrustProp.FiveQuote, ResourceHelper.LoadString("strMarket5FAK"),
                VolumeCondition.Any, TimeCondition.Fok)},
            {OrderCommandExt.Market5ToLimit, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(
                OrderCommand.Market5ToLimit, EntrustProp.FiveQuote, ResourceHelper.LoadString("strMarket5ToLimit"),
                VolumeCondition.Any, TimeCondition.Gfd)},
            {OrderCommandExt.Market1ToLimit, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(
                OrderCommand.Market1ToLimit, EntrustProp.BestPrice, ResourceHelper.LoadString("strMarket1ToLimit"),
                VolumeCondition.Any, TimeCondition.Gfd)},
            {OrderCommandExt.Market1FAK, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(
                OrderCommand.Market1FAK, EntrustProp.BestPrice, ResourceHelper.LoadString("strMarket1FAK"),
                VolumeCondition.Any, TimeCondition.Fok)},
            {OrderCommandExt.Market1FOK, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(
                OrderCommand.Market1FOK, EntrustProp.BestPrice, ResourceHelper.LoadString("strMarket1FOK"),
                VolumeCondition.All, TimeCondition.Fok)},
            {OrderCommandExt.MarketSelfToLimit, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(
                OrderCommand.MarketSelfToLimit, EntrustProp.BestPrice, ResourceHelper.LoadString("strMarketSelfToLimit"),
                VolumeCondition.Any, TimeCondition.Gfd)},
            {OrderCommandExt.LimitFAKV, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(
                OrderCommand.LimitFAKV, EntrustProp.LimitOrder, ResourceHelper.LoadString("strLimitFAKV"),
                VolumeCondition.Min, TimeCondition.Fok)},
            {OrderCommandExt.ArbitLimit, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(
                OrderCommand.Limit, EntrustProp.CombOrder, ResourceHelper.LoadString("strLimitOrder"),
                VolumeCondition.Any, TimeCondition.Gfd)},
            {OrderCommandExt.ArbitLimitFOK, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(
                OrderCommand.LimitFOK, EntrustProp.CombOrder, ResourceHelper.LoadString("strLimitFOK"),
                VolumeCondition.All, TimeCondition.Fok)},
            {OrderCommandExt.ArbitLimitFAK, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(
                OrderCommand.LimitFAK, EntrustProp.CombOrder, ResourceHelper.LoadString("strLimitFAK"),
                VolumeCondition.Any, TimeCondition.Fok)},
            {OrderCommandExt.HoldhedgConfirm, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(
                OrderCommand.HoldhedgConfirm, EntrustProp.HoldHedgeConfirm,
                ResourceHelper.LoadString("strHoldHedgeConfirm"), VolumeCondition.Any, TimeCondition.Gfd)},
            {OrderCommandExt.InterArbitrageConfirm, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(
                OrderCommand.InterArbitrageConfirm, EntrustProp.InterArbitrageConfirm,
                ResourceHelper.LoadString("strInterArbitrageConfirm"), VolumeCondition.Any, TimeCondition.Gfd)},
            {OrderCommandExt.CrossMarketArbitrageFOK,
                new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(
                OrderCommand.CrossMarketArbitrageFOK, EntrustProp.CombOrder,
                ResourceHelper.LoadString("strWeaveTypeD"), VolumeCondition.All, TimeCondition.Fok)},
            {OrderCommandExt.CrossMarketArbitrageFAK,
                new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(
                OrderCommand.CrossMarketArbitrageFAK, EntrustProp.CombOrder,
                ResourceHelper.LoadString("strWeaveTypeD"), VolumeCondition.Any, TimeCondition.Fok)},
            {OrderCommandExt.WideCrossMarketArbitrageFOK,
                new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(
                OrderCommand.WideCrossMarketArbitrageFOK, EntrustProp.CombOrder,
                ResourceHelper.LoadString("strWeaveTypeE"), VolumeCondition.All, TimeCondition.Fok)},
            {OrderCommandExt.WideCrossMarketArbitrageFAK,
                new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(
                OrderCommand.WideCrossMarketArbitrageFAK, EntrustProp.CombOrder,
                ResourceHelper.LoadString("strWeaveTypeE"), VolumeCondition.Any, TimeCondition.Fok)},
            //以下为证券交易指令
            {OrderCommandExt.SecuLimit, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(
                OrderCommand.Limit, EntrustProp.SecuLimitOrder, ResourceHelper.LoadString("strLimitOrder"),
                VolumeCondition.Any, TimeCondition.Gfd)},
            {OrderCommandExt.CounterPartyBest, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(
                OrderCommand.CounterPartyBest, EntrustProp.SecuCounterPartyBestPrice, "对手最优价",
                VolumeCondition.Any, TimeCondition.Gfd)},
            {OrderCommandExt.SelfPartyBest, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(
                OrderCommand.SelfPartyBest, EntrustProp.SecuSelfPartyBestPrice, "本方最优价",
                VolumeCondition.Any, TimeCondition.Gfd)},
            {OrderCommandExt.SecuMarket5ToLimit, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(
                OrderCommand.SecuMarket5ToLimit, EntrustProp.SecuBestFivePriceToLimit, "五档市价转限价",
                VolumeCondition.Any, TimeCondition.Gfd)},
            {OrderCommandExt.SecuMarket5FAK, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(
                OrderCommand.SecuMarket5FAK, EntrustProp.SecuBestFivePriceFAK, "五档市价FAK",
                VolumeCondition.Any, TimeCondition.Gfd)},
            {OrderCommandExt.SecuMarketFAK, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(
                OrderCommand.SecuMarketFAK, EntrustProp.SecuMarketFAK, "市价FAK",
                VolumeCondition.Any, TimeCondition.Gfd)},
            {OrderCommandExt.SecuMarketFOK, new Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition>(
                OrderCommand.SecuMarketFOK, EntrustProp.SecuMarketFOK, "市价FOK",
                VolumeCondition.Any, TimeCondition.Gfd)}
        };

        //交易所与各类交易指令列表
        private static Tuple<string, ProductType, OrderCommandExt>[] exchInstructions =
        {
            //中金所（期货）
            new Tuple<string, ProductType, OrderCommandExt>("F1", ProductType.PtFutu, OrderCommandExt.Limit),
            new Tuple<string, ProductType, OrderCommandExt>("F1", ProductType.PtFutu, OrderCommandExt.LimitFAK),
            new Tuple<string, ProductType, OrderCommandExt>("F1", ProductType.PtFutu, OrderCommandExt.Market),
            new Tuple<string, ProductType, OrderCommandExt>("F1", ProductType.PtFutu, OrderCommandExt.MarketFAK),
            new Tuple<string, ProductType, OrderCommandExt>("F1", ProductType.PtCombo, OrderCommandExt.ArbitLimit),
            new Tuple<string, ProductType, OrderCommandExt>("F1", ProductType.PtCombo, OrderCommandExt.ArbitLimitFAK),
            new Tuple<string, ProductType, OrderCommandExt>("F1", ProductType.PtFopt, OrderCommandExt.Limit),
            new Tuple<string, ProductType, OrderCommandExt>("F1", ProductType.PtFopt, OrderCommandExt.LimitFOK),
            new Tuple<string, ProductType, OrderCommandExt>("F1", ProductType.PtFopt, OrderCommandExt.LimitFAK),
            new Tuple<string, ProductType, OrderCommandExt>("F1", ProductType.PtFopt, OrderCommandExt.Market),
            new Tuple<string, ProductType, OrderCommandExt>("F1", ProductType.PtFopt, OrderCommandExt.MarketFOK),
            new Tuple<string, ProductType, OrderCommandExt>("F1", ProductType.PtFopt, OrderCommandExt.MarketFAK),

            //上期所（期货）
            new Tuple<string, ProductType, OrderCommandExt>("F2", ProductType.PtFutu, OrderCommandExt.Limit),
            new Tuple<string, ProductType, OrderCommandExt>("F2", ProductType.PtFutu, OrderCommandExt.LimitFAK),
            new Tuple<string, ProductType, OrderCommandExt>("F2", ProductType.PtFutu, OrderCommandExt.LimitFOK),
            new Tuple<string, ProductType, OrderCommandExt>("F2", ProductType.PtFutu, OrderCommandExt.LimitStopLoss),
            new Tuple<string, ProductType, OrderCommandExt>("F2", ProductType.PtFutu, OrderCommandExt.LimitStopProfit),
            new Tuple<string, ProductType, OrderCommandExt>("F2", ProductType.PtFutu, OrderCommandExt.Market),
            new Tuple<string, ProductType, OrderCommandExt>("F2", ProductType.PtFutu, OrderCommandExt.MarketFOK),
            new Tuple<string, ProductType, OrderCommandExt>("F2", ProductType.PtFutu, OrderCommandExt.MarketFAK),
            new Tuple<string, ProductType, OrderCommandExt>("F2", ProductType.PtFutu, OrderCommandExt.MarketStopLoss),
            new Tuple<string, ProductType, OrderCommandExt>("F2", ProductType.PtFutu, OrderCommandExt.MarketStopProfit),
            new Tuple<string, ProductType, OrderCommandExt>("F2", ProductType.PtCombo, OrderCommandExt.Limit),
            new Tuple<string, ProductType, OrderCommandExt>("F2", ProductType.PtFopt, OrderCommandExt.Limit),
            new Tuple<string, ProductType, OrderCommandExt>("F2", ProductType.PtFopt, OrderCommandExt.LimitFAK),
            new Tuple<string, ProductType, OrderCommandExt>("F2", ProductType.PtFopt, OrderCommandExt.LimitFOK),
            new Tuple<string, ProductType, OrderCommandExt>("F2", ProductType.PtFopt, OrderCommandExt.LimitStopLoss),
            new Tuple<string, ProductType, OrderCommandExt>("F2", ProductType.PtFopt, OrderCommandExt.LimitStopProfit),

            //大商所（期货）
            new Tuple<string, ProductType, OrderCommandExt>("F3", ProductType.PtFutu, OrderCommandExt.Limit),
            new Tuple<string, ProductType, OrderCommandExt>("F3", ProductType.PtFutu, OrderCommandExt.LimitFOK),
            new Tuple<string, ProductType, OrderCommandExt>("F3", ProductType.PtFutu, OrderCommandExt.LimitFAK),
            new Tuple<string, ProductType, OrderCommandExt>("F3", ProductType.PtFutu, OrderCommandExt.LimitFAKV),
            new Tuple<string, ProductType, OrderCommandExt>("F3", ProductType.PtFopt, OrderCommandExt.Limit),
            new Tuple<string, ProductType, OrderCommandExt>("F3", ProductType.PtFopt, OrderCommandExt.LimitFOK),
            new Tuple<string, ProductType, OrderCommandExt>("F3", ProductType.PtFopt, OrderCommandExt.LimitFAK),
            new Tuple<string, ProductType, OrderCommandExt>("F3", ProductType.PtFopt, OrderCommandExt.LimitFAKV),

            //郑商所（期货）
            new Tuple<string, ProductType, OrderCommandExt>("F4", ProductType.PtFutu, OrderCommandExt.Limit),
            new Tuple<string, ProductType, OrderCommandExt>("F4", ProductType.PtFutu, OrderCommandExt.LimitFOK),
            new Tuple<string, ProductType, OrderCommandExt>("F4", ProductType.PtFutu, OrderCommandExt.LimitFAK),
            new Tuple<string, ProductType, OrderCommandExt>("F4", ProductType.PtFutu, OrderCommandExt.LimitFAKV),
            new Tuple<string, ProductType, OrderCommandExt>("F4", ProductType.PtFutu, OrderCommandExt.Market5FAK),
            new Tuple<string, ProductType, OrderCommandExt>("F4", ProductType.PtFutu, OrderCommandExt.Market5ToLimit),
            new Tuple<string, ProductType, OrderCommandExt>("F4", ProductType.PtFutu, OrderCommandExt.Market1FAK),
            new Tuple<string, ProductType, OrderCommandExt>("F4", ProductType.PtFutu, OrderCommandExt.Market1ToLimit),
            new Tuple<string, ProductType, OrderCommandExt>("F4", ProductType.PtFopt, OrderCommandExt.Limit),
            new Tuple<string, ProductType, OrderCommandExt>("F4", ProductType.PtFopt, OrderCommandExt.LimitFOK),
            new Tuple<string, ProductType, OrderCommandExt>("F4", ProductType.PtFopt, OrderCommandExt.LimitFAK),
            new Tuple<string, ProductType, OrderCommandExt>("F4", ProductType.PtFopt, OrderCommandExt.LimitFAKV),

            //广期所（期货）
            new Tuple<string, ProductType, OrderCommandExt>("F5", ProductType.PtFutu, OrderCommandExt.Limit),
            new Tuple<string, ProductType, OrderCommandExt>("F5", ProductType.PtFutu, OrderCommandExt.LimitFOK),
            new Tuple<string, ProductType, OrderCommandExt>("F5", ProductType.PtFutu, OrderCommandExt.LimitFAK),
            new Tuple<string, ProductType, OrderCommandExt>("F5", ProductType.PtFutu, OrderCommandExt.LimitFAKV),
            new Tuple<string, ProductType, OrderCommandExt>("F5", ProductType.PtFopt, OrderCommandExt.Limit),
            new Tuple<string, ProductType, OrderCommandExt>("F5", ProductType.PtFopt, OrderCommandExt.LimitFOK),
            new Tuple<string, ProductType, OrderCommandExt>("F5", ProductType.PtFopt, OrderCommandExt.LimitFAK),
            new Tuple<string, ProductType, OrderCommandExt>("F5", ProductType.PtFopt, OrderCommandExt.LimitFAKV),

            //上证所（期权）
            new Tuple<string, ProductType, OrderCommandExt>("10", ProductType.PtSopt, OrderCommandExt.Limit),
            new Tuple<string, ProductType, OrderCommandExt>("10", ProductType.PtSopt, OrderCommandExt.LimitFOK),
            new Tuple<string, ProductType, OrderCommandExt>("10", ProductType.PtSopt, OrderCommandExt.Market1FAK),
            new Tuple<string, ProductType, OrderCommandExt>("10", ProductType.PtSopt, OrderCommandExt.Market1FOK),
            new Tuple<string, ProductType, OrderCommandExt>("10", ProductType.PtSopt, OrderCommandExt.Market1ToLimit),
            //深交所（期权）
            new Tuple<string, ProductType, OrderCommandExt>("20", ProductType.PtSopt, OrderCommandExt.Limit),
            new Tuple<string, ProductType, OrderCommandExt>("20", ProductType.PtSopt, OrderCommandExt.LimitFOK),
            new Tuple<string, ProductType, OrderCommandExt>("20", ProductType.PtSopt, OrderCommandExt.Market1ToLimit),
            new Tuple<string, ProductType, OrderCommandExt>("20", ProductType.PtSopt, OrderCommandExt.MarketSelfToLimit),
            new Tuple<string, ProductType, OrderCommandExt>("20", ProductType.PtSopt, OrderCommandExt.MarketFAK),
            new Tuple<string, ProductType, OrderCommandExt>("20", ProductType.PtSopt, OrderCommandExt.MarketFOK),
            new Tuple<string, ProductType, OrderCommandExt>("20", ProductType.PtSopt, OrderCommandExt.Market5FAK),

            //上交所（证券）
            new Tuple<string, ProductType, OrderCommandExt>("1", ProductType.PtSecu, OrderCommandExt.Limit),
            new Tuple<string, ProductType, OrderCommandExt>("1", ProductType.PtSecu, OrderCommandExt.CounterPartyBest),
            new Tuple<string, ProductType, OrderCommandExt>("1", ProductType.PtSecu, OrderCommandExt.SelfPartyBest),
            new Tuple<string, ProductType, OrderCommandExt>("1", ProductType.PtSecu, OrderCommandExt.SecuMarket5ToLimit),
            new Tuple<string, ProductType, OrderCommandExt>("1", ProductType.PtSecu, OrderCommandExt.SecuMarket5FAK),
            //深交所（证券）
            new Tuple<string, ProductType, OrderCommandExt>("2", ProductType.PtSecu, OrderCommandExt.Limit),
            new Tuple<string, ProductType, OrderCommandExt>("2", ProductType.PtSecu, OrderCommandExt.CounterPartyBest),
            new Tuple<string, ProductType, OrderCommandExt>("2", ProductType.PtSecu, OrderCommandExt.SelfPartyBest),
            new Tuple<string, ProductType, OrderCommandExt>("2", ProductType.PtSecu, OrderCommandExt.SecuMarket5FAK),
            new Tuple<string, ProductType, OrderCommandExt>("2", ProductType.PtSecu, OrderCommandExt.SecuMarketFAK),
            new Tuple<string, ProductType, OrderCommandExt>("2", ProductType.PtSecu, OrderCommandExt.SecuMarketFOK),

            //能源中心（期货）
            new Tuple<string, ProductType, OrderCommandExt>("F6", ProductType.PtFutu, OrderCommandExt.Limit),
            new Tuple<string, ProductType, OrderCommandExt>("F6", ProductType.PtFutu, OrderCommandExt.LimitFAK),
            new Tuple<string, ProductType, OrderCommandExt>("F6", ProductType.PtFutu, OrderCommandExt.LimitFOK),
            new Tuple<string, ProductType, OrderCommandExt>("F6", ProductType.PtFutu, OrderCommandExt.LimitStopLoss),
            new Tuple<string, ProductType, OrderCommandExt>("F6", ProductType.PtFutu, OrderCommandExt.LimitStopProfit),
            new Tuple<string, ProductType, OrderCommandExt>("F6", ProductType.PtFutu, OrderCommandExt.Market),
            new Tuple<string, ProductType, OrderCommandExt>("F6", ProductType.PtFutu, OrderCommandExt.MarketFOK),
            new Tuple<string, ProductType, OrderCommandExt>("F6", ProductType.PtFutu, OrderCommandExt.MarketFAK),
            new Tuple<string, ProductType, OrderCommandExt>("F6", ProductType.PtFutu, OrderCommandExt.MarketStopLoss),
            new Tuple<string, ProductType, OrderCommandExt>("F6", ProductType.PtFutu, OrderCommandExt.MarketStopProfit),
            new Tuple<string, ProductType, OrderCommandExt>("F6", ProductType.PtCombo, OrderCommandExt.Limit),
            new Tuple<string, ProductType, OrderCommandExt>("F6", ProductType.PtFopt, OrderCommandExt.Limit),
            new Tuple<string, ProductType, OrderCommandExt>("F6", ProductType.PtFopt, OrderCommandExt.LimitFAK),
            new Tuple<string, ProductType, OrderCommandExt>("F6", ProductType.PtFopt, OrderCommandExt.LimitFOK),
            new Tuple<string, ProductType, OrderCommandExt>("F6", ProductType.PtFopt, OrderCommandExt.LimitStopLoss),
            new Tuple<string, ProductType, OrderCommandExt>("F6", ProductType.PtFopt, OrderCommandExt.LimitStopProfit),
        };

        //default 交易指令
        private static List<OrderCommandExt> defaultCommandExt = new List<OrderCommandExt>
        {
            OrderCommandExt.Limit,
            OrderCommandExt.Market,
            OrderCommandExt.LimitFAK,
            OrderCommandExt.LimitFOK
        };

        /// <summary>
        /// 通过交易所代码和产品类型查找其对应的交易指令列表
        /// </summary>
        public static List<OrderCommandExt> GetOrderCommandExt( string exch, ProductType product )
        {
            // 列表对象
            var r = exchInstructions.Where( x => x.Item1 == exch && x.Item2 == product ).Select(x=>x.Item3).ToList();
            // 容错处理，如果查到的是 null 或为空，返回默认的交易指令列表
            if (r == null || r.Count == 0)
            {
                // Reached when no row has both this exch and product, e.g. an unlisted or empty
                // exchange code, or "F1" with PtSecu. The list returned is the single static
                // defaultCommandExt instance, not a copy, so a caller that adds or removes items
                // changes the fallback for every later call.
                return defaultCommandExt;
            }
            // A matched result is a new list built on each call, in exchInstructions order; e.g.
            // "F3" with PtFutu yields Limit, LimitFOK, LimitFAK, LimitFAKV. Exchange codes are
            // compared with string ==, so case and spacing must match exactly.
            return r;
        }

        /// <summary>
        /// 通过交易所代码和交易指令，查找交易指令扩展枚举。
        /// 先找交易所对应的交易指令，然后一个个比较，找OrderCommand是否相等的
        /// </summary>
        public static OrderCommandExt? GetOrderCommand2Ext( string exch, ProductType product, OrderCommand command )
        {
            // Uses the same filtered or default list, so an unlisted exch and product pair is
            // searched only among Limit, Market, LimitFAK and LimitFOK.
            foreach (var v in GetOrderCommandExt(exch, product))
            {
                // Gives null only for an extension that has no row in tradeInstruction; every
                // extension in the exchange table and the default list has a row.
                var result = ParseOrderCommandExt(v);
                // Several extensions share one base command (Limit, ArbitLimit and SecuLimit all
                // carry OrderCommand.Limit), so the exchange list decides which comes back: "F1"
                // with PtCombo and Limit gives ArbitLimit, while "F1" with PtFutu and Limit gives
                // Limit.
                if (result != null && result.Item1 == command)
                {
                    // The first match in list order wins, and later extensions with the same base
                    // command are never reached.
                    return v;
                }
            }
            // null means the command is not offered for this pair, e.g. Market5FAK on "F3" with
            // PtFutu, or any command outside the default four when the pair is unlisted.
            return null;
        }

        /// <summary>
        /// 通过交易指令扩展，查找对应的解析结果，获得交易指令、委托性质等列
        /// </summary>
        public static Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition> ParseOrderCommandExt( OrderCommandExt commandExt )
        {
            // Starts as null so that a missing key reaches the caller as null.
            Tuple<OrderCommand, string, string, VolumeCondition, TimeCondition> result = null;
            // The bool from TryGetValue is not checked; on a miss it sets result to null. Tuple
            // order: Item1 base command, Item2 entrust property, Item3 display text, Item4 volume
            // condition, Item5 time condition.
            tradeInstruction.TryGetValue(commandExt, out result);
            // The tuple stored in the table is handed out as is; Tuple items are read-only, so
            // callers cannot change the table through it.
            return result;
        }

        /// <summary>
        /// 通过委托性质、成交条件查找交易指令
        /// </summary>
        public static bool TransToCommand( string entrustProp, VolumeCondition volContition, TimeCondition timeCondition, ref OrderCommand orderCommand )
        {
            // Linear scan over every tradeInstruction row, comparing the entrust property with
            // string == and both conditions, and ignoring the display text. Some rows share all
            // three: BestPrice with Any and Gfd fits both Market1ToLimit and MarketSelfToLimit,
            // and CombOrder with All and Fok fits ArbitLimitFOK, CrossMarketArbitrageFOK and
            // WideCrossMarketArbitrageFOK. The command returned then depends on the order in which
            // the dictionary enumerates its entries.
            var r = tradeInstruction.FirstOrDefault(x => x.Value.Item2 == entrustProp
                                                         && x.Value.Item4 == volContition && x.Value.Item5 == timeCondition);
            // With no match, FirstOrDefault yields a default KeyValuePair whose Value is null.
            // Every stored tuple is created with new, so a non-null Value always means a real row.
            if (r.Value != null)
            {
                // Only the base command is handed back, not the extension key; a CombOrder, Any,
                // Gfd match on the ArbitLimit row gives OrderCommand.Limit.
                orderCommand = r.Value.Item1;
                return true;
            }
            // On a miss, orderCommand keeps the value the caller passed in.
            return false;
        }

        /// <summary>
        /// 通过交易所代码、合约、交易指令，查找委托性质、成交条件、组合类型
        /// </summary>
        public static bool TransFromOrderCommand( string exch, string contract, OrderCommand command,
                ref string entrustProp, ref VolumeCondition volContition, ref TimeCondition timeCondition,
                ref WeaveType weaveType )
        {
            // Each path that reaches the lookup below either sets this or has already returned
            // false, so reading .Value there cannot fail.
            OrderCommandExt? cmdExt = null;

            //期货套利都使用组合
            if (exch == "F1" && contract.Contains("&"))
            {
                // Only "F1" with a contract containing "&" takes this branch. contract is read
                // only when exch is "F1", so a null contract throws there and is not touched for
                // other exchanges. "F2" and "F6", whose PtCombo rows list plain Limit, go through
                // the direct cast below.
                if (command == OrderCommand.Limit)
                {
                    // ArbitLimit's row carries EntrustProp.CombOrder instead of LimitOrder, with
                    // Any and Gfd. weaveType is not written in this case and keeps the caller's
                    // value.
                    cmdExt = OrderCommandExt.ArbitLimit;
                }
                else if (command == OrderCommand.LimitFOK)
                {
                    // Gives CombOrder with All and Fok; weaveType is left as passed.
                    cmdExt = OrderCommandExt.ArbitLimitFOK;
                }
                else if (command == OrderCommand.LimitFAK)
                {
                    // Gives CombOrder with Any and Fok; weaveType is left as passed.
                    cmdExt = OrderCommandExt.ArbitLimitFAK;
                }
                else if (command == OrderCommand.HoldhedgConfirm)
                {
                    // This row carries EntrustProp.HoldHedgeConfirm with Any and Gfd rather than
                    // CombOrder.
                    cmdExt = OrderCommandExt.HoldhedgConfirm;
                    // The only combination case that sets weaveType to BaseOrder.
                    weaveType = WeaveType.BaseOrder;
                }
                else if (command == OrderCommand.InterArbitrageConfirm)
                {
                    // The row carries EntrustProp.InterArbitrageConfirm with Any and Gfd. Unlike
                    // the hedge confirm case above, weaveType is not set here.
                    cmdExt = OrderCommandExt.InterArbitrageConfirm;
                }
                else if (command == OrderCommand.CrossMarketArbitrageFOK)
                {
                    // Worked example: exch "F1", a contract with "&" and CrossMarketArbitrageFOK
                    // end with entrustProp CombOrder, volume All, time Fok and weaveType
                    // OptSpanArbitrage.
                    cmdExt = OrderCommandExt.CrossMarketArbitrageFOK;
                    // The cross-market FOK and FAK cases share this weave type and differ only in
                    // volume condition: All for FOK, Any for FAK.
                    weaveType = WeaveType.OptSpanArbitrage;
                }
                else if (command == OrderCommand.CrossMarketArbitrageFAK)
                {
                    // Same entrust property and time condition as the FOK case above, but with
                    // VolumeCondition.Any.
                    cmdExt = OrderCommandExt.CrossMarketArbitrageFAK;
                    // Same weave type as the FOK case, so the caller tells the two apart only by
                    // the volume condition.
                    weaveType = WeaveType.OptSpanArbitrage;
                }
                else if (command == OrderCommand.WideCrossMarketArbitrageFOK)
                {
                    // The wide rows differ from the narrow cross-market rows only in display text.
                    // entrustProp and both conditions therefore come out the same as for the
                    // matching narrow command.
                    cmdExt = OrderCommandExt.WideCrossMarketArbitrageFOK;
                    // Only weaveType separates a wide result from a narrow one, so callers must
                    // read it for these commands.
                    weaveType = WeaveType.OptWideSpanArbitrage;
                }
                else if (command == OrderCommand.WideCrossMarketArbitrageFAK)
                {
                    // CombOrder with Any and Fok, as for the narrow FAK case.
                    cmdExt = OrderCommandExt.WideCrossMarketArbitrageFAK;
                    // Wide FAK shares OptWideSpanArbitrage with wide FOK.
                    weaveType = WeaveType.OptWideSpanArbitrage;
                }
                else
                {
                    // 返回失败
                    return false;
                }
            }
            else
            {
                // 交易指令直接转换成扩展交易指令
                cmdExt = (OrderCommandExt)command;
            }

            // On the non-combination path, cmdExt came from a cast by underlying number. The
            // intended row is found only where OrderCommand and OrderCommandExt give the matching
            // member the same number, and a number no key has gives null here. A plain "F1"
            // contract with Limit gives LimitOrder, Any and Gfd, while the same command on an "&"
            // contract gives CombOrder.
            var result = ParseOrderCommandExt(cmdExt.Value);
            if (result == null)
            {
                // Failing here from the cast path writes none of the ref outputs, so the caller's
                // values stay in place.
                return false;
            }

            // Item3, the display text, is not passed out; only the entrust property and the two
            // conditions are written.
            entrustProp = result.Item2;
            volContition = result.Item4;
            timeCondition = result.Item5;

            // weaveType is written only in some "F1" combination cases; every other success leaves
            // it as the caller supplied it.
            return true;
        }
    }
}
