using System;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// CfmmcKeyNo and CfmmcKey arrive together in one reply. CfmmcKeyNo reads 0 and CfmmcKey reads
    /// null until set.
    /// </summary>
    public class RspCFMMCTradingAccountKeyQry
    {
        /// <summary>
        ///请求编号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        ///错误号
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        ///错误信息
        /// </summary>
        public String ErrorInfo { get; set; }
        /// <summary>
        ///经纪公司代码
        /// </summary>
        public String CompanyId { get; set; }
        /// <summary>
        ///密钥编号
        /// </summary>
        public Int32 CfmmcKeyNo { get; set; }
        /// <summary>
        ///动态密钥
        /// </summary>
        public String CfmmcKey { get; set; }
    }
}
