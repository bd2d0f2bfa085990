/*
 * Routed event arguments that carry a typed query request and gather its typed results in a list,
 * with a wait handle a handler can signal.
 */
using System.Collections.Generic;
using System.Windows;
using System.Threading;

namespace SELLAFEN
{
    public class QueryEventArgs<TRequest, TResponse> : RoutedEventArgs
    {
        public QueryEventArgs(RoutedEvent routedEvent, object source):base(routedEvent ,source)
        {
            // Starts unsignaled, so WaitOne blocks until Set; auto-reset releases one waiter, then
            // resets.
            QueryEvent = new AutoResetEvent(false);
            Result = new List<TResponse>();
        }

        /// <summary>
        /// 查询的同步事件
        /// </summary>
        public AutoResetEvent QueryEvent { get; private set; }
        /// <summary>
        /// 查询请求
        /// </summary>
        public TRequest Request { get; set; }
        /// <summary>
        /// 查询结果
        /// </summary>
        public List<TResponse> Result { get; set; }
    }
}
