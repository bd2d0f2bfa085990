// Opaque native types of the mixed-mode image: the decompiled glue only takes their addresses.
internal struct CHSInsTraderSpi { }
/// <summary>
/// Empty structs give each native record a distinct type for pointers such as CHSInsTradeField*;
/// with no members, sizeof reports 1 and nothing can be read through them.
/// </summary>
internal struct CHSInsTradeField { }
internal struct CHSInsOrderField { }
internal struct CHSInsExerciseField { }
internal struct CHSInsCombActionField { }
internal struct CHSInsStopLossField { }
internal struct CHSInsLockField { }
internal struct CHSInsConditionField { }
/// <summary>
/// The native API types here, this one and CHSInsTraderApi, have no members either, so managed code
/// holds them only as pointers.
/// </summary>
internal struct CHSInsSMCertApi { }
internal struct CHSInsRspSubmitUserSystemInfoField { }
internal struct CHSInsRspStopLossStatusActionField { }
internal struct CHSInsRspStopLossInsertField { }
internal struct CHSInsRspStopLossActionField { }
internal struct CHSInsRspQuoteInsertField { }
internal struct CHSInsRspQuoteActionField { }
internal struct CHSInsRspQueryMaxOrderVolumeField { }
internal struct CHSInsRspQueryLockVolumeField { }
internal struct CHSInsRspQueryExerciseVolumeField { }
internal struct CHSInsRspQryTradingAccountField { }
internal struct CHSInsRspQryRiskSettleProductStatusField { }
internal struct CHSInsRspQryRiskSettleInvstPositionField { }
internal struct CHSInsRspQryProductCombiField { }
internal struct CHSInsRspQryInvestorPositionField { }
internal struct CHSInsRspQryInvestorPositionDetailField { }
internal struct CHSInsRspQryHisTransferField { }
internal struct CHSInsRspQryHisTradeField { }
internal struct CHSInsRspQryHisOrderField { }
internal struct CHSInsRspQryHisLockField { }
internal struct CHSInsRspQryHisExerciseField { }
internal struct CHSInsRspQryHisDeliverField { }
internal struct CHSInsRspQryHisCombActionField { }
internal struct CHSInsRspQryCombVolumeField { }
internal struct CHSInsRspQryCombActionPositionField { }
internal struct CHSInsRspQryCFMMCTradingAccountKeyField { }
internal struct CHSInsRspQryBillContentField { }
internal struct CHSInsRspOrderInsertField { }
internal struct CHSInsRspOrderActionField { }
internal struct CHSInsRspOptionSelfCloseInsertField { }
internal struct CHSInsRspOptionSelfCloseActionField { }
internal struct CHSInsRspOptQuoteInsertField { }
internal struct CHSInsRspOptQuoteActionField { }
internal struct CHSInsRspOperPasswordUpdateField { }
internal struct CHSInsRspLockInsertField { }
internal struct CHSInsRspForQuoteInsertField { }
internal struct CHSInsRspExerciseOrderInsertField { }
internal struct CHSInsRspExerciseOrderActionField { }
internal struct CHSInsRspConditionStatusActionField { }
internal struct CHSInsRspConditionInsertField { }
internal struct CHSInsRspConditionActionField { }
internal struct CHSInsRspCombActionInsertField { }
internal struct CHSInsRspBillConfirmField { }
internal struct CHSInsRspAuthenticateField { }
internal struct CHSInsTraderApi { }
internal struct CHSInsErrOptQuoteActionField { }
/// <summary>
/// These names, like _GUID and _EXCEPTION_POINTERS, are also declared in the global namespace by
/// the 001_SolsaRio files, so the two sets must stay in separate assemblies or they collide.
/// </summary>
internal struct CHSInsRspQryAccountField { }
internal struct CHSInsRspOperLoginField { }
internal struct CHSInsRspOperLogoutField { }
internal struct _EXCEPTION_POINTERS { }
internal struct _GUID { }
// gcroot slots: a GCHandle to the managed SPI, stored as an int.
internal struct ab { }
/// <summary>
/// SpiRoot and ManagedSpiRoot reach GcRootGetTarget in Module1 only through a cast to ab*, so all
/// three must keep one layout.
/// </summary>
internal struct SpiRoot { }
internal struct ManagedSpiRoot { }
internal struct LanguageSupport { }

namespace CLRHSInsTraderApi
{
	/// <summary>The native SPI object that forwards the SDK's callbacks to the managed SPI.</summary>
	internal struct CCLRHSInsTraderSpi_impl
	{
		/// <summary>
		/// DestructSpiImpl in Module1 sets both references to null; any managed reference added
		/// here needs clearing there too.
		/// </summary>
		public CCLRHSInsTraderSpi m_managed;
		public CCLRHSInsTraderSpi m_spi;
	}
}

namespace b
{
	/// <summary>
	/// NotStarted is 0, so a default-initialized value reads NotStarted.
	/// </summary>
	internal enum Progress { NotStarted, Started, Finished }
}
