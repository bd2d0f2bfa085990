namespace Prironor.Api.Ufx.Request.Cmd
{ /// <summary>
    /// 接口功能号：338510
    /// 功能简述：合作伙伴连接认证
    /// </summary>
    public class Req338510 : T2Conn.IApiReq
    {
        /// <summary>
        /// dst_no
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// op_station
        /// 操作站点
        /// </summary>
        public string OpStation { get; set; }
        /// <summary>
        /// user_id
        /// 登录账号
        /// </summary>
        public string UserID { get; set; }
        /// <summary>
        /// password
        /// </summary>
        public string Password { get; set; }


        /// <summary>
        /// Fields are declared first and values are then added in the same order; the two lists
        /// must stay aligned one to one.
        /// </summary>
        public void InitParams(Comm.IT2Packer packer, Comm.IT2DataHandler t2 = null)
        {
            // Only the user id and the password are sent; OpStation and RequestID are not packed
            // here.
            packer.AddField(nameof(UserID), Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(nameof(Password), Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddValue(UserID);
            packer.AddValue(Password);
        }

        /// <summary>
        /// 功能号
        /// </summary>
        public int FunctionID { get { return 338510; } }


    }
}
