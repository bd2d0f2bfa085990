using Prironor.DataModel.BusinessFrame;
namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 原请求刷新：RspCombiTempStockDel
    /// </summary>
    public class RspCombiTempStockDel
    {
        ///// <summary>
        ///// 请求编号
        ///// </summary>
        public int RequestID
        {
            // Like the add and modify replies for template stocks, this carries only the request
            // number and the result.
            get;
            set;
        }
        /// <summary>
        /// 0表示成功，错误号
        /// </summary>
        public int ErrorNo
        {
            get;
            set;
        }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo
        {
            get;
            set;
        }

    }
}
