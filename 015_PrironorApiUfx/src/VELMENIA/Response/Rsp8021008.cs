/*
 * Holds one record for a strategy combination: branch, operator, trader, the combination code and
 * name, product account and name, a remark and a position string. Parser copies these nine fields
 * from the T2 unpacker by name, and RequestID, ErrorNo and ErrorInfo are not set there.
 */
using System;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// 创建组合申请保存
    ///</summary>
    public class Rsp8021008 : IApiRsp
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public Int32 RequestID { get; set; }
        /// <summary>
        /// 返回码
        /// </summary>
        public Int32 ErrorNo { get; set; }
        /// <summary>
        /// 返回信息
        /// </summary>
        public String ErrorInfo { get; set; }
        /// <summary>
        /// 分支机构代码
        /// </summary>
        public Int32 BranchNo { get; set; }
        /// <summary>
        /// 操作员号
        /// </summary>
        public String OperatorNo { get; set; }
        /// <summary>
        /// 资金账户
        /// </summary>
        public String TraderId { get; set; }
        /// <summary>
        /// 组合策略代码
        /// </summary>
        public String PtcombiNo { get; set; }
        /// <summary>
        /// 组合策略名称
        /// </summary>
        public String CombiName { get; set; }
        /// <summary>
        /// 产品账户
        /// </summary>
        public String ProdAccount { get; set; }
        /// <summary>
        /// 产品名称
        /// </summary>
        public String ProductName { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public String Remark { get; set; }
        /// <summary>
        /// 持仓合约序列
        /// </summary>
        public String PositionStr { get; set; }
        #region IApiRsp 成员

        /// <summary>
        /// Every read except branch_no is a string defaulting to empty, and BranchNo defaults to 0.
        /// With no branching, each call assigns all nine properties.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            this.BranchNo = unPacker.GetInt("branch_no", 0);
            this.OperatorNo = unPacker.GetStr("operator_no", "");
            this.TraderId = unPacker.GetStr("trader_id", "");
            // PtcombiNo is read from ptcombi_no, the same field name used by the fill, order and
            // order-query responses.
            this.PtcombiNo = unPacker.GetStr("ptcombi_no", "");
            this.CombiName = unPacker.GetStr("combi_name", "");
            this.ProdAccount = unPacker.GetStr("prod_account", "");
            this.ProductName = unPacker.GetStr("product_name", "");
            // Remark is free text copied unchanged.
            this.Remark = unPacker.GetStr("remark", "");
            this.PositionStr = unPacker.GetStr("position_str", "");
        }

        #endregion
    }
}
