using IUV.Core;
using IUV.Core.Io;

namespace SELLAFEN
{
    /// <summary>
    /// 合约类型查询响应
    /// 
    /// 返回当前支持交易的合约类型
    /// </summary>
    public class ContractTypeQueryResponse
    {
        /// <summary>
        /// 合约类型
        /// P：商品期货 I：股票指数期货 F:金融期货
        /// </summary>
        public string ContractType { get; set; }
        /// <summary>
        /// 合约类型名称
        /// </summary>
        public string ContractTypeName { get; set; }
    }
}
