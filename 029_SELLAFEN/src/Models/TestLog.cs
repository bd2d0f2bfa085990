/*
 * Keeps a process-wide log queue in static state: AddLog enqueues LogerTest records into the
 * ConcurrentQueue exposed by LogQueue, and EventSet exposes a static AutoResetEvent.
 */
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace SELLAFEN.Models
{
	public class TestLog
	{
		private static ConcurrentQueue<LogerTest> logQueue;
		private static AutoResetEvent eventSet;

		public static readonly TestLog instance = new TestLog();

		public static ConcurrentQueue<LogerTest> LogQueue
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return TestLog.logQueue;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				TestLog.logQueue = value;
			}
		}

		public static AutoResetEvent EventSet
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return TestLog.eventSet;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				TestLog.eventSet = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private TestLog()
		{
			Task.Factory.StartNew(delegate
			{
			});
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void AddLog(LogerTest log)
		{
			// LogQueue must be assigned first; the field starts null, so calling AddLog before
			// that throws NullReferenceException.
			TestLog.LogQueue.Enqueue(log);
		}
	}
}
