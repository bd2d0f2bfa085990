/*
 * Holds one stop-loss and take-profit record of sixteen scalar fields and converts it to and from
 * the protobuf binary format. Each property reads and writes a private backing field. WriteTo and
 * CalculateSize walk those fields in ascending field-number order and skip any field that holds
 * its default value. MergeFrom(CodedInputStream) reads the stream tag by tag back through the same
 * setters. Tags it does not recognise go into _unknownFields, and WriteTo, CalculateSize, Equals
 * and GetHashCode all include that set. CalculateSize must stay in step with WriteTo, so a field
 * change has to be made in every method that lists the fields.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Prironor.Business.Cmd.Services.Proto {

  /// <summary>
  /// 止损止盈生成的模型
  /// </summary>
  public sealed class LossProfitModel : pb::IMessage<LossProfitModel> {
    /// <summary>
    /// The factory lambda gives each parse a fresh empty instance, which
    /// MergeFrom(CodedInputStream) then fills.
    /// </summary>
    private static readonly pb::MessageParser<LossProfitModel> _parser = new pb::MessageParser<LossProfitModel>(() => new LossProfitModel());
    /// <summary>
    /// Stays null until an unrecognised tag is read or merged in. It holds fields this class has no
    /// case for, so they survive a read followed by a write.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    /// <summary>
    /// Each field number feeds a wire tag computed as number &lt;&lt; 3 | wire type. Field 1 is a
    /// 64-bit double, so its tag is 1 &lt;&lt; 3 | 1 = 9. The methods below use such tags as
    /// literals, so changing one of these constants does not change them.
    /// </summary>
    public const int StopLossPriceFieldNumber = 1;
    private double stopLossPrice_;


    public const int StopProfitPriceFieldNumber = 2;
    private double stopProfitPrice_;


    public const int LossBasePriceFieldNumber = 3;
    private double lossBasePrice_;


    public const int LossPriceFloatTicksFieldNumber = 4;
    private double lossPriceFloatTicks_;


    public const int LossPriceTypeFieldNumber = 5;
    /// <summary>
    /// Starts as ByteString.Empty rather than null, so the Length checks in GetHashCode, WriteTo,
    /// CalculateSize and MergeFrom need no null test.
    /// </summary>
    private pb::ByteString lossPriceType_ = pb::ByteString.Empty;


    public const int LossTimesFieldNumber = 6;
    /// <summary>
    /// Int32 fields are written as varints, so a negative value takes ten bytes on the wire.
    /// </summary>
    private int lossTimes_;


    public const int ProfitPriceTypeFieldNumber = 7;
    private pb::ByteString profitPriceType_ = pb::ByteString.Empty;


    public const int ProfitTimesFieldNumber = 8;
    private int profitTimes_;


    public const int ClosePriceTypeFieldNumber = 9;
    private pb::ByteString closePriceType_ = pb::ByteString.Empty;


    public const int PriceFloatTicksFieldNumber = 10;
    private double priceFloatTicks_;


    public const int StopEntrustFlagFieldNumber = 11;
    private pb::ByteString stopEntrustFlag_ = pb::ByteString.Empty;


    public const int StrategyEntrustDateFieldNumber = 12;
    private int strategyEntrustDate_;


    public const int StrategyEntrustTimeFieldNumber = 13;
    private int strategyEntrustTime_;


    public const int ContingentDateFieldNumber = 14;
    private int contingentDate_;


    public const int ContingentTimeFieldNumber = 15;
    private int contingentTime_;


    public const int ErrorMsgFieldNumber = 16;
    /// <summary>
    /// Field 16 is the first whose tag no longer fits in one byte. This shows up in WriteTo,
    /// CalculateSize and MergeFrom.
    /// </summary>
    private pb::ByteString errorMsg_ = pb::ByteString.Empty;


    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pb::MessageParser<LossProfitModel> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pbr::MessageDescriptor Descriptor {
      // Returns entry 0 of the message types in the LossprofitModelReflection file descriptor,
      // which is this message's position in that file.
      get { return global::Prironor.Business.Cmd.Services.Proto.LossprofitModelReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCode]
    public LossProfitModel() {
    }

    /// <summary>
    /// Copies every field one by one. The ByteString fields share the same immutable instances, and
    /// the unknown fields are copied through UnknownFieldSet.Clone. A new field must be added here
    /// as well, or Clone will silently drop it.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCode]
    public LossProfitModel(LossProfitModel other) : this() {
      stopLossPrice_ = other.stopLossPrice_;
      stopProfitPrice_ = other.stopProfitPrice_;
      lossBasePrice_ = other.lossBasePrice_;
      lossPriceFloatTicks_ = other.lossPriceFloatTicks_;
      lossPriceType_ = other.lossPriceType_;
      lossTimes_ = other.lossTimes_;
      profitPriceType_ = other.profitPriceType_;
      profitTimes_ = other.profitTimes_;
      closePriceType_ = other.closePriceType_;
      priceFloatTicks_ = other.priceFloatTicks_;
      stopEntrustFlag_ = other.stopEntrustFlag_;
      strategyEntrustDate_ = other.strategyEntrustDate_;
      strategyEntrustTime_ = other.strategyEntrustTime_;
      contingentDate_ = other.contingentDate_;
      contingentTime_ = other.contingentTime_;
      errorMsg_ = other.errorMsg_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public LossProfitModel Clone() {
      return new LossProfitModel(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public double StopLossPrice {
      get { return stopLossPrice_; }
      set {
        stopLossPrice_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public double StopProfitPrice {
      get { return stopProfitPrice_; }
      set {
        stopProfitPrice_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public double LossBasePrice {
      get { return lossBasePrice_; }
      set {
        lossBasePrice_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public double LossPriceFloatTicks {
      get { return lossPriceFloatTicks_; }
      set {
        lossPriceFloatTicks_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public pb::ByteString LossPriceType {
      get { return lossPriceType_; }
      set {
        // CheckNotNull throws on null, which keeps the rule that ByteString fields are never null.
        // To clear the field, assign ByteString.Empty.
        lossPriceType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public int LossTimes {
      get { return lossTimes_; }
      set {
        lossTimes_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public pb::ByteString ProfitPriceType {
      get { return profitPriceType_; }
      set {
        profitPriceType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public int ProfitTimes {
      get { return profitTimes_; }
      set {
        profitTimes_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public pb::ByteString ClosePriceType {
      get { return closePriceType_; }
      set {
        closePriceType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public double PriceFloatTicks {
      get { return priceFloatTicks_; }
      set {
        priceFloatTicks_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public pb::ByteString StopEntrustFlag {
      get { return stopEntrustFlag_; }
      set {
        stopEntrustFlag_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public int StrategyEntrustDate {
      get { return strategyEntrustDate_; }
      set {
        strategyEntrustDate_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public int StrategyEntrustTime {
      get { return strategyEntrustTime_; }
      set {
        strategyEntrustTime_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public int ContingentDate {
      get { return contingentDate_; }
      set {
        contingentDate_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public int ContingentTime {
      get { return contingentTime_; }
      set {
        contingentTime_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public pb::ByteString ErrorMsg {
      get { return errorMsg_; }
      set {
        errorMsg_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override bool Equals(object other) {
      return Equals(other as LossProfitModel);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool Equals(LossProfitModel other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // The bitwise comparer compares raw bits, not ==. A NaN therefore equals a NaN with
      // identical bits, while 0.0 and -0.0 count as different.
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(StopLossPrice, other.StopLossPrice)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(StopProfitPrice, other.StopProfitPrice)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(LossBasePrice, other.LossBasePrice)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(LossPriceFloatTicks, other.LossPriceFloatTicks)) return false;
      // ByteString's != compares byte content, not references.
      if (LossPriceType != other.LossPriceType) return false;
      if (LossTimes != other.LossTimes) return false;
      if (ProfitPriceType != other.ProfitPriceType) return false;
      if (ProfitTimes != other.ProfitTimes) return false;
      if (ClosePriceType != other.ClosePriceType) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(PriceFloatTicks, other.PriceFloatTicks)) return false;
      if (StopEntrustFlag != other.StopEntrustFlag) return false;
      if (StrategyEntrustDate != other.StrategyEntrustDate) return false;
      if (StrategyEntrustTime != other.StrategyEntrustTime) return false;
      if (ContingentDate != other.ContingentDate) return false;
      if (ContingentTime != other.ContingentTime) return false;
      if (ErrorMsg != other.ErrorMsg) return false;
      // The static Equals treats two null unknown-field sets as equal and a null set against a
      // non-null one as unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override int GetHashCode() {
      // Only non-default fields are XORed in, so an unset field and one set explicitly to zero
      // hash the same. A value of -0.0 passes the != 0D test as equal to zero, so it is skipped as
      // well.
      int hash = 1;
      if (StopLossPrice != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(StopLossPrice);
      if (StopProfitPrice != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(StopProfitPrice);
      if (LossBasePrice != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(LossBasePrice);
      if (LossPriceFloatTicks != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(LossPriceFloatTicks);
      if (LossPriceType.Length != 0) hash ^= LossPriceType.GetHashCode();
      if (LossTimes != 0) hash ^= LossTimes.GetHashCode();
      if (ProfitPriceType.Length != 0) hash ^= ProfitPriceType.GetHashCode();
      if (ProfitTimes != 0) hash ^= ProfitTimes.GetHashCode();
      if (ClosePriceType.Length != 0) hash ^= ClosePriceType.GetHashCode();
      if (PriceFloatTicks != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(PriceFloatTicks);
      if (StopEntrustFlag.Length != 0) hash ^= StopEntrustFlag.GetHashCode();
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

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields at their default value are not written, and a reader gets that same default back.
      // For example, -0.0 compares equal to 0D, is left out, and reads back as 0.0.
      if (StopLossPrice != 0D) {
        // Tag 9 is field 1 with wire type 1, followed by the double as eight fixed bytes.
        output.WriteRawTag(9);
        output.WriteDouble(StopLossPrice);
      }
      if (StopProfitPrice != 0D) {
        output.WriteRawTag(17);
        output.WriteDouble(StopProfitPrice);
      }
      if (LossBasePrice != 0D) {
        output.WriteRawTag(25);
        output.WriteDouble(LossBasePrice);
      }
      if (LossPriceFloatTicks != 0D) {
        output.WriteRawTag(33);
        output.WriteDouble(LossPriceFloatTicks);
      }
      if (LossPriceType.Length != 0) {
        // Tag 42 is 5 << 3 | 2, a length-delimited field. WriteBytes writes a varint length and
        // then the bytes.
        output.WriteRawTag(42);
        output.WriteBytes(LossPriceType);
      }
      if (LossTimes != 0) {
        // Tag 48 is 6 << 3 | 0, a varint field.
        output.WriteRawTag(48);
        output.WriteInt32(LossTimes);
      }
      if (ProfitPriceType.Length != 0) {
        output.WriteRawTag(58);
        output.WriteBytes(ProfitPriceType);
      }
      if (ProfitTimes != 0) {
        output.WriteRawTag(64);
        output.WriteInt32(ProfitTimes);
      }
      if (ClosePriceType.Length != 0) {
        output.WriteRawTag(74);
        output.WriteBytes(ClosePriceType);
      }
      if (PriceFloatTicks != 0D) {
        output.WriteRawTag(81);
        output.WriteDouble(PriceFloatTicks);
      }
      if (StopEntrustFlag.Length != 0) {
        output.WriteRawTag(90);
        output.WriteBytes(StopEntrustFlag);
      }
      if (StrategyEntrustDate != 0) {
        output.WriteRawTag(96);
        output.WriteInt32(StrategyEntrustDate);
      }
      if (StrategyEntrustTime != 0) {
        output.WriteRawTag(104);
        output.WriteInt32(StrategyEntrustTime);
      }
      if (ContingentDate != 0) {
        output.WriteRawTag(112);
        output.WriteInt32(ContingentDate);
      }
      if (ContingentTime != 0) {
        output.WriteRawTag(120);
        output.WriteInt32(ContingentTime);
      }
      if (ErrorMsg.Length != 0) {
        // 16 << 3 | 2 = 130 is larger than 127, so the varint tag takes two bytes, 130 and then 1.
        output.WriteRawTag(130, 1);
        output.WriteBytes(ErrorMsg);
      }
      // Unknown fields are written after all known ones, so the output order can differ from the
      // order in which they were read.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public int CalculateSize() {
      // Must give exactly the byte count that WriteTo produces for the same state. Buffers and
      // length prefixes sized from it would otherwise be wrong.
      int size = 0;
      if (StopLossPrice != 0D) {
        // One tag byte plus eight fixed bytes for the double.
        size += 1 + 8;
      }
      if (StopProfitPrice != 0D) {
        size += 1 + 8;
      }
      if (LossBasePrice != 0D) {
        size += 1 + 8;
      }
      if (LossPriceFloatTicks != 0D) {
        size += 1 + 8;
      }
      if (LossPriceType.Length != 0) {
        // ComputeBytesSize includes the length prefix. A 3-byte value costs 1 + (1 + 3) = 5 bytes.
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(LossPriceType);
      }
      if (LossTimes != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(LossTimes);
      }
      if (ProfitPriceType.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(ProfitPriceType);
      }
      if (ProfitTimes != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ProfitTimes);
      }
      if (ClosePriceType.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(ClosePriceType);
      }
      if (PriceFloatTicks != 0D) {
        size += 1 + 8;
      }
      if (StopEntrustFlag.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(StopEntrustFlag);
      }
      if (StrategyEntrustDate != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(StrategyEntrustDate);
      }
      if (StrategyEntrustTime != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(StrategyEntrustTime);
      }
      if (ContingentDate != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ContingentDate);
      }
      if (ContingentTime != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ContingentTime);
      }
      if (ErrorMsg.Length != 0) {
        // Two bytes for the two-byte tag written in WriteTo.
        size += 2 + pb::CodedOutputStream.ComputeBytesSize(ErrorMsg);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(LossProfitModel other) {
      // A null source is ignored and leaves this instance unchanged.
      if (other == null) {
        return;
      }
      // Only non-default values overwrite. If this.LossTimes is 5 and other.LossTimes is 0, it
      // stays 5, so a merge can never reset a field to zero or empty.
      if (other.StopLossPrice != 0D) {
        StopLossPrice = other.StopLossPrice;
      }
      if (other.StopProfitPrice != 0D) {
        StopProfitPrice = other.StopProfitPrice;
      }
      if (other.LossBasePrice != 0D) {
        LossBasePrice = other.LossBasePrice;
      }
      if (other.LossPriceFloatTicks != 0D) {
        LossPriceFloatTicks = other.LossPriceFloatTicks;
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
      // The other message's unknown fields are added to this one's, creating the set if it was
      // null.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current length limit, and that ends
      // the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Catches any unrecognised tag. That includes a known field number sent with a
            // different wire type, such as field 1 as a varint with tag 8. Such a tag is kept as
            // an unknown field and not assigned to the property.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          // If a field occurs more than once, each read overwrites the last, so the final
          // occurrence wins.
          case 9: {
            StopLossPrice = input.ReadDouble();
            break;
          }
          case 17: {
            StopProfitPrice = input.ReadDouble();
            break;
          }
          case 25: {
            LossBasePrice = input.ReadDouble();
            break;
          }
          case 33: {
            LossPriceFloatTicks = input.ReadDouble();
            break;
          }
          case 42: {
            LossPriceType = input.ReadBytes();
            break;
          }
          case 48: {
            LossTimes = input.ReadInt32();
            break;
          }
          case 58: {
            ProfitPriceType = input.ReadBytes();
            break;
          }
          case 64: {
            ProfitTimes = input.ReadInt32();
            break;
          }
          case 74: {
            ClosePriceType = input.ReadBytes();
            break;
          }
          case 81: {
            PriceFloatTicks = input.ReadDouble();
            break;
          }
          case 90: {
            StopEntrustFlag = input.ReadBytes();
            break;
          }
          case 96: {
            StrategyEntrustDate = input.ReadInt32();
            break;
          }
          case 104: {
            StrategyEntrustTime = input.ReadInt32();
            break;
          }
          case 112: {
            ContingentDate = input.ReadInt32();
            break;
          }
          case 120: {
            ContingentTime = input.ReadInt32();
            break;
          }
          // Matches the full decoded tag value 130, not the first byte alone.
          case 130: {
            ErrorMsg = input.ReadBytes();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
