/*
 * Defines an order message that holds two repeated lists of nested order messages and converts it
 * to and from the protobuf binary format. Each list is paired with a static FieldCodec that
 * carries the list's wire tag and element parser. WriteTo, CalculateSize and
 * MergeFrom(CodedInputStream) pass the work to RepeatedField together with that codec. Tags
 * without a case are kept in _unknownFields and written back out after the lists.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Prironor.Business.Cmd.Services.Proto {

  /// <summary>
  ///委托
  /// </summary>
  public sealed class OrderModel : pb::IMessage<OrderModel> {
    private static readonly pb::MessageParser<OrderModel> _parser = new pb::MessageParser<OrderModel>(() => new OrderModel());
    private pb::UnknownFieldSet _unknownFields;

    public const int InsApiOrderFieldNumber = 1;
    /// <summary>
    /// The codec's tag 10 is 1 &lt;&lt; 3 | 2, a length-delimited field. Each element is written
    /// with its own tag, its length and its message bytes.
    /// </summary>
    private static readonly pb::FieldCodec<global::Prironor.Business.Cmd.Services.Proto.InsApiOrderModel> _repeated_insApiOrder_codec
        = pb::FieldCodec.ForMessage(10, global::Prironor.Business.Cmd.Services.Proto.InsApiOrderModel.Parser);
    /// <summary>
    /// The list is readonly and never null. Its property has no setter, so callers change what it
    /// contains, not the list itself.
    /// </summary>
    private readonly pbc::RepeatedField<global::Prironor.Business.Cmd.Services.Proto.InsApiOrderModel> insApiOrder_ = new pbc::RepeatedField<global::Prironor.Business.Cmd.Services.Proto.InsApiOrderModel>();


    public const int UfxOrderFieldNumber = 2;
    private static readonly pb::FieldCodec<global::Prironor.Business.Cmd.Services.Proto.UfxOrderModel> _repeated_ufxOrder_codec
        = pb::FieldCodec.ForMessage(18, global::Prironor.Business.Cmd.Services.Proto.UfxOrderModel.Parser);
    private readonly pbc::RepeatedField<global::Prironor.Business.Cmd.Services.Proto.UfxOrderModel> ufxOrder_ = new pbc::RepeatedField<global::Prironor.Business.Cmd.Services.Proto.UfxOrderModel>();


    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pb::MessageParser<OrderModel> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Prironor.Business.Cmd.Services.Proto.OrderModelReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode]
    public OrderModel() {
    }

    /// <summary>
    /// RepeatedField.Clone gives the copy new list objects, so adding to or removing from the
    /// copy's lists leaves the original's lists unchanged.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    public OrderModel(OrderModel other) : this() {
      insApiOrder_ = other.insApiOrder_.Clone();
      ufxOrder_ = other.ufxOrder_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public OrderModel Clone() {
      return new OrderModel(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public pbc::RepeatedField<global::Prironor.Business.Cmd.Services.Proto.InsApiOrderModel> InsApiOrder {
      get { return insApiOrder_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public pbc::RepeatedField<global::Prironor.Business.Cmd.Services.Proto.UfxOrderModel> UfxOrder {
      get { return ufxOrder_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override bool Equals(object other) {
      return Equals(other as OrderModel);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool Equals(OrderModel other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // RepeatedField equality compares counts and then elements in order. The same entries in a
      // different order are unequal.
      if(!insApiOrder_.Equals(other.insApiOrder_)) return false;
      if(!ufxOrder_.Equals(other.ufxOrder_)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override int GetHashCode() {
      int hash = 1;
      // Both lists are hashed even when they are empty.
      hash ^= insApiOrder_.GetHashCode();
      hash ^= ufxOrder_.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void WriteTo(pb::CodedOutputStream output) {
      insApiOrder_.WriteTo(output, _repeated_insApiOrder_codec);
      ufxOrder_.WriteTo(output, _repeated_ufxOrder_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      size += insApiOrder_.CalculateSize(_repeated_insApiOrder_codec);
      size += ufxOrder_.CalculateSize(_repeated_ufxOrder_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(OrderModel other) {
      if (other == null) {
        return;
      }
      // Appends the other message's entries instead of replacing them. Lists of 2 and 3 entries
      // merge into 5.
      insApiOrder_.Add(other.insApiOrder_);
      ufxOrder_.Add(other.ufxOrder_);
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognised tags are kept so that WriteTo can emit them again.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // Each occurrence of tag 18 adds one element. Their relative order in the stream is
            // kept within each list.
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

}

#endregion Designer generated code
