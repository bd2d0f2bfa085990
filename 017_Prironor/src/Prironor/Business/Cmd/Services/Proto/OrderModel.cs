/*
 * Builds the protobuf file descriptor for the order message and defines an order message that
 * holds two repeated lists of nested order messages. The static constructor of
 * OrderModelReflection turns embedded descriptor bytes into a FileDescriptor. It links the
 * descriptors this file depends on and binds OrderModel, its Parser and its property names.
 * OrderModel.Descriptor reads its message type from that descriptor. Serialization passes each
 * list to RepeatedField with its codec, and reading skips tags it does not know.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Prironor.Business.Cmd.Services.Proto {

  #region Descriptor
  public static class OrderModelReflection {

    /// <summary>
    /// Set once by the static constructor and then only read.
    /// </summary>
    private static pbr::FileDescriptor descriptor;
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }

    static OrderModelReflection() {
      // The serialized descriptor is stored as Base64 text in pieces and decoded here into bytes.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChFvcmRlcl9tb2RlbC5wcm90bxoNaW5zX2FwaS5wcm90bxoMaHNfdWZ4LnBy",
            "b3RvIlkKCk9yZGVyTW9kZWwSKAoNaW5zX2FwaV9vcmRlchgBIAMoCzIRLklu",
            "c0FwaU9yZGVyTW9kZWwSIQoJdWZ4X29yZGVyGAIgAygLMg4uVWZ4T3JkZXJN",
            "b2RlbEIhqgIeTXQuQnVzaW5lc3MuQ21kLlNlcnZpY2VzLlByb3RvYgZwcm90",
            "bzM="));
      // The dependency descriptors are read first, which runs their own static initialisation. The
      // type info ties OrderModel to its Parser and to the property names InsApiOrder and
      // UfxOrder, which reflection uses to find those properties, so a renamed property must be
      // renamed here too.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::Prironor.Business.Cmd.Services.Proto.InsApiReflection.Descriptor, global::Prironor.Business.Cmd.Services.Proto.QuaneTecReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Prironor.Business.Cmd.Services.Proto.OrderModel), global::Prironor.Business.Cmd.Services.Proto.OrderModel.Parser, new[]{ "InsApiOrder", "UfxOrder" }, null, null, null)
          }));
    }
  }
  #endregion

  #region Messages

  /// <summary>
  /// 订单信息
  /// </summary>
  public sealed partial class OrderModel : pb::IMessage<OrderModel> {
    private static readonly pb::MessageParser<OrderModel> _parser = new pb::MessageParser<OrderModel>(() => new OrderModel());
    public static pb::MessageParser<OrderModel> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      get { return global::Prironor.Business.Cmd.Services.Proto.OrderModelReflection.Descriptor.MessageTypes[0]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public OrderModel() {
    }

    /// <summary>
    /// Copies only the two lists, since this type keeps no unknown-field state.
    /// </summary>
    public OrderModel(OrderModel other) : this() {
      insApiOrder_ = other.insApiOrder_.Clone();
      ufxOrder_ = other.ufxOrder_.Clone();
    }

    public OrderModel Clone() {
      return new OrderModel(this);
    }

    public const int InsApiOrderFieldNumber = 1;
    private static readonly pb::FieldCodec<global::Prironor.Business.Cmd.Services.Proto.InsApiOrderModel> _repeated_insApiOrder_codec
        = pb::FieldCodec.ForMessage(10, global::Prironor.Business.Cmd.Services.Proto.InsApiOrderModel.Parser);
    private readonly pbc::RepeatedField<global::Prironor.Business.Cmd.Services.Proto.InsApiOrderModel> insApiOrder_ = new pbc::RepeatedField<global::Prironor.Business.Cmd.Services.Proto.InsApiOrderModel>();
    /// <summary>
    /// 中金订单模型
    /// </summary>
    public pbc::RepeatedField<global::Prironor.Business.Cmd.Services.Proto.InsApiOrderModel> InsApiOrder {
      get { return insApiOrder_; }
    }

    public const int UfxOrderFieldNumber = 2;
    private static readonly pb::FieldCodec<global::Prironor.Business.Cmd.Services.Proto.UfxOrderModel> _repeated_ufxOrder_codec
        = pb::FieldCodec.ForMessage(18, global::Prironor.Business.Cmd.Services.Proto.UfxOrderModel.Parser);
    private readonly pbc::RepeatedField<global::Prironor.Business.Cmd.Services.Proto.UfxOrderModel> ufxOrder_ = new pbc::RepeatedField<global::Prironor.Business.Cmd.Services.Proto.UfxOrderModel>();
    /// <summary>
    /// 飞马UFX的订单模型
    /// </summary>
    public pbc::RepeatedField<global::Prironor.Business.Cmd.Services.Proto.UfxOrderModel> UfxOrder {
      get { return ufxOrder_; }
    }

    public override bool Equals(object other) {
      return Equals(other as OrderModel);
    }

    public bool Equals(OrderModel other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if(!insApiOrder_.Equals(other.insApiOrder_)) return false;
      if(!ufxOrder_.Equals(other.ufxOrder_)) return false;
      // Equality depends only on the two lists compared element by element.
      return true;
    }

    public override int GetHashCode() {
      int hash = 1;
      hash ^= insApiOrder_.GetHashCode();
      hash ^= ufxOrder_.GetHashCode();
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output) {
      insApiOrder_.WriteTo(output, _repeated_insApiOrder_codec);
      ufxOrder_.WriteTo(output, _repeated_ufxOrder_codec);
    }

    public int CalculateSize() {
      int size = 0;
      size += insApiOrder_.CalculateSize(_repeated_insApiOrder_codec);
      size += ufxOrder_.CalculateSize(_repeated_ufxOrder_codec);
      return size;
    }

    public void MergeFrom(OrderModel other) {
      if (other == null) {
        return;
      }
      // Appends the other message's entries to the existing lists.
      insApiOrder_.Add(other.insApiOrder_);
      ufxOrder_.Add(other.ufxOrder_);
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // SkipLastField throws away the unrecognised field's data, so such fields are lost and
            // do not reappear in WriteTo.
            input.SkipLastField();
            break;
          case 10: {
            insApiOrder_.AddEntriesFrom(input, _repeated_insApiOrder_codec);
            break;
          }
          case 18: {
            ufxOrder_.AddEntriesFrom(input, _repeated_ufxOrder_codec);
            break;
          }
        }
      }
    }
  }

  #endregion

}

#endregion Designer generated code
