/*
 * Builds the Protobuf file descriptor for the LossProfitModel message once, on first use of the
 * class, so that reflection-based Protobuf features can look up its fields. The static constructor
 * decodes an embedded base64 blob into bytes. It passes them to FileDescriptor.FromGeneratedCode
 * with no dependency descriptors, binding the LossProfitModel type and its Parser to sixteen
 * property names. Descriptor exposes the result.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Prironor.Business.Cmd.Services.Proto {

  /// <summary>Holder for reflection information generated from lossprofit_model.proto</summary>
  public static class LossprofitModelReflection {
    #region Descriptor
    /// <summary>File descriptor for lossprofit_model.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Returns the field set by the static constructor, which the runtime runs before first
      // access, so callers never see it unset.
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned once, inside the static constructor.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Runs at most once per app domain, so the descriptor is not rebuilt.
    /// </summary>
    static LossprofitModelReflection() {
      // A malformed base64 string makes Convert.FromBase64String throw, which surfaces as a
      // TypeInitializationException.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChZsb3NzcHJvZml0X21vZGVsLnByb3RvIq8DCg9Mb3NzUHJvZml0TW9kZWwS",
            "FwoPc3RvcF9sb3NzX3ByaWNlGAEgASgBEhkKEXN0b3BfcHJvZml0X3ByaWNl",
            "GAIgASgBEhcKD2xvc3NfYmFzZV9wcmljZRgDIAEoARIeChZsb3NzX3ByaWNl",
            "X2Zsb2F0X3RpY2tzGAQgASgBEhcKD2xvc3NfcHJpY2VfdHlwZRgFIAEoDBIS",
            "Cgpsb3NzX3RpbWVzGAYgASgFEhkKEXByb2ZpdF9wcmljZV90eXBlGAcgASgM",
            "EhQKDHByb2ZpdF90aW1lcxgIIAEoBRIYChBjbG9zZV9wcmljZV90eXBlGAkg",
            "ASgMEhkKEXByaWNlX2Zsb2F0X3RpY2tzGAogASgBEhkKEXN0b3BfZW50cnVz",
            "dF9mbGFnGAsgASgMEh0KFXN0cmF0ZWd5X2VudHJ1c3RfZGF0ZRgMIAEoBRId",
            "ChVzdHJhdGVneV9lbnRydXN0X3RpbWUYDSABKAUSFwoPY29udGluZ2VudF9k",
            "YXRlGA4gASgFEhcKD2NvbnRpbmdlbnRfdGltZRgPIAEoBRIRCgllcnJvcl9t",
            "c2cYECABKAxCIaoCHk10LkJ1c2luZXNzLkNtZC5TZXJ2aWNlcy5Qcm90b2IG",
            "cHJvdG8z"));
      // The empty array means no other descriptors are imported.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Prironor.Business.Cmd.Services.Proto.LossProfitModel), global::Prironor.Business.Cmd.Services.Proto.LossProfitModel.Parser, new[]{ "StopLossPrice", "StopProfitPrice", "LossBasePrice", "LossPriceFloatTicks", "LossPriceType", "LossTimes", "ProfitPriceType", "ProfitTimes", "ClosePriceType", "PriceFloatTicks", "StopEntrustFlag", "StrategyEntrustDate", "StrategyEntrustTime", "ContingentDate", "ContingentTime", "ErrorMsg" }, null, null, null)
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
