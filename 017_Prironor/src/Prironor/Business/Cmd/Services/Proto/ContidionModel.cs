/*
 * Holds a protobuf message of thirteen fields (five byte strings, two doubles and six 32-bit
 * integers) and converts it to and from the protobuf wire format through the Google.Protobuf
 * runtime, with cloning, merging and value equality alongside. Parser and
 * MergeFrom(CodedInputStream) decode tags into the properties, and WriteTo encodes them again in
 * ascending field-number order. WriteTo, CalculateSize, GetHashCode and MergeFrom(ContidionModel)
 * all skip a field holding its default (empty bytes or zero), so a default value cannot be told
 * apart from an absent one. CalculateSize mirrors WriteTo field by field, so a change to one has
 * to be made in the other. Tags the parser does not recognise are kept in _unknownFields and
 * written back after the known fields.
 */
#pragma warning disable 1591, 0612, 3021
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
namespace Prironor.Business.Cmd.Services.Proto {

/// <summary>Message ContidionModel of contidion_model.proto; its descriptor is held by ContidionModelReflection.</summary>
public sealed class ContidionModel : pb::IMessage<ContidionModel> {
  /// <summary>
  /// The factory lambda gives the library a fresh empty instance, which it then fills through
  /// MergeFrom(CodedInputStream).
  /// </summary>
  private static readonly pb::MessageParser<ContidionModel> _parser = new pb::MessageParser<ContidionModel>(() => new ContidionModel());
  /// <summary>
  /// Stays null until parsing or merging meets a tag this class does not handle; WriteTo,
  /// CalculateSize and GetHashCode test for null before using it.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;
  public static pb::MessageParser<ContidionModel> Parser { get { return _parser; } }

  public static pbr::MessageDescriptor Descriptor {
    // Index 0 selects the first message type of the file descriptor held by
    // ContidionModelReflection.
    get { return global::Prironor.Business.Cmd.Services.Proto.ContidionModelReflection.Descriptor.MessageTypes[0]; }
  }

  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  public ContidionModel() {
  }

  /// <summary>
  /// ByteString values are immutable in Google.Protobuf, so sharing their references copies the
  /// field values. The unknown-field set is cloned rather than shared, so the copy and the source
  /// keep separate sets.
  /// </summary>
  public ContidionModel(ContidionModel other) : this() {
    contingentConditionType_ = other.contingentConditionType_;
    contingentPriceType_ = other.contingentPriceType_;
    contingentType_ = other.contingentType_;
    contingentPrice_ = other.contingentPrice_;
    contingentTimes_ = other.contingentTimes_;
    futuEntrustPriceType_ = other.futuEntrustPriceType_;
    pirceFloatTicks_ = other.pirceFloatTicks_;
    activeDate_ = other.activeDate_;
    strategyEntrustDate_ = other.strategyEntrustDate_;
    strategyEntrustTime_ = other.strategyEntrustTime_;
    contingentDate_ = other.contingentDate_;
    contingentTime_ = other.contingentTime_;
    errorMsg_ = other.errorMsg_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  public ContidionModel Clone() {
    return new ContidionModel(this);
  }

  /// <summary>Field number for the "ContingentConditionType" field.</summary>
  public const int ContingentConditionTypeFieldNumber = 1;
  /// <summary>
  /// Byte-string fields start as ByteString.Empty rather than null, and every setter rejects null.
  /// The .Length checks in the other methods therefore never meet a null.
  /// </summary>
  private pb::ByteString contingentConditionType_ = pb::ByteString.Empty;
  public pb::ByteString ContingentConditionType {
    get { return contingentConditionType_; }
    set {
      // CheckNotNull throws ArgumentNullException for null. An empty ByteString is the way to
      // clear the field.
      contingentConditionType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "ContingentPriceType" field.</summary>
  public const int ContingentPriceTypeFieldNumber = 2;
  private pb::ByteString contingentPriceType_ = pb::ByteString.Empty;
  public pb::ByteString ContingentPriceType {
    get { return contingentPriceType_; }
    set {
      contingentPriceType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "ContingentType" field.</summary>
  public const int ContingentTypeFieldNumber = 3;
  private pb::ByteString contingentType_ = pb::ByteString.Empty;
  public pb::ByteString ContingentType {
    get { return contingentType_; }
    set {
      contingentType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "ContingentPrice" field.</summary>
  public const int ContingentPriceFieldNumber = 4;
  /// <summary>
  /// A double is written as Fixed64, so any nonzero value costs a 1-byte tag plus 8 bytes.
  /// </summary>
  private double contingentPrice_ = 0D;
  public double ContingentPrice {
    get { return contingentPrice_; }
    set {
      contingentPrice_ = value;
    }
  }

  /// <summary>Field number for the "ContingentTimes" field.</summary>
  public const int ContingentTimesFieldNumber = 5;
  /// <summary>
  /// Int fields go on the wire as varints through WriteInt32. A negative value is sign-extended and
  /// takes 10 bytes, while 5 takes 1.
  /// </summary>
  private int contingentTimes_ = 0;
  public int ContingentTimes {
    get { return contingentTimes_; }
    set {
      contingentTimes_ = value;
    }
  }

  /// <summary>Field number for the "FutuEntrustPriceType" field.</summary>
  public const int FutuEntrustPriceTypeFieldNumber = 6;
  private pb::ByteString futuEntrustPriceType_ = pb::ByteString.Empty;
  public pb::ByteString FutuEntrustPriceType {
    get { return futuEntrustPriceType_; }
    set {
      futuEntrustPriceType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "PirceFloatTicks" field.</summary>
  public const int PirceFloatTicksFieldNumber = 7;
  private double pirceFloatTicks_ = 0D;
  public double PirceFloatTicks {
    get { return pirceFloatTicks_; }
    set {
      pirceFloatTicks_ = value;
    }
  }

  /// <summary>Field number for the "ActiveDate" field.</summary>
  public const int ActiveDateFieldNumber = 8;
  private int activeDate_ = 0;
  public int ActiveDate {
    get { return activeDate_; }
    set {
      activeDate_ = value;
    }
  }

  /// <summary>Field number for the "StrategyEntrustDate" field.</summary>
  public const int StrategyEntrustDateFieldNumber = 9;
  private int strategyEntrustDate_ = 0;
  public int StrategyEntrustDate {
    get { return strategyEntrustDate_; }
    set {
      strategyEntrustDate_ = value;
    }
  }

  /// <summary>Field number for the "StrategyEntrustTime" field.</summary>
  public const int StrategyEntrustTimeFieldNumber = 10;
  private int strategyEntrustTime_ = 0;
  public int StrategyEntrustTime {
    get { return strategyEntrustTime_; }
    set {
      strategyEntrustTime_ = value;
    }
  }

  /// <summary>Field number for the "ContingentDate" field.</summary>
  public const int ContingentDateFieldNumber = 11;
  private int contingentDate_ = 0;
  public int ContingentDate {
    get { return contingentDate_; }
    set {
      contingentDate_ = value;
    }
  }

  /// <summary>Field number for the "ContingentTime" field.</summary>
  public const int ContingentTimeFieldNumber = 12;
  private int contingentTime_ = 0;
  public int ContingentTime {
    get { return contingentTime_; }
    set {
      contingentTime_ = value;
    }
  }

  /// <summary>Field number for the "ErrorMsg" field.</summary>
  public const int ErrorMsgFieldNumber = 13;
  private pb::ByteString errorMsg_ = pb::ByteString.Empty;
  public pb::ByteString ErrorMsg {
    get { return errorMsg_; }
    set {
      errorMsg_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>
  /// The as-cast turns any object that is not a ContidionModel into null, which the typed overload
  /// answers with false.
  /// </summary>
  public override bool Equals(object other) {
    return Equals(other as ContidionModel);
  }

  public bool Equals(ContidionModel other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (ContingentConditionType != other.ContingentConditionType) return false;
    if (ContingentPriceType != other.ContingentPriceType) return false;
    if (ContingentType != other.ContingentType) return false;
    // The bitwise comparer compares the raw bits. Two NaNs with the same bits count as equal, but
    // 0.0 and -0.0 do not.
    if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(ContingentPrice, other.ContingentPrice)) return false;
    if (ContingentTimes != other.ContingentTimes) return false;
    if (FutuEntrustPriceType != other.FutuEntrustPriceType) return false;
    if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(PirceFloatTicks, other.PirceFloatTicks)) return false;
    if (ActiveDate != other.ActiveDate) return false;
    if (StrategyEntrustDate != other.StrategyEntrustDate) return false;
    if (StrategyEntrustTime != other.StrategyEntrustTime) return false;
    if (ContingentDate != other.ContingentDate) return false;
    if (ContingentTime != other.ContingentTime) return false;
    if (ErrorMsg != other.ErrorMsg) return false;
    // Unknown fields count toward equality. The static object.Equals returns true when both sets
    // are null.
    return Equals(_unknownFields, other._unknownFields);
  }

  /// <summary>
  /// Starts at 1 and XORs in the hash of each non-default field. Skipping defaults keeps equal
  /// messages on equal hashes. XOR lets equal contributions cancel: ContingentTimes = 5 with
  /// ActiveDate = 5 leaves the hash at 1, the same as an empty message, which is a collision but
  /// still consistent with Equals.
  /// </summary>
  public override int GetHashCode() {
    int hash = 1;
    if (ContingentConditionType.Length != 0) hash ^= ContingentConditionType.GetHashCode();
    if (ContingentPriceType.Length != 0) hash ^= ContingentPriceType.GetHashCode();
    if (ContingentType.Length != 0) hash ^= ContingentType.GetHashCode();
    // -0.0 != 0D is false, so a negative zero is skipped here just as positive zero is.
    if (ContingentPrice != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(ContingentPrice);
    if (ContingentTimes != 0) hash ^= ContingentTimes.GetHashCode();
    if (FutuEntrustPriceType.Length != 0) hash ^= FutuEntrustPriceType.GetHashCode();
    if (PirceFloatTicks != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(PirceFloatTicks);
    if (ActiveDate != 0) hash ^= ActiveDate.GetHashCode();
    if (StrategyEntrustDate != 0) hash ^= StrategyEntrustDate.GetHashCode();
    if (StrategyEntrustTime != 0) hash ^= StrategyEntrustTime.GetHashCode();
    if (ContingentDate != 0) hash ^= ContingentDate.GetHashCode();
    if (ContingentTime != 0) hash ^= ContingentTime.GetHashCode();
    if (ErrorMsg.Length != 0) hash ^= ErrorMsg.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  public override string ToString() {
    // Returns the message as JSON text for logging; byte-string fields appear base64-encoded.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  /// <summary>
  /// Each present field is written as a tag followed by its value. The tag is (field number
  /// &lt;&lt; 3) | wire type, and the wire type tells a reader how many bytes follow.
  /// </summary>
  public void WriteTo(pb::CodedOutputStream output) {
    if (ContingentConditionType.Length != 0) {
      output.WriteTag(1, pb::WireFormat.WireType.LengthDelimited);
      output.WriteBytes(ContingentConditionType);
    }
    if (ContingentPriceType.Length != 0) {
      output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
      output.WriteBytes(ContingentPriceType);
    }
    if (ContingentType.Length != 0) {
      output.WriteTag(3, pb::WireFormat.WireType.LengthDelimited);
      output.WriteBytes(ContingentType);
    }
    // -0.0 compares equal to 0D, so a ContingentPrice of -0.0 is not written and reads back as
    // 0.0.
    if (ContingentPrice != 0D) {
      // Fixed64 writes the double as 8 little-endian bytes, matching the constant 8 in
      // CalculateSize.
      output.WriteTag(4, pb::WireFormat.WireType.Fixed64);
      output.WriteDouble(ContingentPrice);
    }
    if (ContingentTimes != 0) {
      output.WriteTag(5, pb::WireFormat.WireType.Varint);
      output.WriteInt32(ContingentTimes);
    }
    if (FutuEntrustPriceType.Length != 0) {
      output.WriteTag(6, pb::WireFormat.WireType.LengthDelimited);
      output.WriteBytes(FutuEntrustPriceType);
    }
    if (PirceFloatTicks != 0D) {
      output.WriteTag(7, pb::WireFormat.WireType.Fixed64);
      output.WriteDouble(PirceFloatTicks);
    }
    if (ActiveDate != 0) {
      output.WriteTag(8, pb::WireFormat.WireType.Varint);
      output.WriteInt32(ActiveDate);
    }
    if (StrategyEntrustDate != 0) {
      output.WriteTag(9, pb::WireFormat.WireType.Varint);
      output.WriteInt32(StrategyEntrustDate);
    }
    if (StrategyEntrustTime != 0) {
      output.WriteTag(10, pb::WireFormat.WireType.Varint);
      output.WriteInt32(StrategyEntrustTime);
    }
    if (ContingentDate != 0) {
      output.WriteTag(11, pb::WireFormat.WireType.Varint);
      output.WriteInt32(ContingentDate);
    }
    if (ContingentTime != 0) {
      output.WriteTag(12, pb::WireFormat.WireType.Varint);
      output.WriteInt32(ContingentTime);
    }
    if (ErrorMsg.Length != 0) {
      output.WriteTag(13, pb::WireFormat.WireType.LengthDelimited);
      output.WriteBytes(ErrorMsg);
    }
    if (_unknownFields != null) {
      // Unknown fields are appended after the known ones, so fields this class does not model
      // survive a parse-and-write round trip.
      _unknownFields.WriteTo(output);
    }
  }

  /// <summary>
  /// Adds tag size plus value size for each field WriteTo would emit. For example, a message with
  /// only ContingentTimes = 5 and ContingentPrice = 1.5 gives (1 + 1) + (1 + 8) = 11 bytes. Field
  /// numbers 1 to 13 all fit a 1-byte tag.
  /// </summary>
  public int CalculateSize() {
    int size = 0;
    if (ContingentConditionType.Length != 0) {
      // ComputeBytesSize includes the varint length prefix: 3 bytes of data give 1 + 3 = 4, and 5
      // with the tag.
      size += pb::CodedOutputStream.ComputeTagSize(1) + pb::CodedOutputStream.ComputeBytesSize(ContingentConditionType);
    }
    if (ContingentPriceType.Length != 0) {
      size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeBytesSize(ContingentPriceType);
    }
    if (ContingentType.Length != 0) {
      size += pb::CodedOutputStream.ComputeTagSize(3) + pb::CodedOutputStream.ComputeBytesSize(ContingentType);
    }
    if (ContingentPrice != 0D) {
      // A double always takes 8 bytes, so no size call is needed.
      size += pb::CodedOutputStream.ComputeTagSize(4) + 8;
    }
    if (ContingentTimes != 0) {
      size += pb::CodedOutputStream.ComputeTagSize(5) + pb::CodedOutputStream.ComputeInt32Size(ContingentTimes);
    }
    if (FutuEntrustPriceType.Length != 0) {
      size += pb::CodedOutputStream.ComputeTagSize(6) + pb::CodedOutputStream.ComputeBytesSize(FutuEntrustPriceType);
    }
    if (PirceFloatTicks != 0D) {
      size += pb::CodedOutputStream.ComputeTagSize(7) + 8;
    }
    if (ActiveDate != 0) {
      size += pb::CodedOutputStream.ComputeTagSize(8) + pb::CodedOutputStream.ComputeInt32Size(ActiveDate);
    }
    if (StrategyEntrustDate != 0) {
      size += pb::CodedOutputStream.ComputeTagSize(9) + pb::CodedOutputStream.ComputeInt32Size(StrategyEntrustDate);
    }
    if (StrategyEntrustTime != 0) {
      size += pb::CodedOutputStream.ComputeTagSize(10) + pb::CodedOutputStream.ComputeInt32Size(StrategyEntrustTime);
    }
    if (ContingentDate != 0) {
      size += pb::CodedOutputStream.ComputeTagSize(11) + pb::CodedOutputStream.ComputeInt32Size(ContingentDate);
    }
    if (ContingentTime != 0) {
      size += pb::CodedOutputStream.ComputeTagSize(12) + pb::CodedOutputStream.ComputeInt32Size(ContingentTime);
    }
    if (ErrorMsg.Length != 0) {
      size += pb::CodedOutputStream.ComputeTagSize(13) + pb::CodedOutputStream.ComputeBytesSize(ErrorMsg);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  /// <summary>
  /// Copies only the fields of other that are non-default, so a merge can set values but cannot
  /// reset one to zero or empty. For example, this.ContingentTimes = 3 merged with
  /// other.ContingentTimes = 0 stays 3, while other.ContingentTimes = 7 gives 7. A null other is
  /// ignored.
  /// </summary>
  public void MergeFrom(ContidionModel other) {
    if (other == null) {
      return;
    }
    if (other.ContingentConditionType.Length != 0) {
      // Assigning through the property re-runs the null check; the ByteString reference is shared,
      // which is harmless because it is immutable.
      ContingentConditionType = other.ContingentConditionType;
    }
    if (other.ContingentPriceType.Length != 0) {
      ContingentPriceType = other.ContingentPriceType;
    }
    if (other.ContingentType.Length != 0) {
      ContingentType = other.ContingentType;
    }
    if (other.ContingentPrice != 0D) {
      ContingentPrice = other.ContingentPrice;
    }
    if (other.ContingentTimes != 0) {
      ContingentTimes = other.ContingentTimes;
    }
    if (other.FutuEntrustPriceType.Length != 0) {
      FutuEntrustPriceType = other.FutuEntrustPriceType;
    }
    if (other.PirceFloatTicks != 0D) {
      PirceFloatTicks = other.PirceFloatTicks;
    }
    if (other.ActiveDate != 0) {
      ActiveDate = other.ActiveDate;
    }
    if (other.StrategyEntrustDate != 0) {
      StrategyEntrustDate = other.StrategyEntrustDate;
    }
    if (other.StrategyEntrustTime != 0) {
      StrategyEntrustTime = other.StrategyEntrustTime;
    }
    if (other.ContingentDate != 0) {
      ContingentDate = other.ContingentDate;
    }
    if (other.ContingentTime != 0) {
      ContingentTime = other.ContingentTime;
    }
    if (other.ErrorMsg.Length != 0) {
      ErrorMsg = other.ErrorMsg;
    }
    // Combines the unknown fields of both messages, so fields the parser kept in either are
    // carried forward.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  /// <summary>
  /// Reads tags until ReadTag returns 0 at end of input. Each case label is a full tag, (field
  /// number &lt;&lt; 3) | wire type, so 10 is field 1 length-delimited (1 &lt;&lt; 3 | 2) and 40 is
  /// field 5 as a varint (5 &lt;&lt; 3 | 0). When a field appears twice, the later value overwrites
  /// the earlier one.
  /// </summary>
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        // A tag that matches no case goes to the unknown set instead of raising an error. This
        // covers an unknown field number and also a known field sent with another wire type: field
        // 5 as Fixed64 arrives as tag 41, not 40.
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 10: {
          ContingentConditionType = input.ReadBytes();
          break;
        }
        case 18: {
          ContingentPriceType = input.ReadBytes();
          break;
        }
        case 26: {
          ContingentType = input.ReadBytes();
          break;
        }
        // 33 is field 4 with wire type 1 (4 << 3 | 1), the 64-bit encoding WriteTo uses for
        // ContingentPrice.
        case 33: {
          ContingentPrice = input.ReadDouble();
          break;
        }
        case 40: {
          ContingentTimes = input.ReadInt32();
          break;
        }
        case 50: {
          FutuEntrustPriceType = input.ReadBytes();
          break;
        }
        // 57 is field 7 with wire type 1 (7 << 3 | 1), which matches the Fixed64 encoding of
        // PirceFloatTicks.
        case 57: {
          PirceFloatTicks = input.ReadDouble();
          break;
        }
        case 64: {
          ActiveDate = input.ReadInt32();
          break;
        }
        case 72: {
          StrategyEntrustDate = input.ReadInt32();
          break;
        }
        case 80: {
          StrategyEntrustTime = input.ReadInt32();
          break;
        }
        case 88: {
          ContingentDate = input.ReadInt32();
          break;
        }
        // 96 is field 12 as a varint (12 << 3 | 0). ReadInt32 keeps the low 32 bits of the decoded
        // value.
        case 96: {
          ContingentTime = input.ReadInt32();
          break;
        }
        // 106 is field 13 length-delimited (13 << 3 | 2). ReadBytes reads the length prefix and
        // then that many bytes.
        case 106: {
          ErrorMsg = input.ReadBytes();
          break;
        }
      }
    }
  }
}

}
