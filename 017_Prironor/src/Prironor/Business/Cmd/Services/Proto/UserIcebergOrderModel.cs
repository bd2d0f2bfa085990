/*
 * Holds one order request as a protobuf message with fifteen scalar fields: eleven strings, one
 * double and three 64-bit integers. A static reflection class builds the file descriptor from
 * embedded bytes, and the message's Descriptor reads the first message type from it. Serialization
 * follows proto3 rules: WriteTo and CalculateSize skip every field that holds its default, so the
 * two must agree field for field. Reading a stream dispatches on wire tags, and any tag that is
 * not recognised is kept in an unknown-field set. That set is cloned, compared, hashed, sized and
 * written back out with the known fields.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Prironor.Business.Cmd.Services.Proto {

/// <summary>
/// Owns the single file descriptor for this message and exposes it through Descriptor. The static
/// constructor fills it before the first member access, so the field is never observed null through
/// the public property.
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public static class UserIcebergOrderModelReflection {

  #region Descriptor
  public static pbr::FileDescriptor Descriptor {
    get { return descriptor; }
  }
  private static pbr::FileDescriptor descriptor;

  /// <summary>
  /// Decodes the base64 text into serialized descriptor bytes and builds the file descriptor with
  /// an empty dependency list. It maps the one message type to the CLR class and its Parser. The
  /// property-name array is matched by position to the descriptor's fields, so its order has to
  /// follow field numbers 1 to 15.
  /// </summary>
  static UserIcebergOrderModelReflection() {
    byte[] descriptorData = global::System.Convert.FromBase64String(
        string.Concat(
          "ChtVc2VySWNlYmVyZ09yZGVyTW9kZWwucHJvdG8ixwIKGlVzZXJJY2ViZXJn",
          "T3JkZXJNb2RlbHByb3RvEhIKCk1UU3lzdGVtSUQYASABKAkSEgoKTVRCcm9r",
          "ZXJJRBgCIAEoCRISCgpPcGVyYXRvck5vGAMgASgJEhAKCFBhc3N3b3JkGAQg",
          "ASgJEhMKC0Z1bmRBY2NvdW50GAUgASgJEhQKDEV4Y2hhbmdlVHlwZRgGIAEo",
          "CRIQCghDb250cmFjdBgHIAEoCRIRCglIZWRnZUZsYWcYCCABKAkSDgoGT0NG",
          "bGFnGAkgASgJEhQKDEVudHJ1c3RQcmljZRgKIAEoARIVCg1FbnRydXN0QW1v",
          "dW50GAsgASgDEhEKCUVudHJ1c3RCcxgMIAEoCRIRCglNaW5BbW91bnQYDSAB",
          "KAMSEQoJTWF4QW1vdW50GA4gASgDEhUKDVN3YXBPcmRlckZsYWcYDyABKAlC",
          "IaoCHk10LkJ1c2luZXNzLkNtZC5TZXJ2aWNlcy5Qcm90b2IGcHJvdG8z"));
    descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
        new pbr::FileDescriptor[] { },
        new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
          new pbr::GeneratedClrTypeInfo(typeof(global::Prironor.Business.Cmd.Services.Proto.UserIcebergOrderModelproto), global::Prironor.Business.Cmd.Services.Proto.UserIcebergOrderModelproto.Parser, new[]{ "MTSystemID", "MTBrokerID", "OperatorNo", "Password", "FundAccount", "ExchangeType", "Contract", "HedgeFlag", "OCFlag", "EntrustPrice", "EntrustAmount", "EntrustBs", "MinAmount", "MaxAmount", "SwapOrderFlag" }, null, null, null)
        }));
  }
  #endregion
}
#region Messages
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public sealed class UserIcebergOrderModelproto : pb::IMessage<UserIcebergOrderModelproto> {
  /// <summary>
  /// The factory returns a fresh empty instance for each parse, so parsed messages never share
  /// state.
  /// </summary>
  private static readonly pb::MessageParser<UserIcebergOrderModelproto> _parser = new pb::MessageParser<UserIcebergOrderModelproto>(() => new UserIcebergOrderModelproto());
  /// <summary>
  /// Stays null until an unrecognised tag is read or a merge or clone brings in unknown data. Every
  /// use null-checks it or goes through a static UnknownFieldSet helper.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<UserIcebergOrderModelproto> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pbr::MessageDescriptor Descriptor {
    // Index 0 is correct because the reflection class registers exactly one message type.
    get { return global::Prironor.Business.Cmd.Services.Proto.UserIcebergOrderModelReflection.Descriptor.MessageTypes[0]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public UserIcebergOrderModelproto() {
  }

  /// <summary>
  /// Strings are immutable and the other fields are value types, so plain assignment gives an
  /// independent copy. The unknown-field set is cloned so the copy does not share that mutable
  /// object with the source.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public UserIcebergOrderModelproto(UserIcebergOrderModelproto other) : this() {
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
    minAmount_ = other.minAmount_;
    maxAmount_ = other.maxAmount_;
    swapOrderFlag_ = other.swapOrderFlag_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public UserIcebergOrderModelproto Clone() {
    return new UserIcebergOrderModelproto(this);
  }

  /// <summary>Field number for the "MTSystemID" field.</summary>
  public const int MTSystemIDFieldNumber = 1;
  /// <summary>
  /// String fields start as "" rather than null, and the setters reject null through CheckNotNull.
  /// This lets Equals, GetHashCode, WriteTo and CalculateSize read Length without a null check.
  /// </summary>
  private string mTSystemID_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string MTSystemID {
    get { return mTSystemID_; }
    set {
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
  /// Numeric fields default to zero and need no null guard. Zero is also the value that WriteTo and
  /// CalculateSize treat as absent.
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
  private long entrustAmount_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public long EntrustAmount {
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

  /// <summary>Field number for the "MinAmount" field.</summary>
  public const int MinAmountFieldNumber = 13;
  private long minAmount_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public long MinAmount {
    get { return minAmount_; }
    set {
      minAmount_ = value;
    }
  }

  /// <summary>Field number for the "MaxAmount" field.</summary>
  public const int MaxAmountFieldNumber = 14;
  private long maxAmount_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public long MaxAmount {
    get { return maxAmount_; }
    set {
      maxAmount_ = value;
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
    return Equals(other as UserIcebergOrderModelproto);
  }

  /// <summary>
  /// A null argument is unequal and the same reference is equal. Otherwise every field is compared
  /// in field-number order, and the method returns false at the first difference.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(UserIcebergOrderModelproto other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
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
    // The price is compared by bit pattern rather than with ==. Two NaNs with the same bits count
    // as equal, while 0.0 and -0.0 count as different.
    if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(EntrustPrice, other.EntrustPrice)) return false;
    if (EntrustAmount != other.EntrustAmount) return false;
    if (EntrustBs != other.EntrustBs) return false;
    if (MinAmount != other.MinAmount) return false;
    if (MaxAmount != other.MaxAmount) return false;
    if (SwapOrderFlag != other.SwapOrderFlag) return false;
    // The static object.Equals treats two null unknown-field sets as equal. When only one side has
    // unknown data, the messages are unequal.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Starts at 1 and XORs in the hash of each field that differs from its default, so a message
    // with every field at its default hashes to 1. Fields equal under Equals contribute the same
    // hash, which keeps the two methods consistent.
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
    // The price uses the bitwise comparer's hash, matching how Equals compares it. Because -0.0 !=
    // 0D is false, a negative-zero price is skipped here just like a positive zero.
    if (EntrustPrice != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(EntrustPrice);
    if (EntrustAmount != 0L) hash ^= EntrustAmount.GetHashCode();
    if (EntrustBs.Length != 0) hash ^= EntrustBs.GetHashCode();
    if (MinAmount != 0L) hash ^= MinAmount.GetHashCode();
    if (MaxAmount != 0L) hash ^= MaxAmount.GetHashCode();
    if (SwapOrderFlag.Length != 0) hash ^= SwapOrderFlag.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    // Formats the message as diagnostic JSON through the library formatter, which uses the
    // reflection descriptor. That is why ToString depends on the reflection class being
    // initialised.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  /// <summary>
  /// Writes the fields in field-number order, then any unknown fields. Each tag byte is the field
  /// number shifted left three bits, OR'd with the wire type. For example, field 1 with the
  /// length-delimited type 2 gives 1&lt;&lt;3|2 = 10, and field 15 gives 15&lt;&lt;3|2 = 122.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    if (MTSystemID.Length != 0) {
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
    // Tag 81 is 10<<3|1, the fixed 64-bit wire type, followed by eight bytes. A price of -0.0
    // compares equal to 0D, so it is not written and reads back as +0.0.
    if (EntrustPrice != 0D) {
      output.WriteRawTag(81);
      output.WriteDouble(EntrustPrice);
    }
    // Tag 88 is 11<<3|0, the varint wire type. A negative amount takes ten bytes on the wire,
    // because int64 is not zigzag-encoded.
    if (EntrustAmount != 0L) {
      output.WriteRawTag(88);
      output.WriteInt64(EntrustAmount);
    }
    if (EntrustBs.Length != 0) {
      output.WriteRawTag(98);
      output.WriteString(EntrustBs);
    }
    if (MinAmount != 0L) {
      output.WriteRawTag(104);
      output.WriteInt64(MinAmount);
    }
    if (MaxAmount != 0L) {
      output.WriteRawTag(112);
      output.WriteInt64(MaxAmount);
    }
    if (SwapOrderFlag.Length != 0) {
      output.WriteRawTag(122);
      output.WriteString(SwapOrderFlag);
    }
    // Unknown fields go last, so data that this type does not recognise survives a read-then-write
    // round trip.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  /// <summary>
  /// Must mirror WriteTo exactly, skipping the same default fields. Each tag counts as one byte
  /// because every tag here, up to 122, is below 128 and fits in a single varint byte. For example,
  /// MTSystemID = "abc" adds 1 tag byte + 1 length byte + 3 UTF-8 bytes = 5.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (MTSystemID.Length != 0) {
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
      // A double always takes its one-byte tag plus eight fixed bytes, whatever its value.
      size += 1 + 8;
    }
    if (EntrustAmount != 0L) {
      // ComputeInt64Size gives the varint length. A value of 5 takes one byte, and any negative
      // value takes ten.
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(EntrustAmount);
    }
    if (EntrustBs.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(EntrustBs);
    }
    if (MinAmount != 0L) {
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(MinAmount);
    }
    if (MaxAmount != 0L) {
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(MaxAmount);
    }
    if (SwapOrderFlag.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(SwapOrderFlag);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  /// <summary>
  /// Copies only the fields of other that are not at their default, so a merge can never reset a
  /// field back to "" or 0. For example, if this EntrustAmount is 5 and other's is 0, the result
  /// keeps 5. A null other leaves this message unchanged.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(UserIcebergOrderModelproto other) {
    if (other == null) {
      return;
    }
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
    if (other.EntrustAmount != 0L) {
      EntrustAmount = other.EntrustAmount;
    }
    if (other.EntrustBs.Length != 0) {
      EntrustBs = other.EntrustBs;
    }
    if (other.MinAmount != 0L) {
      MinAmount = other.MinAmount;
    }
    if (other.MaxAmount != 0L) {
      MaxAmount = other.MaxAmount;
    }
    if (other.SwapOrderFlag.Length != 0) {
      SwapOrderFlag = other.SwapOrderFlag;
    }
    // Appends other's unknown fields to this one's, creating the set if it was null.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  /// <summary>
  /// Reads tags until ReadTag returns 0 at the end of input. A field that appears more than once
  /// ends up with its last value. Fields that are absent from the stream keep whatever value this
  /// instance already had, so parsing into a reused message merges rather than replaces.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // A tag is matched on field number and wire type together. A known field number arriving
          // with an unexpected wire type does not match any case, so it lands here; for example,
          // field 1 sent as a varint has tag 8 rather than 10.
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
        // Tag 81 reads eight little-endian bytes as a double, mirroring the fixed 64-bit write in
        // WriteTo.
        case 81: {
          EntrustPrice = input.ReadDouble();
          break;
        }
        case 88: {
          EntrustAmount = input.ReadInt64();
          break;
        }
        case 98: {
          EntrustBs = input.ReadString();
          break;
        }
        case 104: {
          MinAmount = input.ReadInt64();
          break;
        }
        case 112: {
          MaxAmount = input.ReadInt64();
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

}

#endregion Designer generated code
