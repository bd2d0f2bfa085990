/*
 * Packs function 338418, an option fund freeze or unfreeze request, into an IT2Packer. InitParams
 * declares seven fields, including the direction as a char and the amount as a double, then
 * appends the seven values in matching order. The password field takes the encoded bytes that Pwd
 * derives from Password when it is read.
 */
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    /**
     * 期权资金冻结解冻
    */
    public class Req338418 : IApiReq
    {
        /**
         * 请求序号
        */
        public int RequestID { get; set; }

        /**
         * 操作委托方式
        */
        public char OpEntrustWay { get; set; }

        /**
         * 操作站点
        */
        public string OpStation { get; set; }

        /**
         * 资金账号
        */
        public string FundAccount { get; set; }

        /**
         * 密码
        */
        public string Password { get; set; }

        /**
         * 柜台接口调用凭证
        */
        public string UserToken { get; set; }

        /**
         * 资金账户金额方向
        */
        public char DrawerDirection { get; set; }

        /**
         * 发生金额
        */
        public double OccurBalance { get; set; }

        public byte[] Pwd
        {
            get
            {
                // The Password text becomes bytes through Tool.PwdString2Byte and is then encoded
                // by Crypto.EncodeExCSharp. The result is recomputed on each read.
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password));
            }
        }

        /**
         * 功能号
        */
        public int FunctionID {
            // This returns the constant 338418.
            get{ return 338418; }
        }

        /**
         * 初始化参数
        */
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("drawer_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // This field is TYPE_DOUBLE to match the double OccurBalance appended in the same
            // position.
            packer.AddField("occur_balance", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
            
            // Values are appended in field order; Pwd is the fourth value, filling the fourth
            // field, password.
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.FundAccount);
            packer.AddValue(this.Pwd);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.DrawerDirection);
            // OccurBalance goes in last, as the double for occur_balance.
            packer.AddValue(this.OccurBalance);
        }
    }
}
