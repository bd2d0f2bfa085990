/*
 * Lists combination templates; the request carries nothing but its request number.
 */
using System.Xml.Serialization;
namespace Prironor.DataModel.Request 
{
    //组合模板查询
    public class ReqCombiTempQry
    {
        public int RequestID { get; set; } //请求号
        public ReqCombiTempQry()
        { }
    }
}
