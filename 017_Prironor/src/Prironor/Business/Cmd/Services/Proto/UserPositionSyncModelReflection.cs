/*
 * Builds the protobuf file descriptor for the position-sync message from embedded bytes. It binds
 * the six listed property names, by position, to the UserPositionSyncModel type and its Parser.
 * Callers reach the result through the static Descriptor property, which the static constructor
 * fills before first use.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Prironor.Business.Cmd.Services.Proto {

[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public static class UserPositionSyncModelReflection {

  #region Descriptor
  public static pbr::FileDescriptor Descriptor {
    get { return descriptor; }
  }
  private static pbr::FileDescriptor descriptor;

  static UserPositionSyncModelReflection() {
    byte[] descriptorData = global::System.Convert.FromBase64String(
        string.Concat(
          "ChtVc2VyUG9zaXRpb25TeW5jTW9kZWwucHJvdG8ilAEKFVVzZXJQb3NpdGlv",
          "blN5bmNNb2RlbBISCgpFeGNoYW5nZUlEGAEgASgJEhEKCVByb2R1Y3RJRBgC",
          "IAEoCRIUCgxJbnN0cnVtZW50SUQYAyABKAkSEQoJSGVkZ2VUeXBlGAQgASgJ",
          "EhMKC05ldFBvc2l0aW9uGAUgASgFEhYKDlRhcmdldFBvc2l0aW9uGAYgASgF",
          "QiGqAh5NdC5CdXNpbmVzcy5DbWQuU2VydmljZXMuUHJvdG9iBnByb3RvMw=="));
    descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
        new pbr::FileDescriptor[] { },
        new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
          new pbr::GeneratedClrTypeInfo(typeof(global::Prironor.Business.Cmd.Services.Proto.UserPositionSyncModel), global::Prironor.Business.Cmd.Services.Proto.UserPositionSyncModel.Parser, new[]{ "ExchangeID", "ProductID", "InstrumentID", "HedgeType", "NetPosition", "TargetPosition" }, null, null, null)
        }));
  }
  #endregion
}

}
#endregion Designer generated code
