namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 查询指令
    /// </summary>
    public class ReqQryInstruct
    {
        /// <summary>
        /// RequestNum of 0 returns everything; per the comment below, values at or under zero or
        /// above 3000 fall back to 3000 rows.
        /// </summary>
        public ReqQryInstruct() { }
        /// <summary>
        /// 请求Id
        /// </summary>
        public int RequestID { get; set; }

        #region 查询条件
        /// <summary>
        /// 委托编号
        /// </summary>
        public string InstructNo { get; set; }

        /// <summary>
        /// 委托状态
        /// </summary>
        public char InstructStatus { get; set; }
        #endregion
        #region 查询返回数量
        /// <summary>
        /// 查询返回数量，值为0的时候返回全部，大于0 返回查询条数,请求数量小于等于0和大于了3000，则默认按照3000条返回
        /// </summary>
        public int RequestNum { get; set; }
        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }
        #endregion
    }
}
