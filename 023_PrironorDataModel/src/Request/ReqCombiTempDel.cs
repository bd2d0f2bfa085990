/*
 * Deletes the one combination template named by ModelCode, tagged with RequestID.
 */
using System.Xml.Serialization;
namespace Prironor.DataModel.Request 
{
    public class ReqCombiTempDel
    {
        public int RequestID { get; set; }//请求编号
        public string ModelCode { get; set; } //模板代码
        public ReqCombiTempDel()
        { }
    }
}
