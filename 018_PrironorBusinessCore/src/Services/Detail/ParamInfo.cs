/*
 * Tracks the state of one request or work item: its kind, progress count, timing value, finish
 * flag and error. ToString formats that state as a localized status line.
 */
using System;
using Prironor.Common.Utilities;

namespace Prironor.Business.Core.Services.Detail
{
    public class ParamInfo
    {
        public WorkType WorkType { get; set; }

        public string UserKey { get; set; }

        public string BusiName { get; set; }

        public string ShowName { get; set; }

        public Action ReqAction { get; set; }

        public int Count { get; set; }

        public long Seconds { get; set;}

        public bool IsFinish {get;set;}

        public int ErrorNo {get;set;}

        public string ErrorInfo {get;set;}

        public bool IsWorking { get; set; }

        public string PrePara { get; set; }

        public ParamInfo()
        {
            WorkType = WorkType.Notice;
            BusiName = string.Empty;
            ShowName = string.Empty;
            IsFinish = false;
            Count = 0;
            IsWorking = false;
            // Sets Seconds to a millisecond timestamp 15000 ms in the past; with a current
            // timestamp of 1,000,000 it starts at 985,000.
            Seconds = Prironor.Business.Core.Services.Detail.TimeUtil.GetTimestamp() - Prironor.Business.Core.Services.Detail.TimeUtil.MaxTimeSpan;
        }

        /// <summary>
        /// The error case comes first, then Ready, then finished. For example, a finished item
        /// "Holds" with Count 3 prints "[Holds], &lt;strRecordNum&gt;: 3, &lt;strFinished&gt;".
        /// </summary>
        public override string ToString()
        {
            string info = string.Empty;
            if (this.ErrorNo != 0)
            {
                info = string.Format("[{0}], {1}: {2}, {3}", ShowName, ResourceUtility.LoadString("strFailed"), ErrorNo, ErrorInfo);
            }
            else if (WorkType == WorkType.Ready)
            {
                info = string.Format("[{0}]", ShowName);
            }
            else if (IsFinish)
            {
                info = string.Format("[{0}], {1}: {2}, {3}", ShowName,
                                      ResourceUtility.LoadString("strRecordNum"), Count,
                                      ResourceUtility.LoadString("strFinished"));
            }
            else
            {
                info = string.Format("[{0}], {1}: {2}", ShowName, ResourceUtility.LoadString("strRecordNum"), Count);
            }
            return info;
        }
    }    
}
