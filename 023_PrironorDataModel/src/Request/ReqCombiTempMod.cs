/*
 * Modifies an existing combination template: ModelCode picks the template, and the name,
 * usage-rights type, remark and entering operator carry the values to store.
 */
using System.Xml.Serialization;
namespace Prironor.DataModel.Request 
{
    //组合模板修改
    public class ReqCombiTempMod
    {
        public int RequestID { get; set; } //请求号
        public string ModelCode { get; set; } //模板代码
        public string ModelName { get; set; } //模板名称
        public char PowerType { get; set; } //使用权限类型
        public string Remark { get; set; } //备注
        public string EnOperatorNo { get; set; } //录入操作员代码
        public ReqCombiTempMod()
        { }
    }
}
