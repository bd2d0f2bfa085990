/*
 * Queries combination batch information, filtered by batch number and strategy combination number,
 * and paged with RequestNum and PositionStr.
 */
using System.Xml.Serialization;
namespace Prironor.DataModel.Request 
{
    //组合批次信息查询
    public class ReqCombiTaskInfo
    {
        public int RequestID { get; set; }
        public int RequestNum { get; set; }//请求行数
        public string PositionStr { get; set; }//定位串
        public int BatchNo { get; set; } //批次号
        public string CombiNo { get; set; } //策略组合号 
        public ReqCombiTaskInfo()
        { }
    }
}
