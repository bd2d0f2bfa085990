/*
 * Wraps a native command API pointer and a native callback object for managed callers. RegisterSpi
 * gives the native callback object a managed CSHSCmdSpi target. ReleaseApi and Dispose() both
 * reach Dispose(true), which frees and deletes that callback object.
 */
using System;
using System.Runtime.InteropServices;

namespace HSCMDAPI_CLR{
    //指令API
    public class CSHSCmdApi : IDisposable{
        unsafe protected ClrSupport.NativeCmdApi* m_hsCmdApi;
        unsafe protected NativeCmdSpi* m_hsCmdSpi;
        unsafe private void Release(){
            NativeCmdSpi* spi = m_hsCmdSpi;
            if (spi != null){
                // The handle's address lies inside spi's own memory, so it must be freed before
                // spi is deleted.
                Module1.FreeSpiHandle((NativeSpiBase*)((byte*)spi + 4));
                Module1.delete(spi);
                // Clearing the pointer makes any later Release call skip the free and delete.
                m_hsCmdSpi = null;
            }
        }
        /// <summary>
        /// 释放接口实例
        /// </summary>
        /// <remarks>
        /// <para>该方法用于释放CSHSCmdApi接口的实例。</para>
        /// </remarks>
        public virtual void ReleaseApi(){
            if (this != null)
            {
                ((IDisposable)this).Dispose();
            }
        }
        /// <summary>
        /// 向监控指令API注册接口回调接口实例
        /// </summary>
        /// <remarks>
        /// <para>该方法用于向监控指令API传入接口回调的实例。</para>
        /// </remarks>
        unsafe public virtual void RegisterSpi(CSHSCmdSpi pSpi){
            Module1.SetSpiTarget(m_hsCmdSpi, pSpi);
        }
        /// <summary>
        /// 析构函数
        /// </summary>
        virtual protected void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0){
            if (A_0){ Release(); }
        }
        #region IDisposable Members
        public void Dispose(){ Dispose(true); System.GC.SuppressFinalize(this); }
        #endregion
    };
}
