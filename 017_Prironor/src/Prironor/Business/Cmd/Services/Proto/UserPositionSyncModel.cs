/*
 * Protocol Buffers message for one position sync entry: four string fields (exchange, product,
 * instrument, hedge type) and two int32 fields (net and target position). WriteTo and
 * CalculateSize must skip the same default-valued fields so the computed size matches the bytes
 * written. MergeFrom(CodedInputStream) reads tags until end of input and dispatches on each tag.
 * Tags it does not recognise are kept in _unknownFields and written back out, so data from other
 * message versions survives a round trip.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Prironor.Business.Cmd.Services.Proto {
#region Messages
public sealed class UserPositionSyncModel : pb::IMessage<UserPositionSyncModel> {
  /// <summary>
  /// One shared parser builds a fresh instance for each parse.
  /// </summary>
  private static readonly pb::MessageParser<UserPositionSyncModel> _parser = new pb::MessageParser<UserPositionSyncModel>(() => new UserPositionSyncModel());
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<UserPositionSyncModel> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // The message is the first type registered in the reflection descriptor, index 0.
    get { return global::Prironor.Business.Cmd.Services.Proto.UserPositionSyncModelReflection.Descriptor.MessageTypes[0]; }
  }
	
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public UserPositionSyncModel() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public UserPositionSyncModel(UserPositionSyncModel other) : this() {
    exchangeID_ = other.exchangeID_;
    productID_ = other.productID_;
    instrumentID_ = other.instrumentID_;
    hedgeType_ = other.hedgeType_;
    netPosition_ = other.netPosition_;
    targetPosition_ = other.targetPosition_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public UserPositionSyncModel Clone() {
    return new UserPositionSyncModel(this);
  }

  /// <summary>
  /// A wire tag is the field number shifted left by 3, ORed with the wire type. For example, field
  /// 1, a length-delimited string, gives 1&lt;&lt;3|2 = 10, the tag used in WriteTo and MergeFrom.
  /// </summary>
  public const int ExchangeIDFieldNumber = 1;
  private string exchangeID_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string ExchangeID {
    get { return exchangeID_; }
    set {
      // CheckNotNull throws ArgumentNullException on null, so the string fields are never null.
      // Length checks elsewhere rely on this.
      exchangeID_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  public const int ProductIDFieldNumber = 2;
  private string productID_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string ProductID {
    get { return productID_; }
    set {
      productID_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  public const int InstrumentIDFieldNumber = 3;
  private string instrumentID_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string InstrumentID {
    get { return instrumentID_; }
    set {
      instrumentID_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  public const int HedgeTypeFieldNumber = 4;
  private string hedgeType_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string HedgeType {
    get { return hedgeType_; }
    set {
      hedgeType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>
  /// The int fields default to 0, which is treated as "not set" and never written.
  /// </summary>
  public const int NetPositionFieldNumber = 5;
  private int netPosition_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int NetPosition {
    get { return netPosition_; }
    set {
      netPosition_ = value;
    }
  }

  public const int TargetPositionFieldNumber = 6;
  private int targetPosition_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int TargetPosition {
    get { return targetPosition_; }
    set {
      targetPosition_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as UserPositionSyncModel);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(UserPositionSyncModel other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (ExchangeID != other.ExchangeID) return false;
    if (ProductID != other.ProductID) return false;
    if (InstrumentID != other.InstrumentID) return false;
    if (HedgeType != other.HedgeType) return false;
    if (NetPosition != other.NetPosition) return false;
    if (TargetPosition != other.TargetPosition) return false;
    // Two messages with equal known fields are still unequal if their unknown fields differ.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Only non-default fields are XORed into the hash, so a default instance with no unknown
    // fields hashes to 1.
    int hash = 1;
    if (ExchangeID.Length != 0) hash ^= ExchangeID.GetHashCode();
    if (ProductID.Length != 0) hash ^= ProductID.GetHashCode();
    if (InstrumentID.Length != 0) hash ^= InstrumentID.GetHashCode();
    if (HedgeType.Length != 0) hash ^= HedgeType.GetHashCode();
    if (NetPosition != 0) hash ^= NetPosition.GetHashCode();
    if (TargetPosition != 0) hash ^= TargetPosition.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // A field is written only when it differs from its default, so an empty string or a 0 costs no
    // bytes.
    if (ExchangeID.Length != 0) {
      output.WriteRawTag(10);
      output.WriteString(ExchangeID);
    }
    if (ProductID.Length != 0) {
      output.WriteRawTag(18);
      output.WriteString(ProductID);
    }
    if (InstrumentID.Length != 0) {
      output.WriteRawTag(26);
      output.WriteString(InstrumentID);
    }
    if (HedgeType.Length != 0) {
      output.WriteRawTag(34);
      output.WriteString(HedgeType);
    }
    if (NetPosition != 0) {
      // 40 = 5<<3|0, a varint. A negative int32 is encoded as a 10-byte varint.
      output.WriteRawTag(40);
      output.WriteInt32(NetPosition);
    }
    if (TargetPosition != 0) {
      output.WriteRawTag(48);
      output.WriteInt32(TargetPosition);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (ExchangeID.Length != 0) {
      // Each tag fits in 1 byte because the field numbers are below 16.
      size += 1 + pb::CodedOutputStream.ComputeStringSize(ExchangeID);
    }
    if (ProductID.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(ProductID);
    }
    if (InstrumentID.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(InstrumentID);
    }
    if (HedgeType.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(HedgeType);
    }
    if (NetPosition != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(NetPosition);
    }
    if (TargetPosition != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(TargetPosition);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(UserPositionSyncModel other) {
    if (other == null) {
      return;
    }
    if (other.ExchangeID.Length != 0) {
      ExchangeID = other.ExchangeID;
    }
    if (other.ProductID.Length != 0) {
      ProductID = other.ProductID;
    }
    if (other.InstrumentID.Length != 0) {
      InstrumentID = other.InstrumentID;
    }
    if (other.HedgeType.Length != 0) {
      HedgeType = other.HedgeType;
    }
    if (other.NetPosition != 0) {
      NetPosition = other.NetPosition;
    }
    if (other.TargetPosition != 0) {
      TargetPosition = other.TargetPosition;
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at end of input, which ends the loop.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Unrecognised tags are stored, not dropped, so re-serialising keeps them.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 10: {
          ExchangeID = input.ReadString();
          break;
        }
        case 18: {
          ProductID = input.ReadString();
          break;
        }
        case 26: {
          InstrumentID = input.ReadString();
          break;
        }
        case 34: {
          HedgeType = input.ReadString();
          break;
        }
        case 40: {
          // If a field appears more than once in the input, the last value read wins.
          NetPosition = input.ReadInt32();
          break;
        }
        case 48: {
          TargetPosition = input.ReadInt32();
          break;
        }
      }
    }
  }

}

#endregion
}
