/*
 * Holds one pushed execution-plan message and, when a T2 data handler is supplied, the product
 * detail rows packed inside it. Parser first reads the header fields from unPacker. It then takes
 * the raw bytes of pttaskdetail_clob, opens them as a second unpacker through t2 and turns each
 * record into a UfxClob in clobs. Finally it passes that inner unpacker back to t2 with
 * ReleaseT2UnPacker.
 */
using System.Collections.Generic;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    public class Push40012:IApiRsp
    {
        /// <summary>
        /// 主题名
        /// </summary>
        public string TopicName { get; set; }
        /// <summary>
        /// 推送类型
        /// </summary>
        public int IssueType { get; set; }
        /// <summary>
        /// 操作员
        /// </summary>
        public string OperatorNo { get; set; }
        /// <summary>
        /// 执行批号
        /// </summary>
        public int BatchNo { get; set; }
        /// <summary>
        /// 产品代码
        /// </summary>
        public string CombiNo { get; set; }
        /// <summary>
        /// 执行计划关联产品明细记录集
        /// </summary>
        public List<UfxClob> clobs = new List<UfxClob>();

        /// <summary>
        /// 错误代码
        /// </summary>
        public int ErrorNo { get;  set; }
        /// <summary>
        /// 错误消息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 客户端请求号
        /// </summary>
        public int RequestID { get; set; }



        /// <summary>
        /// 解析报文
        /// </summary>
        /// <param name="unPacker"></param>
        /// <param name="t2"></param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            TopicName = unPacker.GetStr("topic_name", "");
            IssueType = unPacker.GetInt("issue_type", 0);
            OperatorNo = unPacker.GetStr("operator_no", "");
            BatchNo = unPacker.GetInt("batch_no", 0);
            CombiNo = unPacker.GetStr("ptcombi_no", "");
            // Without a handler the detail bytes cannot be opened, so parsing stops after the
            // header and clobs is left unchanged.
            if (t2==null)
            {
                return;
            }
            //转出clob类型数据
            byte[] clobArray = unPacker.GetRaw("pttaskdetail_clob",null);
            // An absent or zero-length detail field also ends parsing before any inner unpacker is
            // created, so nothing is released on this path.
            if (clobArray==null||clobArray.Length==0)
            {
                return;
            }
            IT2UnPacker detailUnPack = t2.GetT2UnPacker(clobArray);
            // Each pass reads the current inner record and then calls Next; the loop ends at
            // IsEOF, or at once if GetT2UnPacker returned null.
            while (detailUnPack!=null&&!detailUnPack.IsEOF)
            {
                UfxClob result = new UfxClob();
                result.OperatorNo = detailUnPack.GetStr("operator_no", "");
                result.TradeUnit = detailUnPack.GetStr("trade_unit", "");
                result.PtinvestAccount = detailUnPack.GetStr("ptinvest_account", "");
                // In the detail rows, prod_account and ptcombi_no are read as ints, unlike the
                // string CombiNo of the header.
                result.ProdAccount = detailUnPack.GetInt("prod_account", 0);
                result.BatchNo = detailUnPack.GetInt("batch_no", 0);
                result.CombiNo = detailUnPack.GetInt("ptcombi_no", 0);
                result.ExchangeType = detailUnPack.GetStr("exchange_type","");
                result.StockCodeReset = detailUnPack.GetStr("stock_code_reset", "");
                result.StockName = detailUnPack.GetStr("stock_name", "");
                result.EntrustBs = detailUnPack.GetChar("entrust_bs", ' ');
                result.TargetAmount = detailUnPack.GetInt("target_amount", 0);
                result.EntrustAmount = detailUnPack.GetInt("entrust_amount", 0);
                result.ShortAmount = detailUnPack.GetInt("short_amount", 0);
                result.FrozenAmount = detailUnPack.GetInt("frozen_amount", 0);
                result.BusinessAmount = detailUnPack.GetInt("business_amount", 0);
                result.BusinessBalance = detailUnPack.GetDouble("business_balance", 0);
                result.CostPrice = detailUnPack.GetDouble("cost_price", 0);
                // clobs is created once per instance and only appended to, so parsing a second
                // message into the same object adds its rows after the earlier ones.
                clobs.Add(result);
                detailUnPack.Next();
            }
            // The release call runs after the loop whether or not any rows were read, handing back
            // the inner unpacker obtained from t2.
            t2.ReleaseT2UnPacker(detailUnPack);
        }
    }
}
