namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 资金提取请求
    /// </summary>
    public class ReqFundDrawer
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 提取方向
        /// 0 : 转入交易 1 : 转出交易
        /// </summary>
        public char DrawerDirection { get; set; }

        /// <summary>
        /// 发生额
        /// </summary>
        public double OccurBalance { get; set; }
    }
}
