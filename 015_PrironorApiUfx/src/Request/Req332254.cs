/*
 * Packs the request for function 332254, a query of the trading accounts held under one fund
 * account. InitParams declares seven fields on the packer, from op_branch_no to user_token, and
 * then appends seven values, one per field. The password field is declared raw and filled from
 * Pwd, which encodes Password whenever it is read.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 查询资金账户下的多个交易账户
    /// </summary>
    public class Req332254 : IApiReq
    {
        #region  ========请求UFX的请求及返回值=========

        /// <summary>
        /// Derived on each read from Password through Tool.PwdString2Byte and
        /// Crypto.EncodeExCSharp; it has no setter, so set Password to change what is packed.
        /// </summary>
        public byte[] Pwd { get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password)); } }

        /// <summary>
        /// 请求序号
        /// </summary>
        public int RequestID { get; set; }  

        public int OpBranchNo { get; set; }                  // 发起方操作方的机构代码
        public char OpEntrustWay { get; set; }               // 0-柜台 1-网上交易 2-自助终端 3-手机交易 5-集中交易终端 6-大宗交易 9-其它
        public string OpStation { get; set; }                // 操作节点
        public string OperatorNo { get; set; }               // 操作员
        public string Password { get; set; }                 // 交易密码
        public string UserToken { get; set; }                // 为了简化起见，调此接口前要先登录。JAVA/VB调用传NULL。
        /// <summary>
        /// An int, so an unset branch is packed as 0.
        /// </summary>
        public int BranchNo { get; set; }                    // 客户所在机构代码
        public string PtinvestAccount { get; set; }          // 普通投资者账户
        public string TradeUnit { get; set; }                // 投资单元代码--投资单元代码
        public string MoneyType { get; set; }                // 币种
        public string PositionStr { get; set; }              // 定位串
        public int RequestNum { get; set; }                  // 请求行数

        #endregion

        #region 获取功能号及打包
        /// <summary>
        /// 功能号
        /// </summary>
        public int FunctionID { get { return 332254; } }

        /// <summary>
        /// 初始化
        /// 
        /// 在调用 RequestObj(ReqObj reqObj)方法时将调用该方法进行请求打包
        /// </summary>
        /// <param name="packer"></param>
        /// <param name="t2"></param>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // The assertion is evaluated only when MyAssert.Debug is true; otherwise a null packer
            // throws a NullReferenceException at the first AddField.
            if (MyAssert.Debug)
                MyAssert.Assert(packer != null, ExceptMsg.XmlPackerError);

            /* 请求参数 START */

            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT,
                (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR,
                (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING,
                (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT,
                (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING,
                (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            // Raw because the value added for it is the byte array from Pwd.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW,
                (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            // user_token is the seventh and last field declared; the value list below has seven
            // entries.
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING,
                (int)T2PackerFieldDataDefine.FIELD_MAX_PRECISION,
                (int)T2PackerFieldDataDefine.FIELD_PRECISION_DEFAULT);

            // Values are appended only after every field has been declared, one value per field.
            packer.AddValue(this.OpBranchNo);       // 发起方操作方的机构代码
            packer.AddValue(this.OpEntrustWay);     // 0-柜台 1-网上交易 2-自助终端 3-手机交易 5-集中交易终端 6-大宗交易 9-其它
            packer.AddValue(this.OpStation);        // 操作节点
            packer.AddValue(this.BranchNo);         // 资金客户所在机构代码
            packer.AddValue(this.TradeUnit);        // 投资单元代码
            // Pwd is evaluated here, so the encoded bytes reflect Password at packing time.
            packer.AddValue(this.Pwd);               // 交易密码
            packer.AddValue(this.UserToken);        // 为了简化起见，调此接口前要先登录。JAVA/VB调用传NULL
            /* 请求参数 END */
        }

        #endregion
    }
}
