/*
 * Holds the reflection information for a message whose sixteen properties run from LocalID to
 * CombLegs. Its static constructor builds the file descriptor from embedded bytes. That descriptor
 * depends on UserCombLegModelReflection's descriptor. Because that dependency is read inside this
 * constructor, the other holder is initialized first.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Prironor.Business.Cmd.Services.Proto {

  /// <summary>Holder for reflection information generated from UserCombContractModel.proto</summary>
  public static class UserCombContractModelReflection {

    #region Descriptor
    /// <summary>File descriptor for UserCombContractModel.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Runs once, before the first read of Descriptor. It decodes the embedded bytes and links them
    /// to the dependency and the message type.
    /// </summary>
    static UserCombContractModelReflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChtVc2VyQ29tYkNvbnRyYWN0TW9kZWwucHJvdG8aFlVzZXJDb21iTGVnTW9k",
            "ZWwucHJvdG8ilQMKGlVzZXJDb21iQ29udHJhY3RNb2RlbFByb3RvEg8KB0xv",
            "Y2FsSUQYASABKAMSEAoIU2VydmVySUQYAiABKAUSFAoMRXhjaGFuZ2VUeXBl",
            "GAMgASgJEgwKBE5hbWUYBCABKAkSEQoJUHJvZHVjdElEGAUgASgJEhIKCkV4",
            "cGlyZURhdGUYBiABKAkSFQoNU3ByZWFkRm9ybXVsYRgHIAEoCRIUCgxNaW5Q",
            "cmljZVN0ZXAYCCABKAESEwoLTWluQmF0Y2hOdW0YCSABKAESEwoLTWF4QmF0",
            "Y2hOdW0YCiABKAESHAoUSW1wcm92ZU1hcmtldERhdGFFRlQYCyABKAgSGgoS",
            "QWdncmVzc2l2ZUJhdGNoTnVtGAwgASgBEhwKFEltcHJvdmVBZ2dyZXNzaXZl",
            "TGVnGA0gASgIEhoKEkltcHJvdmVBY3Rpb25PcmRlchgOIAEoCBIUCgxJc1Nw",
            "bGl0T3JkZXIYDyABKAgSKAoIY29tYkxlZ3MYECADKAsyFi5Vc2VyQ29tYkxl",
            "Z01vZGVsUHJvdG9CIaoCHk10LkJ1c2luZXNzLkNtZC5TZXJ2aWNlcy5Qcm90",
            "b2IGcHJvdG8z"));
      // The dependency array must contain the descriptor this file imports. The property names
      // must follow the descriptor's field order, since the library binds them by position. A null
      // enum list means the file declares no enums of its own.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::Prironor.Business.Cmd.Services.Proto.UserCombLegModelReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Prironor.Business.Cmd.Services.Proto.UserCombContractModelProto), global::Prironor.Business.Cmd.Services.Proto.UserCombContractModelProto.Parser, new[]{ "LocalID", "ServerID", "ExchangeType", "Name", "ProductID", "ExpireDate", "SpreadFormula", "MinPriceStep", "MinBatchNum", "MaxBatchNum", "ImproveMarketDataEFT", "AggressiveBatchNum", "ImproveAggressiveLeg", "ImproveActionOrder", "IsSplitOrder", "CombLegs" }, null, null, null)
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
