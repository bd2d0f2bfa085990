/*
 * Builds the request for function 369801, which looks up menus by operator rights. Callers set the
 * public properties and then pass a packer to InitParams. InitParams declares twelve fields and
 * then adds twelve values in the same order. The password is never sent as the Password text: the
 * Pwd getter turns it into encoded bytes, and those bytes fill the raw password field. FunctionID
 * is fixed, and InitParams does not write RequestID into the packet.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// (369801)恒生,功能说明根据操作员权限取菜单
    /// </summary>
    public class Req369801 : IApiReq
    {
        /// <summary>
        /// 功能编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 操作分支机构
        /// </summary>
		public int OpBranchNo { get; set; }

        /// <summary>
        /// 委托方式
        /// </summary>
		public char OpEntrustWay { get; set; }

        /// <summary>
        /// 站点地址
        /// </summary>
        public string OpStation { get; set; }

        /// <summary>
        /// 分支机构
        /// </summary>
		public int BranchNo { get; set; }

        /// <summary>
        /// 操作员号
        /// </summary>
        public string OperatorNo { get; set; }

        /// <summary>
        /// 操作员密码
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 操作员密码类型
        /// </summary>
        public char PasswordType { get; set; }

        /// <summary>
        /// 操作员令牌
        /// </summary>
        public string UserToken { get; set; }

        /// <summary>
        /// 菜单名称（查询参数，可模糊查询)
        /// </summary>
        public string ModelName { get; set; }


        /// <summary>
        /// 权限类型(0: 限制组权限<行权限，或者办理业务所需的所有权限>；1: 功能组权限<列权限>；2: 不判断权限；其它值：限制组权限 + 功能组权限)
        /// </summary>
        public char PowerType { get; set; }

        /// <summary>
        /// En操作员号（网上交易重新获取权限时使用入参）
        /// </summary>
        public string EnOperatorNo { get; set; }

        /// <summary>
        /// 保留
        /// </summary>
        public string Remark { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                // Computed again on every read: Password goes through Tool.PwdString2Byte and then
                // Crypto.EncodeExCSharp. Nothing is cached, so a later change to Password changes
                // the next value of Pwd.
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }

        #region IApiReq 成员
        /// <summary>
        /// 功能编号
        /// </summary>
        public int FunctionID
        {
            // A constant, so every instance reports 369801 whatever RequestID holds.
            get { return 369801; }
        }

        /// <summary>
        /// 初始化参数
        /// </summary>
        /// <param name="packer">打包器</param>
        /// <param name="t2">t2</param>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // All field names are declared before any value is added. AddValue takes no name, so
            // each value is matched to a field only by its position.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Declared as raw bytes because its value comes from the encoded Pwd array, not from
            // the Password string.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // The query fields start here. model_name carries the menu-name filter, and power_type
            // selects the rights check by the codes listed on PowerType.
            packer.AddField("model_name", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("power_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("en_operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("remark", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // Values follow the field order above exactly. If a field is moved or inserted without
            // moving its value to the same position, every later value lands in the wrong field.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(OperatorNo);
            // Reading Pwd encodes Password at this moment, so Password must be set before
            // InitParams is called.
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);


            // Query values, in the same order as model_name, power_type, en_operator_no and remark
            // above.
            packer.AddValue(ModelName);
            packer.AddValue(PowerType);
            packer.AddValue(EnOperatorNo);
            packer.AddValue(Remark);
        }
        #endregion
    }
}
