/*
 * Pairs a request id with an operator number string; with no access modifier the class is internal
 * to its assembly.
 */
namespace Prironor.DataModel.Request
{
    /// <summary>
    /// 组合保护接口是在IpbServer中处理还是在管理中心后台接口转换之后在处理的问题没有解决
    /// 以及IpbServer处理的话会有和IpbServer设计架构相悖之嫌，综合考虑目前仅仅按照正常的接口流程处理
    /// 需要另外封装一层，临时查询字典表
    /// </summary>
    class ReqTraderAndTraderAccount
    {
        public ReqTraderAndTraderAccount() { }
        public int RequestID { get; set; }
        public string OperatorNo { get; set; }
    }
}
