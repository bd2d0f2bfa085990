/*
 * Builds the basket cancel request for function 6111005, writing operator identity, the encoded
 * password and a nested list of cancel entries into a T2 packer. InitParams declares nine fields
 * and appends eight plain values in the same order. It then packs EntrustClob row by row into a
 * second packer borrowed from t2 and appends that buffer as the ninth, raw value. Values are
 * matched to fields by position, so the two sequences must stay aligned.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;
using System.Collections.Generic;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 篮子撤单(6111005)
    /// </summary>
    public class Req6111005 : IApiReq
    {
        public int RequestID { get; set; }
        public int OpBranchNo { get; set; }
        public char OpEntrustWay { get; set; }
        public string OpStation { get; set; }
        public int BranchNo { get; set; }
        public string OperatorNo { get; set; }
        public string Password { get; set; }
        public char PasswordType { get; set; }
        public string UserToken { get; set; }
        /// <summary>
        /// 撤单参数
        /// </summary>
        public List<UfxEntrustParam> EntrustClob { get; set; }= new List<UfxEntrustParam>();
        /// <summary>
        /// Recomputed from Password on every read through Tool.PwdString2Byte and
        /// Crypto.EncodeExCSharp; the resulting bytes, not the text, fill the raw password field.
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password));
            }
        }
        public int FunctionID
        {
            get { return 6111005; }
        }

        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // Any field added here needs its value inserted at the same index below, or every
            // later value shifts into the wrong column.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("ptwithdraw_in_clob", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.OperatorNo);
            packer.AddValue(this.Pwd);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.UserToken);

            // EntrustClob starts as an empty list, so whenever a handler is present the nested
            // pack is still begun, given its six columns and ended, even if no entries were added.
            // It is skipped only when t2 is null or the list was replaced with null.
            if ((t2 != null) && (this.EntrustClob != null))
            {
                IT2Packer temp2 = t2.GetT2Packer();
                temp2.BeginPack();
                temp2.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                temp2.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                temp2.AddField("pt_entrust_reference", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                temp2.AddField("entrust_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
                temp2.AddField("prop_audit_operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                temp2.AddField("prop_audit_op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
              
                // Each entry contributes six values in column order. For example, three entries
                // give eighteen values, and each entry carries its own trade unit and exchange
                // type.
                foreach (UfxEntrustParam r in this.EntrustClob)
                {
                    temp2.AddValue(r.TradeUnit);
                    temp2.AddValue(r.ExchangeType);
                    temp2.AddValue(r.EntrustReference);
                    temp2.AddValue(r.EntrustNo);
                    temp2.AddValue(r.PropAuditOperatorNo);
                    temp2.AddValue(r.PropAuditOpStation);
                }

                temp2.EndPack();
                // The nested buffer becomes the ptwithdraw_in_clob value, and the borrowed packer
                // goes back to t2 only after its buffer has been read.
                packer.AddValue(temp2.PackerBuffer);
                t2.ReleaseT2Packer(temp2);
            }
        }
    }
}
