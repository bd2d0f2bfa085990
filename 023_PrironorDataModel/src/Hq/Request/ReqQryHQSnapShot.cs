/*
 * Request types for market snapshots and market reference data, plus a plain code and exchange
 * pair. The two ViewModelBase subclasses keep every property in the base class's store through
 * GetValue and SetValue with a property-selector lambda rather than in a field of their own, while
 * ReqCodeProperty uses public fields.
 */
using Prironor.DataModel.BusinessFrame;
using HSUCF.WPF.Core;

namespace Prironor.DataModel.Hq.Request
{
    public class ReqQryHQSnapShot : ViewModelBase
    {
        public byte HqLevel
        {
            get { return GetValue(() => HqLevel); }
            set { SetValue(() => HqLevel, value); }
        }/*行情档位*/

        public string HqTypeCode
        {
            get { return GetValue(() => HqTypeCode); }
            set { SetValue(() => HqTypeCode, value); }
        }/*HQ 交易市场代码*/
        public string Code
        {
            get { return GetValue(() => Code); }
            set { SetValue(() => Code, value); }
        }/*品种代码*/
    }

    public class ReqQryHQMarketReference : ViewModelBase
    {
        public string HqTypeCode { 
            get { return GetValue(() => HqTypeCode); }
            set { SetValue(() => HqTypeCode, value); }
        }/*HQ 交易市场代码*/
    }

    public class ReqCodeProperty
    {
        public string Code;
        public string ExchangType;
    }
}
