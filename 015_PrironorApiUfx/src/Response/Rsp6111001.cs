/*
 * Holds one reply record with error fields and quantity limits, filled by Parser from an
 * IT2UnPacker. Parser assigns every property except RequestID. It reads five fields as integers
 * and two as strings, one unpacker call per property.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp6111001 : IApiRsp
    {
        public Rsp6111001()
        {
        }

        /// <summary>
        /// Parser does not assign RequestID.
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        ///错误代码
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 可用数量
        /// </summary>
        public int EnableAmount { get; set; }
        /// <summary>
        /// 交易单位
        /// </summary>
        public int StoreUnit { get; set; }
        /// <summary>
        /// 最大买入
        /// </summary>
        public int HighAmount { get; set; }
        /// <summary>
        /// 剩余可买
        /// </summary>
        public int EnableBuyAmount { get; set; }
        /// <summary>
        /// TradeUnit is a string, unlike the integer quantity properties above it.
        /// </summary>
        public string TradeUnit { get; set; }

        #region IApiRsp 成员

        /// <summary>
        /// Values are stored as received. Parser does not check that EnableBuyAmount stays within
        /// HighAmount.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ErrorNo = unPacker.GetInt("error_no");
            ErrorInfo = unPacker.GetStr("error_info");
            EnableAmount = unPacker.GetInt("enable_amount");
            StoreUnit = unPacker.GetInt("store_unit");
            HighAmount = unPacker.GetInt("high_amount");
            EnableBuyAmount = unPacker.GetInt("enable_buy_amount");
            TradeUnit = unPacker.GetStr("trade_Unit");
        }

        #endregion
    }
}
