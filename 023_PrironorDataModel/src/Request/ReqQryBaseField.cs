/*
 * Plain query request holder; unset fields stay zero, or null for the string.
 */
namespace Prironor.DataModel.Request
{
    public class ReqQryBaseField
    {
        public ReqQryBaseField() { }

        public int RequestId { get; set; }
        public int RequestNum { get; set; }
        public string PositionStr { get; set; }
    }
}
