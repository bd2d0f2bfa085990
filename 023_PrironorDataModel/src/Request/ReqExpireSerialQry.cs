/*
 * Queries expiry serials for one trading code, filtered by exchange type, contract code, hedge
 * type, exercise application number and ExecReportType. SortDirection orders the rows, and
 * RequestNum with PositionStr page them.
 */
using System.Xml.Serialization;
namespace Prironor.DataModel.Request 
{
    //到期序号查询
    public class ReqExpireSerialQry
    {
        public int RequestID { get; set; }//请求号
        public string FuturesAccount { get; set; }//交易代码
        public string ExchangeType { get; set; }//交易品种
        public string Code { get; set; }//合约代码 模糊查询多
        public char HedgeType { get; set; }//投机套保 
        public int ExerciseNo { get; set; }//行权指令申请编号 
        public char ExecReportType { get; set; }//申请类型 
        public char SortDirection { get; set; }//排序方向
        public int RequestNum { get; set; }//请求行数
        public string PositionStr { get; set; }//定位串
        public ReqExpireSerialQry()
        { }
    }

}
