/*
 * Cancels orders of a combination batch. BatchNo names the batch, and each ComboWithdrawClob row
 * names one order by trade unit, exchange type, entrust number and its two references.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
namespace Prironor.DataModel.Request 
{
    //组合委托撤单
    public class ReqComboWithdraw 
    {
        public int RequestID { get; set; }
        public string BatchNo { get; set; } //批次号
        /// <summary>
        /// ComClob is a field, not a property; the constructor fills it with an empty list so rows
        /// can be added at once.
        /// </summary>
        public List<ComboWithdrawClob> ComClob;
        public ReqComboWithdraw()
        { ComClob = new List<ComboWithdrawClob>(); }
    }

    public class ComboWithdrawClob
    {
        /// <summary>
        /// These members use snake_case names, unlike the other classes here, so any name-based
        /// mapping has to match them exactly.
        /// </summary>
        public string trade_unit { get; set; }                //交易单元
        public string exchange_type { get; set; }             //交易品种
        public int entrust_no { get; set; }                   //委托编号
        public string pt_entrust_reference_old { get; set; }   //组合新委托引用-原组合序号
        public string pt_entrust_reference { get; set; }      //交易新委托引用

    }
}
