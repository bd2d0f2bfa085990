/*
 * Holds a historical tick query: code, market type code, start and end date-times as 64-bit
 * numbers, a start position and a count. Each property lives in the ViewModelBase store through
 * GetValue and SetValue. SelectMasg is a separate one-field message carrying a selection flag.
 */
using Prironor.DataModel.BusinessFrame;
using HSUCF.WPF.Core;

namespace Prironor.DataModel.Hq.Request
{
    public class ReqQryHistickSearchDatetime : ViewModelBase//行情请求结构
    {
        public string Code 
        { 
            get { return GetValue(() => Code); }
            set { SetValue(() => Code, value); }
        }

        public string HqTypeCode 
        { 
            get { return GetValue(() => HqTypeCode); }
            set { SetValue(() => HqTypeCode, value); }
        }

        public ulong StartDateTime
        {
            get { return GetValue(() => StartDateTime); }
            set { SetValue(() => StartDateTime, value); }
        }

        public ulong EndDateTime
        {
            get { return GetValue(() => EndDateTime); }
            set { SetValue(() => EndDateTime, value); }
        }

        public uint StartPos
        {
            get { return GetValue(() => StartPos); }
            set { SetValue(() => StartPos, value); }
        }

        public uint DateCount
        {
            get { return GetValue(() => DateCount); }
            set { SetValue(() => DateCount, value); }
        }
    }

    public class SelectMasg
    {
       public bool IsSelect;
    }
}
