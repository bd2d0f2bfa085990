/*
 * Holds one reply record. Parser copies fifteen named fields from a T2 unpacker onto properties,
 * using empty strings for text, spaces for the two single-character kinds and zero for numbers.
 * The request id and error properties are left to whoever builds the object, and no value is
 * converted or checked.
 */
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp8021009 : T2Conn.IApiRsp
    {
        public int RequestID { get; set; }
        public int ErrorNo { get; set; }
        public string ErrorInfo { get; set; }
        public int BranchNo { get; set; }
        public string TraderId { get; set; }
        public string PtcombiNo { get; set; }
        public string ProdAccount { get; set; }
        public char CombiAssetKind { get; set; }
        public string ExchangeType { get; set; }
        public string MoneyType { get; set; }
        public string StockCodeReset { get; set; }
        /// <summary>
        /// HoldAmount is an int while CostPrice and IncomeBalance are doubles; all three default to
        /// 0, so absence and a real zero look alike.
        /// </summary>
        public int HoldAmount { get; set; }
        public double CostPrice { get; set; }
        public double IncomeBalance { get; set; }
        public string PositionStr { get; set; }
        public string ProductName { get; set; }
        public string CombiName { get; set; }
        public char CombiHoldType { get; set; }

        /// <summary>
        /// Fields are read in a different order from the property declarations; only the field
        /// names link each value to its property.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            this.BranchNo = unPacker.GetInt("branch_no", 0);
            this.TraderId = unPacker.GetStr("trader_id", "");
            this.PtcombiNo = unPacker.GetStr("ptcombi_no", "");
            this.ProdAccount = unPacker.GetStr("prod_account", "");
            this.CombiAssetKind = unPacker.GetChar("combi_asset_kind", ' ');
            this.ExchangeType = unPacker.GetStr("exchange_type", "");
            this.MoneyType = unPacker.GetStr("money_type", "");
            this.StockCodeReset = unPacker.GetStr("stock_code_reset", "");
            this.HoldAmount = unPacker.GetInt("hold_amount", 0);
            this.CostPrice = unPacker.GetDouble("cost_price", 0);
            this.IncomeBalance = unPacker.GetDouble("income_balance", 0);
            this.PositionStr = unPacker.GetStr("position_str", "");
            this.ProductName = unPacker.GetStr("product_name", "");
            this.CombiName = unPacker.GetStr("combi_name", "");
            this.CombiHoldType = unPacker.GetChar("combi_hold_type", ' ');
        }
    }
}
