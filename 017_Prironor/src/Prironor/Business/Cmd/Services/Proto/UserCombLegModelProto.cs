/*
 * Holds one flat record of 29 scalar fields and converts it to and from the protobuf binary wire
 * format. These fields are identifiers, account strings, contract and direction strings, size and
 * tick doubles, flags and integer codes. MergeFrom(CodedInputStream) reads tags one by one and
 * assigns values through the property setters, while WriteTo emits every field that is not at its
 * default in field-number order. CalculateSize must predict exactly the byte count that WriteTo
 * produces, so the two methods have to change together. Tags the reader does not recognise are
 * kept in _unknownFields, which is copied by Clone, merged by MergeFrom, written back by WriteTo
 * and compared by Equals. Default values (0, empty string, false) are never written, so after a
 * round trip a field set to its default cannot be told apart from one never set.
 */
#pragma warning disable 1591, 0612, 3021
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
namespace Prironor.Business.Cmd.Services.Proto {

/// <summary>Message UserCombLegModelProto of UserCombLegModel.proto; its descriptor is held by UserCombLegModelReflection.</summary>
public sealed class UserCombLegModelProto : pb::IMessage<UserCombLegModelProto> {
  /// <summary>
  /// The parser's factory builds an empty instance that the parser then fills through MergeFrom, so
  /// every parsed message starts from all-default fields.
  /// </summary>
  private static readonly pb::MessageParser<UserCombLegModelProto> _parser = new pb::MessageParser<UserCombLegModelProto>(() => new UserCombLegModelProto());
  /// <summary>
  /// Stays null until an unrecognised tag is read or another message's unknown fields are merged
  /// in. Each use either checks for null or goes through the UnknownFieldSet static helpers, which
  /// accept null.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;
  public static pb::MessageParser<UserCombLegModelProto> Parser { get { return _parser; } }

  /// <summary>
  /// Takes entry 0 of the message types held by the file descriptor in UserCombLegModelReflection.
  /// This only holds while this message is the first one declared in that file.
  /// </summary>
  public static pbr::MessageDescriptor Descriptor {
    get { return global::Prironor.Business.Cmd.Services.Proto.UserCombLegModelReflection.Descriptor.MessageTypes[0]; }
  }

  /// <summary>
  /// Explicit interface form so that code holding only an IMessage reaches the same static
  /// descriptor.
  /// </summary>
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  public UserCombLegModelProto() {
  }

  /// <summary>
  /// Copy constructor used by Clone. Every field is either a value type or an immutable string, so
  /// plain assignment already gives an independent copy. Only the unknown field set is a mutable
  /// object and needs its own Clone.
  /// </summary>
  public UserCombLegModelProto(UserCombLegModelProto other) : this() {
    localID_ = other.localID_;
    mTSystemID_ = other.mTSystemID_;
    mTBrokerID_ = other.mTBrokerID_;
    operatorNo_ = other.operatorNo_;
    password_ = other.password_;
    fundAccount_ = other.fundAccount_;
    sequenceID_ = other.sequenceID_;
    exchangeType_ = other.exchangeType_;
    productID_ = other.productID_;
    contract_ = other.contract_;
    direction_ = other.direction_;
    mode_ = other.mode_;
    hedgeFlag_ = other.hedgeFlag_;
    oCFlag_ = other.oCFlag_;
    baseSize_ = other.baseSize_;
    minSustainSize_ = other.minSustainSize_;
    toleranceTick_ = other.toleranceTick_;
    isUsePriceDepth_ = other.isUsePriceDepth_;
    priceDepth_ = other.priceDepth_;
    minMoveTick_ = other.minMoveTick_;
    activeRegion_ = other.activeRegion_;
    isUseStopLossTick_ = other.isUseStopLossTick_;
    stopLossTick_ = other.stopLossTick_;
    isUseTimeTick_ = other.isUseTimeTick_;
    timeTick_ = other.timeTick_;
    stopPriceType_ = other.stopPriceType_;
    isBaseSizeTrade_ = other.isBaseSizeTrade_;
    isSustainPriceDepth_ = other.isSustainPriceDepth_;
    orderCommand_ = other.orderCommand_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  /// <summary>
  /// Returns a new instance that is equal to this one, as Equals sees it, and shares no mutable
  /// state with it.
  /// </summary>
  public UserCombLegModelProto Clone() {
    return new UserCombLegModelProto(this);
  }

  /// <summary>Field number for the "LocalID" field.</summary>
  public const int LocalIDFieldNumber = 1;
  /// <summary>
  /// Field 1, written as a varint int64 when nonzero. A negative value is sign-extended and takes
  /// the full 10 bytes on the wire.
  /// </summary>
  private long localID_ = 0L;
  public long LocalID {
    get { return localID_; }
    set {
      localID_ = value;
    }
  }

  /// <summary>Field number for the "MTSystemID" field.</summary>
  public const int MTSystemIDFieldNumber = 2;
  private string mTSystemID_ = "";
  public string MTSystemID {
    get { return mTSystemID_; }
    set {
      // CheckNotNull throws ArgumentNullException on null, so every string getter in this class
      // returns a non-null value. WriteTo, CalculateSize, GetHashCode and MergeFrom rely on that
      // when they read .Length without a null check.
      mTSystemID_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "MTBrokerID" field.</summary>
  public const int MTBrokerIDFieldNumber = 3;
  private string mTBrokerID_ = "";
  public string MTBrokerID {
    get { return mTBrokerID_; }
    set {
      mTBrokerID_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "OperatorNo" field.</summary>
  public const int OperatorNoFieldNumber = 4;
  private string operatorNo_ = "";
  public string OperatorNo {
    get { return operatorNo_; }
    set {
      operatorNo_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "Password" field.</summary>
  public const int PasswordFieldNumber = 5;
  /// <summary>
  /// Field 5, handled like every other string field. It is written when non-empty, compared in
  /// Equals, hashed, and printed by ToString through the JSON diagnostic formatter.
  /// </summary>
  private string password_ = "";
  public string Password {
    get { return password_; }
    set {
      password_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "FundAccount" field.</summary>
  public const int FundAccountFieldNumber = 6;
  private string fundAccount_ = "";
  public string FundAccount {
    get { return fundAccount_; }
    set {
      fundAccount_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "SequenceID" field.</summary>
  public const int SequenceIDFieldNumber = 7;
  /// <summary>
  /// Field 7, an int32 varint. A negative value is sign-extended to 64 bits and takes 10 bytes,
  /// while small positive values take 1 byte.
  /// </summary>
  private int sequenceID_ = 0;
  public int SequenceID {
    get { return sequenceID_; }
    set {
      sequenceID_ = value;
    }
  }

  /// <summary>Field number for the "ExchangeType" field.</summary>
  public const int ExchangeTypeFieldNumber = 8;
  /// <summary>
  /// Fields 8 to 11 and 13, 14 and 26 are free-form strings. No set of allowed values is checked
  /// here, and any non-null text is accepted and sent as UTF-8.
  /// </summary>
  private string exchangeType_ = "";
  public string ExchangeType {
    get { return exchangeType_; }
    set {
      exchangeType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "ProductID" field.</summary>
  public const int ProductIDFieldNumber = 9;
  private string productID_ = "";
  public string ProductID {
    get { return productID_; }
    set {
      productID_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "Contract" field.</summary>
  public const int ContractFieldNumber = 10;
  private string contract_ = "";
  public string Contract {
    get { return contract_; }
    set {
      contract_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "Direction" field.</summary>
  public const int DirectionFieldNumber = 11;
  private string direction_ = "";
  public string Direction {
    get { return direction_; }
    set {
      direction_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "Mode" field.</summary>
  public const int ModeFieldNumber = 12;
  /// <summary>
  /// Field 12, an int32 with no range check. A value of 0 is the default and is never written.
  /// </summary>
  private int mode_ = 0;
  public int Mode {
    get { return mode_; }
    set {
      mode_ = value;
    }
  }

  /// <summary>Field number for the "HedgeFlag" field.</summary>
  public const int HedgeFlagFieldNumber = 13;
  private string hedgeFlag_ = "";
  public string HedgeFlag {
    get { return hedgeFlag_; }
    set {
      hedgeFlag_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "OCFlag" field.</summary>
  public const int OCFlagFieldNumber = 14;
  private string oCFlag_ = "";
  public string OCFlag {
    get { return oCFlag_; }
    set {
      oCFlag_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "BaseSize" field.</summary>
  public const int BaseSizeFieldNumber = 15;
  /// <summary>
  /// Field 15 and the other double fields are written as 8 fixed bytes. The skip test uses numeric
  /// comparison, so -0.0 counts as equal to 0D and is not written, and it reads back as +0.0. NaN
  /// is not equal to 0D, so it is written.
  /// </summary>
  private double baseSize_ = 0D;
  public double BaseSize {
    get { return baseSize_; }
    set {
      baseSize_ = value;
    }
  }

  /// <summary>Field number for the "MinSustainSize" field.</summary>
  public const int MinSustainSizeFieldNumber = 16;
  private double minSustainSize_ = 0D;
  public double MinSustainSize {
    get { return minSustainSize_; }
    set {
      minSustainSize_ = value;
    }
  }

  /// <summary>Field number for the "ToleranceTick" field.</summary>
  public const int ToleranceTickFieldNumber = 17;
  private double toleranceTick_ = 0D;
  public double ToleranceTick {
    get { return toleranceTick_; }
    set {
      toleranceTick_ = value;
    }
  }

  /// <summary>Field number for the "IsUsePriceDepth" field.</summary>
  public const int IsUsePriceDepthFieldNumber = 18;
  /// <summary>
  /// Field 18 and the other bool fields are written only when true. Setting one back to false
  /// removes it from the output completely.
  /// </summary>
  private bool isUsePriceDepth_ = false;
  public bool IsUsePriceDepth {
    get { return isUsePriceDepth_; }
    set {
      isUsePriceDepth_ = value;
    }
  }

  /// <summary>Field number for the "PriceDepth" field.</summary>
  public const int PriceDepthFieldNumber = 19;
  private double priceDepth_ = 0D;
  public double PriceDepth {
    get { return priceDepth_; }
    set {
      priceDepth_ = value;
    }
  }

  /// <summary>Field number for the "MinMoveTick" field.</summary>
  public const int MinMoveTickFieldNumber = 20;
  private double minMoveTick_ = 0D;
  public double MinMoveTick {
    get { return minMoveTick_; }
    set {
      minMoveTick_ = value;
    }
  }

  /// <summary>Field number for the "ActiveRegion" field.</summary>
  public const int ActiveRegionFieldNumber = 21;
  private double activeRegion_ = 0D;
  public double ActiveRegion {
    get { return activeRegion_; }
    set {
      activeRegion_ = value;
    }
  }

  /// <summary>Field number for the "IsUseStopLossTick" field.</summary>
  public const int IsUseStopLossTickFieldNumber = 22;
  private bool isUseStopLossTick_ = false;
  public bool IsUseStopLossTick {
    get { return isUseStopLossTick_; }
    set {
      isUseStopLossTick_ = value;
    }
  }

  /// <summary>Field number for the "StopLossTick" field.</summary>
  public const int StopLossTickFieldNumber = 23;
  private double stopLossTick_ = 0D;
  public double StopLossTick {
    get { return stopLossTick_; }
    set {
      stopLossTick_ = value;
    }
  }

  /// <summary>Field number for the "IsUseTimeTick" field.</summary>
  public const int IsUseTimeTickFieldNumber = 24;
  private bool isUseTimeTick_ = false;
  public bool IsUseTimeTick {
    get { return isUseTimeTick_; }
    set {
      isUseTimeTick_ = value;
    }
  }

  /// <summary>Field number for the "TimeTick" field.</summary>
  public const int TimeTickFieldNumber = 25;
  private double timeTick_ = 0D;
  public double TimeTick {
    get { return timeTick_; }
    set {
      timeTick_ = value;
    }
  }

  /// <summary>Field number for the "StopPriceType" field.</summary>
  public const int StopPriceTypeFieldNumber = 26;
  private string stopPriceType_ = "";
  public string StopPriceType {
    get { return stopPriceType_; }
    set {
      stopPriceType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "IsBaseSizeTrade" field.</summary>
  public const int IsBaseSizeTradeFieldNumber = 27;
  private bool isBaseSizeTrade_ = false;
  public bool IsBaseSizeTrade {
    get { return isBaseSizeTrade_; }
    set {
      isBaseSizeTrade_ = value;
    }
  }

  /// <summary>Field number for the "IsSustainPriceDepth" field.</summary>
  public const int IsSustainPriceDepthFieldNumber = 28;
  private bool isSustainPriceDepth_ = false;
  public bool IsSustainPriceDepth {
    get { return isSustainPriceDepth_; }
    set {
      isSustainPriceDepth_ = value;
    }
  }

  /// <summary>Field number for the "OrderCommand" field.</summary>
  public const int OrderCommandFieldNumber = 29;
  /// <summary>
  /// Field 29 is the highest field number. Any field numbered above 15 needs a two-byte tag, for
  /// example 29 &lt;&lt; 3 = 232, which is above 127.
  /// </summary>
  private int orderCommand_ = 0;
  public int OrderCommand {
    get { return orderCommand_; }
    set {
      orderCommand_ = value;
    }
  }

  /// <summary>
  /// A null argument or an object of another type turns into null through the "as" cast and gives
  /// false.
  /// </summary>
  public override bool Equals(object other) {
    return Equals(other as UserCombLegModelProto);
  }

  /// <summary>
  /// Compares the fields one by one in field-number order and stops at the first difference.
  /// Strings use ordinal == and integers and bools use plain equality.
  /// </summary>
  public bool Equals(UserCombLegModelProto other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (LocalID != other.LocalID) return false;
    if (MTSystemID != other.MTSystemID) return false;
    if (MTBrokerID != other.MTBrokerID) return false;
    if (OperatorNo != other.OperatorNo) return false;
    if (Password != other.Password) return false;
    if (FundAccount != other.FundAccount) return false;
    if (SequenceID != other.SequenceID) return false;
    if (ExchangeType != other.ExchangeType) return false;
    if (ProductID != other.ProductID) return false;
    if (Contract != other.Contract) return false;
    if (Direction != other.Direction) return false;
    if (Mode != other.Mode) return false;
    if (HedgeFlag != other.HedgeFlag) return false;
    if (OCFlag != other.OCFlag) return false;
    // The bitwise comparer compares the raw 64-bit patterns of the doubles. Two NaNs with the same
    // bits count as equal, while 0.0 and -0.0 count as different, even though WriteTo treats both
    // as default.
    if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(BaseSize, other.BaseSize)) return false;
    if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(MinSustainSize, other.MinSustainSize)) return false;
    if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(ToleranceTick, other.ToleranceTick)) return false;
    if (IsUsePriceDepth != other.IsUsePriceDepth) return false;
    if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(PriceDepth, other.PriceDepth)) return false;
    if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(MinMoveTick, other.MinMoveTick)) return false;
    if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(ActiveRegion, other.ActiveRegion)) return false;
    if (IsUseStopLossTick != other.IsUseStopLossTick) return false;
    if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(StopLossTick, other.StopLossTick)) return false;
    if (IsUseTimeTick != other.IsUseTimeTick) return false;
    if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(TimeTick, other.TimeTick)) return false;
    if (StopPriceType != other.StopPriceType) return false;
    if (IsBaseSizeTrade != other.IsBaseSizeTrade) return false;
    if (IsSustainPriceDepth != other.IsSustainPriceDepth) return false;
    if (OrderCommand != other.OrderCommand) return false;
    // The static object.Equals treats two null sets as equal. A null set against an empty non-null
    // set is decided by UnknownFieldSet's own Equals.
    return Equals(_unknownFields, other._unknownFields);
  }

  /// <summary>
  /// Starts at 1 and XORs in the hash of each field that is not at its default, so default fields
  /// leave the hash unchanged. Doubles are hashed through the same bitwise comparer that Equals
  /// uses, which keeps equal messages on equal hashes.
  /// </summary>
  public override int GetHashCode() {
    int hash = 1;
    if (LocalID != 0L) hash ^= LocalID.GetHashCode();
    if (MTSystemID.Length != 0) hash ^= MTSystemID.GetHashCode();
    if (MTBrokerID.Length != 0) hash ^= MTBrokerID.GetHashCode();
    if (OperatorNo.Length != 0) hash ^= OperatorNo.GetHashCode();
    if (Password.Length != 0) hash ^= Password.GetHashCode();
    if (FundAccount.Length != 0) hash ^= FundAccount.GetHashCode();
    if (SequenceID != 0) hash ^= SequenceID.GetHashCode();
    if (ExchangeType.Length != 0) hash ^= ExchangeType.GetHashCode();
    if (ProductID.Length != 0) hash ^= ProductID.GetHashCode();
    if (Contract.Length != 0) hash ^= Contract.GetHashCode();
    if (Direction.Length != 0) hash ^= Direction.GetHashCode();
    if (Mode != 0) hash ^= Mode.GetHashCode();
    if (HedgeFlag.Length != 0) hash ^= HedgeFlag.GetHashCode();
    if (OCFlag.Length != 0) hash ^= OCFlag.GetHashCode();
    // A BaseSize of -0.0 passes this test as zero and adds nothing. Equals still separates it from
    // +0.0, which is allowed, because unequal objects may share a hash.
    if (BaseSize != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(BaseSize);
    if (MinSustainSize != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(MinSustainSize);
    if (ToleranceTick != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(ToleranceTick);
    if (IsUsePriceDepth != false) hash ^= IsUsePriceDepth.GetHashCode();
    if (PriceDepth != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(PriceDepth);
    if (MinMoveTick != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(MinMoveTick);
    if (ActiveRegion != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(ActiveRegion);
    if (IsUseStopLossTick != false) hash ^= IsUseStopLossTick.GetHashCode();
    if (StopLossTick != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(StopLossTick);
    if (IsUseTimeTick != false) hash ^= IsUseTimeTick.GetHashCode();
    if (TimeTick != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(TimeTick);
    if (StopPriceType.Length != 0) hash ^= StopPriceType.GetHashCode();
    if (IsBaseSizeTrade != false) hash ^= IsBaseSizeTrade.GetHashCode();
    if (IsSustainPriceDepth != false) hash ^= IsSustainPriceDepth.GetHashCode();
    if (OrderCommand != 0) hash ^= OrderCommand.GetHashCode();
    // Unknown fields take part in the hash because Equals compares them too.
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  /// <summary>
  /// Builds a JSON rendering of all the fields for logs and debugging. It is not a replacement for
  /// WriteTo.
  /// </summary>
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  /// <summary>
  /// Writes each field that is not at its default as a tag followed by its value, in ascending
  /// field-number order. For example, a message whose only set field is LocalID = 5 comes out as
  /// the two bytes 0x08 0x05.
  /// </summary>
  public void WriteTo(pb::CodedOutputStream output) {
    if (LocalID != 0L) {
      output.WriteTag(1, pb::WireFormat.WireType.Varint);
      output.WriteInt64(LocalID);
    }
    if (MTSystemID.Length != 0) {
      output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited);
      output.WriteString(MTSystemID);
    }
    if (MTBrokerID.Length != 0) {
      output.WriteTag(3, pb::WireFormat.WireType.LengthDelimited);
      output.WriteString(MTBrokerID);
    }
    if (OperatorNo.Length != 0) {
      output.WriteTag(4, pb::WireFormat.WireType.LengthDelimited);
      output.WriteString(OperatorNo);
    }
    if (Password.Length != 0) {
      output.WriteTag(5, pb::WireFormat.WireType.LengthDelimited);
      output.WriteString(Password);
    }
    if (FundAccount.Length != 0) {
      output.WriteTag(6, pb::WireFormat.WireType.LengthDelimited);
      output.WriteString(FundAccount);
    }
    if (SequenceID != 0) {
      output.WriteTag(7, pb::WireFormat.WireType.Varint);
      output.WriteInt32(SequenceID);
    }
    if (ExchangeType.Length != 0) {
      output.WriteTag(8, pb::WireFormat.WireType.LengthDelimited);
      output.WriteString(ExchangeType);
    }
    if (ProductID.Length != 0) {
      output.WriteTag(9, pb::WireFormat.WireType.LengthDelimited);
      output.WriteString(ProductID);
    }
    if (Contract.Length != 0) {
      output.WriteTag(10, pb::WireFormat.WireType.LengthDelimited);
      output.WriteString(Contract);
    }
    if (Direction.Length != 0) {
      output.WriteTag(11, pb::WireFormat.WireType.LengthDelimited);
      output.WriteString(Direction);
    }
    if (Mode != 0) {
      output.WriteTag(12, pb::WireFormat.WireType.Varint);
      output.WriteInt32(Mode);
    }
    if (HedgeFlag.Length != 0) {
      output.WriteTag(13, pb::WireFormat.WireType.LengthDelimited);
      output.WriteString(HedgeFlag);
    }
    if (OCFlag.Length != 0) {
      output.WriteTag(14, pb::WireFormat.WireType.LengthDelimited);
      output.WriteString(OCFlag);
    }
    if (BaseSize != 0D) {
      // The Fixed64 wire type carries the double's IEEE 754 bits as 8 little-endian bytes,
      // whatever the value is.
      output.WriteTag(15, pb::WireFormat.WireType.Fixed64);
      output.WriteDouble(BaseSize);
    }
    if (MinSustainSize != 0D) {
      output.WriteTag(16, pb::WireFormat.WireType.Fixed64);
      output.WriteDouble(MinSustainSize);
    }
    if (ToleranceTick != 0D) {
      output.WriteTag(17, pb::WireFormat.WireType.Fixed64);
      output.WriteDouble(ToleranceTick);
    }
    if (IsUsePriceDepth != false) {
      output.WriteTag(18, pb::WireFormat.WireType.Varint);
      output.WriteBool(IsUsePriceDepth);
    }
    if (PriceDepth != 0D) {
      output.WriteTag(19, pb::WireFormat.WireType.Fixed64);
      output.WriteDouble(PriceDepth);
    }
    if (MinMoveTick != 0D) {
      output.WriteTag(20, pb::WireFormat.WireType.Fixed64);
      output.WriteDouble(MinMoveTick);
    }
    if (ActiveRegion != 0D) {
      output.WriteTag(21, pb::WireFormat.WireType.Fixed64);
      output.WriteDouble(ActiveRegion);
    }
    if (IsUseStopLossTick != false) {
      output.WriteTag(22, pb::WireFormat.WireType.Varint);
      output.WriteBool(IsUseStopLossTick);
    }
    if (StopLossTick != 0D) {
      output.WriteTag(23, pb::WireFormat.WireType.Fixed64);
      output.WriteDouble(StopLossTick);
    }
    if (IsUseTimeTick != false) {
      output.WriteTag(24, pb::WireFormat.WireType.Varint);
      output.WriteBool(IsUseTimeTick);
    }
    if (TimeTick != 0D) {
      output.WriteTag(25, pb::WireFormat.WireType.Fixed64);
      output.WriteDouble(TimeTick);
    }
    if (StopPriceType.Length != 0) {
      output.WriteTag(26, pb::WireFormat.WireType.LengthDelimited);
      output.WriteString(StopPriceType);
    }
    if (IsBaseSizeTrade != false) {
      output.WriteTag(27, pb::WireFormat.WireType.Varint);
      output.WriteBool(IsBaseSizeTrade);
    }
    if (IsSustainPriceDepth != false) {
      output.WriteTag(28, pb::WireFormat.WireType.Varint);
      output.WriteBool(IsSustainPriceDepth);
    }
    if (OrderCommand != 0) {
      output.WriteTag(29, pb::WireFormat.WireType.Varint);
      output.WriteInt32(OrderCommand);
    }
    // Unknown fields are written after all known fields, in the order the set holds them, so data
    // this class cannot read is still passed on.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  /// <summary>
  /// Repeats the skip tests of WriteTo exactly and adds tag size plus value size for each field
  /// that gets written. For example, LocalID = 5 alone gives 1 + 1 = 2 bytes, and adding BaseSize =
  /// 1.5 adds 1 + 8 = 9 for a total of 11.
  /// </summary>
  public int CalculateSize() {
    int size = 0;
    if (LocalID != 0L) {
      // ComputeInt64Size gives the varint length, from 1 byte for 0 to 127 up to 10 bytes for
      // negative values.
      size += pb::CodedOutputStream.ComputeTagSize(1) + pb::CodedOutputStream.ComputeInt64Size(LocalID);
    }
    if (MTSystemID.Length != 0) {
      // ComputeStringSize counts the UTF-8 byte length plus the varint length prefix. It does not
      // count characters, so non-ASCII text costs more than its Length.
      size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeStringSize(MTSystemID);
    }
    if (MTBrokerID.Length != 0) {
      size += pb::CodedOutputStream.ComputeTagSize(3) + pb::CodedOutputStream.ComputeStringSize(MTBrokerID);
    }
    if (OperatorNo.Length != 0) {
      size += pb::CodedOutputStream.ComputeTagSize(4) + pb::CodedOutputStream.ComputeStringSize(OperatorNo);
    }
    if (Password.Length != 0) {
      size += pb::CodedOutputStream.ComputeTagSize(5) + pb::CodedOutputStream.ComputeStringSize(Password);
    }
    if (FundAccount.Length != 0) {
      size += pb::CodedOutputStream.ComputeTagSize(6) + pb::CodedOutputStream.ComputeStringSize(FundAccount);
    }
    if (SequenceID != 0) {
      size += pb::CodedOutputStream.ComputeTagSize(7) + pb::CodedOutputStream.ComputeInt32Size(SequenceID);
    }
    if (ExchangeType.Length != 0) {
      size += pb::CodedOutputStream.ComputeTagSize(8) + pb::CodedOutputStream.ComputeStringSize(ExchangeType);
    }
    if (ProductID.Length != 0) {
      size += pb::CodedOutputStream.ComputeTagSize(9) + pb::CodedOutputStream.ComputeStringSize(ProductID);
    }
    if (Contract.Length != 0) {
      size += pb::CodedOutputStream.ComputeTagSize(10) + pb::CodedOutputStream.ComputeStringSize(Contract);
    }
    if (Direction.Length != 0) {
      size += pb::CodedOutputStream.ComputeTagSize(11) + pb::CodedOutputStream.ComputeStringSize(Direction);
    }
    if (Mode != 0) {
      size += pb::CodedOutputStream.ComputeTagSize(12) + pb::CodedOutputStream.ComputeInt32Size(Mode);
    }
    if (HedgeFlag.Length != 0) {
      size += pb::CodedOutputStream.ComputeTagSize(13) + pb::CodedOutputStream.ComputeStringSize(HedgeFlag);
    }
    if (OCFlag.Length != 0) {
      size += pb::CodedOutputStream.ComputeTagSize(14) + pb::CodedOutputStream.ComputeStringSize(OCFlag);
    }
    if (BaseSize != 0D) {
      // A fixed 8 bytes for the double's bits. The tag of field 15 is still one byte, so the total
      // is 9.
      size += pb::CodedOutputStream.ComputeTagSize(15) + 8;
    }
    if (MinSustainSize != 0D) {
      // From field 16 on the tag needs two bytes, so MinSustainSize costs 2 + 8 = 10 bytes when
      // written.
      size += pb::CodedOutputStream.ComputeTagSize(16) + 8;
    }
    if (ToleranceTick != 0D) {
      size += pb::CodedOutputStream.ComputeTagSize(17) + 8;
    }
    if (IsUsePriceDepth != false) {
      // A true bool is always encoded as the single varint byte 1.
      size += pb::CodedOutputStream.ComputeTagSize(18) + 1;
    }
    if (PriceDepth != 0D) {
      size += pb::CodedOutputStream.ComputeTagSize(19) + 8;
    }
    if (MinMoveTick != 0D) {
      size += pb::CodedOutputStream.ComputeTagSize(20) + 8;
    }
    if (ActiveRegion != 0D) {
      size += pb::CodedOutputStream.ComputeTagSize(21) + 8;
    }
    if (IsUseStopLossTick != false) {
      size += pb::CodedOutputStream.ComputeTagSize(22) + 1;
    }
    if (StopLossTick != 0D) {
      size += pb::CodedOutputStream.ComputeTagSize(23) + 8;
    }
    if (IsUseTimeTick != false) {
      size += pb::CodedOutputStream.ComputeTagSize(24) + 1;
    }
    if (TimeTick != 0D) {
      size += pb::CodedOutputStream.ComputeTagSize(25) + 8;
    }
    if (StopPriceType.Length != 0) {
      size += pb::CodedOutputStream.ComputeTagSize(26) + pb::CodedOutputStream.ComputeStringSize(StopPriceType);
    }
    if (IsBaseSizeTrade != false) {
      size += pb::CodedOutputStream.ComputeTagSize(27) + 1;
    }
    if (IsSustainPriceDepth != false) {
      size += pb::CodedOutputStream.ComputeTagSize(28) + 1;
    }
    if (OrderCommand != 0) {
      size += pb::CodedOutputStream.ComputeTagSize(29) + pb::CodedOutputStream.ComputeInt32Size(OrderCommand);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  /// <summary>
  /// A null argument leaves this message unchanged. Only the fields that are not at their default
  /// in the other message overwrite this one, so a merge can never reset a field to 0, "" or false.
  /// For example, if this.Mode is 3 and other.Mode is 0, Mode stays 3.
  /// </summary>
  public void MergeFrom(UserCombLegModelProto other) {
    if (other == null) {
      return;
    }
    if (other.LocalID != 0L) {
      LocalID = other.LocalID;
    }
    if (other.MTSystemID.Length != 0) {
      // The assignment goes through the setter. Its null check cannot fire here because the other
      // message's getter never returns null.
      MTSystemID = other.MTSystemID;
    }
    if (other.MTBrokerID.Length != 0) {
      MTBrokerID = other.MTBrokerID;
    }
    if (other.OperatorNo.Length != 0) {
      OperatorNo = other.OperatorNo;
    }
    if (other.Password.Length != 0) {
      Password = other.Password;
    }
    if (other.FundAccount.Length != 0) {
      FundAccount = other.FundAccount;
    }
    if (other.SequenceID != 0) {
      SequenceID = other.SequenceID;
    }
    if (other.ExchangeType.Length != 0) {
      ExchangeType = other.ExchangeType;
    }
    if (other.ProductID.Length != 0) {
      ProductID = other.ProductID;
    }
    if (other.Contract.Length != 0) {
      Contract = other.Contract;
    }
    if (other.Direction.Length != 0) {
      Direction = other.Direction;
    }
    if (other.Mode != 0) {
      Mode = other.Mode;
    }
    if (other.HedgeFlag.Length != 0) {
      HedgeFlag = other.HedgeFlag;
    }
    if (other.OCFlag.Length != 0) {
      OCFlag = other.OCFlag;
    }
    if (other.BaseSize != 0D) {
      BaseSize = other.BaseSize;
    }
    if (other.MinSustainSize != 0D) {
      MinSustainSize = other.MinSustainSize;
    }
    if (other.ToleranceTick != 0D) {
      ToleranceTick = other.ToleranceTick;
    }
    if (other.IsUsePriceDepth != false) {
      IsUsePriceDepth = other.IsUsePriceDepth;
    }
    if (other.PriceDepth != 0D) {
      PriceDepth = other.PriceDepth;
    }
    if (other.MinMoveTick != 0D) {
      MinMoveTick = other.MinMoveTick;
    }
    if (other.ActiveRegion != 0D) {
      ActiveRegion = other.ActiveRegion;
    }
    if (other.IsUseStopLossTick != false) {
      IsUseStopLossTick = other.IsUseStopLossTick;
    }
    if (other.StopLossTick != 0D) {
      StopLossTick = other.StopLossTick;
    }
    if (other.IsUseTimeTick != false) {
      IsUseTimeTick = other.IsUseTimeTick;
    }
    if (other.TimeTick != 0D) {
      TimeTick = other.TimeTick;
    }
    if (other.StopPriceType.Length != 0) {
      StopPriceType = other.StopPriceType;
    }
    if (other.IsBaseSizeTrade != false) {
      IsBaseSizeTrade = other.IsBaseSizeTrade;
    }
    if (other.IsSustainPriceDepth != false) {
      IsSustainPriceDepth = other.IsSustainPriceDepth;
    }
    if (other.OrderCommand != 0) {
      OrderCommand = other.OrderCommand;
    }
    // Combines both unknown sets into this message's set. The result stays null only when both
    // sides are null.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  /// <summary>
  /// Reads tags until ReadTag returns 0 at the end of input. Each tag equals field number &lt;&lt;
  /// 3 | wire type. A field that appears more than once ends with its last value. The library's own
  /// checks on truncated or malformed input raise exceptions and leave the fields assigned so far
  /// in place.
  /// </summary>
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        // Any tag not listed below goes into _unknownFields. This includes a known field number
        // sent with an unexpected wire type, so LocalID sent as length-delimited (tag 10) is
        // stored as unknown and LocalID stays unchanged.
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        // 8 = 1 << 3 | 0, which is field 1 with the varint wire type.
        case 8: {
          LocalID = input.ReadInt64();
          break;
        }
        case 18: {
          // 18 = 2 << 3 | 2, the length-delimited wire type. ReadString decodes the UTF-8 bytes
          // that follow the length prefix.
          MTSystemID = input.ReadString();
          break;
        }
        case 26: {
          MTBrokerID = input.ReadString();
          break;
        }
        case 34: {
          OperatorNo = input.ReadString();
          break;
        }
        case 42: {
          Password = input.ReadString();
          break;
        }
        case 50: {
          FundAccount = input.ReadString();
          break;
        }
        case 56: {
          // 56 = 7 << 3 | 0. ReadInt32 truncates a 64-bit varint to 32 bits, so the 10-byte
          // encoding of a negative value reads back correctly.
          SequenceID = input.ReadInt32();
          break;
        }
        case 66: {
          ExchangeType = input.ReadString();
          break;
        }
        case 74: {
          ProductID = input.ReadString();
          break;
        }
        case 82: {
          Contract = input.ReadString();
          break;
        }
        case 90: {
          Direction = input.ReadString();
          break;
        }
        case 96: {
          Mode = input.ReadInt32();
          break;
        }
        case 106: {
          HedgeFlag = input.ReadString();
          break;
        }
        case 114: {
          OCFlag = input.ReadString();
          break;
        }
        case 121: {
          // 121 = 15 << 3 | 1, which is field 15 with the Fixed64 wire type, read as 8 raw bytes.
          BaseSize = input.ReadDouble();
          break;
        }
        case 129: {
          // 129 = 16 << 3 | 1. It takes two bytes on the wire, but ReadTag returns the whole
          // decoded value, so the case still matches.
          MinSustainSize = input.ReadDouble();
          break;
        }
        case 137: {
          ToleranceTick = input.ReadDouble();
          break;
        }
        case 144: {
          // 144 = 18 << 3 | 0. ReadBool treats any nonzero varint as true.
          IsUsePriceDepth = input.ReadBool();
          break;
        }
        case 153: {
          PriceDepth = input.ReadDouble();
          break;
        }
        case 161: {
          MinMoveTick = input.ReadDouble();
          break;
        }
        case 169: {
          ActiveRegion = input.ReadDouble();
          break;
        }
        case 176: {
          IsUseStopLossTick = input.ReadBool();
          break;
        }
        case 185: {
          StopLossTick = input.ReadDouble();
          break;
        }
        case 192: {
          IsUseTimeTick = input.ReadBool();
          break;
        }
        case 201: {
          TimeTick = input.ReadDouble();
          break;
        }
        case 210: {
          // 210 = 26 << 3 | 2, the length-delimited string of field 26.
          StopPriceType = input.ReadString();
          break;
        }
        case 216: {
          IsBaseSizeTrade = input.ReadBool();
          break;
        }
        case 224: {
          IsSustainPriceDepth = input.ReadBool();
          break;
        }
        case 232: {
          // 232 = 29 << 3 | 0, which is the varint of the last field, OrderCommand.
          OrderCommand = input.ReadInt32();
          break;
        }
      }
    }
  }
}

}
