/*
 * Carries twenty settings (nine byte strings, six doubles and five 32-bit integers) as a protocol
 * buffers message and converts them to and from the binary wire format. An instance is filled
 * either through its setters or by Parser, which creates an empty object and fills it with
 * MergeFrom(CodedInputStream). WriteTo encodes it again, and CalculateSize must agree with WriteTo
 * byte for byte so that an enclosing message can write a correct length prefix. A field holding
 * its default (empty bytes or zero) is never written, hashed or merged, so zero and unset cannot
 * be told apart. Tags the reader does not handle are kept in _unknownFields and written back out.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Prironor.Business.Cmd.Services.Proto {

#region Messages
/// <summary>CommContidion模型</summary>
public sealed class CommContidionModel : pb::IMessage<CommContidionModel> {
  /// <summary>
  /// Shared parser whose factory yields a fresh empty instance; each parse fills that new object
  /// through MergeFrom(CodedInputStream) and returns it.
  /// </summary>
  private static readonly pb::MessageParser<CommContidionModel> _parser = new pb::MessageParser<CommContidionModel>(() => new CommContidionModel());
  /// <summary>
  /// Holds fields read from the wire whose tags this class has no case for. It stays null until the
  /// first such field arrives, which is why WriteTo, CalculateSize and GetHashCode test it for null
  /// before use.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<CommContidionModel> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Takes the first message type from the file descriptor held by CommcontidionModelReflection;
    // the index ties this class to its position in that file's message list.
    get { return global::Prironor.Business.Cmd.Services.Proto.CommcontidionModelReflection.Descriptor.MessageTypes[0]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    // Explicit interface member, so callers working through IMessage reach the same static
    // descriptor.
    get { return Descriptor; }
  }

  /// <summary>
  /// Leaves every field at its default: empty byte strings, zero numbers and no unknown fields.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public CommContidionModel() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public CommContidionModel(CommContidionModel other) : this() {
    // ByteString values are immutable, so sharing the same instances with other is enough for the
    // copy to be independent.
    contingentConditionType_ = other.contingentConditionType_;
    contingentPriceType_ = other.contingentPriceType_;
    contingentType_ = other.contingentType_;
    contingentPrice_ = other.contingentPrice_;
    contingentTimes_ = other.contingentTimes_;
    futuEntrustPriceType_ = other.futuEntrustPriceType_;
    pirceFloatTicks_ = other.pirceFloatTicks_;
    activeDate_ = other.activeDate_;
    stopLossPrice_ = other.stopLossPrice_;
    stopProfitPrice_ = other.stopProfitPrice_;
    lossBaseType_ = other.lossBaseType_;
    lossPriceFloat_ = other.lossPriceFloat_;
    lossPriceType_ = other.lossPriceType_;
    lossTimes_ = other.lossTimes_;
    profitPriceType_ = other.profitPriceType_;
    profitTimes_ = other.profitTimes_;
    closePriceType_ = other.closePriceType_;
    priceFloatTicks_ = other.priceFloatTicks_;
    stopEntrustFlag_ = other.stopEntrustFlag_;
    contingentTime_ = other.contingentTime_;
    // Clone returns null for a null set, so a source without unknown fields leaves this copy
    // without them too.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public CommContidionModel Clone() {
    // Goes through the copy constructor, so every known field and the unknown fields are carried
    // over.
    return new CommContidionModel(this);
  }

  /// <summary>Field number for the "ContingentConditionType" field.</summary>
  public const int ContingentConditionTypeFieldNumber = 1;
  /// <summary>
  /// Each byte-string field starts as ByteString.Empty, and its setter passes the value through
  /// CheckNotNull, which throws ArgumentNullException on null. Length can therefore be read
  /// anywhere in this class without a null test.
  /// </summary>
  private pb::ByteString contingentConditionType_ = pb::ByteString.Empty;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString ContingentConditionType {
    get { return contingentConditionType_; }
    set {
      contingentConditionType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "ContingentPriceType" field.</summary>
  public const int ContingentPriceTypeFieldNumber = 2;
  private pb::ByteString contingentPriceType_ = pb::ByteString.Empty;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString ContingentPriceType {
    get { return contingentPriceType_; }
    set {
      contingentPriceType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "ContingentType" field.</summary>
  public const int ContingentTypeFieldNumber = 3;
  private pb::ByteString contingentType_ = pb::ByteString.Empty;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString ContingentType {
    get { return contingentType_; }
    set {
      contingentType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "ContingentPrice" field.</summary>
  public const int ContingentPriceFieldNumber = 4;
  /// <summary>
  /// Doubles are stored without any check, NaN included; a value equal to 0D counts as unset in
  /// WriteTo, CalculateSize, MergeFrom and GetHashCode.
  /// </summary>
  private double contingentPrice_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public double ContingentPrice {
    get { return contingentPrice_; }
    set {
      contingentPrice_ = value;
    }
  }

  /// <summary>Field number for the "ContingentTimes" field.</summary>
  public const int ContingentTimesFieldNumber = 5;
  /// <summary>
  /// Integers are stored as given. Negative values are allowed but cost ten bytes on the wire,
  /// because WriteInt32 sign-extends them to 64 bits.
  /// </summary>
  private int contingentTimes_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int ContingentTimes {
    get { return contingentTimes_; }
    set {
      contingentTimes_ = value;
    }
  }

  /// <summary>Field number for the "FutuEntrustPriceType" field.</summary>
  public const int FutuEntrustPriceTypeFieldNumber = 6;
  private pb::ByteString futuEntrustPriceType_ = pb::ByteString.Empty;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString FutuEntrustPriceType {
    get { return futuEntrustPriceType_; }
    set {
      futuEntrustPriceType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "PirceFloatTicks" field.</summary>
  public const int PirceFloatTicksFieldNumber = 7;
  /// <summary>
  /// Separate from PriceFloatTicks (field 18); the two are read, written and compared
  /// independently.
  /// </summary>
  private double pirceFloatTicks_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public double PirceFloatTicks {
    get { return pirceFloatTicks_; }
    set {
      pirceFloatTicks_ = value;
    }
  }

  /// <summary>Field number for the "ActiveDate" field.</summary>
  public const int ActiveDateFieldNumber = 8;
  /// <summary>
  /// Stored as a plain 32-bit integer and encoded as a varint under field 8.
  /// </summary>
  private int activeDate_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int ActiveDate {
    get { return activeDate_; }
    set {
      activeDate_ = value;
    }
  }

  /// <summary>Field number for the "StopLossPrice" field.</summary>
  public const int StopLossPriceFieldNumber = 9;
  /// <summary>
  /// Written as a fixed 64-bit value under field 9, so its size never depends on the price.
  /// </summary>
  private double stopLossPrice_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public double StopLossPrice {
    get { return stopLossPrice_; }
    set {
      stopLossPrice_ = value;
    }
  }

  /// <summary>Field number for the "StopProfitPrice" field.</summary>
  public const int StopProfitPriceFieldNumber = 10;
  private double stopProfitPrice_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public double StopProfitPrice {
    get { return stopProfitPrice_; }
    set {
      stopProfitPrice_ = value;
    }
  }

  /// <summary>Field number for the "LossBaseType" field.</summary>
  public const int LossBaseTypeFieldNumber = 11;
  private pb::ByteString lossBaseType_ = pb::ByteString.Empty;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString LossBaseType {
    get { return lossBaseType_; }
    set {
      lossBaseType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "LossPriceFloat" field.</summary>
  public const int LossPriceFloatFieldNumber = 12;
  private double lossPriceFloat_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public double LossPriceFloat {
    get { return lossPriceFloat_; }
    set {
      lossPriceFloat_ = value;
    }
  }

  /// <summary>Field number for the "LossPriceType" field.</summary>
  public const int LossPriceTypeFieldNumber = 13;
  private pb::ByteString lossPriceType_ = pb::ByteString.Empty;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString LossPriceType {
    get { return lossPriceType_; }
    set {
      lossPriceType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "LossTimes" field.</summary>
  public const int LossTimesFieldNumber = 14;
  private int lossTimes_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int LossTimes {
    get { return lossTimes_; }
    set {
      lossTimes_ = value;
    }
  }

  /// <summary>Field number for the "ProfitPriceType" field.</summary>
  public const int ProfitPriceTypeFieldNumber = 15;
  private pb::ByteString profitPriceType_ = pb::ByteString.Empty;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString ProfitPriceType {
    get { return profitPriceType_; }
    set {
      profitPriceType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "ProfitTimes" field.</summary>
  public const int ProfitTimesFieldNumber = 16;
  private int profitTimes_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int ProfitTimes {
    get { return profitTimes_; }
    set {
      profitTimes_ = value;
    }
  }

  /// <summary>Field number for the "ClosePriceType" field.</summary>
  public const int ClosePriceTypeFieldNumber = 17;
  private pb::ByteString closePriceType_ = pb::ByteString.Empty;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString ClosePriceType {
    get { return closePriceType_; }
    set {
      closePriceType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "PriceFloatTicks" field.</summary>
  public const int PriceFloatTicksFieldNumber = 18;
  /// <summary>
  /// Field 18, distinct from PirceFloatTicks (field 7); its tag takes two bytes on the wire.
  /// </summary>
  private double priceFloatTicks_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public double PriceFloatTicks {
    get { return priceFloatTicks_; }
    set {
      priceFloatTicks_ = value;
    }
  }

  /// <summary>Field number for the "StopEntrustFlag" field.</summary>
  public const int StopEntrustFlagFieldNumber = 19;
  private pb::ByteString stopEntrustFlag_ = pb::ByteString.Empty;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString StopEntrustFlag {
    get { return stopEntrustFlag_; }
    set {
      stopEntrustFlag_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "ContingentTime" field.</summary>
  public const int ContingentTimeFieldNumber = 20;
  /// <summary>
  /// Field 20 is the highest number this class knows; like every field above 15, its tag takes two
  /// bytes.
  /// </summary>
  private int contingentTime_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int ContingentTime {
    get { return contingentTime_; }
    set {
      contingentTime_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    // A null argument or an object of another type becomes null in the typed overload, which
    // returns false for it.
    return Equals(other as CommContidionModel);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(CommContidionModel other) {
    // Null never equals an instance, and the same reference returns true before any field is
    // compared.
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // ByteString's == compares contents rather than references, so two separately parsed byte
    // strings with the same bytes are equal.
    if (ContingentConditionType != other.ContingentConditionType) return false;
    if (ContingentPriceType != other.ContingentPriceType) return false;
    if (ContingentType != other.ContingentType) return false;
    // Doubles use the bitwise comparer: a NaN equals a NaN with the same bits, while 0.0 and -0.0
    // count as different.
    if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(ContingentPrice, other.ContingentPrice)) return false;
    if (ContingentTimes != other.ContingentTimes) return false;
    if (FutuEntrustPriceType != other.FutuEntrustPriceType) return false;
    if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(PirceFloatTicks, other.PirceFloatTicks)) return false;
    if (ActiveDate != other.ActiveDate) return false;
    if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(StopLossPrice, other.StopLossPrice)) return false;
    if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(StopProfitPrice, other.StopProfitPrice)) return false;
    if (LossBaseType != other.LossBaseType) return false;
    if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(LossPriceFloat, other.LossPriceFloat)) return false;
    if (LossPriceType != other.LossPriceType) return false;
    if (LossTimes != other.LossTimes) return false;
    if (ProfitPriceType != other.ProfitPriceType) return false;
    if (ProfitTimes != other.ProfitTimes) return false;
    if (ClosePriceType != other.ClosePriceType) return false;
    if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(PriceFloatTicks, other.PriceFloatTicks)) return false;
    if (StopEntrustFlag != other.StopEntrustFlag) return false;
    if (ContingentTime != other.ContingentTime) return false;
    // Unknown fields take part too, so two messages with the same known fields but different
    // unrecognised data are unequal; object.Equals treats both sides being null as equal.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Starts at 1 and XORs in the hash of every field that differs from its default, so a message
    // with all defaults and no unknown fields hashes to 1. Messages that are equal by Equals skip
    // the same defaults and therefore hash the same.
    int hash = 1;
    if (ContingentConditionType.Length != 0) hash ^= ContingentConditionType.GetHashCode();
    if (ContingentPriceType.Length != 0) hash ^= ContingentPriceType.GetHashCode();
    if (ContingentType.Length != 0) hash ^= ContingentType.GetHashCode();
    // Uses the bitwise comparer's hash so that it agrees with the comparison used in Equals.
    if (ContingentPrice != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(ContingentPrice);
    if (ContingentTimes != 0) hash ^= ContingentTimes.GetHashCode();
    if (FutuEntrustPriceType.Length != 0) hash ^= FutuEntrustPriceType.GetHashCode();
    if (PirceFloatTicks != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(PirceFloatTicks);
    if (ActiveDate != 0) hash ^= ActiveDate.GetHashCode();
    if (StopLossPrice != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(StopLossPrice);
    if (StopProfitPrice != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(StopProfitPrice);
    if (LossBaseType.Length != 0) hash ^= LossBaseType.GetHashCode();
    if (LossPriceFloat != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(LossPriceFloat);
    if (LossPriceType.Length != 0) hash ^= LossPriceType.GetHashCode();
    if (LossTimes != 0) hash ^= LossTimes.GetHashCode();
    if (ProfitPriceType.Length != 0) hash ^= ProfitPriceType.GetHashCode();
    if (ProfitTimes != 0) hash ^= ProfitTimes.GetHashCode();
    if (ClosePriceType.Length != 0) hash ^= ClosePriceType.GetHashCode();
    if (PriceFloatTicks != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(PriceFloatTicks);
    if (StopEntrustFlag.Length != 0) hash ^= StopEntrustFlag.GetHashCode();
    if (ContingentTime != 0) hash ^= ContingentTime.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    // Produces JSON text of the message for logging and debugging; it is not the wire encoding.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // Fields are written in field-number order and only when not at their default. Each raw tag is
    // (field number << 3) | wire type: field 1 as length-delimited bytes gives 1<<3|2 = 10,
    // followed by a length prefix and the bytes.
    if (ContingentConditionType.Length != 0) {
      output.WriteRawTag(10);
      output.WriteBytes(ContingentConditionType);
    }
    if (ContingentPriceType.Length != 0) {
      output.WriteRawTag(18);
      output.WriteBytes(ContingentPriceType);
    }
    if (ContingentType.Length != 0) {
      output.WriteRawTag(26);
      output.WriteBytes(ContingentType);
    }
    if (ContingentPrice != 0D) {
      // Field 4 as a fixed 64-bit value: 4<<3|1 = 33, followed by eight bytes.
      output.WriteRawTag(33);
      output.WriteDouble(ContingentPrice);
    }
    if (ContingentTimes != 0) {
      // Field 5 as a varint: 5<<3|0 = 40.
      output.WriteRawTag(40);
      output.WriteInt32(ContingentTimes);
    }
    if (FutuEntrustPriceType.Length != 0) {
      output.WriteRawTag(50);
      output.WriteBytes(FutuEntrustPriceType);
    }
    if (PirceFloatTicks != 0D) {
      output.WriteRawTag(57);
      output.WriteDouble(PirceFloatTicks);
    }
    if (ActiveDate != 0) {
      output.WriteRawTag(64);
      output.WriteInt32(ActiveDate);
    }
    if (StopLossPrice != 0D) {
      output.WriteRawTag(73);
      output.WriteDouble(StopLossPrice);
    }
    if (StopProfitPrice != 0D) {
      output.WriteRawTag(81);
      output.WriteDouble(StopProfitPrice);
    }
    if (LossBaseType.Length != 0) {
      output.WriteRawTag(90);
      output.WriteBytes(LossBaseType);
    }
    if (LossPriceFloat != 0D) {
      output.WriteRawTag(97);
      output.WriteDouble(LossPriceFloat);
    }
    if (LossPriceType.Length != 0) {
      output.WriteRawTag(106);
      output.WriteBytes(LossPriceType);
    }
    if (LossTimes != 0) {
      output.WriteRawTag(112);
      output.WriteInt32(LossTimes);
    }
    if (ProfitPriceType.Length != 0) {
      output.WriteRawTag(122);
      output.WriteBytes(ProfitPriceType);
    }
    if (ProfitTimes != 0) {
      // From field 16 on, the tag no longer fits in seven bits: 16<<3|0 = 128, which is
      // varint-encoded as the two bytes 128 and 1.
      output.WriteRawTag(128, 1);
      output.WriteInt32(ProfitTimes);
    }
    if (ClosePriceType.Length != 0) {
      // Field 17 as bytes: 17<<3|2 = 138. Its low seven bits are 10, written with the continuation
      // bit as 138, and then 1.
      output.WriteRawTag(138, 1);
      output.WriteBytes(ClosePriceType);
    }
    if (PriceFloatTicks != 0D) {
      // Field 18 as a fixed 64-bit value: 18<<3|1 = 145, written as 145 and 1.
      output.WriteRawTag(145, 1);
      output.WriteDouble(PriceFloatTicks);
    }
    if (StopEntrustFlag.Length != 0) {
      output.WriteRawTag(154, 1);
      output.WriteBytes(StopEntrustFlag);
    }
    if (ContingentTime != 0) {
      output.WriteRawTag(160, 1);
      output.WriteInt32(ContingentTime);
    }
    if (_unknownFields != null) {
      // Unknown fields are appended after all known fields, so data this class does not handle
      // survives a read-and-write round trip.
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // Must match WriteTo exactly. Each written field adds its tag size (1 byte for fields 1 to 15,
    // 2 bytes for 16 to 20) plus its payload.
    int size = 0;
    if (ContingentConditionType.Length != 0) {
      // ComputeBytesSize counts the length prefix plus the bytes. For example, a 3-byte value
      // costs 1 + 3 = 4, plus the 1-byte tag, for 5.
      size += 1 + pb::CodedOutputStream.ComputeBytesSize(ContingentConditionType);
    }
    if (ContingentPriceType.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeBytesSize(ContingentPriceType);
    }
    if (ContingentType.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeBytesSize(ContingentType);
    }
    if (ContingentPrice != 0D) {
      // A double always takes eight bytes after its tag, whatever its value.
      size += 1 + 8;
    }
    if (ContingentTimes != 0) {
      // Varint size depends on the value: 300 needs two bytes, so the field costs 3 in all, while
      // a negative value needs ten bytes, so 11.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(ContingentTimes);
    }
    if (FutuEntrustPriceType.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeBytesSize(FutuEntrustPriceType);
    }
    if (PirceFloatTicks != 0D) {
      size += 1 + 8;
    }
    if (ActiveDate != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(ActiveDate);
    }
    if (StopLossPrice != 0D) {
      size += 1 + 8;
    }
    if (StopProfitPrice != 0D) {
      size += 1 + 8;
    }
    if (LossBaseType.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeBytesSize(LossBaseType);
    }
    if (LossPriceFloat != 0D) {
      size += 1 + 8;
    }
    if (LossPriceType.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeBytesSize(LossPriceType);
    }
    if (LossTimes != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(LossTimes);
    }
    if (ProfitPriceType.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeBytesSize(ProfitPriceType);
    }
    if (ProfitTimes != 0) {
      // The 2 is the two-byte tag 128, 1 that WriteTo emits for field 16.
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(ProfitTimes);
    }
    if (ClosePriceType.Length != 0) {
      size += 2 + pb::CodedOutputStream.ComputeBytesSize(ClosePriceType);
    }
    if (PriceFloatTicks != 0D) {
      size += 2 + 8;
    }
    if (StopEntrustFlag.Length != 0) {
      size += 2 + pb::CodedOutputStream.ComputeBytesSize(StopEntrustFlag);
    }
    if (ContingentTime != 0) {
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(ContingentTime);
    }
    if (_unknownFields != null) {
      // Adds the exact bytes that _unknownFields.WriteTo will emit.
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(CommContidionModel other) {
    // Merging null leaves this object unchanged.
    if (other == null) {
      return;
    }
    // Only values that differ from their default overwrite this object. A merge can therefore set
    // a field but never clear it: an empty or zero value in other keeps the current value.
    if (other.ContingentConditionType.Length != 0) {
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
    if (other.StopLossPrice != 0D) {
      StopLossPrice = other.StopLossPrice;
    }
    if (other.StopProfitPrice != 0D) {
      StopProfitPrice = other.StopProfitPrice;
    }
    if (other.LossBaseType.Length != 0) {
      LossBaseType = other.LossBaseType;
    }
    if (other.LossPriceFloat != 0D) {
      LossPriceFloat = other.LossPriceFloat;
    }
    if (other.LossPriceType.Length != 0) {
      LossPriceType = other.LossPriceType;
    }
    if (other.LossTimes != 0) {
      LossTimes = other.LossTimes;
    }
    if (other.ProfitPriceType.Length != 0) {
      ProfitPriceType = other.ProfitPriceType;
    }
    if (other.ProfitTimes != 0) {
      ProfitTimes = other.ProfitTimes;
    }
    if (other.ClosePriceType.Length != 0) {
      ClosePriceType = other.ClosePriceType;
    }
    if (other.PriceFloatTicks != 0D) {
      PriceFloatTicks = other.PriceFloatTicks;
    }
    if (other.StopEntrustFlag.Length != 0) {
      StopEntrustFlag = other.StopEntrustFlag;
    }
    if (other.ContingentTime != 0) {
      ContingentTime = other.ContingentTime;
    }
    // Unknown fields from other are combined with this object's set, which may be created here if
    // this side had none.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // Reads tags until ReadTag returns 0, which marks the end of the input or of the current
    // length limit. If a field appears more than once, the last value read wins.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Any tag without a case is kept in _unknownFields rather than rejected. This includes a
          // known field number sent with a different wire type: field 4 as a varint arrives as 32,
          // not 33.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 10: {
          // ReadBytes reads a length prefix and then that many bytes, so the setter's null check
          // never trips here.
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
        case 33: {
          // Reads the eight bytes that follow tag 33 as a double.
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
        case 57: {
          PirceFloatTicks = input.ReadDouble();
          break;
        }
        case 64: {
          ActiveDate = input.ReadInt32();
          break;
        }
        case 73: {
          StopLossPrice = input.ReadDouble();
          break;
        }
        case 81: {
          StopProfitPrice = input.ReadDouble();
          break;
        }
        case 90: {
          LossBaseType = input.ReadBytes();
          break;
        }
        case 97: {
          LossPriceFloat = input.ReadDouble();
          break;
        }
        case 106: {
          LossPriceType = input.ReadBytes();
          break;
        }
        case 112: {
          LossTimes = input.ReadInt32();
          break;
        }
        case 122: {
          ProfitPriceType = input.ReadBytes();
          break;
        }
        // The case value is the decoded tag, so the raw bytes 128, 1 written for field 16 arrive
        // here as 128.
        case 128: {
          ProfitTimes = input.ReadInt32();
          break;
        }
        case 138: {
          ClosePriceType = input.ReadBytes();
          break;
        }
        case 145: {
          // Tag 145 is field 18 with the fixed 64-bit wire type, matching what WriteTo writes for
          // PriceFloatTicks.
          PriceFloatTicks = input.ReadDouble();
          break;
        }
        case 154: {
          StopEntrustFlag = input.ReadBytes();
          break;
        }
        case 160: {
          // Tag 160 is field 20 as a varint (20<<3|0); any higher field number falls to the
          // default branch.
          ContingentTime = input.ReadInt32();
          break;
        }
      }
    }
  }

}
#endregion

}

#endregion Designer generated code
