using CLRHSInsTraderApi;

// Helpers of the decompiled glue that were native code of the mixed-mode image. The three gcroot
// slot names of the decompiled files are one slot, so their getters are GcRootGetTarget.
internal unsafe partial class Module1
{
	internal static CCLRHSInsTraderSpi GetSpi(ab* p) => GcRootGetTarget(p);
	internal static CCLRHSInsTraderSpi GetSpi(SpiRoot* p) => GcRootGetTarget((ab*)p);
	internal static CCLRHSInsTraderSpi GetManagedSpi(ManagedSpiRoot* p) => GcRootGetTarget((ab*)p);

	// Destructor body of the native SPI object: drops the managed SPI it forwards to.
	internal static void DestructSpiImpl(CCLRHSInsTraderSpi_impl* p)
	{
		p->m_managed = null;
		p->m_spi = null;
	}
}

namespace CLRHSInsSMCertApi
{
	public partial class CCLRHSInsSMCertApi
	{
		private unsafe void ReleaseNative() => api = null;
	}
}
