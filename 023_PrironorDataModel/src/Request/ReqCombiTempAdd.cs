/*
 * Adds a combination template with a name, a PowerType char for usage rights, the entering
 * operator and a remark. Unlike the modify and delete requests, it sends no template code.
 */
using System.Xml.Serialization;
namespace Prironor.DataModel.Request 
{
    //组合模板添加
    public class ReqCombiTempAdd
    {
        public int RequestID { get; set; }
        public string ModelName { get; set; } //模板名称
        public char PowerType { get; set; }  //使用权限类型
        public string EnOperatorNo { get; set; } //录入操作员代码
        public string Remark { get; set; } //备注
        public ReqCombiTempAdd()
        { }
    }
}
