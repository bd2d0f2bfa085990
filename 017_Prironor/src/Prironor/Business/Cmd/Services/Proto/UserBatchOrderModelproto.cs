/*
 * Holds one batch order request as a protobuf message with thirteen fields (nine strings, two
 * doubles and two 32-bit integers) and converts it to and from the protobuf binary format. Parsing
 * goes through the static Parser, which makes an empty instance and feeds the bytes to
 * MergeFrom(CodedInputStream); that method routes each wire tag to a property setter.
 * CalculateSize and WriteTo walk the same fields in field-number order and skip any field still at
 * its default, so the size they report matches the bytes written. Tags the message does not
 * recognise are kept in _unknownFields, which also takes part in copying, merging, equality and
 * re-serialisation.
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
  /// 批量委托
  /// </summary>
  public sealed class UserBatchOrderModelproto : pb::IMessage<UserBatchOrderModelproto> {
    /// <summary>
    /// Each parse starts from a fresh instance built by this factory, so parsed messages never
    /// share state with each other.
    /// </summary>
    private static readonly pb::MessageParser<UserBatchOrderModelproto> _parser = new pb::MessageParser<UserBatchOrderModelproto>(() => new UserBatchOrderModelproto());
    /// <summary>
    /// Stays null until an unrecognised tag is read or merged in, which is why every method that
    /// uses it checks for null first.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    public static pb::MessageParser<UserBatchOrderModelproto> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      // Takes the schema description from index 0 of the message types listed by the reflection
      // class, so it depends on this message's position in that list.
      get { return global::Prironor.Business.Cmd.Services.Proto.BatchOrderModelReflection.Descriptor.MessageTypes[0]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public UserBatchOrderModelproto() {
    }

    /// <summary>
    /// Strings are immutable and the other fields are value types, so copying the references is
    /// enough; only the unknown-field set is mutable and gets its own clone.
    /// </summary>
    public UserBatchOrderModelproto(UserBatchOrderModelproto other) : this() {
      tradeAddress_ = other.tradeAddress_;
      operatorNo_ = other.operatorNo_;
      fundAccount_ = other.fundAccount_;
      password_ = other.password_;
      exchangeType_ = other.exchangeType_;
      contract_ = other.contract_;
      hedgeFlag_ = other.hedgeFlag_;
      oCFlag_ = other.oCFlag_;
      entrustPrice_ = other.entrustPrice_;
      entrustAmount_ = other.entrustAmount_;
      entrustBs_ = other.entrustBs_;
      splitAmount_ = other.splitAmount_;
      spread_ = other.spread_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    public UserBatchOrderModelproto Clone() {
      return new UserBatchOrderModelproto(this);
    }

    /// <summary>Field number for the "TradeAddress" field.</summary>
    public const int TradeAddressFieldNumber = 1;
    /// <summary>
    /// Starts as "" rather than null, and the setter rejects null, so the `.Length` checks in the
    /// other methods never meet a null string.
    /// </summary>
    private string tradeAddress_ = "";
    public string TradeAddress {
      get { return tradeAddress_; }
      set {
        // CheckNotNull throws ArgumentNullException for null; an empty string is the only way to
        // clear the field.
        tradeAddress_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "OperatorNo" field.</summary>
    public const int OperatorNoFieldNumber = 2;
    private string operatorNo_ = "";
    public string OperatorNo {
      get { return operatorNo_; }
      set {
        operatorNo_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "FundAccount" field.</summary>
    public const int FundAccountFieldNumber = 3;
    private string fundAccount_ = "";
    public string FundAccount {
      get { return fundAccount_; }
      set {
        fundAccount_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Password" field.</summary>
    public const int PasswordFieldNumber = 4;
    private string password_ = "";
    public string Password {
      get { return password_; }
      set {
        password_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ExchangeType" field.</summary>
    public const int ExchangeTypeFieldNumber = 5;
    private string exchangeType_ = "";
    public string ExchangeType {
      get { return exchangeType_; }
      set {
        exchangeType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Contract" field.</summary>
    public const int ContractFieldNumber = 6;
    private string contract_ = "";
    public string Contract {
      get { return contract_; }
      set {
        contract_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "HedgeFlag" field.</summary>
    public const int HedgeFlagFieldNumber = 7;
    private string hedgeFlag_ = "";
    public string HedgeFlag {
      get { return hedgeFlag_; }
      set {
        hedgeFlag_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "OCFlag" field.</summary>
    public const int OCFlagFieldNumber = 8;
    private string oCFlag_ = "";
    public string OCFlag {
      get { return oCFlag_; }
      set {
        oCFlag_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "EntrustPrice" field.</summary>
    public const int EntrustPriceFieldNumber = 9;
    /// <summary>
    /// A value of exactly 0 counts as unset: it is not written and cannot overwrite a value during
    /// a message merge.
    /// </summary>
    private double entrustPrice_;
    public double EntrustPrice {
      get { return entrustPrice_; }
      set {
        entrustPrice_ = value;
      }
    }

    /// <summary>Field number for the "EntrustAmount" field.</summary>
    public const int EntrustAmountFieldNumber = 10;
    /// <summary>
    /// Encoded as a varint, so negative amounts are legal but take 10 bytes on the wire.
    /// </summary>
    private int entrustAmount_;
    public int EntrustAmount {
      get { return entrustAmount_; }
      set {
        entrustAmount_ = value;
      }
    }

    /// <summary>Field number for the "EntrustBs" field.</summary>
    public const int EntrustBsFieldNumber = 11;
    private string entrustBs_ = "";
    public string EntrustBs {
      get { return entrustBs_; }
      set {
        entrustBs_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "SplitAmount" field.</summary>
    public const int SplitAmountFieldNumber = 12;
    private int splitAmount_;
    public int SplitAmount {
      get { return splitAmount_; }
      set {
        splitAmount_ = value;
      }
    }

    /// <summary>Field number for the "Spread" field.</summary>
    public const int SpreadFieldNumber = 13;
    private double spread_;
    public double Spread {
      get { return spread_; }
      set {
        spread_ = value;
      }
    }

    public override bool Equals(object other) {
      return Equals(other as UserBatchOrderModelproto);
    }

    /// <summary>
    /// Compares every field in turn and returns at the first difference; two instances holding the
    /// same values are equal even when they are different objects.
    /// </summary>
    public bool Equals(UserBatchOrderModelproto other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (TradeAddress != other.TradeAddress) return false;
      if (OperatorNo != other.OperatorNo) return false;
      if (FundAccount != other.FundAccount) return false;
      if (Password != other.Password) return false;
      if (ExchangeType != other.ExchangeType) return false;
      if (Contract != other.Contract) return false;
      if (HedgeFlag != other.HedgeFlag) return false;
      if (OCFlag != other.OCFlag) return false;
      // The bitwise comparer compares raw bit patterns, so NaN equals NaN while 0.0 and -0.0 are
      // unequal, unlike the == operator.
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(EntrustPrice, other.EntrustPrice)) return false;
      if (EntrustAmount != other.EntrustAmount) return false;
      if (EntrustBs != other.EntrustBs) return false;
      if (SplitAmount != other.SplitAmount) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(Spread, other.Spread)) return false;
      // Unknown fields also count, so two messages whose known fields match but which carried
      // different unrecognised data are not equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    public override int GetHashCode() {
      // Starts at 1 and XORs in only non-default fields, which keeps the result in line with
      // Equals: equal messages skip the same fields and produce the same hash.
      int hash = 1;
      if (TradeAddress.Length != 0) hash ^= TradeAddress.GetHashCode();
      if (OperatorNo.Length != 0) hash ^= OperatorNo.GetHashCode();
      if (FundAccount.Length != 0) hash ^= FundAccount.GetHashCode();
      if (Password.Length != 0) hash ^= Password.GetHashCode();
      if (ExchangeType.Length != 0) hash ^= ExchangeType.GetHashCode();
      if (Contract.Length != 0) hash ^= Contract.GetHashCode();
      if (HedgeFlag.Length != 0) hash ^= HedgeFlag.GetHashCode();
      if (OCFlag.Length != 0) hash ^= OCFlag.GetHashCode();
      if (EntrustPrice != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(EntrustPrice);
      if (EntrustAmount != 0) hash ^= EntrustAmount.GetHashCode();
      if (EntrustBs.Length != 0) hash ^= EntrustBs.GetHashCode();
      if (SplitAmount != 0) hash ^= SplitAmount.GetHashCode();
      if (Spread != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(Spread);
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Fields are written in ascending field-number order, and any field at its default ("" or 0)
    /// is left out entirely.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (TradeAddress.Length != 0) {
        // The tag combines field number and wire type as (number << 3) | type; for field 1,
        // length-delimited type 2, that is (1 << 3) | 2 = 10.
        output.WriteRawTag(10);
        output.WriteString(TradeAddress);
      }
      if (OperatorNo.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(OperatorNo);
      }
      if (FundAccount.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(FundAccount);
      }
      if (Password.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(Password);
      }
      if (ExchangeType.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(ExchangeType);
      }
      if (Contract.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(Contract);
      }
      if (HedgeFlag.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(HedgeFlag);
      }
      if (OCFlag.Length != 0) {
        output.WriteRawTag(66);
        output.WriteString(OCFlag);
      }
      if (EntrustPrice != 0D) {
        // Tag 73 is (9 << 3) | 1, the fixed 64-bit wire type, so the double goes out as exactly 8
        // bytes.
        output.WriteRawTag(73);
        output.WriteDouble(EntrustPrice);
      }
      if (EntrustAmount != 0) {
        // Tag 80 is (10 << 3) | 0, the varint wire type used for int32.
        output.WriteRawTag(80);
        output.WriteInt32(EntrustAmount);
      }
      if (EntrustBs.Length != 0) {
        output.WriteRawTag(90);
        output.WriteString(EntrustBs);
      }
      if (SplitAmount != 0) {
        output.WriteRawTag(96);
        output.WriteInt32(SplitAmount);
      }
      if (Spread != 0D) {
        output.WriteRawTag(105);
        output.WriteDouble(Spread);
      }
      // Unrecognised fields read earlier are written back after the known ones, so passing a
      // message through this class does not drop data it cannot interpret.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    /// <summary>
    /// Must follow the same skip rules as WriteTo field by field, or buffers sized from this result
    /// will not fit the output.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (TradeAddress.Length != 0) {
        // Every tag here fits in one byte because all field numbers are at most 15;
        // ComputeStringSize adds the length prefix to the UTF-8 byte count, so "ABC" costs 1 + 1 +
        // 3 = 5 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(TradeAddress);
      }
      if (OperatorNo.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(OperatorNo);
      }
      if (FundAccount.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(FundAccount);
      }
      if (Password.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Password);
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
        // One tag byte plus a fixed 8-byte double, whatever the value.
        size += 1 + 8;
      }
      if (EntrustAmount != 0) {
        // The varint size grows with magnitude: 100 takes 1 byte, 300 takes 2, and any negative
        // value takes 10.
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
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// Copies only the non-default fields of other, so a merge can overwrite values but never reset
    /// a field here back to "" or 0.
    /// </summary>
    public void MergeFrom(UserBatchOrderModelproto other) {
      if (other == null) {
        return;
      }
      if (other.TradeAddress.Length != 0) {
        TradeAddress = other.TradeAddress;
      }
      if (other.OperatorNo.Length != 0) {
        OperatorNo = other.OperatorNo;
      }
      if (other.FundAccount.Length != 0) {
        FundAccount = other.FundAccount;
      }
      if (other.Password.Length != 0) {
        Password = other.Password;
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
      // Folds other's unrecognised fields into this instance's set, creating the set if this
      // instance had none.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Reads tags until the stream or its current limit is exhausted; a field that appears more
    /// than once ends up with its last value.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag not matched below, including a known field number sent with a different wire
            // type, is stored as unknown rather than rejected.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // The string setter is used here too, so the null check still applies to values that
            // come from the stream.
            TradeAddress = input.ReadString();
            break;
          }
          case 18: {
            OperatorNo = input.ReadString();
            break;
          }
          case 26: {
            FundAccount = input.ReadString();
            break;
          }
          case 34: {
            Password = input.ReadString();
            break;
          }
          case 42: {
            ExchangeType = input.ReadString();
            break;
          }
          case 50: {
            Contract = input.ReadString();
            break;
          }
          case 58: {
            HedgeFlag = input.ReadString();
            break;
          }
          case 66: {
            OCFlag = input.ReadString();
            break;
          }
          case 73: {
            // Tag 73 means field 9 with the 64-bit wire type, read back as the 8 bytes that
            // WriteTo emitted.
            EntrustPrice = input.ReadDouble();
            break;
          }
          case 80: {
            EntrustAmount = input.ReadInt32();
            break;
          }
          case 90: {
            EntrustBs = input.ReadString();
            break;
          }
          case 96: {
            SplitAmount = input.ReadInt32();
            break;
          }
          case 105: {
            // Tag 105 is (13 << 3) | 1, the last known field; anything after it still goes through
            // the default branch.
            Spread = input.ReadDouble();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
