/*
 * Builds the tradable-items query, function 330850, which carries account credentials as well as
 * the futures filters. The caller sets the plain properties, including Password as text.
 * InitParams declares fourteen fields on the packer and adds the values in the same order, taking
 * the password value from Pwd, which encodes Password on each read. The plain Password string
 * itself is never handed to the packer.
 */
using Prironor.Api;
using Prironor.Api.Ufx;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;
using System.Windows;
/// <summary>
/// title:   可买卖商品查询
/// </summary>
namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// Holds only settable properties plus the derived Pwd, and nothing is cached between calls.
    /// One instance can therefore be refilled and packed again.
    /// </summary>
    public class Req330850:IApiReq
    {
        #region IApiReq 成员

        /// <summary>
        /// 请求ID，异步接口主要依靠函数ID和请求ID来处理响应
        /// </summary>
        public int RequestID { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 分支机构代码
        /// </summary>
        public int OpBranchNo { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 委托方式
        /// </summary>
        public char OpEntrustWay { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 站点地址
        /// </summary>
        public string OpStation { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 交易分支机构
        /// </summary>
        public int BranchNo { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 客户号
        /// </summary>
        public string ClientId { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 资金账号
        /// </summary>
        public string FundAccount { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 密码
        /// </summary>
        public string Password { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 操作员令牌
        /// </summary>
        public string UserToken { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 交易所
        /// </summary>
        public string FutuExchType { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 合同品种代码
        /// </summary>
        public string FutuCode { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 品种类型
        /// </summary>
        public char FutuProductType { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 条件查询类别
        /// </summary>
        public string FutucodeType { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 请求查询次数
        /// </summary>
        public int RequestNum { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// Password
        /// </summary>
        public byte[] Pwd {
            // Recomputed on every access from the current Password: PwdString2Byte turns the text
            // into bytes and Crypto.EncodeExCSharp encodes them. Changing Password changes the
            // next value read here.
            get
            {
                return Crypto.EncodeExCSharp(Prironor.Api.Ufx.Extend.Tool.PwdString2Byte(Password));
            }
        }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// Constant 330850 for every instance.
        /// </summary>
        public int FunctionID
        {
            get { return 330850; }
        }

        #endregion

        #region IApiReq 成员

        /// <summary>
        /// All properties are read at the moment of the call, Pwd included, so Password and the
        /// other values must be set beforehand.
        /// </summary>
        public void InitParams(Comm.IT2Packer packer, Comm.IT2DataHandler t2 = null)
        {
            packer.AddField("op_branch_no", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("client_id", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("fund_account", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // The password field is declared as TYPE_RAW because the value added for it is the
            // byte array from Pwd, not a string.
            packer.AddField("password", Comm.T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("user_token", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_exch_type", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_code", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // futu_product_type is packed as a single char from FutuProductType; an unset property
            // sends '\0'.
            packer.AddField("futu_product_type", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("futucode_type", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("request_num", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("position_str", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Each AddValue pairs by position with the AddField list above, so the fourteen values
            // must stay in exactly that order.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(BranchNo);
            packer.AddValue(ClientId);
            packer.AddValue(FundAccount);
            // Pwd is read here, which runs the encoding once for this packing.
            packer.AddValue(Pwd);
            packer.AddValue(UserToken);
            packer.AddValue(FutuExchType);
            packer.AddValue(FutuCode);
            packer.AddValue(FutuProductType);
            packer.AddValue(FutucodeType);
            // RequestNum and PositionStr go out last, in the same order as their fields
            // request_num and position_str.
            packer.AddValue(RequestNum);
            packer.AddValue(PositionStr);
        }

        #endregion
    }
}
