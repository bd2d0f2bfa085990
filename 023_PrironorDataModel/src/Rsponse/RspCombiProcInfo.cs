using Prironor.DataModel.BusinessFrame;
namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 原请求：RspCombiProcInfo
    /// </summary>
    public class RspCombiProcInfo
    {
        ///// <summary>
        ///// 请求编号
        ///// </summary>
        public int RequestID
        {
            // Plain data with no change notifications; values stay as set until a caller changes
            // them.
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
        /// 证券营业部
        /// </summary>
        public int BranchNo { get; set; }
        /// <summary>
        /// 组合代码
        /// </summary>
        public string CombiNo
        {
            // Each row pairs combination fields (CombiNo, CombiName) with product fields
            // (ProdAccount, ProductName), plus the branch, an int EstablishDate and a free-text
            // Remark.
            get;
            set;
        }
        /// <summary>
        /// 组合名称
        /// </summary>
        public string CombiName
        {
            get;
            set;
        }
        /// <summary>
        /// 产品账号
        /// </summary>
        public string ProdAccount 
        {
            get;
            set;
        }
        /// <summary>
        /// 产品名称
        /// </summary>
        public string ProductName
        {
            get;
            set;
        }
        /// <summary>
        /// 成立日期
        /// </summary>
        public int EstablishDate { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }
    }
}
