/*
 * Plain response record for one combination leg: the request id, the error status and the leg's
 * details, with no logic.
 */
namespace Prironor.DataModel.Rsponse
{
	//4.57.	查询组合持仓的腿情况
	public class RspFutuMarginCombinationLegQry
	{

        public int RequestID { get; set; } //请求id
        
        public int ErrorNo { get; set; } //错误码
        
        public string ErrorInfo { get; set; } //错误信息
        
        /// <summary>
        /// Has the same name as the request's PositionStr, which the request's comment says takes
        /// this returned string.
        /// </summary>
        public string PositionStr { get; set; } //持仓字符串

        public int CombineNo { get; set; } //组合编号
        
        public int FutulegNo { get; set; } //期权腿编号
        
        public string FutuExchType { get; set; } //合约交易所
        
        public string FutuCode { get; set; } //合约代码
        
        /// <summary>
        /// A single char code whose allowed values are not defined here.
        /// </summary>
        public char EntrustBs { get; set; } //委托方向 //买卖方向
        
        public int LegMultiple { get; set; } //腿倍数
        
        public int PriorityLevel { get; set; } //优先数
        
        /// <summary>
        /// Also a single char code with no values defined here.
        /// </summary>
        public char WeaveType { get; set; } //交织处理方式
            
	}
}
