using CommonDataInterfaceCenter;
using GALRONOR.DBAccess;
using HSUCF.WPF.Core;
using System;
using System.Collections.Generic;

namespace OptionsCommonLibs
{
    /// <summary>
    /// 非默认系统（DefalutSystem 不为 "0"）下，策略管理的补单和 T 型报价的单腿下单不弹出下单窗口，
    /// 而是把 SingleEnturstTableModel 发到事件总线；这里接住它，经 TradeUtility 的交易接口报单：
    /// 补单（IsStrategicSupplement）每腿补足策略记录的 理论持仓 − 实控持仓，并把委托令牌写回记录（成交回报据此累加实控量）；
    /// 单腿下单每腿 1 手。价格取对手价（买取卖一、卖取买一），开仓。证券腿（证券行情中有、期权行情中没有的代码）走证券交易接口。
    /// </summary>
    public class SingleEntrustHandler : IHandle<SingleEnturstTableModel>
    {
        private static SingleEntrustHandler instance;

        /// <summary>唯一实例；第一次取用时订阅事件总线。</summary>
        public static SingleEntrustHandler Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SingleEntrustHandler();
                    UcfContext.EventAggregator.Subscribe(instance);
                }
                return instance;
            }
        }

        public void MsgHandle(SingleEnturstTableModel value, string srcHandleID = null)
        {
            Send(value);
        }

        /// <summary>逐腿报单，返回各合约的委托结果。</summary>
        public Dictionary<string, CommonEntrustReturn> Send(SingleEnturstTableModel value)
        {
            var results = new Dictionary<string, CommonEntrustReturn>();
            if (value == null || value.OptionCodes == null)
            {
                return results;
            }
            Dictionary<string, CommonMarketInfo> market = TradeUtility.getInstance().GetMarketData();
            Dictionary<string, CommonSecMarketInfo> secMarket = TradeUtility.getInstance().GetMarketSecData();
            string time = DateTime.Now.ToString("yyMMddHHmmss");
            for (int i = 0; i < value.OptionCodes.Length; i++)
            {
                string code = value.OptionCodes[i];
                bool buy = value.DirectionTypes != null && value.DirectionTypes.Length > i && value.DirectionTypes[i] == "1";
                string token = value.StrategicNo + time + (1001 + i);
                int amount = 1;
                StrategyRecord record = null;
                if (value.IsStrategicSupplement && value.RecordIds != null && value.RecordIds.Length > i)
                {
                    record = ClientStrategyCRUD.SelectStrategyRecordByRecordId(value.RecordIds[i]);
                    amount = record == null ? 0 : record.theory_hold_amount - record.choose_hold_amount;
                }
                if (amount <= 0)
                {
                    continue;
                }
                if (record != null)
                {
                    record.entrust_token = token;
                    ClientStrategyCRUD.updateStrategyRecordByRecordId(record);
                }
                bool isStock = (market == null || !market.ContainsKey(code)) && secMarket != null && secMarket.ContainsKey(code);
                Dictionary<string, CommonEntrustReturn> ret;
                if (isStock)
                {
                    CommonSecMarketInfo sec = secMarket[code];
                    ret = TradeUtility.getStockInstance().SendEntrust(new CommonEntrustInfo()
                    {
                        AccountID = CommonFields.currentSecTradeLoginOperator() == null ? "" : CommonFields.currentSecTradeLoginOperator().OperatorNo,
                        OptionCode = code,
                        EntrustAmount = amount,
                        EntrustPrice = ObvaVelUtils.StringToDouble(buy ? sec.sale_price1 : sec.buy_price1),
                        EntrustBs = buy ? '1' : '2',
                        EntrustOc = 'O',
                        ExchangeType = sec.exchange_type,
                        EntrustReference = token
                    });
                }
                else
                {
                    double price = market != null && market.ContainsKey(code) ? (buy ? market[code].SalePrice1 : market[code].BuyPrice1) : 0;
                    string exchangeType = market != null && market.ContainsKey(code) ? market[code].ExchangeType : "1";
                    ret = TradeUtility.getInstance().sendEntrust(new List<CommonEntrustInfo>()
                    {
                        new CommonEntrustInfo(CommonFields.currentTradeLoginOperator() == null ? "" : CommonFields.currentTradeLoginOperator().OperatorNo,
                            code, amount, price, buy ? '1' : '2', 'O', exchangeType, token, false, ' ', "0")
                    });
                }
                if (ret != null)
                {
                    foreach (var item in ret)
                    {
                        results[item.Key] = item.Value;
                    }
                }
            }
            return results;
        }
    }
}
