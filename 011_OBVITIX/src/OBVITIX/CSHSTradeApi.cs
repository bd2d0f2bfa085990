/*
 * Gives this proxy, which holds two unmanaged pointers, the IDisposable pattern: Dispose()
 * forwards true to the virtual overload, which calls Y.
 */
using System;

namespace OBVITIX
{
	public partial class CSHSTradeApi : System.IDisposable
	{
		private unsafe Y.pz* nativeApi;
		private unsafe Y.JT* nativeHandler;

		/// <summary>
		/// Dispose函数
		/// </summary>
		/// <param name="disposing"></param>
		protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				Y();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			// Runs after the true path, so the GC skips finalizing this object.
			System.GC.SuppressFinalize(this);
		}
	}
}
