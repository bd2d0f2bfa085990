/*
 * Builds and exposes the protobuf reflection descriptor for the CommContidionModel message. The
 * static constructor turns an embedded Base64 payload into bytes and hands them to
 * FileDescriptor.FromGeneratedCode. That call binds the descriptor to the CommContidionModel type,
 * its Parser and twenty property names. The runtime runs the static constructor before Descriptor
 * is first read, so callers never see it unset.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

namespace Prironor.Business.Cmd.Services.Proto {
  public static class CommcontidionModelReflection {
    #region Descriptor

    /// <summary>
    /// Assigned once in the static constructor and never replaced, so every caller shares one
    /// instance.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    static CommcontidionModelReflection() {
      // The chunks are joined in order and decoded as one serialized descriptor, so they must stay
      // in order and unchanged.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChlDb21tY29udGlkaW9uX21vZGVsLnByb3RvIqEEChJDb21tQ29udGlkaW9u",
            "TW9kZWwSIQoZY29udGluZ2VudF9jb25kaXRpb25fdHlwZRgBIAEoDBIdChVj",
            "b250aW5nZW50X3ByaWNlX3R5cGUYAiABKAwSFwoPY29udGluZ2VudF90eXBl",
            "GAMgASgMEhgKEGNvbnRpbmdlbnRfcHJpY2UYBCABKAESGAoQY29udGluZ2Vu",
            "dF90aW1lcxgFIAEoBRIfChdmdXR1X2VudHJ1c3RfcHJpY2VfdHlwZRgGIAEo",
            "DBIZChFwaXJjZV9mbG9hdF90aWNrcxgHIAEoARITCgthY3RpdmVfZGF0ZRgI",
            "IAEoBRIXCg9zdG9wX2xvc3NfcHJpY2UYCSABKAESGQoRc3RvcF9wcm9maXRf",
            "cHJpY2UYCiABKAESFgoObG9zc19iYXNlX3R5cGUYCyABKAwSGAoQbG9zc19w",
            "cmljZV9mbG9hdBgMIAEoARIXCg9sb3NzX3ByaWNlX3R5cGUYDSABKAwSEgoK",
            "bG9zc190aW1lcxgOIAEoBRIZChFwcm9maXRfcHJpY2VfdHlwZRgPIAEoDBIU",
            "Cgxwcm9maXRfdGltZXMYECABKAUSGAoQY2xvc2VfcHJpY2VfdHlwZRgRIAEo",
            "DBIZChFwcmljZV9mbG9hdF90aWNrcxgSIAEoARIZChFzdG9wX2VudHJ1c3Rf",
            "ZmxhZxgTIAEoDBIXCg9jb250aW5nZW50X3RpbWUYFCABKAVCIaoCHk10LkJ1",
            "c2luZXNzLkNtZC5TZXJ2aWNlcy5Qcm90b2IGcHJvdG8z"));
      // The empty array means no other descriptors are imported, and the trailing nulls mean no
      // oneofs, nested enums, extensions or nested types. The property names match the message
      // fields by position, so PirceFloatTicks and PriceFloatTicks both keep their places.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Prironor.Business.Cmd.Services.Proto.CommContidionModel), global::Prironor.Business.Cmd.Services.Proto.CommContidionModel.Parser, new[]{ "ContingentConditionType", "ContingentPriceType", "ContingentType", "ContingentPrice", "ContingentTimes", "FutuEntrustPriceType", "PirceFloatTicks", "ActiveDate", "StopLossPrice", "StopProfitPrice", "LossBaseType", "LossPriceFloat", "LossPriceType", "LossTimes", "ProfitPriceType", "ProfitTimes", "ClosePriceType", "PriceFloatTicks", "StopEntrustFlag", "ContingentTime" }, null, null, null, null)
          }));
    }
    #endregion
  }
}

#endregion Designer generated code
