/*
 * Defines a protobuf message that carries one double, OrderPercent, and the reflection holder
 * whose static constructor builds the file descriptor from embedded bytes. The message's static
 * Descriptor reads MessageTypes[0] from that holder, so the first read of it runs the holder's
 * initialization. Writing and size calculation skip OrderPercent when it equals 0. Tags the parser
 * does not know are kept in _unknownFields and written again after the known field, so
 * unrecognised data survives a parse-and-write round trip.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Prironor.Business.Cmd.Services.Proto {

  /// <summary>Holder for reflection information generated from SnipeOrderModel.proto</summary>
  public static class SnipeOrderModelReflection {

    #region Descriptor
    /// <summary>File descriptor for SnipeOrderModel.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Runs once, before the first read of Descriptor. It decodes the embedded descriptor bytes and
    /// binds them to the message class, its Parser and the property name OrderPercent. The file has
    /// no dependencies and no enums, so it passes an empty descriptor array and a null enum list.
    /// </summary>
    static SnipeOrderModelReflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChZTbmlwZU9yZGVyTW9kZWwucHJvdG8iKwoVU25pcGVPcmRlck1vZGVsUHJv",
            "dG8SEgoKT3JkZXJQZXJjZW50GAEgASgBQiGqAh5NdC5CdXNpbmVzcy5DbWQu",
            "U2VydmljZXMuUHJvdG9iBnByb3RvMw=="));
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Prironor.Business.Cmd.Services.Proto.SnipeOrderModelProto), global::Prironor.Business.Cmd.Services.Proto.SnipeOrderModelProto.Parser, new[]{ "OrderPercent" }, null, null, null)
          }));
    }
    #endregion

  }
  #region Messages
  public sealed class SnipeOrderModelProto : pb::IMessage<SnipeOrderModelProto> {
    private pb::UnknownFieldSet _unknownFields;

    public SnipeOrderModelProto() {
    }

    /// <summary>
    /// OrderPercent is a value type and is copied directly, while the unknown-field set goes
    /// through UnknownFieldSet.Clone. Clone() relies on this constructor.
    /// </summary>
    public SnipeOrderModelProto(SnipeOrderModelProto other) : this() {
      orderPercent_ = other.orderPercent_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    public SnipeOrderModelProto Clone() {
      return new SnipeOrderModelProto(this);
    }

    /// <summary>Field number for the "OrderPercent" field.</summary>
    public const int OrderPercentFieldNumber = 1;
    private double orderPercent_;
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
      // Compares the raw bits of the doubles instead of using ==, so two NaN values count as equal
      // and 0.0 differs from -0.0.
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(OrderPercent, other.OrderPercent)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Starts at 1 and XORs in only non-default values, so an empty message hashes to 1. Equal
    /// messages give equal hashes.
    /// </summary>
    public override int GetHashCode() {
      int hash = 1;
      if (OrderPercent != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(OrderPercent);
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (OrderPercent != 0D) {
        // Tag 9 is field 1 shifted left three bits with wire type 1, the 64-bit type, giving
        // (1<<3)|1.
        output.WriteRawTag(9);
        output.WriteDouble(OrderPercent);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (OrderPercent != 0D) {
        // One tag byte plus eight fixed bytes for the double. For example, OrderPercent = 0.5
        // gives 9 bytes, and 0 gives an empty message of 0 bytes.
        size += 1 + 8;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// A null argument is ignored. A zero OrderPercent in the other message never overwrites a
    /// non-zero value here. Unknown fields from both messages are combined.
    /// </summary>
    public void MergeFrom(SnipeOrderModelProto other) {
      if (other == null) {
        return;
      }
      if (other.OrderPercent != 0D) {
        OrderPercent = other.OrderPercent;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Keeps any unrecognised tag together with its value, so WriteTo can emit it again.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 9: {
            OrderPercent = input.ReadDouble();
            break;
          }
        }
      }
    }

    /// <summary>
    /// The factory builds a fresh, empty instance for each parse. The reflection holder also passes
    /// this parser when it registers the type.
    /// </summary>
    static readonly pb::MessageParser<SnipeOrderModelProto> _parser = new pb::MessageParser<SnipeOrderModelProto>(() => new SnipeOrderModelProto());
    public static pb::MessageParser<SnipeOrderModelProto> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      get { return global::Prironor.Business.Cmd.Services.Proto.SnipeOrderModelReflection.Descriptor.MessageTypes[0]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

  }
  #endregion

}

#endregion Designer generated code
