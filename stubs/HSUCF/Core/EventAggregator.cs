// Stand-in for the HSUCF host framework: not served by any package registry.
using System;
using System.Collections.Generic;
using System.Linq;

namespace HSUCF.WPF.Core
{
    /// <summary>Receives messages of type T published on the event aggregator.</summary>
    public interface IHandle<in T>
    {
        /// <param name="srcHandleID">the ackType the publisher gave</param>
        void MsgHandle(T value, string srcHandleID = null);
    }

    public interface IEventAggregator
    {
        void Subscribe(object subscriber, string handleId = null);
        void Unsubscribe(object subscriber);
        void Publish<T>(T message = default, bool ackReceived = false, string ackType = null, params string[] handlerId);
    }

    /// <summary>
    /// Delivers each published message, synchronously, to every subscriber that implements
    /// IHandle&lt;T&gt;. When handler ids are given, only subscribers registered under one of
    /// those ids receive it; the ackType reaches the handler as srcHandleID. ackReceived is taken
    /// and not acted on: every delivery is synchronous.
    /// </summary>
    public class EventAggregator : IEventAggregator
    {
        private readonly List<KeyValuePair<object, string>> _subscribers = new List<KeyValuePair<object, string>>();

        public void Subscribe(object subscriber, string handleId = null)
        {
            if (subscriber == null)
                throw new ArgumentNullException(nameof(subscriber));
            lock (_subscribers)
            {
                _subscribers.RemoveAll(s => ReferenceEquals(s.Key, subscriber));
                _subscribers.Add(new KeyValuePair<object, string>(subscriber, handleId));
            }
        }

        public void Unsubscribe(object subscriber)
        {
            lock (_subscribers)
            {
                _subscribers.RemoveAll(s => ReferenceEquals(s.Key, subscriber));
            }
        }

        public void Publish<T>(T message = default, bool ackReceived = false, string ackType = null, params string[] handlerId)
        {
            var targets = (handlerId ?? new string[0]).Where(id => !string.IsNullOrEmpty(id)).ToList();
            List<KeyValuePair<object, string>> receivers;
            lock (_subscribers)
            {
                receivers = _subscribers.ToList();
            }
            foreach (var entry in receivers)
            {
                if (targets.Count > 0 && !targets.Contains(entry.Value))
                    continue;
                if (entry.Key is IHandle<T> handler)
                    handler.MsgHandle(message, ackType);
            }
        }
    }
}
