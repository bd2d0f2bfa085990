namespace CommonDataInterfaceCenter
{
    /// <summary>
    /// A log line plus a flag telling the flow to stop; the public fields and properties share
    /// storage, so writing either changes both.
    /// </summary>
    public class LogModel
    {
        /// <summary>
        /// 日志打印时间
        /// </summary>
        public string _logTime;

        /// <summary>
        /// 日志内容
        /// </summary>
        public string _logContent;

        /// <summary>
        /// 判断流程是否需要结束
        /// </summary>
        public bool _needStop;

        /// <summary>
        /// 日志打印时间
        /// </summary>
        public string LogTime { get { return this._logTime; } set { this._logTime = value; } }

        /// <summary>
        /// 日志内容
        /// </summary>
        public string LogContent { get { return this._logContent; } set { this._logContent = value; } }

        /// <summary>
        /// 判断流程是否需要结束
        /// </summary>
        public bool NeedStop { get { return this._needStop; } set { this._needStop = value; } }
    }
}
