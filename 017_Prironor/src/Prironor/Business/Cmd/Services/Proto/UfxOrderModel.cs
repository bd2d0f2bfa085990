/*
 * Holds one order request as a protobuf message of 25 single-valued fields (bytes, int32 and
 * double) and converts it to and from the protobuf wire format. A field still at its default
 * (empty bytes, or zero) counts as unset: WriteTo and CalculateSize both skip it,
 * MergeFrom(UfxOrderModel) never copies it, and GetHashCode leaves it out. WriteTo and
 * CalculateSize must stay in step, because the size reported has to equal the bytes written.
 * MergeFrom(CodedInputStream) reads tags in a loop and sends each one to its property setter. Tags
 * it does not recognise are kept in _unknownFields, which copying, equality, hashing, sizing and
 * writing all carry along, so that data survives a read-and-write round trip.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Prironor.Business.Cmd.Services.Proto {
#region Messages
/// <summary>
/// 定义报文反序列化类型.
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public sealed class UfxOrderModel : pb::IMessage<UfxOrderModel> {
  /// <summary>
  /// The parser's factory creates an empty instance, and parsing then fills it through
  /// MergeFrom(CodedInputStream).
  /// </summary>
  private static readonly pb::MessageParser<UfxOrderModel> _parser = new pb::MessageParser<UfxOrderModel>(() => new UfxOrderModel());
  /// <summary>
  /// Stays null until an unrecognised tag is read or merged in. Every use therefore either checks
  /// for null or goes through the static UnknownFieldSet helpers, which accept null.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<UfxOrderModel> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // The index 0 binds this class to the first message type declared in that file descriptor.
    get { return global::Prironor.Business.Cmd.Services.Proto.QuaneTecReflection.Descriptor.MessageTypes[0]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    // Returns the same static descriptor, so code that reaches the message through the IMessage
    // interface sees the same schema as code using the class directly.
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public UfxOrderModel() {
    opBranchNo_ = pb::ByteString.Empty;
    opEntrustWay_ = pb::ByteString.Empty;
    opStation_ = pb::ByteString.Empty;
    clientId_ = pb::ByteString.Empty;
    fundAccount_ = pb::ByteString.Empty;
    password_ = pb::ByteString.Empty;
    futuresAccount_ = pb::ByteString.Empty;
    futuExchType_ = pb::ByteString.Empty;
    futuCode_ = pb::ByteString.Empty;
    entrustBs_ = pb::ByteString.Empty;
    futuresDirection_ = pb::ByteString.Empty;
    hedgeType_ = pb::ByteString.Empty;
    entrustOccasion_ = pb::ByteString.Empty;
    timeCondition_ = pb::ByteString.Empty;
    volumeCondition_ = pb::ByteString.Empty;
    weaveType_ = pb::ByteString.Empty;
    entrustProp_ = pb::ByteString.Empty;
    secondCode_ = pb::ByteString.Empty;
    arbitCode_ = pb::ByteString.Empty;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public UfxOrderModel(UfxOrderModel other) : this() {
    opBranchNo_ = other.opBranchNo_;
    opEntrustWay_ = other.opEntrustWay_;
    opStation_ = other.opStation_;
    branchNo_ = other.branchNo_;
    clientId_ = other.clientId_;
    fundAccount_ = other.fundAccount_;
    password_ = other.password_;
    futuresAccount_ = other.futuresAccount_;
    futuExchType_ = other.futuExchType_;
    futuCode_ = other.futuCode_;
    entrustBs_ = other.entrustBs_;
    futuresDirection_ = other.futuresDirection_;
    hedgeType_ = other.hedgeType_;
    futuEntrustPrice_ = other.futuEntrustPrice_;
    entrustAmount_ = other.entrustAmount_;
    springPrice_ = other.springPrice_;
    fexMinVolume_ = other.fexMinVolume_;
    entrustOccasion_ = other.entrustOccasion_;
    timeCondition_ = other.timeCondition_;
    validDate_ = other.validDate_;
    volumeCondition_ = other.volumeCondition_;
    weaveType_ = other.weaveType_;
    entrustProp_ = other.entrustProp_;
    secondCode_ = other.secondCode_;
    arbitCode_ = other.arbitCode_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public UfxOrderModel Clone() {
    // Produces an independent copy through the copy constructor, so later changes to either
    // message do not show in the other.
    return new UfxOrderModel(this);
  }

  /// <summary>Field number for the "OpBranchNo" field.</summary>
  public const int OpBranchNoFieldNumber = 1;
  private pb::ByteString opBranchNo_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString OpBranchNo {
    get { return opBranchNo_; }
    set {
      // Every bytes setter passes through CheckNotNull, so assigning null throws
      // ArgumentNullException. To clear a field, assign ByteString.Empty, which also makes WriteTo
      // omit it.
      opBranchNo_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "OpEntrustWay" field.</summary>
  public const int OpEntrustWayFieldNumber = 2;
  private pb::ByteString opEntrustWay_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString OpEntrustWay {
    get { return opEntrustWay_; }
    set {
      opEntrustWay_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "OpStation" field.</summary>
  public const int OpStationFieldNumber = 3;
  private pb::ByteString opStation_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString OpStation {
    get { return opStation_; }
    set {
      opStation_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "BranchNo" field.</summary>
  public const int BranchNoFieldNumber = 4;
  /// <summary>
  /// A plain int with no null check. A value of 0 is indistinguishable from never having been set,
  /// because WriteTo does not emit it.
  /// </summary>
  private int branchNo_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int BranchNo {
    get { return branchNo_; }
    set {
      branchNo_ = value;
    }
  }

  /// <summary>Field number for the "ClientId" field.</summary>
  public const int ClientIdFieldNumber = 5;
  private pb::ByteString clientId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString ClientId {
    get { return clientId_; }
    set {
      clientId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "FundAccount" field.</summary>
  public const int FundAccountFieldNumber = 6;
  private pb::ByteString fundAccount_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString FundAccount {
    get { return fundAccount_; }
    set {
      fundAccount_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "Password" field.</summary>
  public const int PasswordFieldNumber = 7;
  private pb::ByteString password_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString Password {
    get { return password_; }
    set {
      password_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "FuturesAccount" field.</summary>
  public const int FuturesAccountFieldNumber = 8;
  private pb::ByteString futuresAccount_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString FuturesAccount {
    get { return futuresAccount_; }
    set {
      futuresAccount_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "FutuExchType" field.</summary>
  public const int FutuExchTypeFieldNumber = 9;
  private pb::ByteString futuExchType_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString FutuExchType {
    get { return futuExchType_; }
    set {
      futuExchType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "FutuCode" field.</summary>
  public const int FutuCodeFieldNumber = 10;
  private pb::ByteString futuCode_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString FutuCode {
    get { return futuCode_; }
    set {
      futuCode_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "EntrustBs" field.</summary>
  public const int EntrustBsFieldNumber = 11;
  private pb::ByteString entrustBs_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString EntrustBs {
    get { return entrustBs_; }
    set {
      entrustBs_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "FuturesDirection" field.</summary>
  public const int FuturesDirectionFieldNumber = 12;
  private pb::ByteString futuresDirection_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString FuturesDirection {
    get { return futuresDirection_; }
    set {
      futuresDirection_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "HedgeType" field.</summary>
  public const int HedgeTypeFieldNumber = 13;
  private pb::ByteString hedgeType_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString HedgeType {
    get { return hedgeType_; }
    set {
      hedgeType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "FutuEntrustPrice" field.</summary>
  public const int FutuEntrustPriceFieldNumber = 14;
  /// <summary>
  /// Stored as a double and compared bit for bit in Equals, not with ==.
  /// </summary>
  private double futuEntrustPrice_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public double FutuEntrustPrice {
    get { return futuEntrustPrice_; }
    set {
      futuEntrustPrice_ = value;
    }
  }

  /// <summary>Field number for the "EntrustAmount" field.</summary>
  public const int EntrustAmountFieldNumber = 15;
  private int entrustAmount_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int EntrustAmount {
    get { return entrustAmount_; }
    set {
      entrustAmount_ = value;
    }
  }

  /// <summary>Field number for the "SpringPrice" field.</summary>
  public const int SpringPriceFieldNumber = 16;
  /// <summary>
  /// Field 16 is the first field whose wire tag needs two bytes. From here on the sizes in
  /// CalculateSize use 2 instead of 1 for the tag.
  /// </summary>
  private double springPrice_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public double SpringPrice {
    get { return springPrice_; }
    set {
      springPrice_ = value;
    }
  }

  /// <summary>Field number for the "FexMinVolume" field.</summary>
  public const int FexMinVolumeFieldNumber = 17;
  private int fexMinVolume_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int FexMinVolume {
    get { return fexMinVolume_; }
    set {
      fexMinVolume_ = value;
    }
  }

  /// <summary>Field number for the "EntrustOccasion" field.</summary>
  public const int EntrustOccasionFieldNumber = 18;
  private pb::ByteString entrustOccasion_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString EntrustOccasion {
    get { return entrustOccasion_; }
    set {
      entrustOccasion_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "TimeCondition" field.</summary>
  public const int TimeConditionFieldNumber = 19;
  private pb::ByteString timeCondition_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString TimeCondition {
    get { return timeCondition_; }
    set {
      timeCondition_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "ValidDate" field.</summary>
  public const int ValidDateFieldNumber = 20;
  /// <summary>
  /// An int with no range check. Any value other than 0, including a negative one, is written to
  /// the wire.
  /// </summary>
  private int validDate_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int ValidDate {
    get { return validDate_; }
    set {
      validDate_ = value;
    }
  }

  /// <summary>Field number for the "VolumeCondition" field.</summary>
  public const int VolumeConditionFieldNumber = 21;
  private pb::ByteString volumeCondition_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString VolumeCondition {
    get { return volumeCondition_; }
    set {
      volumeCondition_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "WeaveType" field.</summary>
  public const int WeaveTypeFieldNumber = 22;
  private pb::ByteString weaveType_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString WeaveType {
    get { return weaveType_; }
    set {
      weaveType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "EntrustProp" field.</summary>
  public const int EntrustPropFieldNumber = 23;
  private pb::ByteString entrustProp_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString EntrustProp {
    get { return entrustProp_; }
    set {
      entrustProp_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "SecondCode" field.</summary>
  public const int SecondCodeFieldNumber = 24;
  private pb::ByteString secondCode_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString SecondCode {
    get { return secondCode_; }
    set {
      secondCode_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "ArbitCode" field.</summary>
  public const int ArbitCodeFieldNumber = 25;
  private pb::ByteString arbitCode_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString ArbitCode {
    get { return arbitCode_; }
    set {
      arbitCode_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    // Casts with as, so passing an object of another type yields null, and the typed overload then
    // returns false.
    return Equals(other as UfxOrderModel);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(UfxOrderModel other) {
    // A null argument is never equal. The same-reference check that follows is only a shortcut,
    // skipping the field-by-field comparison.
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // ByteString's != compares the byte contents, not the references. Two separately built values
    // holding the same bytes are therefore equal.
    if (OpBranchNo != other.OpBranchNo) return false;
    if (OpEntrustWay != other.OpEntrustWay) return false;
    if (OpStation != other.OpStation) return false;
    if (BranchNo != other.BranchNo) return false;
    if (ClientId != other.ClientId) return false;
    if (FundAccount != other.FundAccount) return false;
    if (Password != other.Password) return false;
    if (FuturesAccount != other.FuturesAccount) return false;
    if (FutuExchType != other.FutuExchType) return false;
    if (FutuCode != other.FutuCode) return false;
    if (EntrustBs != other.EntrustBs) return false;
    if (FuturesDirection != other.FuturesDirection) return false;
    if (HedgeType != other.HedgeType) return false;
    // The bitwise comparer treats two NaN values with identical bits as equal, and treats 0.0 and
    // -0.0 as different. With == the results would be the reverse in both cases.
    if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(FutuEntrustPrice, other.FutuEntrustPrice)) return false;
    if (EntrustAmount != other.EntrustAmount) return false;
    if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(SpringPrice, other.SpringPrice)) return false;
    if (FexMinVolume != other.FexMinVolume) return false;
    if (EntrustOccasion != other.EntrustOccasion) return false;
    if (TimeCondition != other.TimeCondition) return false;
    if (ValidDate != other.ValidDate) return false;
    if (VolumeCondition != other.VolumeCondition) return false;
    if (WeaveType != other.WeaveType) return false;
    if (EntrustProp != other.EntrustProp) return false;
    if (SecondCode != other.SecondCode) return false;
    if (ArbitCode != other.ArbitCode) return false;
    // The static object.Equals returns true when both sets are null. So two messages without
    // unknown data compare equal, and one with unknown data never equals one without.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Starts at 1 and XORs in the hash of each non-default field. A field at its default adds
    // nothing, so a message with every field unset hashes to 1.
    int hash = 1;
    if (OpBranchNo.Length != 0) hash ^= OpBranchNo.GetHashCode();
    if (OpEntrustWay.Length != 0) hash ^= OpEntrustWay.GetHashCode();
    if (OpStation.Length != 0) hash ^= OpStation.GetHashCode();
    if (BranchNo != 0) hash ^= BranchNo.GetHashCode();
    if (ClientId.Length != 0) hash ^= ClientId.GetHashCode();
    if (FundAccount.Length != 0) hash ^= FundAccount.GetHashCode();
    if (Password.Length != 0) hash ^= Password.GetHashCode();
    if (FuturesAccount.Length != 0) hash ^= FuturesAccount.GetHashCode();
    if (FutuExchType.Length != 0) hash ^= FutuExchType.GetHashCode();
    if (FutuCode.Length != 0) hash ^= FutuCode.GetHashCode();
    if (EntrustBs.Length != 0) hash ^= EntrustBs.GetHashCode();
    if (FuturesDirection.Length != 0) hash ^= FuturesDirection.GetHashCode();
    if (HedgeType.Length != 0) hash ^= HedgeType.GetHashCode();
    // A negative zero compares equal to 0D, so -0.0 is left out of the hash, just like 0.0. Equals
    // still tells them apart, which is allowed because unequal values may share a hash.
    if (FutuEntrustPrice != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(FutuEntrustPrice);
    if (EntrustAmount != 0) hash ^= EntrustAmount.GetHashCode();
    if (SpringPrice != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(SpringPrice);
    if (FexMinVolume != 0) hash ^= FexMinVolume.GetHashCode();
    if (EntrustOccasion.Length != 0) hash ^= EntrustOccasion.GetHashCode();
    if (TimeCondition.Length != 0) hash ^= TimeCondition.GetHashCode();
    if (ValidDate != 0) hash ^= ValidDate.GetHashCode();
    if (VolumeCondition.Length != 0) hash ^= VolumeCondition.GetHashCode();
    if (WeaveType.Length != 0) hash ^= WeaveType.GetHashCode();
    if (EntrustProp.Length != 0) hash ^= EntrustProp.GetHashCode();
    if (SecondCode.Length != 0) hash ^= SecondCode.GetHashCode();
    if (ArbitCode.Length != 0) hash ^= ArbitCode.GetHashCode();
    if (_unknownFields != null) {
      // Unknown fields take part in the hash, matching Equals, which also compares them.
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    // Returns the message in the library's JSON form for diagnostics. Bytes fields appear there as
    // base64 text, and fields at their default are omitted.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // Fields are written in ascending field-number order. The tag byte 10 is field 1 shifted left
    // by 3, combined with wire type 2 (length-delimited): 1*8+2 = 10. WriteBytes then writes a
    // length prefix followed by the bytes.
    if (OpBranchNo.Length != 0) {
      output.WriteRawTag(10);
      output.WriteBytes(OpBranchNo);
    }
    if (OpEntrustWay.Length != 0) {
      output.WriteRawTag(18);
      output.WriteBytes(OpEntrustWay);
    }
    if (OpStation.Length != 0) {
      output.WriteRawTag(26);
      output.WriteBytes(OpStation);
    }
    if (BranchNo != 0) {
      // The tag 32 is field 4 with wire type 0 (varint): 4*8+0 = 32. A negative int32 is written
      // as a ten-byte varint.
      output.WriteRawTag(32);
      output.WriteInt32(BranchNo);
    }
    if (ClientId.Length != 0) {
      output.WriteRawTag(42);
      output.WriteBytes(ClientId);
    }
    if (FundAccount.Length != 0) {
      output.WriteRawTag(50);
      output.WriteBytes(FundAccount);
    }
    if (Password.Length != 0) {
      output.WriteRawTag(58);
      output.WriteBytes(Password);
    }
    if (FuturesAccount.Length != 0) {
      output.WriteRawTag(66);
      output.WriteBytes(FuturesAccount);
    }
    if (FutuExchType.Length != 0) {
      output.WriteRawTag(74);
      output.WriteBytes(FutuExchType);
    }
    if (FutuCode.Length != 0) {
      output.WriteRawTag(82);
      output.WriteBytes(FutuCode);
    }
    if (EntrustBs.Length != 0) {
      output.WriteRawTag(90);
      output.WriteBytes(EntrustBs);
    }
    if (FuturesDirection.Length != 0) {
      output.WriteRawTag(98);
      output.WriteBytes(FuturesDirection);
    }
    if (HedgeType.Length != 0) {
      output.WriteRawTag(106);
      output.WriteBytes(HedgeType);
    }
    if (FutuEntrustPrice != 0D) {
      // The tag 113 is field 14 with wire type 1 (fixed 64-bit): 14*8+1 = 113. WriteDouble then
      // writes exactly eight bytes.
      output.WriteRawTag(113);
      output.WriteDouble(FutuEntrustPrice);
    }
    if (EntrustAmount != 0) {
      output.WriteRawTag(120);
      output.WriteInt32(EntrustAmount);
    }
    if (SpringPrice != 0D) {
      // Field 16 with wire type 1 gives 16*8+1 = 129, which is above 127, so the varint tag takes
      // two bytes. The low seven bits (1) with the continuation bit set give 129, and the
      // remaining 129>>7 = 1 gives the second byte.
      output.WriteRawTag(129, 1);
      output.WriteDouble(SpringPrice);
    }
    if (FexMinVolume != 0) {
      // Field 17 with wire type 0 gives 17*8 = 136. Its low seven bits are 8, which becomes 136
      // with the continuation bit set, followed by 136>>7 = 1. That is why the two bytes read 136,
      // 1.
      output.WriteRawTag(136, 1);
      output.WriteInt32(FexMinVolume);
    }
    if (EntrustOccasion.Length != 0) {
      // From field 18 onward, every tag is two bytes whose first byte is the tag value plus 128
      // and whose second byte is 1. For example, field 18 with wire type 2 is 146.
      output.WriteRawTag(146, 1);
      output.WriteBytes(EntrustOccasion);
    }
    if (TimeCondition.Length != 0) {
      output.WriteRawTag(154, 1);
      output.WriteBytes(TimeCondition);
    }
    if (ValidDate != 0) {
      output.WriteRawTag(160, 1);
      output.WriteInt32(ValidDate);
    }
    if (VolumeCondition.Length != 0) {
      output.WriteRawTag(170, 1);
      output.WriteBytes(VolumeCondition);
    }
    if (WeaveType.Length != 0) {
      output.WriteRawTag(178, 1);
      output.WriteBytes(WeaveType);
    }
    if (EntrustProp.Length != 0) {
      output.WriteRawTag(186, 1);
      output.WriteBytes(EntrustProp);
    }
    if (SecondCode.Length != 0) {
      output.WriteRawTag(194, 1);
      output.WriteBytes(SecondCode);
    }
    if (ArbitCode.Length != 0) {
      output.WriteRawTag(202, 1);
      output.WriteBytes(ArbitCode);
    }
    // Unknown fields are written after all known ones, in the order they were collected. A field
    // number this class does not recognise therefore survives a round trip, although its position
    // may change.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // The size counts one tag byte for fields 1 to 15 and two for fields 16 to 25, matching the
    // raw tags WriteTo emits. The same fields are skipped on the same default checks.
    int size = 0;
    if (OpBranchNo.Length != 0) {
      // ComputeBytesSize includes the length prefix. For a 5-byte value that is 1 prefix byte plus
      // 5 data bytes, and the tag brings the total to 7.
      size += 1 + pb::CodedOutputStream.ComputeBytesSize(OpBranchNo);
    }
    if (OpEntrustWay.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeBytesSize(OpEntrustWay);
    }
    if (OpStation.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeBytesSize(OpStation);
    }
    if (BranchNo != 0) {
      // ComputeInt32Size counts the varint length. A value of 300 takes 2 bytes, 5 takes 1, and
      // any negative value takes 10.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(BranchNo);
    }
    if (ClientId.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeBytesSize(ClientId);
    }
    if (FundAccount.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeBytesSize(FundAccount);
    }
    if (Password.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeBytesSize(Password);
    }
    if (FuturesAccount.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeBytesSize(FuturesAccount);
    }
    if (FutuExchType.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeBytesSize(FutuExchType);
    }
    if (FutuCode.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeBytesSize(FutuCode);
    }
    if (EntrustBs.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeBytesSize(EntrustBs);
    }
    if (FuturesDirection.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeBytesSize(FuturesDirection);
    }
    if (HedgeType.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeBytesSize(HedgeType);
    }
    if (FutuEntrustPrice != 0D) {
      // A double field always costs one tag byte plus eight fixed bytes, whatever its value, as
      // long as it is not zero.
      size += 1 + 8;
    }
    if (EntrustAmount != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(EntrustAmount);
    }
    if (SpringPrice != 0D) {
      // The same eight data bytes as the other double, but with the two-byte tag of field 16.
      size += 2 + 8;
    }
    if (FexMinVolume != 0) {
      // Field 17 has a two-byte tag plus the varint length of the value. For example, 1000 needs 2
      // + 2 = 4 bytes.
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(FexMinVolume);
    }
    if (EntrustOccasion.Length != 0) {
      size += 2 + pb::CodedOutputStream.ComputeBytesSize(EntrustOccasion);
    }
    if (TimeCondition.Length != 0) {
      size += 2 + pb::CodedOutputStream.ComputeBytesSize(TimeCondition);
    }
    if (ValidDate != 0) {
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(ValidDate);
    }
    if (VolumeCondition.Length != 0) {
      size += 2 + pb::CodedOutputStream.ComputeBytesSize(VolumeCondition);
    }
    if (WeaveType.Length != 0) {
      size += 2 + pb::CodedOutputStream.ComputeBytesSize(WeaveType);
    }
    if (EntrustProp.Length != 0) {
      size += 2 + pb::CodedOutputStream.ComputeBytesSize(EntrustProp);
    }
    if (SecondCode.Length != 0) {
      size += 2 + pb::CodedOutputStream.ComputeBytesSize(SecondCode);
    }
    if (ArbitCode.Length != 0) {
      size += 2 + pb::CodedOutputStream.ComputeBytesSize(ArbitCode);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(UfxOrderModel other) {
    // A null source is ignored rather than rejected, leaving this message unchanged.
    if (other == null) {
      return;
    }
    // Only non-default source values overwrite. So if this.BranchNo is 5 and other.BranchNo is 0,
    // the result keeps 5. Merging cannot clear a field back to empty or zero.
    if (other.OpBranchNo.Length != 0) {
      OpBranchNo = other.OpBranchNo;
    }
    if (other.OpEntrustWay.Length != 0) {
      OpEntrustWay = other.OpEntrustWay;
    }
    if (other.OpStation.Length != 0) {
      OpStation = other.OpStation;
    }
    if (other.BranchNo != 0) {
      BranchNo = other.BranchNo;
    }
    if (other.ClientId.Length != 0) {
      ClientId = other.ClientId;
    }
    if (other.FundAccount.Length != 0) {
      FundAccount = other.FundAccount;
    }
    if (other.Password.Length != 0) {
      Password = other.Password;
    }
    if (other.FuturesAccount.Length != 0) {
      FuturesAccount = other.FuturesAccount;
    }
    if (other.FutuExchType.Length != 0) {
      FutuExchType = other.FutuExchType;
    }
    if (other.FutuCode.Length != 0) {
      FutuCode = other.FutuCode;
    }
    if (other.EntrustBs.Length != 0) {
      EntrustBs = other.EntrustBs;
    }
    if (other.FuturesDirection.Length != 0) {
      FuturesDirection = other.FuturesDirection;
    }
    if (other.HedgeType.Length != 0) {
      HedgeType = other.HedgeType;
    }
    // The comparison with 0D skips both 0.0 and -0.0. A negative-zero price in the source is
    // therefore not copied over.
    if (other.FutuEntrustPrice != 0D) {
      FutuEntrustPrice = other.FutuEntrustPrice;
    }
    if (other.EntrustAmount != 0) {
      EntrustAmount = other.EntrustAmount;
    }
    if (other.SpringPrice != 0D) {
      SpringPrice = other.SpringPrice;
    }
    if (other.FexMinVolume != 0) {
      FexMinVolume = other.FexMinVolume;
    }
    if (other.EntrustOccasion.Length != 0) {
      EntrustOccasion = other.EntrustOccasion;
    }
    if (other.TimeCondition.Length != 0) {
      TimeCondition = other.TimeCondition;
    }
    if (other.ValidDate != 0) {
      ValidDate = other.ValidDate;
    }
    if (other.VolumeCondition.Length != 0) {
      VolumeCondition = other.VolumeCondition;
    }
    if (other.WeaveType.Length != 0) {
      WeaveType = other.WeaveType;
    }
    if (other.EntrustProp.Length != 0) {
      EntrustProp = other.EntrustProp;
    }
    if (other.SecondCode.Length != 0) {
      SecondCode = other.SecondCode;
    }
    if (other.ArbitCode.Length != 0) {
      ArbitCode = other.ArbitCode;
    }
    // Appends the source's unknown fields to this message's set, creating the set if this one is
    // still null. The source set is left untouched.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    // ReadTag returns 0 when the input, or the current length limit, is exhausted, and that ends
    // the loop. Fields may arrive in any order and are applied as they come.
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // A tag that matches no case is stored as unknown. This includes a known field number
          // sent with an unexpected wire type: field 4 as length-delimited arrives as tag 34 and
          // ends up here, not in BranchNo.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 10: {
          // Reading goes through the property setter, so the not-null rule still holds. If the
          // same field appears more than once, the last value read wins.
          OpBranchNo = input.ReadBytes();
          break;
        }
        case 18: {
          OpEntrustWay = input.ReadBytes();
          break;
        }
        case 26: {
          OpStation = input.ReadBytes();
          break;
        }
        case 32: {
          // Reads a varint and keeps its low 32 bits as the int value. A ten-byte negative
          // encoding decodes back to the original negative number.
          BranchNo = input.ReadInt32();
          break;
        }
        case 42: {
          ClientId = input.ReadBytes();
          break;
        }
        case 50: {
          FundAccount = input.ReadBytes();
          break;
        }
        case 58: {
          Password = input.ReadBytes();
          break;
        }
        case 66: {
          FuturesAccount = input.ReadBytes();
          break;
        }
        case 74: {
          FutuExchType = input.ReadBytes();
          break;
        }
        case 82: {
          FutuCode = input.ReadBytes();
          break;
        }
        case 90: {
          EntrustBs = input.ReadBytes();
          break;
        }
        case 98: {
          FuturesDirection = input.ReadBytes();
          break;
        }
        case 106: {
          HedgeType = input.ReadBytes();
          break;
        }
        case 113: {
          // Reads eight bytes as a little-endian double, matching the fixed eight bytes that
          // WriteDouble emits.
          FutuEntrustPrice = input.ReadDouble();
          break;
        }
        case 120: {
          EntrustAmount = input.ReadInt32();
          break;
        }
        case 129: {
          // ReadTag returns the decoded varint, not the raw bytes. The two-byte tag 129, 1
          // therefore arrives as the single value 129.
          SpringPrice = input.ReadDouble();
          break;
        }
        case 136: {
          // Tag 136 is the decoded value of the two bytes 136, 1 that WriteTo emits for field 17.
          FexMinVolume = input.ReadInt32();
          break;
        }
        case 146: {
          EntrustOccasion = input.ReadBytes();
          break;
        }
        case 154: {
          TimeCondition = input.ReadBytes();
          break;
        }
        case 160: {
          // Like the other int fields, the value is read as a varint. A 0 on the wire is stored as
          // 0 and looks the same as an absent field.
          ValidDate = input.ReadInt32();
          break;
        }
        case 170: {
          VolumeCondition = input.ReadBytes();
          break;
        }
        case 178: {
          WeaveType = input.ReadBytes();
          break;
        }
        case 186: {
          EntrustProp = input.ReadBytes();
          break;
        }
        case 194: {
          SecondCode = input.ReadBytes();
          break;
        }
        case 202: {
          // Field 25 is the highest field number handled. Any tag above 202 falls to the default
          // branch and is kept as unknown data.
          ArbitCode = input.ReadBytes();
          break;
        }
      }
    }
  }

}

#endregion

}

#endregion Designer generated code
