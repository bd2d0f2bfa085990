using System;
using CommonDataInterfaceCenter.Model;

namespace CommonDataInterfaceCenter.Interface
{
    /// <summary>
    /// Logging and messaging contract loaded by ToolUtility. Each level has string and Exception
    /// overloads where listed, and location is optional.
    /// </summary>
    public interface IToolInterface
    {
        /// <summary>
        /// 系统致命消息（跨平台通用）
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="location"></param>
        void LogSysFatal(string msg, string location = "");
        /// <summary>
        /// 系统致命消息（跨平台通用）
        /// </summary>
        /// <param name="ex"></param>
        /// <param name="location"></param>
        void LogSysFatal(Exception ex, string location = "");

        /// <summary>
        /// 系统错误消息（跨平台通用）
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="location"></param>
        void LogSysError(string msg, string location = "");
        /// <summary>
        /// 系统错误消息（跨平台通用）
        /// </summary>
        /// <param name="ex"></param>
        /// <param name="location"></param>
        void LogSysError(Exception ex, string location = "");

        /// <summary>
        /// 系统异常消息（跨平台通用）
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="location"></param>
        void LogSysWarn(string msg, string location = "");
        /// <summary>
        /// 系统异常消息（跨平台通用）
        /// </summary>
        /// <param name="ex"></param>
        /// <param name="location"></param>
        void LogSysWarn(Exception ex, string location = "");

        /// <summary>
        /// 系统消息（跨平台通用）
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="location"></param>
        void LogSysInfo(string msg, string location = "");
        /// <summary>
        /// 系统消息（跨平台通用）
        /// </summary>
        /// <param name="ex"></param>
        /// <param name="location"></param>
        void LogSysInfo(Exception ex, string location = "");

        /// <summary>
        /// 系统调试消息（跨平台通用，上线后取消该消息）
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="location"></param>
        void LogSysDebug(string msg, string location = "");
        /// <summary>
        /// 系统调试消息（跨平台通用，上线后取消该消息）
        /// </summary>
        /// <param name="ex"></param>
        /// <param name="location"></param>
        void LogSysDebug(Exception ex, string location = "");

        /// <summary>
        /// 业务跟踪消息（跨平台通用）
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="location"></param>
        void LogBusiBasic(string msg, string location = "");

        /// <summary>
        /// 业务致命消息（跨平台通用）
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="location"></param>
        void LogBusiError(string msg, string location = "");

        /// <summary>
        /// 业务异常消息（跨平台通用，业务流程已继续）
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="location"></param>
        void LogBusiWarn(string msg, string location = "");

        /// <summary>
        /// 关键实务信息，比如关键交易流程信息（跨平台通用，业务流程已继续）(暂时不用)
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="location"></param>
        void LogBusiInfo(string msg, string location = "");


        /// <summary>
        /// 业务调试消息（跨平台通用，上线后取消该消息）
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="location"></param>
        void LogBusiDebug(string msg, string location = "");


        /// <summary>
        /// 得到账户ID，用作日志记录文件名
        /// </summary>
        /// <returns></returns>
        string GetAccountID();

        /// <summary>
        /// Forwards quote click events.
        /// </summary>
        void PublishMessage(QuoteEvents msg);

    }
}
