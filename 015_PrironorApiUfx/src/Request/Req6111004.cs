/*
 * Builds the basket order request for function 6111004. Callers fill the properties, then
 * InitParams writes them into a T2 packer as one row. The packer first receives fifteen field
 * declarations and then the values in the same sequence, so each value lands in the column
 * declared at the same position. The basket legs in EntrustClob go into a second packer borrowed
 * from t2, and that nested buffer becomes the value of the last, raw field. RequestID and
 * FunctionID are not written by InitParams.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;
using System.Collections.Generic;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// 篮子委托(6111004)
    /// </summary>
    public class Req6111004 : IApiReq
    {
        public int RequestID { get; set; }
        public int OpBranchNo { get; set; }
        /// <summary>
        /// Sent as p_op_branch_no. That field is declared fourteenth, so this value is appended
        /// fourteenth, after EntrustType, even though the property sits near the top.
        /// </summary>
        public int PopBranchNo { get; set; }
        public char OpEntrustWay { get; set; }
        public string OpStation { get; set; }
        public string PtinvestAccount { get; set; }
        public int BranchNo { get; set; }
        public string TradeUnit { get; set; }
        public string OperatorNo { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Recomputed from Password on every read. The text is turned into bytes by
        /// Tool.PwdString2Byte and then passed through Crypto.EncodeExCSharp, and the result fills
        /// the raw password field; Password itself is never packed.
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password));
            }
        }
        public char PasswordType { get; set; }
        public string UserToken { get; set; }
        public char OrganProp { get; set; }
        public int DirectNo { get; set; }
        public char EntrustType { get; set; }
        public List<UfxBasketParam> EntrustClob { get; set; }
        public int FunctionID
        {
            get { return 6111004;}
        }

        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // The order of these declarations fixes the column order. Every AddValue call below
            // must follow the same sequence, because values are matched to fields by position, not
            // by name.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("ptinvest_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("organ_prop", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("direct_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("entrust_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("p_op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("ptenttrust_in_clob", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            // Int properties left unset go out as 0 and char properties as '\0', since these are
            // the value-type defaults.
            packer.AddValue(this.OpBranchNo);
            packer.AddValue(this.OpEntrustWay);
            packer.AddValue(this.OpStation);
            packer.AddValue(this.PtinvestAccount);
            packer.AddValue(this.BranchNo);
            packer.AddValue(this.TradeUnit);
            packer.AddValue(this.OperatorNo);
            packer.AddValue(this.Pwd);
            packer.AddValue(this.PasswordType);
            packer.AddValue(this.UserToken);
            packer.AddValue(this.OrganProp);
            packer.AddValue(this.DirectNo);
            packer.AddValue(this.EntrustType);
            packer.AddValue(this.PopBranchNo);

            // The basket value is appended only when both a data handler and a leg list are
            // supplied. Otherwise the values stop after PopBranchNo, one short of the fifteen
            // declared fields.
            if ((t2 != null) && (this.EntrustClob != null))
            {
                // The nested packer is taken from t2 and handed back to it at the end, so the same
                // handler both supplies and receives it.
                IT2Packer temp2 = t2.GetT2Packer();
                temp2.BeginPack();
                temp2.AddField("stock_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                temp2.AddField("entrust_amount", T2PackerFieldType.TYPE_INT, 16000000, 4);
                temp2.AddField("entrust_price", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
                temp2.AddField("entrust_bs", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
                temp2.AddField("pt_entrust_prop", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                temp2.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                temp2.AddField("pt_entrust_reference", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                
                // Each leg adds one row of seven values in the column order above. For example,
                // two legs give fourteen values, and an empty list adds none between BeginPack and
                // EndPack.
                foreach (UfxBasketParam r in this.EntrustClob)
                {
                    temp2.AddValue(r.StockCode);
                    temp2.AddValue(r.EntrustAmount);
                    temp2.AddValue(r.EntrustPrice);
                    temp2.AddValue(r.EntrustBs);
                    temp2.AddValue(r.EntrustProp);
                    temp2.AddValue(r.ExchangeType);
                    temp2.AddValue(r.EntrustReference);
                }

                temp2.EndPack();
                // The finished nested buffer is appended as the raw value of ptenttrust_in_clob,
                // and only after that is the borrowed packer released.
                packer.AddValue(temp2.PackerBuffer);
                t2.ReleaseT2Packer(temp2);
            }
        }
    }
}
