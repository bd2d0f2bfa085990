using Prironor.DataModel.BusinessFrame;
namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// Template header row only: code, name, EnOperatorNo, PowerType and remark. It holds no stock
    /// list; stock-level fields appear in RspCombiTempStockQry.
    /// </summary>
    public class RspCombiTempQry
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

        /// <summary>
        /// 操作员代码
        /// </summary>
        public string EnOperatorNo { get; set; }
        /// <summary>
        /// 模型代码
        /// </summary>
        public string ModelCode { get; set; }
        /// <summary>
        /// 模型名称
        /// </summary>
        public string ModelName { get; set; }
        /// <summary>
        /// 权限类型
        /// </summary>
        public char PowerType { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }
    }
}
