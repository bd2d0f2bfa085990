using Prironor.DataModel.BusinessFrame;
namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 交易所状态实体
    /// </summary>
    public class RspExchangeStatus
    {
        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeType
        {
            // Unlike the other replies this has no RequestID, ErrorNo or ErrorInfo, so a status
            // row carries no per-request outcome.
            get;
            set;
        }
        /// <summary>
        /// 交易状况
        /// </summary>
        public char ExchStatus
        {
            get;
            set;
        }
        /// <summary>
        /// 交易权限
        /// </summary>
        public char EnTradeFlag
        {
            get;
            set;
        }
        
        /// <summary>
        /// 产品类型
        /// </summary>
        public char ProductType
        {
            get;
            set;
        }

        /// <summary>
        /// 证券代码
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        /// 证券类别
        /// </summary>
        public string CodeType { get; set; }


    }
}
