namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 综合签约账户查询请求
    /// </summary>
    public class ReqClientInfoQry
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 查询方式
        /// 0-按产品查询；1-按期货账户查询
        /// </summary>
        public char QueryMode { get; set; }
    }
}
