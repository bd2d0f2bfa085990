/*
 * Implements the dispose pattern for an unmanaged pointer: Dispose calls Dispose(true), which runs
 * ReleaseNative, then suppresses finalization.
 */
using System;
using System.Runtime.InteropServices;

namespace CLRHSInsSMCertApi
{
    public partial class CCLRHSInsSMCertApi : IDisposable
    {
        private unsafe CHSInsSMCertApi * api;

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // With disposing false nothing runs, so ReleaseNative is reached only through
            // Dispose().
            if (disposing)
            {
                ReleaseNative();
                return ;
            } 
        }
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

}
