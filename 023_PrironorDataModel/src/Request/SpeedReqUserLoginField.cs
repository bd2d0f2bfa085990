using System.Runtime.Serialization;
using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 极速版认证委托请求
    /// </summary>
    [DataContract]
    public class SpeedReqUserLoginField : IRequest
    {
        /// <summary>
        /// 股东代码或客户代码
        /// </summary>
        [DataMember]
        public string AccountID { get; set; }

        /// <summary>
        /// IPAddress goes alongside MacAddress in the login request.
        /// </summary>
        [DataMember]
        public string IPAddress { get; set; }

        /// <summary>
        /// MAC地址
        /// </summary>
        [DataMember]
        public string MacAddress { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        [DataMember]
        public string Password { get; set; }

        /// <summary>
        /// 终端信息
        /// </summary>
        [DataMember]
        public string UserApplicationInfo { get; set; }

        /// <summary>
        /// 终端类型--1-Native 2-Web
        /// </summary>
        [DataMember]
        public char UserApplicationType { get; set; }

        /// <summary>
        /// 请求编号
        /// </summary>
        [DataMember]
        public int RequestID { get; set; }
    }
}
