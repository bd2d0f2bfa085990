/*
 * Disposing calls ReleaseNative when invoked with disposing true, then suppresses finalization.
 * Dispose(false) does nothing here.
 */
using System;

namespace SolsaRio
{
	public partial class CSolsaRio : System.IDisposable
	{
		private unsafe CHSInsMdApi* api;
		private unsafe CCLRHSInsMdSpi_impl* m_spi;

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				ReleaseNative();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}
}
