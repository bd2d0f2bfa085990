/*
 * Packs function 338328, an option exercise instruction entrust request, into an IT2Packer. The
 * caller sets the properties and then calls InitParams, which declares sixteen fields and appends
 * sixteen values in the same positions. This layout starts with op_entrust_way and carries no
 * op_branch_no field. The Pwd property derives the raw password bytes from Password each time it
 * is read, and InitParams reads it once while filling the row.
 */
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
    /**
     * 期权行权指令委托
    */
    public class Req338328 : IApiReq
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
         * 客户所在分支机构代码
        */
        public int BranchNo { get; set; }

        /**
         * 客户代码
        */
        public string ClientId { get; set; }

        /**
         * 资金账号
        */
        public string FundAccount { get; set; }

        /**
         * 业务单元代码
        */
        public string TradeUnit { get; set; }

        /**
         * 客户密码
        */
        public string Password { get; set; }

        /**
         * 柜台接口调用凭证
        */
        public string UserToken { get; set; }

        /**
         * 期权帐号
        */
        public string FuturesAccount { get; set; }

        /**
         * 市场类别
        */
        public string FutuExchType { get; set; }

        /**
         * 合约代码
        */
        public string FutuCode { get; set; }

        /**
         * 套保类型
        */
        public char HedgeType { get; set; }

        /**
         * 行权人委托编号
        */
        public int ExerciseNo { get; set; }

        /**
         * 行权回报类型
        */
        public char ExecReportType { get; set; }

        /**
         * 排序方向
        */
        public char SortDirection { get; set; }

        /**
         * 请求行数
        */
        public int RequestNum { get; set; }

        /**
         * 定位串
        */
        public string PositionStr { get; set; }

        /// <summary>
        /// Pwd is a computed property with no backing field, so changing Password before InitParams
        /// runs changes the bytes that are sent.
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                // The plain text goes through Tool.PwdString2Byte to become bytes, then through
                // Crypto.EncodeExCSharp. The encoded array is what the packer receives.
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password));
            }
        }

        /**
         * 功能号
        */
        public int FunctionID {
            // This class always reports function number 338328.
            get{ return 338328; }
        }

        /**
         * 初始化参数
        */
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // The first declared field is op_entrust_way, so the first AddValue call supplies
            // OpEntrustWay. There is no operating branch number in this layout.
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("client_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // TYPE_RAW carries the encoded Pwd bytes, not the Password string.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futures_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_exch_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // The fields hedge_type, exercise_no, exec_report_type and sort_direction are declared
            // as char, int, char and char. Each type matches the C# type of the property appended
            // in the same position below.
            packer.AddField("hedge_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("exercise_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("exec_report_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("sort_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            
            // Sixteen values follow the sixteen fields in order. Adding, removing or reordering a
            // line here without the same change above would shift every later value.
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.ClientId);
            packer.AddValue(this.FundAccount);
            // This is the sixth value, paired with the sixth field, password, and reading Pwd here
            // triggers the encoding.
            packer.AddValue(this.Pwd);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.FuturesAccount);
            packer.AddValue(this.FutuExchType);
            packer.AddValue(this.FutuCode);
            packer.AddValue(this.HedgeType);
            // ExerciseNo is an int, which matches the TYPE_INT exercise_no field.
            packer.AddValue(this.ExerciseNo);
            packer.AddValue(this.ExecReportType);
            packer.AddValue(this.SortDirection);
            packer.AddValue(this.RequestNum);
            packer.AddValue(this.PositionStr);
        }
    }
}
