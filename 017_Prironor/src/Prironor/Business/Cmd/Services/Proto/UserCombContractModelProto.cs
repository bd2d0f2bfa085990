#pragma warning disable 1591, 0612, 3021
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
namespace Prironor.Business.Cmd.Services.Proto {

/// <summary>Message UserCombContractModelProto of UserCombContractModel.proto; its descriptor is held by UserCombContractModelReflection.</summary>
public sealed class UserCombContractModelProto : pb::IMessage<UserCombContractModelProto> {
  /// <summary>
  /// Each parse starts from a new empty instance made by this factory and merges the input into it.
  /// </summary>
  private static readonly pb::MessageParser<UserCombContractModelProto> _parser = new pb::MessageParser<UserCombContractModelProto>(() => new UserCombContractModelProto());
  private pb::UnknownFieldSet _unknownFields;
  public static pb::MessageParser<UserCombContractModelProto> Parser { get { return _parser; } }

  /// <summary>
  /// Reads the first message type of the descriptor held by UserCombContractModelReflection, so it
  /// depends on this message staying first in that file.
  /// </summary>
  public static pbr::MessageDescriptor Descriptor {
    get { return global::Prironor.Business.Cmd.Services.Proto.UserCombContractModelReflection.Descriptor.MessageTypes[0]; }
  }

  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  public UserCombContractModelProto() {
  }

  /// <summary>
  /// Copies every field. The leg list is cloned rather than shared, so adding legs to the copy
  /// leaves the original's list unchanged.
  /// </summary>
  public UserCombContractModelProto(UserCombContractModelProto other) : this() {
    localID_ = other.localID_;
    serverID_ = other.serverID_;
    exchangeType_ = other.exchangeType_;
    name_ = other.name_;
    productID_ = other.productID_;
    expireDate_ = other.expireDate_;
    spreadFormula_ = other.spreadFormula_;
    minPriceStep_ = other.minPriceStep_;
    minBatchNum_ = other.minBatchNum_;
    maxBatchNum_ = other.maxBatchNum_;
    improveMarketDataEFT_ = other.improveMarketDataEFT_;
    aggressiveBatchNum_ = other.aggressiveBatchNum_;
    improveAggressiveLeg_ = other.improveAggressiveLeg_;
    improveActionOrder_ = other.improveActionOrder_;
    isSplitOrder_ = other.isSplitOrder_;
    combLegs_ = other.combLegs_.Clone();
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  public UserCombContractModelProto Clone() {
    return new UserCombContractModelProto(this);
  }

  /// <summary>Field number for the "LocalID" field.</summary>
  public const int LocalIDFieldNumber = 1;
  private long localID_ = 0L;
  public long LocalID {
    get { return localID_; }
    set {
      localID_ = value;
    }
  }

  /// <summary>Field number for the "ServerID" field.</summary>
  public const int ServerIDFieldNumber = 2;
  private int serverID_ = 0;
  public int ServerID {
    get { return serverID_; }
    set {
      serverID_ = value;
    }
  }

  /// <summary>Field number for the "ExchangeType" field.</summary>
  public const int ExchangeTypeFieldNumber = 3;
  private string exchangeType_ = "";
  public string ExchangeType {
    get { return exchangeType_; }
    set {
      // CheckNotNull throws ArgumentNullException on null, so every string field stays non-null.
      // That is why the Length tests below need no null check.
      exchangeType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "Name" field.</summary>
  public const int NameFieldNumber = 4;
  private string name_ = "";
  public string Name {
    get { return name_; }
    set {
      name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "ProductID" field.</summary>
  public const int ProductIDFieldNumber = 5;
  private string productID_ = "";
  public string ProductID {
    get { return productID_; }
    set {
      productID_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "ExpireDate" field.</summary>
  public const int ExpireDateFieldNumber = 6;
  private string expireDate_ = "";
  public string ExpireDate {
    get { return expireDate_; }
    set {
      expireDate_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "SpreadFormula" field.</summary>
  public const int SpreadFormulaFieldNumber = 7;
  private string spreadFormula_ = "";
  public string SpreadFormula {
    get { return spreadFormula_; }
    set {
      spreadFormula_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "MinPriceStep" field.</summary>
  public const int MinPriceStepFieldNumber = 8;
  /// <summary>
  /// Doubles are written as fixed 8-byte values whenever they differ from 0.
  /// </summary>
  private double minPriceStep_ = 0D;
  public double MinPriceStep {
    get { return minPriceStep_; }
    set {
      minPriceStep_ = value;
    }
  }

  /// <summary>Field number for the "MinBatchNum" field.</summary>
  public const int MinBatchNumFieldNumber = 9;
  private double minBatchNum_ = 0D;
  public double MinBatchNum {
    get { return minBatchNum_; }
    set {
      minBatchNum_ = value;
    }
  }

  /// <summary>Field number for the "MaxBatchNum" field.</summary>
  public const int MaxBatchNumFieldNumber = 10;
  private double maxBatchNum_ = 0D;
  public double MaxBatchNum {
    get { return maxBatchNum_; }
    set {
      maxBatchNum_ = value;
    }
  }

  /// <summary>Field number for the "ImproveMarketDataEFT" field.</summary>
  public const int ImproveMarketDataEFTFieldNumber = 11;
  private bool improveMarketDataEFT_ = false;
  public bool ImproveMarketDataEFT {
    get { return improveMarketDataEFT_; }
    set {
      improveMarketDataEFT_ = value;
    }
  }

  /// <summary>Field number for the "AggressiveBatchNum" field.</summary>
  public const int AggressiveBatchNumFieldNumber = 12;
  private double aggressiveBatchNum_ = 0D;
  public double AggressiveBatchNum {
    get { return aggressiveBatchNum_; }
    set {
      aggressiveBatchNum_ = value;
    }
  }

  /// <summary>Field number for the "ImproveAggressiveLeg" field.</summary>
  public const int ImproveAggressiveLegFieldNumber = 13;
  private bool improveAggressiveLeg_ = false;
  public bool ImproveAggressiveLeg {
    get { return improveAggressiveLeg_; }
    set {
      improveAggressiveLeg_ = value;
    }
  }

  /// <summary>Field number for the "ImproveActionOrder" field.</summary>
  public const int ImproveActionOrderFieldNumber = 14;
  private bool improveActionOrder_ = false;
  public bool ImproveActionOrder {
    get { return improveActionOrder_; }
    set {
      improveActionOrder_ = value;
    }
  }

  /// <summary>Field number for the "IsSplitOrder" field.</summary>
  public const int IsSplitOrderFieldNumber = 15;
  private bool isSplitOrder_ = false;
  public bool IsSplitOrder {
    get { return isSplitOrder_; }
    set {
      isSplitOrder_ = value;
    }
  }

  /// <summary>Field number for the "CombLegs" field.</summary>
  public const int CombLegsFieldNumber = 16;
  /// <summary>
  /// The codec's tag 130 is (16 &lt;&lt; 3) | 2, field 16 with the length-delimited wire type. It
  /// is encoded as a two-byte varint.
  /// </summary>
  private static readonly pb::FieldCodec<global::Prironor.Business.Cmd.Services.Proto.UserCombLegModelProto> _repeated_combLegs_codec
      = pb::FieldCodec.ForMessage(130, global::Prironor.Business.Cmd.Services.Proto.UserCombLegModelProto.Parser);
  /// <summary>
  /// The list is readonly and has only a getter: callers add to or clear it in place, and MergeFrom
  /// appends to it.
  /// </summary>
  private readonly pbc::RepeatedField<global::Prironor.Business.Cmd.Services.Proto.UserCombLegModelProto> combLegs_ = new pbc::RepeatedField<global::Prironor.Business.Cmd.Services.Proto.UserCombLegModelProto>();
  public pbc::RepeatedField<global::Prironor.Business.Cmd.Services.Proto.UserCombLegModelProto> CombLegs {
    get { return combLegs_; }
  }

  public override bool Equals(object other) {
    return Equals(other as UserCombContractModelProto);
  }

  public bool Equals(UserCombContractModelProto other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (LocalID != other.LocalID) return false;
    if (ServerID != other.ServerID) return false;
    if (ExchangeType != other.ExchangeType) return false;
    if (Name != other.Name) return false;
    if (ProductID != other.ProductID) return false;
    if (ExpireDate != other.ExpireDate) return false;
    if (SpreadFormula != other.SpreadFormula) return false;
    // The bitwise double comparison treats NaN as equal to NaN but 0.0 and -0.0 as different,
    // unlike ==.
    if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(MinPriceStep, other.MinPriceStep)) return false;
    if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(MinBatchNum, other.MinBatchNum)) return false;
    if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(MaxBatchNum, other.MaxBatchNum)) return false;
    if (ImproveMarketDataEFT != other.ImproveMarketDataEFT) return false;
    if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(AggressiveBatchNum, other.AggressiveBatchNum)) return false;
    if (ImproveAggressiveLeg != other.ImproveAggressiveLeg) return false;
    if (ImproveActionOrder != other.ImproveActionOrder) return false;
    if (IsSplitOrder != other.IsSplitOrder) return false;
    if(!combLegs_.Equals(other.combLegs_)) return false;
    // Two messages are equal only if their unknown fields match too, so a message carrying unread
    // tags differs from one without them.
    return Equals(_unknownFields, other._unknownFields);
  }

  /// <summary>
  /// Starts from 1 and XORs in only fields that differ from their default. Messages that are equal
  /// under Equals therefore get the same hash, and an all-default message with no legs or unknown
  /// fields hashes from 1 combined with the empty list's hash.
  /// </summary>
  public override int GetHashCode() {
    int hash = 1;
    if (LocalID != 0L) hash ^= LocalID.GetHashCode();
    if (ServerID != 0) hash ^= ServerID.GetHashCode();
    if (ExchangeType.Length != 0) hash ^= ExchangeType.GetHashCode();
    if (Name.Length != 0) hash ^= Name.GetHashCode();
    if (ProductID.Length != 0) hash ^= ProductID.GetHashCode();
    if (ExpireDate.Length != 0) hash ^= ExpireDate.GetHashCode();
    if (SpreadFormula.Length != 0) hash ^= SpreadFormula.GetHashCode();
    if (MinPriceStep != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(MinPriceStep);
    if (MinBatchNum != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(MinBatchNum);
    if (MaxBatchNum != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(MaxBatchNum);
    if (ImproveMarketDataEFT != false) hash ^= ImproveMarketDataEFT.GetHashCode();
    if (AggressiveBatchNum != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(AggressiveBatchNum);
    if (ImproveAggressiveLeg != false) hash ^= ImproveAggressiveLeg.GetHashCode();
    if (ImproveActionOrder != false) hash ^= ImproveActionOrder.GetHashCode();
    if (IsSplitOrder != false) hash ^= IsSplitOrder.GetHashCode();
    hash ^= combLegs_.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  /// <summary>
  /// Fields are written in field-number order, and each one is skipped at its default. The legs go
  /// next, then any unknown fields kept from parsing.
  /// </summary>
  public void WriteTo(pb::CodedOutputStream output) {
    if (LocalID != 0L) {
      output.WriteTag(1, pb::WireFormat.WireType.Varint);
      output.WriteInt64(LocalID);
    }
    if (ServerID != 0) {
      output.WriteTag(2, pb::WireFormat.WireType.Varint);
      output.WriteInt32(ServerID);
    }
    if (ExchangeType.Length != 0) {
      output.WriteTag(3, pb::WireFormat.WireType.LengthDelimited);
      output.WriteString(ExchangeType);
    }
    if (Name.Length != 0) {
      output.WriteTag(4, pb::WireFormat.WireType.LengthDelimited);
      output.WriteString(Name);
    }
    if (ProductID.Length != 0) {
      output.WriteTag(5, pb::WireFormat.WireType.LengthDelimited);
      output.WriteString(ProductID);
    }
    if (ExpireDate.Length != 0) {
      output.WriteTag(6, pb::WireFormat.WireType.LengthDelimited);
      output.WriteString(ExpireDate);
    }
    if (SpreadFormula.Length != 0) {
      output.WriteTag(7, pb::WireFormat.WireType.LengthDelimited);
      output.WriteString(SpreadFormula);
    }
    if (MinPriceStep != 0D) {
      output.WriteTag(8, pb::WireFormat.WireType.Fixed64);
      output.WriteDouble(MinPriceStep);
    }
    if (MinBatchNum != 0D) {
      output.WriteTag(9, pb::WireFormat.WireType.Fixed64);
      output.WriteDouble(MinBatchNum);
    }
    if (MaxBatchNum != 0D) {
      output.WriteTag(10, pb::WireFormat.WireType.Fixed64);
      output.WriteDouble(MaxBatchNum);
    }
    if (ImproveMarketDataEFT != false) {
      output.WriteTag(11, pb::WireFormat.WireType.Varint);
      output.WriteBool(ImproveMarketDataEFT);
    }
    if (AggressiveBatchNum != 0D) {
      output.WriteTag(12, pb::WireFormat.WireType.Fixed64);
      output.WriteDouble(AggressiveBatchNum);
    }
    if (ImproveAggressiveLeg != false) {
      output.WriteTag(13, pb::WireFormat.WireType.Varint);
      output.WriteBool(ImproveAggressiveLeg);
    }
    if (ImproveActionOrder != false) {
      output.WriteTag(14, pb::WireFormat.WireType.Varint);
      output.WriteBool(ImproveActionOrder);
    }
    if (IsSplitOrder != false) {
      output.WriteTag(15, pb::WireFormat.WireType.Varint);
      output.WriteBool(IsSplitOrder);
    }
    combLegs_.WriteTo(output, _repeated_combLegs_codec);
    if (_unknownFields != null) {
      _unknownFields.WriteTo(output);
    }
  }

  /// <summary>
  /// Must add up exactly what WriteTo writes. Doubles count 8 bytes plus the tag and bools 1 byte
  /// plus the tag, so MinPriceStep 0.5 adds 1 + 8 = 9 bytes.
  /// </summary>
  public int CalculateSize() {
    int size = 0;
    if (LocalID != 0L) {
      size += pb::CodedOutputStream.ComputeTagSize(1) + pb::CodedOutputStream.ComputeInt64Size(LocalID);
    }
    if (ServerID != 0) {
      size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeInt32Size(ServerID);
    }
    if (ExchangeType.Length != 0) {
      size += pb::CodedOutputStream.ComputeTagSize(3) + pb::CodedOutputStream.ComputeStringSize(ExchangeType);
    }
    if (Name.Length != 0) {
      size += pb::CodedOutputStream.ComputeTagSize(4) + pb::CodedOutputStream.ComputeStringSize(Name);
    }
    if (ProductID.Length != 0) {
      size += pb::CodedOutputStream.ComputeTagSize(5) + pb::CodedOutputStream.ComputeStringSize(ProductID);
    }
    if (ExpireDate.Length != 0) {
      size += pb::CodedOutputStream.ComputeTagSize(6) + pb::CodedOutputStream.ComputeStringSize(ExpireDate);
    }
    if (SpreadFormula.Length != 0) {
      size += pb::CodedOutputStream.ComputeTagSize(7) + pb::CodedOutputStream.ComputeStringSize(SpreadFormula);
    }
    if (MinPriceStep != 0D) {
      size += pb::CodedOutputStream.ComputeTagSize(8) + 8;
    }
    if (MinBatchNum != 0D) {
      size += pb::CodedOutputStream.ComputeTagSize(9) + 8;
    }
    if (MaxBatchNum != 0D) {
      size += pb::CodedOutputStream.ComputeTagSize(10) + 8;
    }
    if (ImproveMarketDataEFT != false) {
      size += pb::CodedOutputStream.ComputeTagSize(11) + 1;
    }
    if (AggressiveBatchNum != 0D) {
      size += pb::CodedOutputStream.ComputeTagSize(12) + 8;
    }
    if (ImproveAggressiveLeg != false) {
      size += pb::CodedOutputStream.ComputeTagSize(13) + 1;
    }
    if (ImproveActionOrder != false) {
      size += pb::CodedOutputStream.ComputeTagSize(14) + 1;
    }
    if (IsSplitOrder != false) {
      size += pb::CodedOutputStream.ComputeTagSize(15) + 1;
    }
    size += combLegs_.CalculateSize(_repeated_combLegs_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  /// <summary>
  /// Scalars are taken from other only when they differ from the default, so merging cannot reset a
  /// value to 0, false or "". Legs are appended, not replaced, so merging the same message twice
  /// doubles them. A null other changes nothing.
  /// </summary>
  public void MergeFrom(UserCombContractModelProto other) {
    if (other == null) {
      return;
    }
    if (other.LocalID != 0L) {
      LocalID = other.LocalID;
    }
    if (other.ServerID != 0) {
      ServerID = other.ServerID;
    }
    if (other.ExchangeType.Length != 0) {
      ExchangeType = other.ExchangeType;
    }
    if (other.Name.Length != 0) {
      Name = other.Name;
    }
    if (other.ProductID.Length != 0) {
      ProductID = other.ProductID;
    }
    if (other.ExpireDate.Length != 0) {
      ExpireDate = other.ExpireDate;
    }
    if (other.SpreadFormula.Length != 0) {
      SpreadFormula = other.SpreadFormula;
    }
    if (other.MinPriceStep != 0D) {
      MinPriceStep = other.MinPriceStep;
    }
    if (other.MinBatchNum != 0D) {
      MinBatchNum = other.MinBatchNum;
    }
    if (other.MaxBatchNum != 0D) {
      MaxBatchNum = other.MaxBatchNum;
    }
    if (other.ImproveMarketDataEFT != false) {
      ImproveMarketDataEFT = other.ImproveMarketDataEFT;
    }
    if (other.AggressiveBatchNum != 0D) {
      AggressiveBatchNum = other.AggressiveBatchNum;
    }
    if (other.ImproveAggressiveLeg != false) {
      ImproveAggressiveLeg = other.ImproveAggressiveLeg;
    }
    if (other.ImproveActionOrder != false) {
      ImproveActionOrder = other.ImproveActionOrder;
    }
    if (other.IsSplitOrder != false) {
      IsSplitOrder = other.IsSplitOrder;
    }
    combLegs_.Add(other.combLegs_);
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, which ends the loop. Each case label is the full
    // tag (field << 3) | wire type.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // An unknown tag, or a known field that arrives with a different wire type, is kept in
          // _unknownFields and written back out by WriteTo.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
          break;
        // LocalID is field 1 with the varint wire type: (1 << 3) | 0 = 8.
        case 8: {
          LocalID = input.ReadInt64();
          break;
        }
        case 16: {
          ServerID = input.ReadInt32();
          break;
        }
        // ExchangeType is field 3 with the length-delimited wire type: (3 << 3) | 2 = 26.
        case 26: {
          ExchangeType = input.ReadString();
          break;
        }
        case 34: {
          Name = input.ReadString();
          break;
        }
        case 42: {
          ProductID = input.ReadString();
          break;
        }
        case 50: {
          ExpireDate = input.ReadString();
          break;
        }
        case 58: {
          SpreadFormula = input.ReadString();
          break;
        }
        // MinPriceStep is field 8 with the fixed 64-bit wire type: (8 << 3) | 1 = 65.
        case 65: {
          MinPriceStep = input.ReadDouble();
          break;
        }
        case 73: {
          MinBatchNum = input.ReadDouble();
          break;
        }
        case 81: {
          MaxBatchNum = input.ReadDouble();
          break;
        }
        case 88: {
          ImproveMarketDataEFT = input.ReadBool();
          break;
        }
        case 97: {
          AggressiveBatchNum = input.ReadDouble();
          break;
        }
        case 104: {
          ImproveAggressiveLeg = input.ReadBool();
          break;
        }
        case 112: {
          ImproveActionOrder = input.ReadBool();
          break;
        }
        case 120: {
          IsSplitOrder = input.ReadBool();
          break;
        }
        // Each leg record is parsed through the codec's Parser and appended, so legs from repeated
        // records accumulate.
        case 130: {
          combLegs_.AddEntriesFrom(input, _repeated_combLegs_codec);
          break;
        }
      }
    }
  }
}

}
