// Opaque native types of the mixed-mode image: the decompiled glue only takes their addresses.
internal struct CHSInsMdApi { }
internal struct CHSInsMdSpi { }
internal struct CCLRHSInsMdSpi_impl { }
internal struct CHSInsRspInfoField { }
internal struct CHSInsRspOperLoginField { }
internal struct CHSInsRspOperLogoutField { }
internal struct CHSInsRspQryAccountField { }
internal struct CHSInsRspQryInstrumentField { }
internal struct CHSInsDepthMarketDataField { }
internal struct _GUID { }
internal struct _EXCEPTION_POINTERS { }
// gcroot slots (a GCHandle stored as an int) and the CRT's language-support object.
internal struct m { }
internal struct ao { }
internal struct LanguageSupport { }

namespace b
{
	internal enum Progress { NotStarted, Started, Finished }
}
