/*
 * Holds one order record of 25 fields (byte strings, 32-bit integers and doubles) and converts it
 * to and from the protobuf binary wire format through the Google.Protobuf runtime. Reading goes
 * through Parser, which makes an empty instance and fills it with MergeFrom(CodedInputStream).
 * Writing needs CalculateSize and WriteTo to agree byte for byte. Every field follows proto3
 * default rules: an empty byte string or a zero number is never written, never merged over an
 * existing value and left out of the hash. Tags the reader does not recognise are kept in
 * _unknownFields, which is copied, compared, hashed and written back along with the known fields.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages
/// <summary>
/// Each property maps to one field number declared beside it. The wire tags used in WriteTo and
/// MergeFrom are derived from those numbers, so renumbering a field means changing its constant,
/// its write tag, its size term and its read case together.
/// </summary>
public sealed class UfxOrderModel : pb::IMessage<UfxOrderModel> {
  /// <summary>
  /// Callers parse through this shared parser, which builds a fresh instance with the parameterless
  /// constructor for each message and then merges the input into it.
  /// </summary>
  private static readonly pb::MessageParser<UfxOrderModel> _parser = new pb::MessageParser<UfxOrderModel>(() => new UfxOrderModel());
  /// <summary>
  /// Stays null until a parse, merge or clone brings in unrecognised tags. Every method that
  /// touches it either checks for null or passes the null through the UnknownFieldSet helpers.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<UfxOrderModel> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 0 ties this class to the first message type in the QuaneTecReflection file descriptor.
    // Reordering messages in that file changes which descriptor is returned here.
    get { return QuaneTecReflection.Descriptor.MessageTypes[0]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public UfxOrderModel() {}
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
    // A new field added to the class must also be copied here; otherwise Clone silently drops it.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public UfxOrderModel Clone() {
    return new UfxOrderModel(this);
  }

  /// <summary>Field number for the "OpBranchNo" field.</summary>
  public const int OpBranchNoFieldNumber = 1;
  /// <summary>
  /// Byte-string fields start as ByteString.Empty instead of null. That is why the other methods
  /// can call .Length without checking for null, and why an unset field and an explicitly empty one
  /// look the same.
  /// </summary>
  private pb::ByteString opBranchNo_ = pb::ByteString.Empty;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString OpBranchNo {
    get { return opBranchNo_; }
    set {
      // A null value throws ArgumentNullException. To clear the field, assign ByteString.Empty.
      // The same guard sits on every byte-string setter below.
      opBranchNo_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "OpEntrustWay" field.</summary>
  public const int OpEntrustWayFieldNumber = 2;
  private pb::ByteString opEntrustWay_ = pb::ByteString.Empty;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString OpEntrustWay {
    get { return opEntrustWay_; }
    set {
      opEntrustWay_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "OpStation" field.</summary>
  public const int OpStationFieldNumber = 3;
  private pb::ByteString opStation_ = pb::ByteString.Empty;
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
  /// Plain integer field with 0 as its unset value. Assigning 0 makes the field disappear from the
  /// wire, because WriteTo emits it only when it is nonzero.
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
  private pb::ByteString clientId_ = pb::ByteString.Empty;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString ClientId {
    get { return clientId_; }
    set {
      clientId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "FundAccount" field.</summary>
  public const int FundAccountFieldNumber = 6;
  private pb::ByteString fundAccount_ = pb::ByteString.Empty;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString FundAccount {
    get { return fundAccount_; }
    set {
      fundAccount_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "Password" field.</summary>
  public const int PasswordFieldNumber = 7;
  private pb::ByteString password_ = pb::ByteString.Empty;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString Password {
    get { return password_; }
    set {
      password_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "FuturesAccount" field.</summary>
  public const int FuturesAccountFieldNumber = 8;
  private pb::ByteString futuresAccount_ = pb::ByteString.Empty;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString FuturesAccount {
    get { return futuresAccount_; }
    set {
      futuresAccount_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "FutuExchType" field.</summary>
  public const int FutuExchTypeFieldNumber = 9;
  private pb::ByteString futuExchType_ = pb::ByteString.Empty;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString FutuExchType {
    get { return futuExchType_; }
    set {
      futuExchType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "FutuCode" field.</summary>
  public const int FutuCodeFieldNumber = 10;
  private pb::ByteString futuCode_ = pb::ByteString.Empty;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString FutuCode {
    get { return futuCode_; }
    set {
      futuCode_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "EntrustBs" field.</summary>
  public const int EntrustBsFieldNumber = 11;
  private pb::ByteString entrustBs_ = pb::ByteString.Empty;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString EntrustBs {
    get { return entrustBs_; }
    set {
      entrustBs_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "FuturesDirection" field.</summary>
  public const int FuturesDirectionFieldNumber = 12;
  private pb::ByteString futuresDirection_ = pb::ByteString.Empty;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString FuturesDirection {
    get { return futuresDirection_; }
    set {
      futuresDirection_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "HedgeType" field.</summary>
  public const int HedgeTypeFieldNumber = 13;
  private pb::ByteString hedgeType_ = pb::ByteString.Empty;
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
  /// Doubles have no null guard. A value of 0.0 counts as unset and is not serialised; any other
  /// value, including NaN, is written as 8 raw bytes.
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
  /// <summary>
  /// A negative value is legal, but it is written as a 10-byte varint, because int32 values are
  /// sign-extended to 64 bits on the wire.
  /// </summary>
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
  /// Field 16 is the first with a field number above 15, so its tag needs two bytes on the wire.
  /// That shows up in both WriteTo and CalculateSize.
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
  /// <summary>
  /// Two-byte tag (field 17) with varint encoding. Zero means unset.
  /// </summary>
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
  /// <summary>
  /// Byte-string field with a two-byte tag from here onward. Empty means unset.
  /// </summary>
  private pb::ByteString entrustOccasion_ = pb::ByteString.Empty;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString EntrustOccasion {
    get { return entrustOccasion_; }
    set {
      entrustOccasion_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "TimeCondition" field.</summary>
  public const int TimeConditionFieldNumber = 19;
  private pb::ByteString timeCondition_ = pb::ByteString.Empty;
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
  /// Stored and sent as a plain int32 varint. The code gives the number no further structure.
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
  private pb::ByteString volumeCondition_ = pb::ByteString.Empty;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString VolumeCondition {
    get { return volumeCondition_; }
    set {
      volumeCondition_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "WeaveType" field.</summary>
  public const int WeaveTypeFieldNumber = 22;
  private pb::ByteString weaveType_ = pb::ByteString.Empty;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString WeaveType {
    get { return weaveType_; }
    set {
      weaveType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "EntrustProp" field.</summary>
  public const int EntrustPropFieldNumber = 23;
  private pb::ByteString entrustProp_ = pb::ByteString.Empty;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString EntrustProp {
    get { return entrustProp_; }
    set {
      entrustProp_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "SecondCode" field.</summary>
  public const int SecondCodeFieldNumber = 24;
  private pb::ByteString secondCode_ = pb::ByteString.Empty;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString SecondCode {
    get { return secondCode_; }
    set {
      secondCode_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "ArbitCode" field.</summary>
  public const int ArbitCodeFieldNumber = 25;
  private pb::ByteString arbitCode_ = pb::ByteString.Empty;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString ArbitCode {
    get { return arbitCode_; }
    set {
      arbitCode_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    // Any object that is not a UfxOrderModel, or is null, becomes null through the as-cast and
    // compares unequal.
    return Equals(other as UfxOrderModel);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(UfxOrderModel other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // ByteString overloads == to compare contents, so two distinct instances holding the same
    // bytes count as equal.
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
    // The double fields are compared by bit pattern, not with ==. A NaN therefore equals an
    // identical NaN, while 0.0 and -0.0 differ.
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
    // Two messages with identical known fields still differ if only one of them carried
    // unrecognised tags from its input.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Starts from 1 and XORs in the hash of each non-default field. A message with every field
    // unset hashes to 1 plus any unknown-field contribution, which matches Equals treating empty
    // and unset as the same.
    int hash = 1;
    // Skipping empty byte strings keeps the hash consistent with equality, since ByteString.Empty
    // and a freshly parsed empty value are equal.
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
    // Uses the same bitwise comparer as Equals, so the hash follows the same notion of double
    // equality.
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
    // The null check matters because _unknownFields stays null until unrecognised tags arrive.
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    // Renders the message as JSON for diagnostics. Byte-string fields appear base64-encoded, and
    // that includes Password whenever it is set.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    if (OpBranchNo.Length != 0) {
      // Tag 10 = (1 << 3) | 2, meaning field 1 with wire type 2 (length-delimited). WriteBytes
      // then writes the length varint followed by the raw bytes.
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
      // Tag 32 = (4 << 3) | 0, meaning field 4 encoded as a varint.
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
      // Tag 113 = (14 << 3) | 1: wire type 1 is a fixed 64-bit value, which is why the size
      // calculation counts exactly 8 payload bytes.
      output.WriteRawTag(113);
      output.WriteDouble(FutuEntrustPrice);
    }
    if (EntrustAmount != 0) {
      output.WriteRawTag(120);
      output.WriteInt32(EntrustAmount);
    }
    if (SpringPrice != 0D) {
      // Tag value 129 = (16 << 3) | 1 does not fit in 7 bits, so its varint takes two bytes: 0x81
      // (low bits plus a continuation flag) and then 0x01. Every field from 16 on has a two-byte
      // tag in the same way.
      output.WriteRawTag(129, 1);
      output.WriteDouble(SpringPrice);
    }
    if (FexMinVolume != 0) {
      // 136 = (17 << 3) | 0, written as the varint bytes 136 and 1.
      output.WriteRawTag(136, 1);
      output.WriteInt32(FexMinVolume);
    }
    if (EntrustOccasion.Length != 0) {
      // 146 = (18 << 3) | 2, a length-delimited field with a two-byte tag.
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
    // Unrecognised fields go after all known fields, in the form they were read, so a message
    // parsed and written again keeps the data this class does not model.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (OpBranchNo.Length != 0) {
      // ComputeBytesSize already includes the length prefix, so only the one tag byte is added
      // here.
      size += 1 + pb::CodedOutputStream.ComputeBytesSize(OpBranchNo);
    }
    if (OpEntrustWay.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeBytesSize(OpEntrustWay);
    }
    if (OpStation.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeBytesSize(OpStation);
    }
    if (BranchNo != 0) {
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
      // A one-byte tag plus a fixed 8-byte double, so a set FutuEntrustPrice always costs 9 bytes.
      size += 1 + 8;
    }
    if (EntrustAmount != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(EntrustAmount);
    }
    if (SpringPrice != 0D) {
      // A two-byte tag because the field number is 16 or above, plus 8 bytes of double.
      size += 2 + 8;
    }
    if (FexMinVolume != 0) {
      // Two tag bytes plus the varint length. A negative FexMinVolume costs 2 + 10 = 12 bytes.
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
    // Adds the unknown fields' own encoded size, which matches what WriteTo appends at the end.
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(UfxOrderModel other) {
    // A null source is a no-op rather than an exception.
    if (other == null) {
      return;
    }
    // Goes through the property setter. The null guard cannot fire here, because other's fields
    // are never null.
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
    // A source price of -0.0 compares equal to 0D and is therefore not copied.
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
    // Combines both unknown-field sets and may create one if this instance had none.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        // Any tag not listed below goes into _unknownFields, including a known field number that
        // arrives with an unexpected wire type. For example, field 4 sent as length-delimited has
        // tag (4 << 3) | 2 = 34, which matches no case and is stored as unknown rather than in
        // BranchNo.
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        // Case labels are the full tag values that WriteTo emits, so each case accepts a field
        // only with the wire type this class writes.
        case 10: {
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
        // 113 selects field 14 as a fixed 64-bit double, which is read as 8 little-endian bytes.
        case 113: {
          FutuEntrustPrice = input.ReadDouble();
          break;
        }
        case 120: {
          EntrustAmount = input.ReadInt32();
          break;
        }
        // For two-byte tags the switch matches the decoded tag value (129), not the first raw
        // byte. ReadTag has already combined the two varint bytes.
        case 129: {
          SpringPrice = input.ReadDouble();
          break;
        }
        case 136: {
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
        // 160 = (20 << 3) | 0, so ValidDate is read as a varint int32.
        case 160: {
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
        // 202 = (25 << 3) | 2, the highest known field. Any larger field number falls through to
        // the default case.
        case 202: {
          ArbitCode = input.ReadBytes();
          break;
        }
      }
    }
  }
}

#endregion

#endregion Designer generated code
