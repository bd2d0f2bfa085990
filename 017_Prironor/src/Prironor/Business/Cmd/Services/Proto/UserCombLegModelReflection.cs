/*
 * Builds the protobuf file descriptor for the UserCombLegModelProto message once per process and
 * exposes it through a read-only static property. The static constructor decodes an embedded
 * Base64 byte array. It then passes those bytes to the protobuf runtime along with the CLR message
 * type, its parser and its property names, so reflection can map descriptor fields to C#
 * properties.
 */
namespace Prironor.Business.Cmd.Services.Proto {

  /// <summary>Holder for reflection information generated from UserCombLegModel.proto</summary>
  public static class UserCombLegModelReflection {
    #region Descriptor
    /// <summary>File descriptor for UserCombLegModel.proto</summary>
    public static Google.Protobuf.Reflection.FileDescriptor Descriptor {
      // Returns the value set by the static constructor, which the runtime runs before the first
      // static member access, so callers never see it unset.
      get { return descriptor; }
    }
    private static Google.Protobuf.Reflection.FileDescriptor descriptor;

    static UserCombLegModelReflection() {
      // The pieces are joined before decoding. A malformed string throws FormatException here,
      // which then surfaces as TypeInitializationException on every later use of the class.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChZVc2VyQ29tYkxlZ01vZGVsLnByb3RvIvQEChVVc2VyQ29tYkxlZ01vZGVs",
            "UHJvdG8SDwoHTG9jYWxJRBgBIAEoAxISCgpNVFN5c3RlbUlEGAIgASgJEhIK",
            "Ck1UQnJva2VySUQYAyABKAkSEgoKT3BlcmF0b3JObxgEIAEoCRIQCghQYXNz",
            "d29yZBgFIAEoCRITCgtGdW5kQWNjb3VudBgGIAEoCRISCgpTZXF1ZW5jZUlE",
            "GAcgASgFEhQKDEV4Y2hhbmdlVHlwZRgIIAEoCRIRCglQcm9kdWN0SUQYCSAB",
            "KAkSEAoIQ29udHJhY3QYCiABKAkSEQoJRGlyZWN0aW9uGAsgASgJEgwKBE1v",
            "ZGUYDCABKAUSEQoJSGVkZ2VGbGFnGA0gASgJEg4KBk9DRmxhZxgOIAEoCRIQ",
            "CghCYXNlU2l6ZRgPIAEoARIWCg5NaW5TdXN0YWluU2l6ZRgQIAEoARIVCg1U",
            "b2xlcmFuY2VUaWNrGBEgASgBEhcKD0lzVXNlUHJpY2VEZXB0aBgSIAEoCBIS",
            "CgpQcmljZURlcHRoGBMgASgBEhMKC01pbk1vdmVUaWNrGBQgASgBEhQKDEFj",
            "dGl2ZVJlZ2lvbhgVIAEoARIZChFJc1VzZVN0b3BMb3NzVGljaxgWIAEoCBIU",
            "CgxTdG9wTG9zc1RpY2sYFyABKAESFQoNSXNVc2VUaW1lVGljaxgYIAEoCBIQ",
            "CghUaW1lVGljaxgZIAEoARIVCg1TdG9wUHJpY2VUeXBlGBogASgJEhcKD0lz",
            "QmFzZVNpemVUcmFkZRgbIAEoCBIbChNJc1N1c3RhaW5QcmljZURlcHRoGBwg",
            "ASgIEhQKDE9yZGVyQ29tbWFuZBgdIAEoBUIhqgIeTXQuQnVzaW5lc3MuQ21k",
            "LlNlcnZpY2VzLlByb3RvYgZwcm90bzM="));
      // The empty array declares no dependency on other proto files. The name list must follow the
      // message's field order and match UserCombLegModelProto's property names. The null arguments
      // register no oneofs, enums or nested types.
      descriptor = Google.Protobuf.Reflection.FileDescriptor.FromGeneratedCode(descriptorData,
          new Google.Protobuf.Reflection.FileDescriptor[] { },
          new Google.Protobuf.Reflection.GeneratedClrTypeInfo(null, new Google.Protobuf.Reflection.GeneratedClrTypeInfo[] {
            new Google.Protobuf.Reflection.GeneratedClrTypeInfo(typeof(global::Prironor.Business.Cmd.Services.Proto.UserCombLegModelProto), global::Prironor.Business.Cmd.Services.Proto.UserCombLegModelProto.Parser, new[]{ "LocalID", "MTSystemID", "MTBrokerID", "OperatorNo", "Password", "FundAccount", "SequenceID", "ExchangeType", "ProductID", "Contract", "Direction", "Mode", "HedgeFlag", "OCFlag", "BaseSize", "MinSustainSize", "ToleranceTick", "IsUsePriceDepth", "PriceDepth", "MinMoveTick", "ActiveRegion", "IsUseStopLossTick", "StopLossTick", "IsUseTimeTick", "TimeTick", "StopPriceType", "IsBaseSizeTrade", "IsSustainPriceDepth", "OrderCommand" }, null, null, null)
          }));
    }
    #endregion
  }
}
