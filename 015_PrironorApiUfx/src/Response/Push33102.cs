/*
 * Decodes a short pushed quote from a U+0001-separated "QH" string into a new UfxRspQryHQSnapshot.
 * It reads the code, best bid and ask with their totals, high, low and the price limits. Messages
 * with fewer than 15 fields are ignored. The exchange type is taken from [15] when present,
 * otherwise from [1].
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using System;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 行情推送返回
    /// </summary>
    public class Push33102 : IApiRsp
    {
        private static char split = '\u0001';
        /// <summary>
        /// Stays null until a message with at least 15 fields arrives. An ignored message leaves
        /// the snapshot from the previous successful call in place.
        /// </summary>
        private UfxRspQryHQSnapshot quota = null;
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo
        {
            get;
            set;
        }
        /// <summary>
        /// 错误号
        /// </summary>
        public int ErrorNo
        {
            get;
            set;
        }
        /// <summary>
        /// 请求ID
        /// </summary>
        public int RequestID
        {
            get;
            set;
        }

        /// <summary>
        /// 行情信息
        /// </summary>
        public UfxRspQryHQSnapshot Quota
        {
            get
            {
                return quota;
            }
        }

        /// <summary>
        /// 解析函数
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            var rsp = unPacker.GetStr("QH", "").Split(split);
            // Indices up to 14 are read unconditionally, so anything shorter returns before a
            // snapshot is created. Split never yields null; an empty string gives one field and is
            // rejected here.
            if (rsp == null || rsp.Length < 15)
            {
                return;
            }
            /*
            [0]合约代码
            [1]交易所代码
            [2]最后修改时间（HHMMSS）
            [3]最后修改时间（毫秒）
            [4]永葳内码
            [5]申买价
            [6]申买量
            [7]申买总量
            [8]申卖价
            [9]申卖量
            [10]申卖总量
            [11]最高价
            [12]最低价
            [13]涨停板价
            [14]跌停板价
            */
            quota = new UfxRspQryHQSnapshot();
            quota.Code = rsp[0];
            /*******交易所类型字段*********/
            if (rsp.Length >= 16)
            {
                // A sixteenth field, when present, overrides [1] as the exchange type.
                quota.ExchangeType = rsp[15];
            }
            else
            {
                quota.ExchangeType = rsp[1];
            }

            double double_value;
            int int_value;
            char char_value;
            char.TryParse(rsp[4], out char_value);
            quota.WeaveType = char_value;
            double.TryParse(rsp[5], out double_value);
            quota.BuyPx = double_value;
            int.TryParse(rsp[6], out int_value);
            quota.BuyAmount = int_value;
            double.TryParse(rsp[7], out double_value);
            // Totals are parsed as double and truncated to long, so "3500.7" gives 3500.
            quota.TotalBidqty = (long)double_value;
            double.TryParse(rsp[8], out double_value);
            quota.SalePx = double_value;
            int.TryParse(rsp[9], out int_value);
            quota.SaleAmount = int_value;
            double.TryParse(rsp[10], out double_value);
            quota.TotalOfferqty = (long)double_value;
            double.TryParse(rsp[11], out double_value);
            quota.HighPx = double_value;
            double.TryParse(rsp[12], out double_value);
            quota.LowPx = double_value;
            double.TryParse(rsp[13], out double_value);
            quota.UpPx = double_value;
            double.TryParse(rsp[14], out double_value);
            quota.DownPx = double_value;
        }
    }
}
