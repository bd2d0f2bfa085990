/*
 * Reports only success or failure for RspCombiTempStockAdd: a request number, an error number and
 * its message, with no further result fields.
 */
using Prironor.DataModel.BusinessFrame;
namespace Prironor.DataModel.Rsponse
{
    public class RspCombiTempStockAdd
    {
        ///// <summary>
        ///// 请求编号
        ///// </summary>
        public int RequestID
        {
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
