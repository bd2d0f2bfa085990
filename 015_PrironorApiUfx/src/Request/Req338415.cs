/*
 * Packs function 338415, an OTC option account query, into an IT2Packer with four fields: entrust
 * method, station, fund account and account type. The fields are declared first and then filled in
 * the same order.
 */
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    /**
     * 场外期权账户查询
    */
    public class Req338415 : IApiReq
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
         * 账户类型
        */
        public char ArType { get; set; }

        /**
         * 功能号
        */
        public int FunctionID {
            // This class always reports function number 338415.
            get{ return 338415; }
        }

        /**
         * 初始化参数
        */
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // This layout has no password or token fields, and it begins with op_entrust_way
            // rather than an operating branch number.
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("ar_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            
            // Four values fill the four field positions, ending with the char ArType for the
            // TYPE_CHAR ar_type field.
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.FundAccount);
            packer.AddValue(this.ArType);
        }
    }
}
