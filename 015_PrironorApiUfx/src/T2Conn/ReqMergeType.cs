namespace Prironor.Api.Ufx.T2Conn
{
    /// <summary>
    /// 请求数据类型
    /// </summary>
    public enum ReqMergeType
    {
        /// <summary>
        /// 附加
        /// </summary>
        MergeAdd,

        /// <summary>
        /// 删除
        /// </summary>
        MergeDel
    }
}
