/*
 * Packs only the four operator fields for function 338308, with no account, password or token.
 * InitParams declares op_branch_no, op_entrust_way, op_station and branch_no, and then adds the
 * matching property values in that order.
 */
namespace Prironor.Api.Ufx.Request
{
    using Prironor.Api.Ufx.Comm;
    using Prironor.Api.Ufx.Extend;
    using Prironor.Api.Ufx.Impl;
    using Prironor.Api.Ufx.T2Conn;

    public class Req338308 : IApiReq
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

        public int BranchNo
        {
            get;
            set;
        }

        public int FunctionID
        {
            get 
            { 
                // Fixed code 338308, read-only.
                return 338308;
            }
        }

        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);

            // Values are placed by position, so this order must match the four declarations above.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
        }
    }
}
