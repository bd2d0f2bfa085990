/*
 * Builds request 6500000, which sends an order batch for a combination together with two nested
 * record sets, one of securities orders and one of futures orders. InitParams declares eleven
 * top-level fields, the last two raw, and then appends nine scalar values. Each nested set is
 * packed in its own packer borrowed from the t2 handler, and its finished buffer becomes the value
 * of the matching raw field. The securities set is packed before the futures set, matching their
 * declaration order.
 */
using System.Collections.Generic;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>  
    /// 组合委托下单 
    /// </summary>  
    public class Req6500000: IApiReq
    {
        public int RequestID { get; set; }
        //操作员信息model
        public int OpBranchNo { get; set; }
        public char OpEntrustWay { get; set; }
        public string OpStation { get; set; }
        public string OperatorNo { get; set; }
        public char PasswordType { get; set; }
        /// <summary>
        /// Recomputed from Password on each read, so the encoded bytes always reflect the current
        /// Password.
        /// </summary>
        public byte[] Pwd { get { return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password)); } }
        public string Password { get; set; }
        public string UserToken { get; set; }
        //发送信息

        public string BatchNo { get; set; }
        /// <summary>
        /// Sent under the field name ptcombi_no, not under a name matching the property.
        /// </summary>
        public string ComboNo { get; set; }
        public int FunctionID { get { return  6500000; } }
        /// <summary>
        /// Each element becomes one row of the securities nested pack, written in list order.
        /// </summary>
        public List<UfxSecuEntrustClob> SecuEntrustClobs { get; set; }
        /// <summary>
        /// Each element becomes one row of the futures nested pack, written in list order.
        /// </summary>
        public List<UfxFutuEntrustClob> FutuEntrustClobs { get; set; }

        /// <summary>
        /// Both lists start empty rather than null. With a handler, a fresh request therefore still
        /// packs two nested sets that carry field names and no rows.
        /// </summary>
        public Req6500000()
        {

            SecuEntrustClobs = new List<UfxSecuEntrustClob>();
            FutuEntrustClobs = new List<UfxFutuEntrustClob>();
        }

        /// <summary>
        /// All eleven top-level fields are declared before any value is added. The nine scalar
        /// values follow in declaration order, and the two raw nested buffers are appended last,
        /// only when t2 is given.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("batch_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("ptcombi_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // 务必保证packer添加字段的顺序与打包发送的顺序一致
            packer.AddField("ptcombentrust_secu_clob", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            //将clob视作成一个字段类型，则t2依然有与clob字段对应的字段名
            packer.AddField("ptcombentrust_futu_clob", T2PackerFieldType.TYPE_RAW, 16000000, 4);

            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(OperatorNo);
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);
            packer.AddValue(BatchNo);
            // From here the outer packer expects the securities buffer first and then the futures
            // buffer, matching the two raw fields declared last.
            packer.AddValue(ComboNo);

            // Both nested packs need a packer taken from the handler. When t2 is null, no value is
            // appended for either raw field.
            if (t2 != null)
            {
                //如果委托下单clob不为空，则先构造内部字段包
                if (SecuEntrustClobs != null)
                {
                    // This borrowed packer is handed back with ReleaseT2Packer once its buffer has
                    // been appended to the outer packer.
                    IT2Packer pSecuEntrustClob = t2.GetT2Packer(); //同ssm中的t2.packer()
                    // BeginPack starts a fresh buffer in the borrowed packer before any inner
                    // field is declared.
                    pSecuEntrustClob.BeginPack();
                    //必须先添加内部字段名
                    pSecuEntrustClob.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
                    pSecuEntrustClob.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                    pSecuEntrustClob.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                    pSecuEntrustClob.AddField("stock_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                    pSecuEntrustClob.AddField("entrust_bs", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
                    pSecuEntrustClob.AddField("entrust_amount", T2PackerFieldType.TYPE_INT, 16000000, 4);
                    pSecuEntrustClob.AddField("entrust_price", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
                    pSecuEntrustClob.AddField("entrust_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
                    pSecuEntrustClob.AddField("pt_entrust_prop", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                    pSecuEntrustClob.AddField("cashgroup_prop", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
                    pSecuEntrustClob.AddField("pt_entrust_reference", T2PackerFieldType.TYPE_STRING, 16000000, 4);

                    //然后添加内部字段值 
                    foreach (var item in SecuEntrustClobs)
                    {
                        // Each item adds eleven values in the order of the eleven inner AddField
                        // calls and so forms one row; two items give two rows of eleven values.
                        pSecuEntrustClob.AddValue(item.BranchNo);
                        pSecuEntrustClob.AddValue(item.TradeUnit);
                        pSecuEntrustClob.AddValue(item.ExchangeType);
                        // Code is written under stock_code, EntrustProp under pt_entrust_prop and
                        // EntrustReference under pt_entrust_reference.
                        pSecuEntrustClob.AddValue(item.Code);
                        pSecuEntrustClob.AddValue(item.EntrustBs);
                        pSecuEntrustClob.AddValue(item.EntrustAmount);
                        pSecuEntrustClob.AddValue(item.EntrustPrice);
                        pSecuEntrustClob.AddValue(item.EntrustType);
                        pSecuEntrustClob.AddValue(item.EntrustProp);
                        pSecuEntrustClob.AddValue(item.CashgroupProp);
                        pSecuEntrustClob.AddValue(item.EntrustReference);
                    }
                    // The nested buffer is closed before PackerBuffer is read, so the outer raw
                    // field receives the complete pack.
                    pSecuEntrustClob.EndPack();
                    packer.AddValue(pSecuEntrustClob.PackerBuffer);
                    // The inner packer is released only after its buffer has been added to the
                    // outer packer.
                    t2.ReleaseT2Packer(pSecuEntrustClob);
                }

                // These are the same steps as the securities pack, with nineteen inner fields per
                // row; the resulting buffer becomes the value for ptcombentrust_futu_clob.
                if (FutuEntrustClobs != null)
                {
                    IT2Packer pFutuEntrustClob = t2.GetT2Packer(); //同ssm中的t2.packer()
                    pFutuEntrustClob.BeginPack();
                    //必须先添加内部字段名
                    pFutuEntrustClob.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
                    pFutuEntrustClob.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                    pFutuEntrustClob.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                    pFutuEntrustClob.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                    pFutuEntrustClob.AddField("entrust_bs", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
                    pFutuEntrustClob.AddField("entrust_amount", T2PackerFieldType.TYPE_INT, 16000000, 4);
                    pFutuEntrustClob.AddField("futures_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
                    pFutuEntrustClob.AddField("hedge_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
                    pFutuEntrustClob.AddField("futu_entrust_price", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
                    pFutuEntrustClob.AddField("pt_entrust_prop", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                    pFutuEntrustClob.AddField("time_condition", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
                    pFutuEntrustClob.AddField("volume_condition", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
                    pFutuEntrustClob.AddField("fex_min_volume", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
                    pFutuEntrustClob.AddField("arbit_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                    pFutuEntrustClob.AddField("second_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
                    pFutuEntrustClob.AddField("weave_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
                    pFutuEntrustClob.AddField("spring_price", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
                    pFutuEntrustClob.AddField("valid_date", T2PackerFieldType.TYPE_INT, 16000000, 4);
                    pFutuEntrustClob.AddField("pt_entrust_reference", T2PackerFieldType.TYPE_STRING, 16000000, 4);

                    //然后添加内部字段值 
                    foreach (var item in FutuEntrustClobs)
                    {
                        // Nineteen values per item, in the same order as the inner AddField list,
                        // form one row.
                        pFutuEntrustClob.AddValue(item.BranchNo);
                        pFutuEntrustClob.AddValue(item.TradeUnit);
                        pFutuEntrustClob.AddValue(item.ExchangeType);
                        pFutuEntrustClob.AddValue(item.Code);
                        pFutuEntrustClob.AddValue(item.EntrustBs);
                        pFutuEntrustClob.AddValue(item.EntrustAmount);
                        pFutuEntrustClob.AddValue(item.FuturesDirection);
                        pFutuEntrustClob.AddValue(item.HedgeType);
                        // EntrustPrice is written under futu_entrust_price, and Code above under
                        // futu_code.
                        pFutuEntrustClob.AddValue(item.EntrustPrice);
                        pFutuEntrustClob.AddValue(item.EntrustProp);
                        pFutuEntrustClob.AddValue(item.TimeCondition);
                        pFutuEntrustClob.AddValue(item.VolumeCondition);
                        pFutuEntrustClob.AddValue(item.FexMinVolume);
                        pFutuEntrustClob.AddValue(item.ArbitCode);
                        pFutuEntrustClob.AddValue(item.SecondCode);
                        pFutuEntrustClob.AddValue(item.WeaveType);
                        pFutuEntrustClob.AddValue(item.SpringPrice);
                        pFutuEntrustClob.AddValue(item.ValidDate);
                        pFutuEntrustClob.AddValue(item.EntrustReference);
                    }
                    // The buffer is closed before it is appended, and the packer is returned only
                    // afterwards.
                    pFutuEntrustClob.EndPack();
                    packer.AddValue(pFutuEntrustClob.PackerBuffer);
                    t2.ReleaseT2Packer(pFutuEntrustClob);
                }

            }
        }
    }
}
