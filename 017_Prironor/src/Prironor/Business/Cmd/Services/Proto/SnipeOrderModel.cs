/*
 * Defines a protobuf message holding one double, OrderPercent, plus a reflection class whose
 * static constructor builds the file descriptor from embedded bytes. The message's Descriptor
 * reads the first message type of that file descriptor. Writing, sizing and object merging all
 * skip the field when it is zero, so a zero value and an unset one look the same on the wire.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Prironor.Business.Cmd.Services.Proto {

  #region Descriptor
  public static class SnipeOrderModelReflection {

    private static pbr::FileDescriptor descriptor;
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }

    static SnipeOrderModelReflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChVTbmlwZU9yZGVyTW9kZWwucHJvdG8iLAoUU25pcGVPcmRlck1vZGVsUHJv",
            "dG8SFAoMT3JkZXJQZXJjZW50GAEgASgBQiGqAh5NdC5CdXNpbmVzcy5DbWQu",
            "U2VydmljZXMuUHJvdG9iBnByb3RvMw=="));
      // The type info links the message class and its parser to the single property name
      // OrderPercent, with no dependency files.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Prironor.Business.Cmd.Services.Proto.SnipeOrderModelProto), global::Prironor.Business.Cmd.Services.Proto.SnipeOrderModelProto.Parser, new[]{ "OrderPercent" }, null, null, null)
          }));
    }
  }
  #endregion

  #region Messages

  /// <summary>
  ///狙击停价单
  /// </summary>
  public sealed partial class SnipeOrderModelProto : pb::IMessage<SnipeOrderModelProto> {
    private static readonly pb::MessageParser<SnipeOrderModelProto> _parser = new pb::MessageParser<SnipeOrderModelProto>(() => new SnipeOrderModelProto());
    public static pb::MessageParser<SnipeOrderModelProto> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      get { return global::Prironor.Business.Cmd.Services.Proto.SnipeOrderModelReflection.Descriptor.MessageTypes[0]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public SnipeOrderModelProto() {
    }

    /// <summary>
    /// Copies the only field, which is the whole of what Clone relies on.
    /// </summary>
    public SnipeOrderModelProto(SnipeOrderModelProto other) : this() {
      orderPercent_ = other.orderPercent_;
    }

    public SnipeOrderModelProto Clone() {
      return new SnipeOrderModelProto(this);
    }

    public const int OrderPercentFieldNumber = 1;
    private double orderPercent_;
    /// <summary>
    ///订单完成百分比（已完成数量/委托数量*100）
    /// </summary>
    public double OrderPercent {
      get { return orderPercent_; }
      set {
        orderPercent_ = value;
      }
    }

    public override bool Equals(object other) {
      return Equals(other as SnipeOrderModelProto);
    }

    public bool Equals(SnipeOrderModelProto other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // The double comparison uses !=, so two messages both holding NaN compare unequal, while 0.0
      // and -0.0 compare equal.
      if (OrderPercent != other.OrderPercent) return false;
      return true;
    }

    public override int GetHashCode() {
      int hash = 1;
      // A zero value leaves the hash at its starting value of 1, so every default message hashes
      // to 1.
      if (OrderPercent != 0D) hash ^= OrderPercent.GetHashCode();
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (OrderPercent != 0D) {
        // Tag 9 is field number 1 shifted left three bits, ORed with wire type 1 for fixed 64-bit
        // values: (1 << 3) | 1 = 9.
        output.WriteRawTag(9);
        output.WriteDouble(OrderPercent);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (OrderPercent != 0D) {
        // One tag byte plus eight fixed bytes for the double, so any nonzero value costs 9 bytes.
        size += 1 + 8;
      }
      return size;
    }

    public void MergeFrom(SnipeOrderModelProto other) {
      if (other == null) {
        return;
      }
      // A zero in other never overwrites this message's value.
      if (other.OrderPercent != 0D) {
        OrderPercent = other.OrderPercent;
      }
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at end of input, ending the loop. If field 1 appears twice, the last
      // value read wins.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 9: {
            OrderPercent = input.ReadDouble();
            break;
          }
        }
      }
    }
  }

  #endregion

}

#endregion Designer generated code
