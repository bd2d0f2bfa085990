/*
 * Plain request arguments; RequestNum and PositionStr carry continuation state from earlier query
 * results.
 */
namespace Prironor.DataModel.Request
{
	//4.57.	查询组合持仓的腿情况
    public class ReqMarginCombinationLegQry
    {

        public int RequestID { get; set; } //请求id

        public string FutuExchType { get; set; } //合约交易所

        public int RequestNum { get; set; } //已获取的期权保证金组合持仓信息的条数

        public string PositionStr { get; set; } //期权保证金组合持仓查询赋值返回的持仓字符串

    }
}
