/*
 * Holds one record describing an operator and a product asset account: operator and trader
 * identifiers, names, branch, asset property, account status, a position string and a subsystem
 * id. Parser fills these from the T2 unpacker by field name, and the request and error properties
 * are left to the caller.
 */
using System;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// 创建组合申请验证(无界面)
    ///</summary>
    public class Rsp8020010 : IApiRsp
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
        /// 操作员号
        /// </summary>
        public String OperatorNo { get; set; }
        /// <summary>
        /// 资金账户
        /// </summary>
        public String TraderId { get; set; }
        /// <summary>
        /// 资金账户姓名
        /// </summary>
        public String TraderName { get; set; }
        /// <summary>
        /// 分支机构代码
        /// </summary>
        public Int32 BranchNo { get; set; }
        /// <summary>
        /// 产品资产账号
        /// </summary>
        public String TraderAccount { get; set; }
        /// <summary>
        /// 产品资产账户名称
        /// </summary>
        public String TraderAccountName { get; set; }
        /// <summary>
        /// 产品属性
        /// </summary>
        public Char EnAssetProp { get; set; }
        /// <summary>
        /// 状态
        /// </summary>
        public Char TraderacctStatus { get; set; }
        /// <summary>
        /// 头寸合约串
        /// </summary>
        public String PositionStr { get; set; }
        /// <summary>
        /// 子系统号
        /// </summary>
        public Int32 SubsysId { get; set; }
        #region IApiRsp 成员
        /// <summary>
        /// Reads ten fields by name with typed getters: strings default to empty, integers to 0 and
        /// the two character codes to a space. Calling it again overwrites all ten properties.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            this.OperatorNo = unPacker.GetStr("operator_no", "");
            this.TraderId = unPacker.GetStr("trader_id", "");
            this.TraderName = unPacker.GetStr("trader_name", "");
            // BranchNo is an integer with a 0 default, while the identifiers around it are
            // strings.
            this.BranchNo = unPacker.GetInt("branch_no", 0);
            this.TraderAccount = unPacker.GetStr("trader_account", "");
            this.TraderAccountName = unPacker.GetStr("trader_account_name", "");
            // EnAssetProp and TraderacctStatus are single characters defaulting to a space. Code
            // that switches on them has to handle that space.
            this.EnAssetProp = unPacker.GetChar("en_asset_prop", ' ');
            this.TraderacctStatus = unPacker.GetChar("traderacct_status", ' ');
            // PositionStr is kept as the raw string.
            this.PositionStr = unPacker.GetStr("position_str", "");
            this.SubsysId = unPacker.GetInt("subsys_id", 0);
        }
        #endregion
    }
}
