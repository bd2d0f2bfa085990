/*
 * Reports an exercisable quantity for an account through IRspErrorInfo and IRequest, holding
 * MaxOrderVolumeUnit alongside the request number and error fields.
 */
using Prironor.DataModel.BusinessFrame;

namespace Prironor.DataModel.Rsponse
{
    /// <summary>
    /// 行权数量查询响应：SpeedRspQueryExerciseVolumeField
    /// </summary>
    public class SpeedRspQueryExerciseVolumeField : IRspErrorInfo, IRequest
    {

        /// <summary>
        /// 帐号
        /// </summary>
        public string AccountID { get; set; }
        /// <summary>
        /// 可行权数量乘数，标的数量=200或者10000
        /// </summary>
        public double MaxOrderVolumeUnit { get; set; }


        /// <summary>
        /// RequestID, ErrorNo and ErrorInfo are written as expanded auto-properties but behave like
        /// the short forms above.
        /// </summary>
        public int RequestID
        {
            get;
            set;
        }
        /// <summary>
        /// 0表示成功，错误号
        /// </summary>
        public int ErrorNo
        {
            get;
            set;
        }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo
        {
            get;
            set;
        }

    }

}
