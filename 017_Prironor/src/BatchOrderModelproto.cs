/*
 * Defines a protobuf message holding one batch order's fifteen fields: eleven strings, two doubles
 * and two int32s. It also defines the static holder that builds the message's descriptor. The
 * holder's static constructor parses embedded descriptor bytes into a FileDescriptor once, and the
 * message's Descriptor property reads the first message type from it. Serialization runs through
 * CalculateSize and WriteTo, which skip every field left at its default. Parsing runs through
 * MergeFrom(CodedInputStream), which maps each wire tag to a property and keeps unrecognized tags
 * in an unknown-field set that is also written, merged, cloned, compared and hashed.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
/// <summary>Holder for reflection information generated from BatchOrderModel.proto</summary>
public static class BatchOrderModelReflection {
    #region Descriptor
    /// <summary>File descriptor for BatchOrderModel.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // The runtime runs the static constructor before this getter is first used, so the
      // descriptor is already set when it is read.
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned once, in the static constructor, and not changed afterwards.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    static BatchOrderModelReflection() {
      // Decodes the embedded serialized descriptor. FromGeneratedCode then parses it with no
      // dependency files and binds its single message type to UserBatchOrderModelproto, its Parser
      // and the property names listed, which follow field numbers 1 to 15 in order.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChVCYXRjaE9yZGVyTW9kZWwucHJvdG8ixAIKGFVzZXJCYXRjaE9yZGVyTW9k",
            "ZWxwcm90bxISCgpNVFN5c3RlbUlEGAEgASgJEhIKCk1UQnJva2VySUQYAiAB",
            "KAkSEgoKT3BlcmF0b3JObxgDIAEoCRIQCghQYXNzd29yZBgEIAEoCRITCgtG",
            "dW5kQWNjb3VudBgFIAEoCRIUCgxFeGNoYW5nZVR5cGUYBiABKAkSEAoIQ29u",
            "dHJhY3QYByABKAkSEQoJSGVkZ2VGbGFnGAggASgJEg4KBk9DRmxhZxgJIAEo",
            "CRIUCgxFbnRydXN0UHJpY2UYCiABKAESFQoNRW50cnVzdEFtb3VudBgLIAEo",
            "BRIRCglFbnRydXN0QnMYDCABKAkSEwoLU3BsaXRBbW91bnQYDSABKAUSDgoG",
            "U3ByZWFkGA4gASgBEhUKDVN3YXBPcmRlckZsYWcYDyABKAliBnByb3RvMw=="));
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::UserBatchOrderModelproto), global::UserBatchOrderModelproto.Parser, new[]{ "MTSystemID", "MTBrokerID", "OperatorNo", "Password", "FundAccount", "ExchangeType", "Contract", "HedgeFlag", "OCFlag", "EntrustPrice", "EntrustAmount", "EntrustBs", "SplitAmount", "Spread", "SwapOrderFlag" }, null, null, null)
          }));
    }
    #endregion

}
#region Messages
/// <summary>
/// Every string field starts as "" and every setter rejects null, so the Length checks in the
/// methods below can never meet a null string.
/// </summary>
public sealed class UserBatchOrderModelproto : pb::IMessage<UserBatchOrderModelproto> {
  /// <summary>
  /// The factory gives each parse a fresh empty instance, so parsed messages never share state.
  /// </summary>
  private static readonly pb::MessageParser<UserBatchOrderModelproto> _parser = new pb::MessageParser<UserBatchOrderModelproto>(() => new UserBatchOrderModelproto());
  /// <summary>
  /// Collects fields read under tags this class does not recognize. It stays null until one
  /// arrives, which is why GetHashCode, WriteTo and CalculateSize check it for null before use.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<UserBatchOrderModelproto> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 0 is the only message type registered by the reflection holder, and it is this class.
    get { return global::BatchOrderModelReflection.Descriptor.MessageTypes[0]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    // Explicit interface implementation, so callers holding an IMessage get the same static
    // descriptor.
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public UserBatchOrderModelproto() {
  }
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public UserBatchOrderModelproto(UserBatchOrderModelproto other) : this() {
    mTSystemID_ = other.mTSystemID_;
    mTBrokerID_ = other.mTBrokerID_;
    operatorNo_ = other.operatorNo_;
    password_ = other.password_;
    fundAccount_ = other.fundAccount_;
    exchangeType_ = other.exchangeType_;
    contract_ = other.contract_;
    hedgeFlag_ = other.hedgeFlag_;
    oCFlag_ = other.oCFlag_;
    entrustPrice_ = other.entrustPrice_;
    entrustAmount_ = other.entrustAmount_;
    entrustBs_ = other.entrustBs_;
    splitAmount_ = other.splitAmount_;
    spread_ = other.spread_;
    swapOrderFlag_ = other.swapOrderFlag_;
    // The unknown-field set is cloned so that later merges into the copy do not change the
    // original's set.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public UserBatchOrderModelproto Clone() {
    return new UserBatchOrderModelproto(this);
  }

  /// <summary>Field number for the "MTSystemID" field.</summary>
  public const int MTSystemIDFieldNumber = 1;
  private string mTSystemID_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string MTSystemID {
    get { return mTSystemID_; }
    set {
      // CheckNotNull throws ArgumentNullException on null. Every string setter in this class uses
      // the same guard.
      mTSystemID_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "MTBrokerID" field.</summary>
  public const int MTBrokerIDFieldNumber = 2;
  private string mTBrokerID_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string MTBrokerID {
    get { return mTBrokerID_; }
    set {
      mTBrokerID_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "OperatorNo" field.</summary>
  public const int OperatorNoFieldNumber = 3;
  private string operatorNo_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string OperatorNo {
    get { return operatorNo_; }
    set {
      operatorNo_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "Password" field.</summary>
  public const int PasswordFieldNumber = 4;
  private string password_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Password {
    get { return password_; }
    set {
      password_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "FundAccount" field.</summary>
  public const int FundAccountFieldNumber = 5;
  private string fundAccount_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string FundAccount {
    get { return fundAccount_; }
    set {
      fundAccount_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "ExchangeType" field.</summary>
  public const int ExchangeTypeFieldNumber = 6;
  private string exchangeType_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string ExchangeType {
    get { return exchangeType_; }
    set {
      exchangeType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "Contract" field.</summary>
  public const int ContractFieldNumber = 7;
  private string contract_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string Contract {
    get { return contract_; }
    set {
      contract_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "HedgeFlag" field.</summary>
  public const int HedgeFlagFieldNumber = 8;
  private string hedgeFlag_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string HedgeFlag {
    get { return hedgeFlag_; }
    set {
      hedgeFlag_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "OCFlag" field.</summary>
  public const int OCFlagFieldNumber = 9;
  private string oCFlag_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string OCFlag {
    get { return oCFlag_; }
    set {
      oCFlag_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "EntrustPrice" field.</summary>
  public const int EntrustPriceFieldNumber = 10;
  /// <summary>
  /// Zero is the default. WriteTo omits it, so an explicit 0.0 and an unset price look the same on
  /// the wire.
  /// </summary>
  private double entrustPrice_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public double EntrustPrice {
    get { return entrustPrice_; }
    set {
      entrustPrice_ = value;
    }
  }

  /// <summary>Field number for the "EntrustAmount" field.</summary>
  public const int EntrustAmountFieldNumber = 11;
  /// <summary>
  /// Zero is the default and is never written, which mirrors the check in WriteTo.
  /// </summary>
  private int entrustAmount_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int EntrustAmount {
    get { return entrustAmount_; }
    set {
      entrustAmount_ = value;
    }
  }

  /// <summary>Field number for the "EntrustBs" field.</summary>
  public const int EntrustBsFieldNumber = 12;
  private string entrustBs_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string EntrustBs {
    get { return entrustBs_; }
    set {
      entrustBs_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "SplitAmount" field.</summary>
  public const int SplitAmountFieldNumber = 13;
  private int splitAmount_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int SplitAmount {
    get { return splitAmount_; }
    set {
      splitAmount_ = value;
    }
  }

  /// <summary>Field number for the "Spread" field.</summary>
  public const int SpreadFieldNumber = 14;
  private double spread_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public double Spread {
    get { return spread_; }
    set {
      spread_ = value;
    }
  }

  /// <summary>Field number for the "SwapOrderFlag" field.</summary>
  public const int SwapOrderFlagFieldNumber = 15;
  private string swapOrderFlag_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string SwapOrderFlag {
    get { return swapOrderFlag_; }
    set {
      swapOrderFlag_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    // The as-cast yields null for any other type, and the typed overload then returns false.
    return Equals(other as UserBatchOrderModelproto);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(UserBatchOrderModelproto other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    // A reference match short-circuits the fifteen field comparisons.
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (MTSystemID != other.MTSystemID) return false;
    if (MTBrokerID != other.MTBrokerID) return false;
    if (OperatorNo != other.OperatorNo) return false;
    if (Password != other.Password) return false;
    if (FundAccount != other.FundAccount) return false;
    if (ExchangeType != other.ExchangeType) return false;
    if (Contract != other.Contract) return false;
    if (HedgeFlag != other.HedgeFlag) return false;
    if (OCFlag != other.OCFlag) return false;
    // The bitwise comparison treats NaN as equal to a NaN with the same bits, and treats 0.0 and
    // -0.0 as different.
    if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(EntrustPrice, other.EntrustPrice)) return false;
    if (EntrustAmount != other.EntrustAmount) return false;
    if (EntrustBs != other.EntrustBs) return false;
    if (SplitAmount != other.SplitAmount) return false;
    if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(Spread, other.Spread)) return false;
    if (SwapOrderFlag != other.SwapOrderFlag) return false;
    // The static object.Equals treats two null unknown-field sets as equal, so messages that never
    // saw unknown tags still compare equal.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Starts at 1 and XORs in the hash of each non-default field. A fresh instance with no unknown
    // fields therefore hashes to 1.
    int hash = 1;
    if (MTSystemID.Length != 0) hash ^= MTSystemID.GetHashCode();
    if (MTBrokerID.Length != 0) hash ^= MTBrokerID.GetHashCode();
    if (OperatorNo.Length != 0) hash ^= OperatorNo.GetHashCode();
    if (Password.Length != 0) hash ^= Password.GetHashCode();
    if (FundAccount.Length != 0) hash ^= FundAccount.GetHashCode();
    if (ExchangeType.Length != 0) hash ^= ExchangeType.GetHashCode();
    if (Contract.Length != 0) hash ^= Contract.GetHashCode();
    if (HedgeFlag.Length != 0) hash ^= HedgeFlag.GetHashCode();
    if (OCFlag.Length != 0) hash ^= OCFlag.GetHashCode();
    // Uses the bitwise hash so that the hash agrees with the bitwise equality used in Equals.
    if (EntrustPrice != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(EntrustPrice);
    if (EntrustAmount != 0) hash ^= EntrustAmount.GetHashCode();
    if (EntrustBs.Length != 0) hash ^= EntrustBs.GetHashCode();
    if (SplitAmount != 0) hash ^= SplitAmount.GetHashCode();
    if (Spread != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(Spread);
    if (SwapOrderFlag.Length != 0) hash ^= SwapOrderFlag.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    // Renders the message as JSON text for diagnostics.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  /// <summary>
  /// Writes fields in ascending field-number order. Each tag byte is (field number &lt;&lt; 3) |
  /// wire type.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    if (MTSystemID.Length != 0) {
      // 10 = (1 << 3) | 2, where wire type 2 means a length-delimited string.
      output.WriteRawTag(10);
      output.WriteString(MTSystemID);
    }
    if (MTBrokerID.Length != 0) {
      output.WriteRawTag(18);
      output.WriteString(MTBrokerID);
    }
    if (OperatorNo.Length != 0) {
      output.WriteRawTag(26);
      output.WriteString(OperatorNo);
    }
    if (Password.Length != 0) {
      output.WriteRawTag(34);
      output.WriteString(Password);
    }
    if (FundAccount.Length != 0) {
      output.WriteRawTag(42);
      output.WriteString(FundAccount);
    }
    if (ExchangeType.Length != 0) {
      output.WriteRawTag(50);
      output.WriteString(ExchangeType);
    }
    if (Contract.Length != 0) {
      output.WriteRawTag(58);
      output.WriteString(Contract);
    }
    if (HedgeFlag.Length != 0) {
      output.WriteRawTag(66);
      output.WriteString(HedgeFlag);
    }
    if (OCFlag.Length != 0) {
      output.WriteRawTag(74);
      output.WriteString(OCFlag);
    }
    if (EntrustPrice != 0D) {
      // 81 = (10 << 3) | 1, where wire type 1 means a fixed 64-bit value.
      output.WriteRawTag(81);
      output.WriteDouble(EntrustPrice);
    }
    if (EntrustAmount != 0) {
      // 88 = (11 << 3) | 0, where wire type 0 means a varint.
      output.WriteRawTag(88);
      output.WriteInt32(EntrustAmount);
    }
    if (EntrustBs.Length != 0) {
      output.WriteRawTag(98);
      output.WriteString(EntrustBs);
    }
    if (SplitAmount != 0) {
      output.WriteRawTag(104);
      output.WriteInt32(SplitAmount);
    }
    if (Spread != 0D) {
      // 113 = (14 << 3) | 1, a fixed 64-bit double.
      output.WriteRawTag(113);
      output.WriteDouble(Spread);
    }
    if (SwapOrderFlag.Length != 0) {
      // 122 = (15 << 3) | 2. Field 15 is the highest number that still fits in a one-byte tag.
      output.WriteRawTag(122);
      output.WriteString(SwapOrderFlag);
    }
    if (_unknownFields != null) {
      // Unknown fields go after the known ones, so bytes this class cannot interpret survive a
      // parse-and-write round trip.
      _unknownFields.WriteTo(output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // Must add up exactly what WriteTo emits. Each present field costs one tag byte because every
    // field number is 15 or lower.
    int size = 0;
    if (MTSystemID.Length != 0) {
      // ComputeStringSize counts the length prefix plus the UTF-8 bytes. For "ABC" that is 1 + 3 =
      // 4, and the tag makes it 5.
      size += 1 + pb::CodedOutputStream.ComputeStringSize(MTSystemID);
    }
    if (MTBrokerID.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(MTBrokerID);
    }
    if (OperatorNo.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(OperatorNo);
    }
    if (Password.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Password);
    }
    if (FundAccount.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(FundAccount);
    }
    if (ExchangeType.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(ExchangeType);
    }
    if (Contract.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Contract);
    }
    if (HedgeFlag.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(HedgeFlag);
    }
    if (OCFlag.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(OCFlag);
    }
    if (EntrustPrice != 0D) {
      // A double is always 8 bytes on the wire, plus its one tag byte.
      size += 1 + 8;
    }
    if (EntrustAmount != 0) {
      // Varint size depends on the value: 100 takes 1 byte, 300 takes 2, and any negative int32
      // takes 10.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(EntrustAmount);
    }
    if (EntrustBs.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(EntrustBs);
    }
    if (SplitAmount != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(SplitAmount);
    }
    if (Spread != 0D) {
      size += 1 + 8;
    }
    if (SwapOrderFlag.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(SwapOrderFlag);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(UserBatchOrderModelproto other) {
    // Merging null is a no-op.
    if (other == null) {
      return;
    }
    // Only non-default values overwrite. A merge therefore cannot reset a field back to "" or 0,
    // and setting that field directly is the way to do it.
    if (other.MTSystemID.Length != 0) {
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
    if (other.ExchangeType.Length != 0) {
      ExchangeType = other.ExchangeType;
    }
    if (other.Contract.Length != 0) {
      Contract = other.Contract;
    }
    if (other.HedgeFlag.Length != 0) {
      HedgeFlag = other.HedgeFlag;
    }
    if (other.OCFlag.Length != 0) {
      OCFlag = other.OCFlag;
    }
    if (other.EntrustPrice != 0D) {
      EntrustPrice = other.EntrustPrice;
    }
    if (other.EntrustAmount != 0) {
      EntrustAmount = other.EntrustAmount;
    }
    if (other.EntrustBs.Length != 0) {
      EntrustBs = other.EntrustBs;
    }
    if (other.SplitAmount != 0) {
      SplitAmount = other.SplitAmount;
    }
    if (other.Spread != 0D) {
      Spread = other.Spread;
    }
    if (other.SwapOrderFlag.Length != 0) {
      SwapOrderFlag = other.SwapOrderFlag;
    }
    // Combines both unknown-field sets, and either one may be null.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of input, which ends the loop. If a field appears twice, the
    // later value overwrites the earlier one.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Any unmatched tag lands here, including a known field number sent with an unexpected
          // wire type (for example 80 for field 10 as a varint). It is kept rather than dropped.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        case 10: {
          MTSystemID = input.ReadString();
          break;
        }
        case 18: {
          MTBrokerID = input.ReadString();
          break;
        }
        case 26: {
          OperatorNo = input.ReadString();
          break;
        }
        case 34: {
          Password = input.ReadString();
          break;
        }
        case 42: {
          FundAccount = input.ReadString();
          break;
        }
        case 50: {
          ExchangeType = input.ReadString();
          break;
        }
        case 58: {
          Contract = input.ReadString();
          break;
        }
        case 66: {
          HedgeFlag = input.ReadString();
          break;
        }
        case 74: {
          OCFlag = input.ReadString();
          break;
        }
        case 81: {
          // Reads exactly 8 bytes, matching tag 81's fixed 64-bit wire type.
          EntrustPrice = input.ReadDouble();
          break;
        }
        case 88: {
          // Reads a varint and returns it as int32.
          EntrustAmount = input.ReadInt32();
          break;
        }
        case 98: {
          EntrustBs = input.ReadString();
          break;
        }
        case 104: {
          SplitAmount = input.ReadInt32();
          break;
        }
        case 113: {
          Spread = input.ReadDouble();
          break;
        }
        case 122: {
          SwapOrderFlag = input.ReadString();
          break;
        }
      }
    }
  }
}

#endregion

#pragma warning restore 1591, 0612, 3021
#endregion
