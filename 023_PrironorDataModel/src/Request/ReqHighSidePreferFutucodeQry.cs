namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 获取偏好合约请求
    /// </summary>
    public class ReqHighSidePreferFutucodeQry
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 请求笔数
        /// </summary>
        public int RequestNum { get; set; }

        /// <summary>
        /// 定位串（上一个记录时上一条记录返回的PositionStr)
        /// </summary>
        public string PositionStr { get; set; }
    }
}
