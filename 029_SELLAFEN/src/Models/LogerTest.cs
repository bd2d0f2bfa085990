/*
 * Holds one log record as two strings, Path and LogerInfo; TestLog.AddLog queues these records.
 */
using System.Runtime.CompilerServices;

namespace SELLAFEN.Models
{
	public class LogerTest
	{
		private string path;
		private string logerInfo;
		public string Path
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.path;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.path = value;
			}
		}
		public string LogerInfo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.logerInfo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.logerInfo = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LogerTest()
		{
		}
	}
}
