namespace SELLAFEN
{
    /// <summary>
    /// 用来更新一个查询响应结果
    /// </summary>
    public interface IUpdateResponse
    {
        /// <summary>
        /// 更新一个响应
        /// </summary>
        void UpdateResponse(QueryResponse response);
    }
}
