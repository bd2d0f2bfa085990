/*
 * Holds a lazily built reflection descriptor for one protobuf message type, UfxOrderModel. A
 * static constructor parses embedded serialized descriptor bytes and binds the message type to its
 * CLR class, parser and 25 property names.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Prironor.Business.Cmd.Services.Proto;
/// <summary>Holder for reflection information generated from QuaneTec.proto</summary>
public static class QuaneTecReflection {
    #region Descriptor
    /// <summary>File descriptor for QuaneTec.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // The static constructor has already run when this getter is first used, so the descriptor
      // is set.
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned only once, inside the static constructor.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    static QuaneTecReflection() {
      // Decodes the serialized descriptor that FromGeneratedCode parses below.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "Cgxoc191ZngucHJvdG8iuwQKDVVmeE9yZGVyTW9kZWwSFAoMb3BfYnJhbmNo",
            "X25vGAEgASgMEhYKDm9wX2VudHJ1c3Rfd2F5GAIgASgMEhIKCm9wX3N0YXRp",
            "b24YAyABKAwSEQoJYnJhbmNoX25vGAQgASgFEhEKCWNsaWVudF9pZBgFIAEo",
            "DBIUCgxmdW5kX2FjY291bnQYBiABKAwSEAoIcGFzc3dvcmQYByABKAwSFwoP",
            "ZnV0dXJlc19hY2NvdW50GAggASgMEhYKDmZ1dHVfZXhjaF90eXBlGAkgASgM",
            "EhEKCWZ1dHVfY29kZRgKIAEoDBISCgplbnRydXN0X2JzGAsgASgMEhkKEWZ1",
            "dHVyZXNfZGlyZWN0aW9uGAwgASgMEhIKCmhlZGdlX3R5cGUYDSABKAwSGgoS",
            "ZnV0dV9lbnRydXN0X3ByaWNlGA4gASgBEhYKDmVudHJ1c3RfYW1vdW50GA8g",
            "ASgFEhQKDHNwcmluZ19wcmljZRgQIAEoARIWCg5mZXhfbWluX3ZvbHVtZRgR",
            "IAEoBRIYChBlbnRydXN0X29jY2FzaW9uGBIgASgMEhYKDnRpbWVfY29uZGl0",
            "aW9uGBMgASgMEhIKCnZhbGlkX2RhdGUYFCABKAUSGAoQdm9sdW1lX2NvbmRp",
            "dGlvbhgVIAEoDBISCgp3ZWF2ZV90eXBlGBYgASgMEhQKDGVudHJ1c3RfcHJv",
            "cBgXIAEoDBITCgtzZWNvbmRfY29kZRgYIAEoDBISCgphcmJpdF9jb2RlGBkg",
            "ASgMYgZwcm90bzM="));
      // No dependency files are passed. The single type info entry binds message index 0 to
      // UfxOrderModel and lists its property names in field-number order.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Prironor.Business.Cmd.Services.Proto.UfxOrderModel), global::Prironor.Business.Cmd.Services.Proto.UfxOrderModel.Parser, new[]{ "OpBranchNo", "OpEntrustWay", "OpStation", "BranchNo", "ClientId", "FundAccount", "Password", "FuturesAccount", "FutuExchType", "FutuCode", "EntrustBs", "FuturesDirection", "HedgeType", "FutuEntrustPrice", "EntrustAmount", "SpringPrice", "FexMinVolume", "EntrustOccasion", "TimeCondition", "ValidDate", "VolumeCondition", "WeaveType", "EntrustProp", "SecondCode", "ArbitCode" }, null, null, null)
          }));
    }
    #endregion

}
#endregion Designer generated code
