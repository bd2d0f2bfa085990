/*
 * Holds a native market-data SPI pointer given by the caller and exposes it through the standard
 * dispose pattern.
 */
using System;

namespace CExpCalcMgrBridge
{
    /// <summary>
    ///行情适配器 丢给管理类式用
    /// </summary>
    public partial class CCLRExpMdAdptSpi : IDisposable
    {
        //指针数据区
        unsafe Utilities.NativeMdSpi* m_srcAdptSpi;

        //构造函数
        public unsafe CCLRExpMdAdptSpi(Utilities.NativeMdSpi* pSpi)
        {
            // The pointer is stored exactly as passed, with no null check.
            m_srcAdptSpi = pSpi;
        }

        private void DisposeUnManageMem()
        {
        }
        protected virtual void Dispose(bool disposing)
        {
            // Only an explicit Dispose call passes true into this branch.
            if (disposing)
            {
                // 释放 managed 资源
                DisposeUnManageMem();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            // Tells the runtime not to finalize this object after explicit disposal.
            GC.SuppressFinalize(this);
        }
    }
}
