/*
 * Queries opening positions, filtered by fund account, exchange type, trading code, contract and
 * direction. RequestNum caps the rows returned, and PositionStr carries the position string the
 * query continues from.
 */
using System.Xml.Serialization;

namespace Prironor.DataModel.Request 
{
    //开盘持仓查询
    public class ReqBeginningHoldQry
    {
        public int RequestID { get; set; }
        public string FundAccount { get; set; } //资金帐户
        public string ExchangeType { get; set; } //交易品种
        public string FuturesAccount { get; set; } //交易代码
        public string Code { get; set; } //合约代码
        public char EntrustBs { get; set; } //买卖方向
        public int RequestNum { get; set; } //请求行数
        public string PositionStr { get; set; } //定位串
        public ReqBeginningHoldQry()
        { }
    }

}
