/*
 * Gives this proxy, which holds two unmanaged pointers, the IDisposable pattern: Dispose() calls
 * the virtual Dispose(true), which runs Y, and then suppresses finalization.
 */
using System;

namespace OBVITIX
{
	// proxy 类
	public partial class CSHSMdApi : System.IDisposable
	{
		private unsafe Y.bj* nativeApi;
		private unsafe Y.ae* nativeHandler;

		/// <summary>
		/// 析构
		/// </summary>
		/// <param name="disposing"></param>
		protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
		{
			// A false argument skips Y entirely.
			if (disposing)
			{
				Y();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}
}
