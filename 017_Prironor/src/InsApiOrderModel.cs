/*
 * Holds one order request as a protobuf message of twenty-two scalar fields, and moves it to and
 * from the protobuf wire format. Bytes fields start as ByteString.Empty, numbers at zero and flags
 * at false. Each of those defaults is treated as absent: WriteTo skips it, CalculateSize counts
 * nothing for it, GetHashCode leaves it out and MergeFrom(InsApiOrderModel) does not copy it. The
 * tags WriteTo emits, the sizes CalculateSize adds and the case labels in the parsing switch must
 * all agree, so changing one field means touching its property, both writers, both merges, Equals
 * and GetHashCode together. Fields the parser does not recognize are kept in _unknownFields and
 * written back out after the known ones.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Prironor.Business.Cmd.Services.Proto;
#pragma warning disable 1591, 0612, 3021

#region Messages
/// <summary>
/// Implements IMessage so the protobuf runtime can parse, write, compare and clone it. Every
/// property has a plain setter and there is no locking, so instances are freely mutable.
/// </summary>
public sealed class InsApiOrderModel : pb::IMessage<InsApiOrderModel> {
  /// <summary>
  /// One shared parser whose factory lambda makes a fresh, empty instance that
  /// MergeFrom(CodedInputStream) then fills, so each parse starts from all-default fields.
  /// </summary>
  private static readonly pb::MessageParser<InsApiOrderModel> _parser = new pb::MessageParser<InsApiOrderModel>(() => new InsApiOrderModel());
  /// <summary>
  /// Holds fields read from the wire whose tag matches no case in the parsing switch. It stays null
  /// until the first such field arrives, which is why every use either checks for null or goes
  /// through the static UnknownFieldSet helpers.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<InsApiOrderModel> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Takes the first message type in the descriptor held by InsApiReflection. This ties the class
    // to that position, so moving messages around in that descriptor would pair this class with a
    // different schema.
    get { return InsApiReflection.Descriptor.MessageTypes[0]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    // Explicit interface member that forwards to the static descriptor, so code holding only an
    // IMessage reaches the same schema.
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public InsApiOrderModel() {
  }

  /// <summary>
  /// Copies every field by assignment. ByteString is immutable, so the copy and the original can
  /// share the same byte instances without affecting each other.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public InsApiOrderModel(InsApiOrderModel other) : this() {
    accountID_ = other.accountID_;
    passWord_ = other.passWord_;
    exchangeID_ = other.exchangeID_;
    instrumentID_ = other.instrumentID_;
    orderPrice_ = other.orderPrice_;
    orderVolume_ = other.orderVolume_;
    direction_ = other.direction_;
    offsetFlag_ = other.offsetFlag_;
    hedgeType_ = other.hedgeType_;
    orderCommand_ = other.orderCommand_;
    minVolume_ = other.minVolume_;
    springPrice_ = other.springPrice_;
    swapOrderFlag_ = other.swapOrderFlag_;
    tolerAbiliby_ = other.tolerAbiliby_;
    priceIndex_ = other.priceIndex_;
    isEnablePriceIndex_ = other.isEnablePriceIndex_;
    timeIndex_ = other.timeIndex_;
    isEnableTimeIndex_ = other.isEnableTimeIndex_;
    trackPriceType_ = other.trackPriceType_;
    trackTimes_ = other.trackTimes_;
    isEnableTrackTimes_ = other.isEnableTrackTimes_;
    isWithdrawAfterTrack_ = other.isWithdrawAfterTrack_;
    // The unknown-field set is cloned instead of shared, because MergeFrom adds to it in place and
    // would otherwise change both messages at once.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public InsApiOrderModel Clone() {
    // The message has only scalar and immutable bytes fields, so the copy constructor already
    // yields a fully independent object.
    return new InsApiOrderModel(this);
  }

  /// <summary>Field number for the "accountID" field.</summary>
  public const int AccountIDFieldNumber = 1;
  /// <summary>
  /// Field numbers map to wire tags as (number &lt;&lt; 3) | wire type. Field 1 is length-delimited
  /// (type 2), so (1 &lt;&lt; 3) | 2 = 10, which is the tag WriteTo emits and MergeFrom matches.
  /// </summary>
  private pb::ByteString accountID_ = pb::ByteString.Empty;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString AccountID {
    get { return accountID_; }
    set {
      // Null is rejected here with an ArgumentNullException, so accountID_ is never null. An unset
      // value is ByteString.Empty, which WriteTo leaves out entirely; the other bytes setters
      // below follow the same rule.
      accountID_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "passWord" field.</summary>
  public const int PassWordFieldNumber = 2;
  private pb::ByteString passWord_ = pb::ByteString.Empty;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString PassWord {
    get { return passWord_; }
    set {
      passWord_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "exchangeID" field.</summary>
  public const int ExchangeIDFieldNumber = 3;
  private pb::ByteString exchangeID_ = pb::ByteString.Empty;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString ExchangeID {
    get { return exchangeID_; }
    set {
      exchangeID_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "instrumentID" field.</summary>
  public const int InstrumentIDFieldNumber = 4;
  private pb::ByteString instrumentID_ = pb::ByteString.Empty;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString InstrumentID {
    get { return instrumentID_; }
    set {
      instrumentID_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "orderPrice" field.</summary>
  public const int OrderPriceFieldNumber = 5;
  /// <summary>
  /// Doubles travel as fixed 64-bit values (wire type 1), so field 5 gets tag (5 &lt;&lt; 3) | 1 =
  /// 41 and costs 1 + 8 bytes whenever it is non-zero.
  /// </summary>
  private double orderPrice_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public double OrderPrice {
    get { return orderPrice_; }
    set {
      orderPrice_ = value;
    }
  }

  /// <summary>Field number for the "orderVolume" field.</summary>
  public const int OrderVolumeFieldNumber = 6;
  /// <summary>
  /// Int32 fields travel as varints (wire type 0), giving field 6 the tag 48. A negative value is
  /// sign-extended to ten bytes on the wire, so small non-negative numbers are the compact case.
  /// </summary>
  private int orderVolume_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int OrderVolume {
    get { return orderVolume_; }
    set {
      orderVolume_ = value;
    }
  }

  /// <summary>Field number for the "direction" field.</summary>
  public const int DirectionFieldNumber = 7;
  private pb::ByteString direction_ = pb::ByteString.Empty;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString Direction {
    get { return direction_; }
    set {
      direction_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "offsetFlag" field.</summary>
  public const int OffsetFlagFieldNumber = 8;
  private pb::ByteString offsetFlag_ = pb::ByteString.Empty;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString OffsetFlag {
    get { return offsetFlag_; }
    set {
      offsetFlag_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "hedgeType" field.</summary>
  public const int HedgeTypeFieldNumber = 9;
  private pb::ByteString hedgeType_ = pb::ByteString.Empty;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString HedgeType {
    get { return hedgeType_; }
    set {
      hedgeType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "orderCommand" field.</summary>
  public const int OrderCommandFieldNumber = 10;
  private int orderCommand_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int OrderCommand {
    get { return orderCommand_; }
    set {
      orderCommand_ = value;
    }
  }

  /// <summary>Field number for the "minVolume" field.</summary>
  public const int MinVolumeFieldNumber = 11;
  private int minVolume_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int MinVolume {
    get { return minVolume_; }
    set {
      minVolume_ = value;
    }
  }

  /// <summary>Field number for the "springPrice" field.</summary>
  public const int SpringPriceFieldNumber = 12;
  private double springPrice_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public double SpringPrice {
    get { return springPrice_; }
    set {
      springPrice_ = value;
    }
  }

  /// <summary>Field number for the "swapOrderFlag" field.</summary>
  public const int SwapOrderFlagFieldNumber = 13;
  private pb::ByteString swapOrderFlag_ = pb::ByteString.Empty;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString SwapOrderFlag {
    get { return swapOrderFlag_; }
    set {
      swapOrderFlag_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "tolerAbiliby" field.</summary>
  public const int TolerAbilibyFieldNumber = 14;
  private double tolerAbiliby_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public double TolerAbiliby {
    get { return tolerAbiliby_; }
    set {
      tolerAbiliby_ = value;
    }
  }

  /// <summary>Field number for the "PriceIndex" field.</summary>
  public const int PriceIndexFieldNumber = 15;
  private double priceIndex_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public double PriceIndex {
    get { return priceIndex_; }
    set {
      priceIndex_ = value;
    }
  }

  /// <summary>Field number for the "IsEnablePriceIndex" field.</summary>
  public const int IsEnablePriceIndexFieldNumber = 16;
  /// <summary>
  /// Field 16 is the first whose tag no longer fits in one byte: (16 &lt;&lt; 3) | 0 = 128, which
  /// as a varint is the two bytes 128, 1. From this field on, WriteTo writes two-byte raw tags and
  /// CalculateSize adds 2 instead of 1.
  /// </summary>
  private bool isEnablePriceIndex_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool IsEnablePriceIndex {
    get { return isEnablePriceIndex_; }
    set {
      isEnablePriceIndex_ = value;
    }
  }

  /// <summary>Field number for the "TimeIndex" field.</summary>
  public const int TimeIndexFieldNumber = 17;
  private int timeIndex_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int TimeIndex {
    get { return timeIndex_; }
    set {
      timeIndex_ = value;
    }
  }

  /// <summary>Field number for the "IsEnableTimeIndex" field.</summary>
  public const int IsEnableTimeIndexFieldNumber = 18;
  private bool isEnableTimeIndex_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool IsEnableTimeIndex {
    get { return isEnableTimeIndex_; }
    set {
      isEnableTimeIndex_ = value;
    }
  }

  /// <summary>Field number for the "trackPriceType" field.</summary>
  public const int TrackPriceTypeFieldNumber = 19;
  /// <summary>
  /// Length-delimited field 19 has tag (19 &lt;&lt; 3) | 2 = 154, written on the wire as the bytes
  /// 154, 1.
  /// </summary>
  private pb::ByteString trackPriceType_ = pb::ByteString.Empty;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString TrackPriceType {
    get { return trackPriceType_; }
    set {
      trackPriceType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "trackTimes" field.</summary>
  public const int TrackTimesFieldNumber = 20;
  private int trackTimes_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int TrackTimes {
    get { return trackTimes_; }
    set {
      trackTimes_ = value;
    }
  }

  /// <summary>Field number for the "isEnableTrackTimes" field.</summary>
  public const int IsEnableTrackTimesFieldNumber = 21;
  private bool isEnableTrackTimes_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool IsEnableTrackTimes {
    get { return isEnableTrackTimes_; }
    set {
      isEnableTrackTimes_ = value;
    }
  }

  /// <summary>Field number for the "isWithdrawAfterTrack" field.</summary>
  public const int IsWithdrawAfterTrackFieldNumber = 22;
  private bool isWithdrawAfterTrack_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool IsWithdrawAfterTrack {
    get { return isWithdrawAfterTrack_; }
    set {
      isWithdrawAfterTrack_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    // Objects of any other type become null through the as-cast, so they compare unequal instead
    // of throwing.
    return Equals(other as InsApiOrderModel);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(InsApiOrderModel other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // ByteString defines == by content, so two messages holding equal bytes in separate buffers
    // compare equal.
    if (AccountID != other.AccountID) return false;
    if (PassWord != other.PassWord) return false;
    if (ExchangeID != other.ExchangeID) return false;
    if (InstrumentID != other.InstrumentID) return false;
    // Doubles are compared by bit pattern rather than with ==, so a NaN equals a NaN with
    // identical bits and 0.0 differs from -0.0. The same comparer supplies the hash, which keeps
    // Equals and GetHashCode consistent.
    if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(OrderPrice, other.OrderPrice)) return false;
    if (OrderVolume != other.OrderVolume) return false;
    if (Direction != other.Direction) return false;
    if (OffsetFlag != other.OffsetFlag) return false;
    if (HedgeType != other.HedgeType) return false;
    if (OrderCommand != other.OrderCommand) return false;
    if (MinVolume != other.MinVolume) return false;
    if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(SpringPrice, other.SpringPrice)) return false;
    if (SwapOrderFlag != other.SwapOrderFlag) return false;
    if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(TolerAbiliby, other.TolerAbiliby)) return false;
    if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(PriceIndex, other.PriceIndex)) return false;
    if (IsEnablePriceIndex != other.IsEnablePriceIndex) return false;
    if (TimeIndex != other.TimeIndex) return false;
    if (IsEnableTimeIndex != other.IsEnableTimeIndex) return false;
    if (TrackPriceType != other.TrackPriceType) return false;
    if (TrackTimes != other.TrackTimes) return false;
    if (IsEnableTrackTimes != other.IsEnableTrackTimes) return false;
    if (IsWithdrawAfterTrack != other.IsWithdrawAfterTrack) return false;
    // Unknown fields count too: two messages that match in every known field still differ if only
    // one carried unrecognized data. The static object.Equals call handles either set being null.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Starts at 1 and XORs in the hash of each non-default field, so defaults contribute nothing,
    // matching how WriteTo treats them. Because XOR ignores order and cancels equal values,
    // different field combinations can collide, which a hash code is allowed to do.
    int hash = 1;
    if (AccountID.Length != 0) hash ^= AccountID.GetHashCode();
    if (PassWord.Length != 0) hash ^= PassWord.GetHashCode();
    if (ExchangeID.Length != 0) hash ^= ExchangeID.GetHashCode();
    if (InstrumentID.Length != 0) hash ^= InstrumentID.GetHashCode();
    // Uses the same bitwise double comparer as Equals, so any two values Equals accepts as equal
    // always hash alike.
    if (OrderPrice != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(OrderPrice);
    if (OrderVolume != 0) hash ^= OrderVolume.GetHashCode();
    if (Direction.Length != 0) hash ^= Direction.GetHashCode();
    if (OffsetFlag.Length != 0) hash ^= OffsetFlag.GetHashCode();
    if (HedgeType.Length != 0) hash ^= HedgeType.GetHashCode();
    if (OrderCommand != 0) hash ^= OrderCommand.GetHashCode();
    if (MinVolume != 0) hash ^= MinVolume.GetHashCode();
    if (SpringPrice != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(SpringPrice);
    if (SwapOrderFlag.Length != 0) hash ^= SwapOrderFlag.GetHashCode();
    if (TolerAbiliby != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(TolerAbiliby);
    if (PriceIndex != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(PriceIndex);
    if (IsEnablePriceIndex != false) hash ^= IsEnablePriceIndex.GetHashCode();
    if (TimeIndex != 0) hash ^= TimeIndex.GetHashCode();
    if (IsEnableTimeIndex != false) hash ^= IsEnableTimeIndex.GetHashCode();
    if (TrackPriceType.Length != 0) hash ^= TrackPriceType.GetHashCode();
    if (TrackTimes != 0) hash ^= TrackTimes.GetHashCode();
    if (IsEnableTrackTimes != false) hash ^= IsEnableTrackTimes.GetHashCode();
    if (IsWithdrawAfterTrack != false) hash ^= IsWithdrawAfterTrack.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    // Renders the message as JSON through the protobuf formatter for logging and debugging. Bytes
    // fields appear base64-encoded, following the protobuf JSON mapping.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // Fields are written in ascending field-number order, each only when it differs from its
    // default. A message with every field at its default and no unknown fields writes zero bytes.
    if (AccountID.Length != 0) {
      output.WriteRawTag(10);
      output.WriteBytes(AccountID);
    }
    if (PassWord.Length != 0) {
      output.WriteRawTag(18);
      output.WriteBytes(PassWord);
    }
    if (ExchangeID.Length != 0) {
      output.WriteRawTag(26);
      output.WriteBytes(ExchangeID);
    }
    if (InstrumentID.Length != 0) {
      output.WriteRawTag(34);
      output.WriteBytes(InstrumentID);
    }
    if (OrderPrice != 0D) {
      // WriteDouble emits exactly eight little-endian bytes after tag 41, matching the fixed 1 + 8
      // counted in CalculateSize.
      output.WriteRawTag(41);
      output.WriteDouble(OrderPrice);
    }
    if (OrderVolume != 0) {
      output.WriteRawTag(48);
      output.WriteInt32(OrderVolume);
    }
    if (Direction.Length != 0) {
      output.WriteRawTag(58);
      output.WriteBytes(Direction);
    }
    if (OffsetFlag.Length != 0) {
      output.WriteRawTag(66);
      output.WriteBytes(OffsetFlag);
    }
    if (HedgeType.Length != 0) {
      output.WriteRawTag(74);
      output.WriteBytes(HedgeType);
    }
    if (OrderCommand != 0) {
      output.WriteRawTag(80);
      output.WriteInt32(OrderCommand);
    }
    if (MinVolume != 0) {
      output.WriteRawTag(88);
      output.WriteInt32(MinVolume);
    }
    if (SpringPrice != 0D) {
      output.WriteRawTag(97);
      output.WriteDouble(SpringPrice);
    }
    if (SwapOrderFlag.Length != 0) {
      output.WriteRawTag(106);
      output.WriteBytes(SwapOrderFlag);
    }
    if (TolerAbiliby != 0D) {
      output.WriteRawTag(113);
      output.WriteDouble(TolerAbiliby);
    }
    if (PriceIndex != 0D) {
      output.WriteRawTag(121);
      output.WriteDouble(PriceIndex);
    }
    if (IsEnablePriceIndex != false) {
      // The tag value 128 needs two varint bytes: the low seven bits with the continuation bit set
      // (128), then the remaining high bit (1).
      output.WriteRawTag(128, 1);
      output.WriteBool(IsEnablePriceIndex);
    }
    if (TimeIndex != 0) {
      output.WriteRawTag(136, 1);
      output.WriteInt32(TimeIndex);
    }
    if (IsEnableTimeIndex != false) {
      output.WriteRawTag(144, 1);
      output.WriteBool(IsEnableTimeIndex);
    }
    if (TrackPriceType.Length != 0) {
      output.WriteRawTag(154, 1);
      output.WriteBytes(TrackPriceType);
    }
    if (TrackTimes != 0) {
      output.WriteRawTag(160, 1);
      output.WriteInt32(TrackTimes);
    }
    if (IsEnableTrackTimes != false) {
      output.WriteRawTag(168, 1);
      output.WriteBool(IsEnableTrackTimes);
    }
    if (IsWithdrawAfterTrack != false) {
      output.WriteRawTag(176, 1);
      output.WriteBool(IsWithdrawAfterTrack);
    }
    if (_unknownFields != null) {
      // Unrecognized fields read earlier are appended after the known ones, so they reach the
      // output even though no property exposes them.
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // Must return exactly the number of bytes WriteTo produces, because callers can size buffers
    // or length prefixes from it. For example, a 5-byte AccountID costs 1 tag byte + 1 length byte
    // + 5 data bytes = 7, and a true IsEnablePriceIndex costs 2 tag bytes + 1 value byte = 3.
    int size = 0;
    if (AccountID.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeBytesSize(AccountID);
    }
    if (PassWord.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeBytesSize(PassWord);
    }
    if (ExchangeID.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeBytesSize(ExchangeID);
    }
    if (InstrumentID.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeBytesSize(InstrumentID);
    }
    if (OrderPrice != 0D) {
      // One tag byte plus the fixed eight-byte payload; the double's value never changes the size.
      size += 1 + 8;
    }
    if (OrderVolume != 0) {
      // ComputeInt32Size gives 1 byte for 0–127, 2 for 128–16383, and 10 for any negative value.
      // For OrderVolume = 300 this adds 1 + 2 = 3.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(OrderVolume);
    }
    if (Direction.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeBytesSize(Direction);
    }
    if (OffsetFlag.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeBytesSize(OffsetFlag);
    }
    if (HedgeType.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeBytesSize(HedgeType);
    }
    if (OrderCommand != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(OrderCommand);
    }
    if (MinVolume != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(MinVolume);
    }
    if (SpringPrice != 0D) {
      size += 1 + 8;
    }
    if (SwapOrderFlag.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeBytesSize(SwapOrderFlag);
    }
    if (TolerAbiliby != 0D) {
      size += 1 + 8;
    }
    if (PriceIndex != 0D) {
      size += 1 + 8;
    }
    if (IsEnablePriceIndex != false) {
      size += 2 + 1;
    }
    if (TimeIndex != 0) {
      // Fields numbered 16 and above have two-byte tags, so the fixed overhead here is 2 rather
      // than 1.
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(TimeIndex);
    }
    if (IsEnableTimeIndex != false) {
      size += 2 + 1;
    }
    if (TrackPriceType.Length != 0) {
      size += 2 + pb::CodedOutputStream.ComputeBytesSize(TrackPriceType);
    }
    if (TrackTimes != 0) {
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(TrackTimes);
    }
    if (IsEnableTrackTimes != false) {
      size += 2 + 1;
    }
    if (IsWithdrawAfterTrack != false) {
      size += 2 + 1;
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(InsApiOrderModel other) {
    // A null source is ignored rather than throwing.
    if (other == null) {
      return;
    }
    // Only non-default values in other overwrite this instance, so a merge can never reset a field
    // to empty, zero or false. Merging {OrderVolume = 0, OrderPrice = 2.5} into {OrderVolume = 10,
    // OrderPrice = 1.0} gives OrderVolume 10 and OrderPrice 2.5.
    if (other.AccountID.Length != 0) {
      AccountID = other.AccountID;
    }
    if (other.PassWord.Length != 0) {
      PassWord = other.PassWord;
    }
    if (other.ExchangeID.Length != 0) {
      ExchangeID = other.ExchangeID;
    }
    if (other.InstrumentID.Length != 0) {
      InstrumentID = other.InstrumentID;
    }
    if (other.OrderPrice != 0D) {
      OrderPrice = other.OrderPrice;
    }
    if (other.OrderVolume != 0) {
      OrderVolume = other.OrderVolume;
    }
    if (other.Direction.Length != 0) {
      Direction = other.Direction;
    }
    if (other.OffsetFlag.Length != 0) {
      OffsetFlag = other.OffsetFlag;
    }
    if (other.HedgeType.Length != 0) {
      HedgeType = other.HedgeType;
    }
    if (other.OrderCommand != 0) {
      OrderCommand = other.OrderCommand;
    }
    if (other.MinVolume != 0) {
      MinVolume = other.MinVolume;
    }
    if (other.SpringPrice != 0D) {
      SpringPrice = other.SpringPrice;
    }
    if (other.SwapOrderFlag.Length != 0) {
      SwapOrderFlag = other.SwapOrderFlag;
    }
    if (other.TolerAbiliby != 0D) {
      TolerAbiliby = other.TolerAbiliby;
    }
    if (other.PriceIndex != 0D) {
      PriceIndex = other.PriceIndex;
    }
    if (other.IsEnablePriceIndex != false) {
      IsEnablePriceIndex = other.IsEnablePriceIndex;
    }
    if (other.TimeIndex != 0) {
      TimeIndex = other.TimeIndex;
    }
    if (other.IsEnableTimeIndex != false) {
      IsEnableTimeIndex = other.IsEnableTimeIndex;
    }
    if (other.TrackPriceType.Length != 0) {
      TrackPriceType = other.TrackPriceType;
    }
    if (other.TrackTimes != 0) {
      TrackTimes = other.TrackTimes;
    }
    if (other.IsEnableTrackTimes != false) {
      IsEnableTrackTimes = other.IsEnableTrackTimes;
    }
    if (other.IsWithdrawAfterTrack != false) {
      IsWithdrawAfterTrack = other.IsWithdrawAfterTrack;
    }
    // Unknown fields from both messages are combined into this instance's set, so nothing either
    // side carried is lost.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, which ends the loop. Each pass consumes one tag
    // and then exactly that field's value.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          // Any tag not matched below is stored whole in _unknownFields instead of being dropped,
          // so WriteTo can emit it again. This includes a known field number arriving with a
          // different wire type, since its tag then differs.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 10: {
          // A second occurrence of the same field simply overwrites the first, so the last value
          // on the wire wins.
          AccountID = input.ReadBytes();
          break;
        }
        case 18: {
          PassWord = input.ReadBytes();
          break;
        }
        case 26: {
          ExchangeID = input.ReadBytes();
          break;
        }
        case 34: {
          InstrumentID = input.ReadBytes();
          break;
        }
        case 41: {
          // Tag 41 expects the eight-byte fixed encoding that WriteTo emits for this field.
          OrderPrice = input.ReadDouble();
          break;
        }
        case 48: {
          OrderVolume = input.ReadInt32();
          break;
        }
        case 58: {
          Direction = input.ReadBytes();
          break;
        }
        case 66: {
          OffsetFlag = input.ReadBytes();
          break;
        }
        case 74: {
          HedgeType = input.ReadBytes();
          break;
        }
        case 80: {
          OrderCommand = input.ReadInt32();
          break;
        }
        case 88: {
          MinVolume = input.ReadInt32();
          break;
        }
        case 97: {
          SpringPrice = input.ReadDouble();
          break;
        }
        case 106: {
          SwapOrderFlag = input.ReadBytes();
          break;
        }
        case 113: {
          TolerAbiliby = input.ReadDouble();
          break;
        }
        case 121: {
          PriceIndex = input.ReadDouble();
          break;
        }
        // ReadTag decodes the two bytes 128, 1 back into the single value 128, so the case label
        // is the whole tag rather than its first byte.
        case 128: {
          IsEnablePriceIndex = input.ReadBool();
          break;
        }
        case 136: {
          TimeIndex = input.ReadInt32();
          break;
        }
        case 144: {
          IsEnableTimeIndex = input.ReadBool();
          break;
        }
        case 154: {
          TrackPriceType = input.ReadBytes();
          break;
        }
        case 160: {
          TrackTimes = input.ReadInt32();
          break;
        }
        case 168: {
          IsEnableTrackTimes = input.ReadBool();
          break;
        }
        case 176: {
          // Last known field. Once the input runs out, the message holds every field that was
          // seen, with defaults for the rest.
          IsWithdrawAfterTrack = input.ReadBool();
          break;
        }
      }
    }
  }

}

#endregion
#pragma warning restore 1591, 0612, 3021
