namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 资金归集机构代码信息请求
    /// </summary>
    public class ReqFensMinloadsQry
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 归集类型
        /// </summary>
        public char ArType { get; set; }
    }
}
