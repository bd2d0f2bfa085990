namespace Prironor.Business.Cmd.Services.Proto;
/// <summary>
/// Holds the protobuf file descriptor for one message type, InsApiOrderModel, built once when the
/// class is first used.
/// </summary>
public static class InsApiReflection {
  /// <summary>
  /// Assigned only in the static constructor, so it is already set whenever Descriptor is read.
  /// </summary>
  private static Google.Protobuf.Reflection.FileDescriptor descriptor;
  public static Google.Protobuf.Reflection.FileDescriptor Descriptor {
    get { return descriptor; }
  }
  /// <summary>
  /// Runs once, before the first access to any member, so every reader sees the same descriptor
  /// instance.
  /// </summary>
  static InsApiReflection() {
    // The Base64 pieces are joined into one string and decoded into the serialized descriptor
    // bytes.
    byte[] descriptorData = global::System.Convert.FromBase64String(
        string.Concat(
          "Cg1pbnNfYXBpLnByb3RvIvMDChBJbnNBcGlPcmRlck1vZGVsEhEKCUFjY291",
          "bnRJRBgBIAEoDBIQCghQYXNzV29yZBgCIAEoDBISCgpFeGNoYW5nZUlEGAMg",
          "ASgMEhQKDEluc3RydW1lbnRJRBgEIAEoDBISCgpPcmRlclByaWNlGAUgASgB",
          "EhMKC09yZGVyVm9sdW1lGAYgASgFEhEKCURpcmVjdGlvbhgHIAEoDBISCgpP",
          "ZmZzZXRGbGFnGAggASgMEhEKCUhlZGdlVHlwZRgJIAEoDBIUCgxPcmRlckNv",
          "bW1hbmQYCiABKAUSEQoJTWluVm9sdW1lGAsgASgFEhMKC1NwcmluZ1ByaWNl",
          "GAwgASgBEhUKDVN3YXBPcmRlckZsYWcYDSABKAwSFAoMVG9sZXJBYmlsaWJ5",
          "GA4gASgBEhIKClByaWNlSW5kZXgYDyABKAESGgoSSXNFbmFibGVQcmljZUlu",
          "ZGV4GBAgASgIEhEKCVRpbWVJbmRleBgRIAEoBRIZChFJc0VuYWJsZVRpbWVJ",
          "bmRleBgSIAEoCBIWCg5UcmFja1ByaWNlVHlwZRgTIAEoDBISCgpUcmFja1Rp",
          "bWVzGBQgASgFEhoKEklzRW5hYmxlVHJhY2tUaW1lcxgVIAEoCBIcChRJc1dp",
          "dGhkcmF3QWZ0ZXJUcmFjaxgWIAEoCGIGcHJvdG8z"));
    // No dependency descriptors are passed; the type info binds InsApiOrderModel and its parser,
    // listing 22 property names in field order, with no oneofs or nested types or enums.
    descriptor = Google.Protobuf.Reflection.FileDescriptor.FromGeneratedCode(descriptorData,
        new Google.Protobuf.Reflection.FileDescriptor[] { },
        new Google.Protobuf.Reflection.GeneratedClrTypeInfo(null, new Google.Protobuf.Reflection.GeneratedClrTypeInfo[] {
          new Google.Protobuf.Reflection.GeneratedClrTypeInfo(typeof(InsApiOrderModel), InsApiOrderModel.Parser, new[] { "AccountID", "PassWord", "ExchangeID", "InstrumentID", "OrderPrice", "OrderVolume", "Direction", "OffsetFlag", "HedgeType", "OrderCommand", "MinVolume", "SpringPrice", "SwapOrderFlag", "TolerAbiliby", "PriceIndex", "IsEnablePriceIndex", "TimeIndex", "IsEnableTimeIndex", "TrackPriceType", "TrackTimes", "IsEnableTrackTimes", "IsWithdrawAfterTrack" }, null, null, null)
        }));
  }
}
