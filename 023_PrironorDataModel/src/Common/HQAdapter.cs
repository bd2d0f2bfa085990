/*
 * Identifier strings that select a trading or market-data adapter, and the order-condition codes
 * sent with an order. All three classes hold only string constants, so matching any of them is a
 * plain string comparison.
 */
using System.Windows;

namespace Prironor.DataModel.Common
{
    public class TraderAdapterID
    {
        /// <summary>
        /// TraderAdapterID and MDAdapterID reuse several field names with different values;
        /// AdptID_HS is "adpt_HSTradeApi" here but "adpt_HSMdApi" in MDAdapterID, so the class name
        /// decides which channel is meant.
        /// </summary>
        public const string
            AdptID_HS = "adpt_HSTradeApi",//协议适配器
            AdptID_HSFUTU = "adpt_HSFutuTraderApi",
            AdptID_HSOPT = "adpt_HSOptTraderApi",//期权
            AdptID_CTP = "adpt_CTPTradeApi",//CTP交易通道适配器
            AdptID_KCBPOPT = "adpt_KCBPOptTraderApi",
            AdptID_UFT4OPT = "adpt_HSuft4tradeApi",
            AdptID_HSU = "adpt_HSUApiTraderApi",
            AdptID_CTP2mini = "adpt_CTP2miniTradeApi",
            AdptID_HSSecuFast = "adpt_HSSecuTradeApi",
            AdptID_KSG = "adpt_KSGTradeApi",
            AdptID_Rohon = "adpt_RHTradeApi",
            AdptID_Jees = "adpt_JeesTradeApi";

    }
    public class MDAdapterID
    {
        public const string
            AdptID_HS = "adpt_HSMdApi",
            AdptID_HSFUTU = "adpt_HSFutuMdApi",
            AdptID_HSOPT = "adpt_HSOptMdApi",
            AdptID_CTP = "adpt_CTPMdApi",//CTP行情通道适配器
            AdptID_H5 = "adpt_H5sdkMdApi",
            AdptID_HSU = "adpt_HSUApiMdApi",
            AdptID_CTP2mini = "adpt_CTP2miniMdApi",
            AdptID_NSQ = "adpt_HSNSQApi",
            AdptID_KSG = "adpt_KSGMdApi";

    }
    public class OrderCommandStr//委托条件
    {
        /// <summary>
        /// Codes start with L for limit or M for market, then add a suffix such as FOK, FAK, FAKV,
        /// LOS or PFT; the M5 and M1 forms carry a depth level. These differ from ConstDefine's
        /// "GFD", "FOK" and "FAK", so the two sets are not interchangeable.
        /// </summary>
        public const string
            HS_CT_Limit = "L",//;                     限价
            HS_CT_LimitFOK = "LFOK",//;                 限价FOK
            HS_CT_LimitFAK = "LFAK",//;                 限价FAK
            HS_CT_LimitFAKV = "LFAKV",//;                限价FAK+数量
            HS_CT_LimitStopLoss = "LLOS",//;             限价止损
            HS_CT_LimitStopProfit = "LPFT",//;           限价止盈
            HS_CT_Market = "M",//;                        市价
            HS_CT_MarketFOK = "MFOK",//;                  市价FOK
            HS_CT_MarketFAK = "MFAK",//;                  市价FAK
            HS_CT_MarketFAKV = "MFAKV",//;                市价FAK+数量
            HS_CT_MarketStopLoss = "MLOS",//;             市价止损
            HS_CT_MarketStopProfit = "MPFT",//;           市价止盈
            HS_CT_MarketToLimit = "MTL",//;               最优转限价
            HS_CT_Market5FAK = "M5FAK",//;                5档市价FAK
            HS_CT_Market5ToLimit = "M5TL",//;             5档市价转限价
            HS_CT_Market1ToLimit = "M1TL",//;             1档市价转限价
            HS_CT_Market1FAK = "M1FAK",//;                1档市价FAK
            HS_CT_Market1FOK = "M1FOK",//;                1档市价FOK
            HS_CT_MarketSelfToLimit = "MSTL";//;  本方最优转限
    }
}
