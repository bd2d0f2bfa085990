using Prironor.DataModel.BusinessFrame;
namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 原请求：RspCombiTempAdd
    /// </summary>
    public class RspCombiTempAdd
    {
        ///// <summary>
        ///// 请求编号
        ///// </summary>
        public int RequestID
        {
            // Adding a template returns only the result and ModelCode, the same field that
            // RspCombiTempMod and RspCombiTempStockQry carry.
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

        /// <summary>
        /// 模型代码
        /// </summary>
        public string ModelCode { get; set; }
    }
}
