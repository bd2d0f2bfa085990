/*
 * Holds the result of a covered-stock lock request: order date, contract number and order time as
 * ints, plus Response's error fields. Its properties use plain private fields rather than GetValue
 * and SetValue.
 */
namespace SELLAFEN
{
    public class StockCoveredLockResponse:Response
    {
        
        /// <summary>
        /// 委托日期
        /// </summary>
        private int _initDate;

        /// <summary>
        /// 合同号
        /// </summary>
        private int _entrustNo;

        /// <summary>
        /// 委托时间
        /// </summary>
        private int _entrustTime;

        /// <summary>
        /// 构造器
        /// </summary> 
        public StockCoveredLockResponse()
        {
        }

        /// <summary>
        /// Date and time are kept as plain ints, each 0 until assigned.
        /// </summary>
        public int InitDate
        {
            get { return _initDate; }
            set { _initDate = value; }
        }
        
        public int EntrustNo
        {
            get { return _entrustNo; }
            set { _entrustNo = value; }
        }

        public int EntrustTime
        {
            get { return _entrustTime; }
            set { _entrustTime = value; }
        }
    }
}
