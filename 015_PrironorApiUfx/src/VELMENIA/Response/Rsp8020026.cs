using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// 查询交易所信息 (Rsp8020026)
    /// </summary>
    public class Rsp8020026 : IApiRsp
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 错误码
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 错误描述
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 交易所类型
        /// </summary>
        /// <remarks>string</remarks>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 品种代码类型
        /// </summary>
        /// <remarks>string</remarks>
        public string FutucodeType { get; set; }

        /// <summary>
        /// 启用标志
        /// </summary>
        /// <remarks>char</remarks>
        public char EnableFlag { get; set; }

        /// <summary>
        /// 特殊品种门禁
        /// </summary>
        /// <remarks>char</remarks>
        public char SpecialFutucodeFlag { get; set; }

        /// <summary>
        /// 币种
        /// </summary>
        /// <remarks>string</remarks>
        public string MoneyType { get; set; }

        /// <summary>
        /// 品种类型
        /// </summary>
        /// <remarks>char</remarks>
        public char FutuProductType { get; set; }

        /// <summary>
        /// 交易标志
        /// </summary>
        /// <remarks>char</remarks>
        public char EntradeFlag { get; set; }

        /// <summary>
        /// 交易所状态
        /// </summary>
        /// <remarks>char</remarks>
        public char ExchStatus { get; set; }

        /// <summary>
        /// 解析返回数据
        /// </summary>
        /// <param name="unPacker">解包器</param>
        /// <param name="t2">通讯对象</param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // String fields default to empty and flags to a space, except the status read below.
            ExchangeType = unPacker.GetStr("exchange_type", "");
            FutucodeType = unPacker.GetStr("futucode_type", "");
            EnableFlag = unPacker.GetChar("enable_flag", ' ');
            SpecialFutucodeFlag = unPacker.GetChar("special_futucode_flag", ' ');
            MoneyType = unPacker.GetStr("money_type", "");
            FutuProductType = unPacker.GetChar("futu_product_type", ' ');
            EntradeFlag = unPacker.GetChar("entrade_flag", ' ');
            // Only this flag defaults to '\0' rather than a space, so a missing status must be
            // checked against '\0'.
            ExchStatus = unPacker.GetChar("exch_status", '\0');
        }
    }
}
