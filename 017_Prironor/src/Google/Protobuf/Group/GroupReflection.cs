/*
 * Builds the reflection descriptor for the group message types once per process and exposes it
 * through a read-only property. The static constructor decodes an embedded Base64 descriptor. It
 * then links that descriptor with the ModeType enum, the User and GroupEntrustProto classes, their
 * parsers and their property names. The field is assigned only there, so Descriptor is set before
 * any member of the class is first used.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Google.Protobuf.Group {

  /// <summary>Holder for reflection information generated from group.proto</summary>
  public static class GroupReflection {
    #region Descriptor
    private static pbr::FileDescriptor descriptor;

    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    #endregion
    static GroupReflection() {
      // FromBase64String throws FormatException if the joined text is not valid Base64, which
      // would make the type initializer fail.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "Cgtncm91cC5wcm90bxIFZ3JvdXAiigEKBFVzZXISEgoKTVRTeXN0ZW1JRBgB",
            "IAEoCRISCgpNVEJyb2tlcklEGAIgASgJEhIKCk9wZXJhdG9yTm8YAyABKAkS",
            "EAoIUGFzc3dvcmQYBCABKAkSEwoLRnVuZEFjY291bnQYBSABKAkSEAoIbXVs",
            "dGlwbHkYBiABKAESDQoFbGV2ZWwYByABKAUi+gEKEUdyb3VwRW50cnVzdFBy",
            "b3RvEhAKCGV4Y2hhbmdlGAEgASgJEgwKBGNvZGUYAiABKAkSEQoJZGlyZWN0",
            "aW9uGAMgASgJEg4KBm9mZnNldBgEIAEoCRINCgVoZWRnZRgFIAEoCRIRCgl3",
            "ZWF2ZXR5cGUYBiABKAkSDgoGdm9sdW1lGAcgASgFEg0KBXByaWNlGAggASgB",
            "EhEKCWdyb3VwbmFtZRgJIAEoCRIdCgRtb2RlGAogASgOMg8uZ3JvdXAuTW9k",
            "ZVR5cGUSEwoLdG90YWx3ZWlnaHQYCyABKAESGgoFdXNlcnMYDCADKAsyCy5n",
            "cm91cC5Vc2VyKiEKCE1vZGVUeXBlEgkKBVJBVElPEAASCgoGV0VJR0hUEAFC",
            "GKoCFUdvb2dsZS5Qcm90b2J1Zi5Hcm91cGIGcHJvdG8z"));
      // The empty array declares no dependencies on other file descriptors, and each
      // GeneratedClrTypeInfo pairs a message type with its parser and field property names.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::Google.Protobuf.Group.ModeType), }, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Google.Protobuf.Group.User), global::Google.Protobuf.Group.User.Parser, new[]{ "MTSystemID", "MTBrokerID", "OperatorNo", "Password", "FundAccount", "Multiply", "Level" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Google.Protobuf.Group.GroupEntrustProto), global::Google.Protobuf.Group.GroupEntrustProto.Parser, new[]{ "Exchange", "Code", "Direction", "Offset", "Hedge", "Weavetype", "Volume", "Price", "Groupname", "Mode", "Totalweight", "Users" }, null, null, null)
          }));
    }

  }
}

#endregion Designer generated code
