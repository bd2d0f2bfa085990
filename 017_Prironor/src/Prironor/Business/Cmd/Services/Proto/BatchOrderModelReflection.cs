/*
 * Builds the protobuf file descriptor for the batch order model once per process and exposes it
 * through the static Descriptor property. The static constructor decodes an embedded serialized
 * descriptor and passes an empty dependency list. It registers one generated message type with its
 * parser and the CLR property names that map onto that message's fields. Reflection and parsing
 * for that message then resolve through this descriptor.
 */
using System;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using pbr = global::Google.Protobuf.Reflection;

namespace Prironor.Business.Cmd.Services.Proto {

  public static class BatchOrderModelReflection {

    #region Descriptor
    /// <summary>File descriptor for BatchOrderModel.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    /// <summary>
    /// Only the static constructor assigns this field. The runtime runs that constructor before
    /// Descriptor is first read, so the getter never returns an unassigned value.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    static BatchOrderModelReflection() {
      // The serialized descriptor is stored as Base64 split across concatenated literals.
      // Concatenation restores one string before decoding, so the split points carry no meaning.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChhCYXRjaE9yZGVyTW9kZWwucHJvdG8aC2Jhc2UucHJvdG8qKgoHRGlyZWN0",
            "ehIICgRISUdIEAASBwoDTE9XEAESBwoDTk9OEAIqhwEKCUVudHJ1c3RCUxIM",
            "CghCU19CTEFOSxAAEgwKCEJTX0JVWV9PEAESDQoJQlNfU0VMTF9PEAISDwoL",
            "QlNfQlVZX09QRU4QAxIQCgxCU19TRUxMX0NMT1NFEAQSEQoNQlNfU0VMTF9P",
            "UEVOEAUSEgoOQlNfQlVZX0NMT1NFX1QQBipYCg1FbnRydXN0QWN0aW9uEhAK",
            "DEFDVElPTl9CTEFOSxAAEhEKDUFDVElPTl9JTlNFUlQQARIRCg1BQ1RJT05f",
            "TU9ESUZZEAISEQoNQUNUSU9OX0RFTEVURRADKkIKDEVudHJ1c3RTdGF0ZRIP",
            "CgtTVEFURV9CTEFOSxAAEhEKDVNUQVRFX1BFUkZJWEVEEAESCQoFU1RBVEUQ",
            "KipICgRIZWRnEgkKBUhlZGdlEAASDQoJTG9uZ0hlZGdlEAESDgoKU2hvcnRI",
            "ZWRnZRACEgsKB1NwZWNVbHQQAxIICgRDb3ZlchAEKlgKCUVudHJ1c3RCcxIM",
            "CghCU19CTEFOSxAAEg4KCkJTX1NVQlNDUklCRRABEgoKBkJTX1BVVBACEgwK",
            "CEJTX1JFREVFTRADEgoKBkJTX0JVWRAEEgcKA0JTX0UQBULTAQoSY29tLm10",
            "cHJvLnByb3RvYnVmQhhCYXRjaE9yZGVyTW9kZWxQcm90b3NIAaoCCk10LlBy",
            "b3RvYnVmqgILTXQuUHJvdG9idWbCAgpNdFxCYXNlTXRMq+EsAVlNdC5CYXNl",
            "LlByb3RvYnVmLlV0aWxpdHkuRGVzY3JpcHRvcnMuQnVsa09yZGVyTW9kZWxQ",
            "cm94eS5TdWJEaXJlY3RvcnkuQ29tbW9uqgIhQmFzZURhdGFGYWN0b3J5LlV0",
            "aWxpdHkuQ29tbW9uyqoCPE10QnVzaW5lc3MuQ29yZS5TZXJ2aWNlcy5Qcm90",
            "by5UcmFuc2llbnREb21haW5TZXJ2aWNlcy5NYW5hZ2VyBnByb3RvMw=="));
      // Property names are positional and must follow the message's field order in the descriptor.
      // The outer null registers no file-level enum CLR types. The three inner nulls register no
      // oneofs, nested enums or nested message types for the message.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Prironor.Business.Cmd.Services.Proto.UserBatchOrderModelproto), global::Prironor.Business.Cmd.Services.Proto.UserBatchOrderModelproto.Parser, new[]{ "BsFlag", "ActionFlag", "CmdId", "Code", "Amount", "Price", "Score", "Remark", "ExtraParam", "Direct", "EntrustBs" }, null, null, null)
          }));
    }
    #endregion
  }

}
