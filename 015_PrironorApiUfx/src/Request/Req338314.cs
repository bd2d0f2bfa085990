/*
 * Packs four fields for function 338314: op_branch_no, op_entrust_way, op_station and
 * futu_exch_type. The field list and order are the same as in Req338313; only FunctionID differs.
 */
namespace Prironor.Api.Ufx.Request
{
    using Prironor.Api.Ufx.Comm;
    using Prironor.Api.Ufx.Extend;
    using Prironor.Api.Ufx.Impl;
    using Prironor.Api.Ufx.T2Conn;

    public class Req338314 : IApiReq
    {
        public int RequestID
        {
            get;
            set;
        }

        public int OpBranchNo
        {
            get;
            set;
        }

        public char OpEntrustWay
        {
            get;
            set;
        }

        public string OpStation
        {
            get;
            set;
        }

        public string FutuExchType
        {
            get;
            set;
        }

        public int FunctionID
        {
            get 
            { 
                // Fixed code 338314, read-only.
                return 338314;
            }
        }

        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_exch_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // The values are added in declaration order, because the packer matches them to fields
            // by position.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.FutuExchType);
        }
    }
}
