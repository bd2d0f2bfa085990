namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 国密证书查询返回
    /// </summary>
    public class RspGmCertQry
    {
        /// <summary>
        /// 返回码
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 返回信息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 证书编号
        /// </summary>
        public string CertID { get; set; }
        /// <summary>
        /// 操作员代码
        /// </summary>
        public string OperatorID { get; set; }
        /// <summary>
        /// 设备编号
        /// </summary>
        public string DeviceID { get; set; }
        /// <summary>
        /// 证书信息
        /// </summary>
        public string CertInfo { get; set; }
        /// <summary>
        /// 证书口令
        /// </summary>
        public string SksPin { get; set; }
        /// <summary>
        /// 是否当前证书
        /// </summary>
        public int IsCurrent { get; set; }
    }
}
