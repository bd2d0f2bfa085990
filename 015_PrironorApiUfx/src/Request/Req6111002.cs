/*
 * Builds the general limit-price order request for function 6111002. It has the largest parameter
 * set of these requests. InitParams declares twenty-nine fields in four groups: the common
 * ten-field header, the order fields, the algorithm and scheme fields, and the reference and audit
 * fields. It then adds twenty-nine values in the same grouped order. Several wire names differ
 * from the property names that feed them, such as pt_entrust_reference and ptcombi_no. The
 * position of each AddValue, not its name, decides which field it fills. The password is sent as
 * the encoded bytes from Pwd.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;

namespace Prironor.Api.Ufx.Request
{
    /// <summary>
    /// (6111002)恒生,EOPS指定价委托
    /// </summary>
    public class Req6111002 : IApiReq
    {
        /// <summary>
        /// 功能编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 操作分支机构
        /// </summary>
		public int OpBranchNo { get; set; }

        /// <summary>
        /// 委托方式
        /// </summary>
		public char OpEntrustWay { get; set; }

        /// <summary>
        /// 站点地址
        /// </summary>
        public string OpStation { get; set; }

        /// <summary>
        /// 产品账号
        /// </summary>
		public string PtinvestAccount { get; set; }

        /// <summary>
        /// 分支机构
        /// </summary>
		public int BranchNo { get; set; }

        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit { get; set; }

        /// <summary>
        /// 操作员号
        /// </summary>
        public string OperatorNo { get; set; }

        /// <summary>
        /// 操作员密码
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 操作员密码类型
        /// </summary>
        public char PasswordType { get; set; }

        /// <summary>
        /// 操作员令牌
        /// </summary>
        public string UserToken { get; set; }


        /// <summary>
        /// 交易所类型
        /// </summary>
		public string ExchangeType { get; set; }

        /// <summary>
        ///  证券代码
        /// </summary>
		public string StockCode { get; set; }

        /// <summary>
        /// 委托数量
        /// </summary>
		public int EntrustAmount { get; set; }

        /// <summary>
        /// 委托价格
        /// </summary>
		public double EntrustPrice { get; set; }

        /// <summary>
        /// 买卖方向
        /// </summary>
		public char EntrustBs { get; set; }

        /// <summary>
        /// 委托类型
        /// </summary>
		public char EntrustType { get; set; }

        /// <summary>
        /// 资金组类型
        /// </summary>
		public char CashgroupProp { get; set; }

        /// <summary>
        /// 自营类型
        /// </summary>
		public char OrganProp { get; set; }

        /// <summary>
        /// 算法合约号
        /// </summary>
		public string AlgoOrdid { get; set; }

        /// <summary>
        /// 产品委托属性
        /// </summary>
		public string PtEntrustProp { get; set; }

        /// <summary>
        /// 委托属性
        /// </summary>
		public string EntrustProp { get; set; }

        /// <summary>
        /// 方案编号
        /// </summary>
		public string SchemeNo { get; set; }

        /// <summary>
        /// 方案明细编号
        /// </summary>
		public string SchemedetailNo { get; set; }

        /// <summary>
        /// 交易方向
        /// </summary>
		public int DirectNo { get; set; }

        /// <summary>
        /// 批次号
        /// </summary>
		public int BatchNo { get; set; }

        /// <summary>
        /// 前置委托索引
        /// </summary>
		public string EntrustReference { get; set; }

        /// <summary>
        /// 产品经理审计操作员
        /// </summary>
		public string ProdAuditOperatorNo { get; set; }

        /// <summary>
        /// 产品经理审计操作
        /// </summary>
		public string ProdAuditOpStation { get; set; }

        /// <summary>
        /// 产品组合号
        /// </summary>
		public string CombiNo { get; set; }

        /// <summary>
        ///  会议编号
        /// </summary>
		public string MeetingSeq { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                // Encodes Password on each read through PwdString2Byte and then EncodeExCSharp, so
                // the packet carries the Password value current at packing time.
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
            }
        }

        #region IApiReq 成员
        /// <summary>
        /// 功能编号
        /// </summary>
        public int FunctionID
        {
            // Constant function number, independent of RequestID.
            get { return 6111002; }
        }

        /// <summary>
        /// 初始化参数
        /// </summary>
        /// <param name="packer">打包器</param>
        /// <param name="t2">t2</param>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
        {
            // The common header. These ten declarations match the header of 6111000, 6111001 and
            // 6111003 in name, type and order.
            packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("ptinvest_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // Raw field filled by the encoded Pwd bytes.
            packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
            packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);


            // The order group starts here. Its first six fields have the same layout as 6111000.
            packer.AddField("pt_entrust_prop", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_prop", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("stock_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("entrust_bs", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("entrust_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            // Price as a double and amount as an int, matching the EntrustPrice and EntrustAmount
            // property types.
            packer.AddField("entrust_price", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
            packer.AddField("entrust_amount", T2PackerFieldType.TYPE_INT, 16000000, 4);
            // An entrust_prop declaration that takes the eleven-field order group to its count. It
            // is matched by the second AddValue(EntrustProp) further down.
            packer.AddField("entrust_prop", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("cashgroup_prop", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("organ_prop", T2PackerFieldType.TYPE_CHAR, 16000000, 4);

            // The algorithm and scheme group: four fields whose values are added as the third
            // block below.
            packer.AddField("algo_ordid", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("scheme_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            packer.AddField("schemedetail_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("direct_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
            
            // The reference and audit group. pt_entrust_reference is fed from EntrustReference,
            // and ptcombi_no from CombiNo.
            packer.AddField("pt_entrust_reference", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("prod_audit_operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("prod_audit_op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("ptcombi_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);

            // Ten header values, in the same order as the header declarations.
            packer.AddValue(OpBranchNo);
            packer.AddValue(OpEntrustWay);
            packer.AddValue(OpStation);
            packer.AddValue(PtinvestAccount);
            packer.AddValue(BranchNo);
            packer.AddValue(TradeUnit);
            packer.AddValue(OperatorNo);
            // Reading Pwd here produces the encoded password for the raw field.
            packer.AddValue(Pwd);
            packer.AddValue(PasswordType);
            packer.AddValue(UserToken);


            // The order values. Each of the eleven lines matches the declaration at the same
            // position in the order group, including the repeated EntrustProp.
            packer.AddValue(PtEntrustProp);
            packer.AddValue(EntrustProp);
            packer.AddValue(ExchangeType);
            packer.AddValue(StockCode);
            packer.AddValue(EntrustBs);
            packer.AddValue(EntrustType);
            // Price before amount, as declared. Swapping these two lines would put a double into
            // the int field and an int into the double field.
            packer.AddValue(EntrustPrice);
            packer.AddValue(EntrustAmount);
            packer.AddValue(EntrustProp);
            packer.AddValue(CashgroupProp);
            packer.AddValue(OrganProp);

            // Algorithm and scheme values, in the same order as algo_ordid, scheme_no,
            // schemedetail_no and direct_no.
            packer.AddValue(AlgoOrdid);
            packer.AddValue(SchemeNo);
            packer.AddValue(SchemedetailNo);
            packer.AddValue(DirectNo);
            
            // The last block: EntrustReference fills pt_entrust_reference and CombiNo fills
            // ptcombi_no, by position.
            packer.AddValue(EntrustReference);
            packer.AddValue(ProdAuditOperatorNo);
            packer.AddValue(ProdAuditOpStation);
            packer.AddValue(CombiNo);
        }
        #endregion
    }
}
