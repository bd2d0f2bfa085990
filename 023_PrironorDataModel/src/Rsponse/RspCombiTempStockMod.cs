using Prironor.DataModel.BusinessFrame;
namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 刷新请求：RspCombiTempStockMod
    /// </summary>
    public class RspCombiTempStockMod
    {
        ///// <summary>
        ///// 请求编号
        ///// </summary>
        public int RequestID
        {
            // Modifying a template stock returns no changed values, so callers that need them must
            // keep their own copy or query again.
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
