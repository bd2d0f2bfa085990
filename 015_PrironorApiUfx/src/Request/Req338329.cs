/*
 * Packs function 338329, an option stock strategy query, into an IT2Packer. It carries no client,
 * account or password fields. InitParams declares seven fields for the operator details, market
 * type, arbitrage code, request row count and position string, then appends the seven property
 * values in the same order.
 */
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    /**
     * 期权库存策略查询
    */
    public class Req338329 : IApiReq
    {
        /**
         * 请求序号
        */
        public int RequestID { get; set; }

        /**
         * 操作分支机构
        */
        public int OpBranchNo { get; set; }

        /**
         * 操作委托方式
        */
        public char OpEntrustWay { get; set; }

        /**
         * 操作站点
        */
        public string OpStation { get; set; }

        /**
         * 市场类别
        */
        public string FutuExchType { get; set; }

        /**
         * 套利代码
        */
        public string ArbitCode { get; set; }

        /**
         * 请求行数
        */
        public int RequestNum { get; set; }

        /**
         * 定位串
        */
        public string PositionStr { get; set; }

        /**
         * 功能号
        */
        public int FunctionID {
            // This number is fixed at 338329, matching the class name.
            get{ return 338329; }
        }

        /**
         * 初始化参数
        */
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // The field order here decides which field each AddValue call below fills: the nth
            // value belongs to the nth field.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_exch_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("arbit_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            
            // No password is encoded in this request, so every value is taken straight from a
            // property.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.FutuExchType);
            packer.AddValue(this.ArbitCode);
            // RequestNum and PositionStr are the last two values, matching request_num and
            // position_str.
            packer.AddValue(this.RequestNum);
            packer.AddValue(this.PositionStr);
        }
    }
}
