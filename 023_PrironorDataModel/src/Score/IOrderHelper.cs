/*
 * Computes a running average fill price from successive trade reports, either for one contract or
 * as the sum or difference of two legs' averages. Each helper keeps its own running totals in
 * BusinessInfo, so one instance should be fed the fills of one order in sequence.
 */
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;

namespace Prironor.DataModel.Score
{
    internal class BusinessInfo
    {
        /// <summary>
        /// Running sum of amount times price over the fills seen so far.
        /// </summary>
        public double BusinessedBalance;
        public double BusinessedAmount;
    }

    internal class SingleOrder:IOrderHelper
    {
        private BusinessInfo businessInfo;
        
        public SingleOrder()
        {
            businessInfo = new BusinessInfo();
        }
        
        public double Calculate(RspQryBusiness business)
        {
            // Volume-weighted average: fills of 2 at 10 and then 3 at 20 give 80 / 5 = 16. While
            // the total amount is zero, the double division returns NaN or infinity instead of
            // throwing.
            businessInfo.BusinessedBalance += business.BusinessAmount * business.BusinessPrice;
            businessInfo.BusinessedAmount += business.BusinessAmount;
            return businessInfo.BusinessedBalance / businessInfo.BusinessedAmount;
        }
    }

    internal class ArbitOrder:IOrderHelper
    {
        private string _first;
        private string _firstStandby;
        private string _second;
        private string _secondStandby;
        private BusinessInfo _firstBusinessInfo;
        private BusinessInfo _secondBusinessInfo;
        /// <summary>
        /// When true, Calculate adds the two leg averages; when false, it subtracts the second from
        /// the first.
        /// </summary>
        private bool _calcBySum;

        public ArbitOrder(string first, string second, string firstStandby, string secondStandby,bool calcBySum)
        {
            _first = first;
            _second = second;
            _firstStandby = firstStandby;
            _secondStandby = secondStandby;
            _firstBusinessInfo = new BusinessInfo();
            _secondBusinessInfo = new BusinessInfo();
            _calcBySum = calcBySum;
        }

        public double Calculate(RspQryBusiness business)
        {
            // A fill is matched to a leg by that leg's code or its standby code, and the first leg
            // is checked first. A fill that matches neither leg is not counted, but a result is
            // still returned.
            if (_first == business.EntrustCode || _firstStandby == business.EntrustCode)
            {
                _firstBusinessInfo.BusinessedBalance += business.BusinessAmount * business.BusinessPrice;
                _firstBusinessInfo.BusinessedAmount += business.BusinessAmount;
            }
            else if (_second == business.EntrustCode || _secondStandby == business.EntrustCode)
            {
                _secondBusinessInfo.BusinessedBalance += business.BusinessAmount * business.BusinessPrice;
                _secondBusinessInfo.BusinessedAmount += business.BusinessAmount;
            }
            // The result stays 0 until both legs have fills. Example: first leg 1 at 100 and
            // second leg 2 at 95 give 5, or 195 when summing.
            if (_calcBySum)
            {
                if (_firstBusinessInfo.BusinessedAmount != 0 && _secondBusinessInfo.BusinessedAmount != 0)
                {
                    return _firstBusinessInfo.BusinessedBalance / _firstBusinessInfo.BusinessedAmount +
                           _secondBusinessInfo.BusinessedBalance / _secondBusinessInfo.BusinessedAmount;
                }
                return 0;
            }
            else
            {
                if (_firstBusinessInfo.BusinessedAmount != 0 && _secondBusinessInfo.BusinessedAmount != 0)
                {
                    return _firstBusinessInfo.BusinessedBalance / _firstBusinessInfo.BusinessedAmount -
                           _secondBusinessInfo.BusinessedBalance / _secondBusinessInfo.BusinessedAmount;
                }
                return 0;
            }
        }
    }
}
