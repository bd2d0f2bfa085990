// Opaque native types of the mixed-mode image (CRT, std containers, SDK structs): the decompiled glue only takes their addresses.
internal struct CHSUFXTraderApi { }
/// <summary>
/// None of these SDK types is given fields here, so their sizes in C# say nothing about the native
/// records.
/// </summary>
internal struct CHSRspInfo_C { }
internal struct _anon_struct { }
internal struct _anon_struct_2 { }
internal struct _s_ThrowInfo { }
internal struct _List_node { }
internal struct CThostFtdcTraderSpi { }
internal struct _Iterator_base { }
internal struct _Container_base { }
internal struct _s_std_exception_data { }
internal struct type_info { }
internal struct _s_FuncInfo { }
internal struct _anon_struct_6 { }
internal struct _anon_struct_4 { }
internal struct _anon_struct_3 { }
internal struct CshsQutoFtdcDisseminationField { }
internal struct CThostFtdcTraderApi { }
internal struct CThostFtdcMdApi { }
internal struct CShsQutoFtdcDepthMarketDataField { }
internal struct CHSRspTransfer_C { }
internal struct CHSRspSysConfig_C { }
internal struct CHSRspQueryBillContent_C { }
internal struct CHSRspQueryBankBalance_C { }
internal struct CHSRspQueryBankAccountMoneyRequest_C { }
internal struct CHSRspQryPositionDetail_C { }
internal struct CHSRspQryMargin_C { }
internal struct CHSRspQryExchangeRate_C { }
internal struct CHSRspQryDepthMarketData_C { }
internal struct CHSRspQryCommission_C { }
/// <summary>
/// Only compared with null in ConvertClientNotice; no member of it is read.
/// </summary>
internal struct CHSRspQryClientNotice_C { }
internal struct CHSRspFundTransfer_C { }
internal struct CHSRspBillConfirm_C { }
/// <summary>
/// Passed to the order hook wt, whose body ignores it.
/// </summary>
internal struct CHSOrder_C { }
// gcroot slot: a GCHandle to the managed SPI, stored as an int.
internal struct el { }
// Start-up progress of the C++ module.
internal enum NR { NotStarted, Started, Finished }

namespace std
{
	internal struct cd { }
	internal struct ce { }
	internal struct ch { }
	/// <summary>
	/// Used only through pointers and read as raw bytes by the Module1 string helpers, so being
	/// empty gives it no layout of its own; aar copies at most 15 characters into it.
	/// </summary>
	internal struct ck { }
	internal struct cr { }
	internal struct eb { }
	internal struct ec { }
	internal struct ed { }
	/// <summary>
	/// ee, eh and ek are the tree types whose key lookups in Module1 return null without reading
	/// them.
	/// </summary>
	internal struct ee { }
	internal struct ef { }
	internal struct eg { }
	internal struct eh { }
	internal struct ei { }
	internal struct ej { }
	internal struct ek { }
	/// <summary>
	/// gk, gq and gs are reset by writing zero to their first four bytes.
	/// </summary>
	internal struct gk { }
	/// <summary>
	/// gl, gr and gt are released with Marshal.FreeHGlobal, so they must come from that allocator.
	/// </summary>
	internal struct gl { }
	internal struct gm { }
	/// <summary>
	/// ael returns null for any gn pointer passed in.
	/// </summary>
	internal struct gn { }
	internal struct go { }
	internal struct gp { }
	internal struct gq { }
	internal struct gr { }
	internal struct gs { }
	internal struct gt { }
	internal struct gu { }
	internal struct gv { }
	internal struct gw { }
	internal struct gx { }
	internal struct hb { }
	internal struct hd { }
	internal struct hg { }
	internal struct hh { }
	internal struct hi { }
	internal struct hj { }
	internal struct hk { }
	internal struct hl { }
	internal struct hm { }
	internal struct hn { }
	internal struct ho { }
}

namespace Y
{
	internal struct ae { }
	internal struct bj { }
	internal struct pz { }
	internal struct J1 { }
	internal struct JT { }
	internal struct Jz { }
	internal struct af { }
	internal struct cs { }
	internal struct ct { }
	internal struct cu { }
	internal struct cv { }
	internal struct cw { }
	internal struct cx { }
	internal struct cy { }
	internal struct cz { }
	internal struct da { }
	internal struct db { }
	internal struct de { }
	internal struct df { }
	internal struct dg { }
	internal struct dz { }
	internal struct ea { }
	internal struct fs { }
	internal struct i6 { }
}

internal struct TraderSpiHandle { }
internal struct _anon_struct_236 { }
