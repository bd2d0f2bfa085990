/*
 * Queries the account bill of one fund account between two dates held as ints. It also takes a
 * currency and a statement language, and TotalType is a char flag for summary mode.
 */
using System.Xml.Serialization;
namespace Prironor.DataModel.Request 
{
    //账单信息查询
    public class ReqBillInfoQry
    {
        public int RequestID { get; set; }
        public string FundAccount { get; set; } //资金帐户 
        public int BeginDate { get; set; } //起始日期        
        public int EndDate { get; set; } //结束日期 
        public string MoneyType { get; set; } //币种 
        public char TotalType { get; set; } //汇总标志 
        public string LanguageType { get; set; } //账单语言类型  
        public ReqBillInfoQry()
        { }
    }
}
