/*
 * Lists the security lines of the single template named by ModelCode.
 */
using System.Xml.Serialization;
namespace Prironor.DataModel.Request 
{
    //组合模板明细查询
    public class ReqCombiTempStockQry
    {
        public int RequestID { get; set; } 
        public string ModelCode { get; set; }// 模板代码
        public ReqCombiTempStockQry()
        { }
    }
}
