/*
 * Position query for one strategy combination, CombiNo, paged by RequestNum rows per call and the
 * PositionStr position string.
 */
using System.Xml.Serialization;
namespace Prironor.DataModel.Request 
{
    //组合持仓查询
    public class ReqCombiHoldQry
    {
        public int RequestID { get; set; }//请求号
        public string CombiNo { get; set; }//策略组合号
        public int RequestNum { get; set; }//请求行数     
        public string PositionStr { get; set; }//定位串
        public ReqCombiHoldQry()
        { }
    }

}
