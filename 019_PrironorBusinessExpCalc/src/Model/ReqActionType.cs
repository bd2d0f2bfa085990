namespace Prironor.Business.ExpCalc.Model
{
    /// <summary>
    /// 动作类型
    /// </summary>
    public enum ReqActionType
    {
        /// <summary>
        /// 创建
        /// </summary>
        Create = 48,
        /// <summary>
        /// 删除
        /// </summary>
        Delete = 49,
        /// <summary>
        /// 修改
        /// </summary>
        Modify = 50
    }
}
