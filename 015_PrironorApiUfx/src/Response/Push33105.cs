/*
 * Decodes a pushed exchange-status message from a U+0001-separated "QH" string into the exchange,
 * status and trade flags and, when complete, the contract fields. With seven or more fields, every
 * property is filled. With three to six fields, only the first three are read and the remaining
 * flags are set to "-". With fewer fields, nothing is set and an error is logged.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Log;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 行情推送返回
    /// </summary>
    public class Push33105 : IApiRsp
    {
        /// <summary>
        /// 交易所类型
        /// </summary>
        public string FutuExchType { get; set; }
        /// <summary>
        /// 交易所状态
        /// </summary>
        public char ExchStatus { get; set; }
        /// <summary>
        /// 交易标识
        /// </summary>
        public char EnTradeFlag { get; set; }
        /// <summary>
        /// 合约类型
        /// </summary>
        public char FutuProductType { get; set; }
        /// <summary>
        /// 合约代码
        /// </summary>
        public string FutuCode { get; set; }
        /// <summary>
        /// 合约代码类型
        /// </summary>
        public string FutuCodeType { get; set; }
        /// <summary>
        /// 是否可报标识
        /// </summary>
        public char ReportFlag { get; set; }
        /// <summary>
        /// 错误消息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 错误号
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 请求ID
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 解析函数
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            var rsp = unPacker.GetStr("QH", "").Split('\u0001');
            // Indices 0 to 6 are read, so more than six fields are required for the full layout.
            if (rsp != null && rsp.Length > 6)
            {
                FutuExchType = rsp[0];
                char _char;
                char.TryParse(rsp[1], out _char);
                ExchStatus = _char;
                char.TryParse(rsp[2], out _char);
                EnTradeFlag = _char;
                char.TryParse(rsp[3], out _char);
                FutuProductType = _char;
                FutuCode = rsp[4];
                char.TryParse(rsp[5], out _char);
                // FutuCodeType keeps the whole text of [5], so a multi-character code type is kept
                // as is.
                FutuCodeType = rsp[5];
                char.TryParse(rsp[6], out _char);
                ReportFlag = _char;


            }
            else if (rsp != null && rsp.Length > 2)
            {
                //兼容特殊字符的时候，后面的全部是空内容
                FutuExchType = rsp[0];
                char _char;
                char.TryParse(rsp[1], out _char);
                ExchStatus = _char;
                char.TryParse(rsp[2], out _char);
                EnTradeFlag = _char;
                // The placeholder "-" marks the flags that the short message does not carry.
                // FutuCode is not assigned in this branch.
                FutuProductType = '-';
                FutuCodeType = "-";
                ReportFlag = '-';
            }
            else
            {
                // An empty "QH" still splits into one field and ends up here.
                NLogger.LogBusiError("UFX Interface Exchange State Push Format Error", "");
            }
        }
    }
}
