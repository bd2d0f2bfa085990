/*
 * Lazily builds one shared console logger that writes to a Logs folder under the working directory
 * at first access, using double-checked locking so concurrent first callers create it only once.
 */
using System;
using HSUCF.Log;
using System.IO;
namespace SELLAFEN
{
	public class SELLAFENUserContext
	{
		private static readonly object _lockObj = new object();
		private static HsLogger _Logger;
		public static HsLogger Logger
		{
			get
			{
				if (_Logger == null)
				{
					lock (_lockObj)
					{
						if (_Logger == null)
						{
							_Logger = new HsLogger(HSLogType.Console);
							_Logger.SetLogDir(Path.Combine(Directory.GetCurrentDirectory(), "Logs"));
							_Logger.SetIoLogLevel(HSLogLevel.Error, false);
						}
					}
				}
				return _Logger;
			}
		}
	}
}
