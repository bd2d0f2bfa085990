// GridOrderModelProto: the grid order settings that go as TriggerExtraParam bytes with a grid, combo grid or
// loop command (045 writes them, 056 reads them back). Field numbers follow the order of the fields here.
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
namespace Prironor.StrategyOrder.Official.Grid {

  /// <summary>
  /// Protobuf message with 26 fields, numbered 1 to 26 in the order they are declared. Every member
  /// below must use the same number and wire type for a field. WriteTo and CalculateSize write and
  /// count a field only when it is non-default, MergeFrom(CodedInputStream) reads those fields
  /// back, and Equals and Clone work over the same field list.
  /// </summary>
  public sealed class GridOrderModelProto : pb::IMessage<GridOrderModelProto> {
    /// <summary>
    /// Parser builds an empty instance with this factory and then fills it through
    /// MergeFrom(CodedInputStream), so a field missing from the bytes keeps its default of "", 0 or
    /// false.
    /// </summary>
    private static readonly pb::MessageParser<GridOrderModelProto> _parser = new pb::MessageParser<GridOrderModelProto>(() => new GridOrderModelProto());
    public static pb::MessageParser<GridOrderModelProto> Parser { get { return _parser; } }

    /// <summary>
    /// Explicit interface member that gives the first message type of GridOrderModelReflection's
    /// file descriptor. The descriptor's field list has to match the numbers used in WriteTo and
    /// MergeFrom.
    /// </summary>
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return GridOrderModelReflection.Descriptor.MessageTypes[0]; }
    }

    /// <summary>
    /// The string fields start as "" rather than null because WriteTo, CalculateSize and MergeFrom
    /// read Length with no null check, so callers must keep them non-null. An empty string is the
    /// same as absent: it is not written and reads back as "".
    /// </summary>
    public string MTSystemID { get; set; } = "";
    public string MTBrokerID { get; set; } = "";
    public string ExchangeType { get; set; } = "";
    public string OperatorNo { get; set; } = "";
    public string FundAccount { get; set; } = "";
    public string Password { get; set; } = "";
    public string Contract { get; set; } = "";
    public string HedgeFlag { get; set; } = "";
    public string OCFlag { get; set; } = "";
    /// <summary>
    /// The double fields go on the wire as eight fixed bytes (Fixed64), whatever their value, and
    /// 0.0 is not written at all.
    /// </summary>
    public double Price { get; set; }
    public long EntrustAmount { get; set; }
    public string EntrustBs { get; set; } = "";
    /// <summary>
    /// Written as a varint of the enum's number, and left out when that number is zero.
    /// </summary>
    public global::Prironor.StrategyOrder.Official.Grid.TriggerType Trigger { get; set; }
    public int GridCount { get; set; }
    public long LongTick { get; set; }
    public long ShortTick { get; set; }
    public long PreTick { get; set; }
    public double PriceStep { get; set; }
    public bool EnableLoss { get; set; }
    public double LossPrice { get; set; }
    public int LoopCount { get; set; }
    public double Interval { get; set; }
    public long StartTime { get; set; }
    public long EndTime { get; set; }
    public long MinLimitedAmount { get; set; }
    public bool EnableOnlyOne { get; set; }

    /// <summary>
    /// Merging into a fresh instance copies every field, because MergeFrom copies each non-default
    /// value and the new instance already holds the defaults. Sharing the strings is harmless
    /// because strings are immutable.
    /// </summary>
    public GridOrderModelProto Clone() { var c = new GridOrderModelProto(); c.MergeFrom(this); return c; }
    /// <summary>
    /// Compares the 26 fields one by one with object.Equals, after a null check. Doubles compare by
    /// double.Equals, so NaN equals NaN, while 0.0 and -0.0 also count as equal.
    /// </summary>
    public bool Equals(GridOrderModelProto other) {
      if (other == null) return false;
      if (!Equals(MTSystemID, other.MTSystemID)) return false;
      if (!Equals(MTBrokerID, other.MTBrokerID)) return false;
      if (!Equals(ExchangeType, other.ExchangeType)) return false;
      if (!Equals(OperatorNo, other.OperatorNo)) return false;
      if (!Equals(FundAccount, other.FundAccount)) return false;
      if (!Equals(Password, other.Password)) return false;
      if (!Equals(Contract, other.Contract)) return false;
      if (!Equals(HedgeFlag, other.HedgeFlag)) return false;
      if (!Equals(OCFlag, other.OCFlag)) return false;
      if (!Equals(Price, other.Price)) return false;
      if (!Equals(EntrustAmount, other.EntrustAmount)) return false;
      if (!Equals(EntrustBs, other.EntrustBs)) return false;
      if (!Equals(Trigger, other.Trigger)) return false;
      if (!Equals(GridCount, other.GridCount)) return false;
      if (!Equals(LongTick, other.LongTick)) return false;
      if (!Equals(ShortTick, other.ShortTick)) return false;
      if (!Equals(PreTick, other.PreTick)) return false;
      if (!Equals(PriceStep, other.PriceStep)) return false;
      if (!Equals(EnableLoss, other.EnableLoss)) return false;
      if (!Equals(LossPrice, other.LossPrice)) return false;
      if (!Equals(LoopCount, other.LoopCount)) return false;
      if (!Equals(Interval, other.Interval)) return false;
      if (!Equals(StartTime, other.StartTime)) return false;
      if (!Equals(EndTime, other.EndTime)) return false;
      if (!Equals(MinLimitedAmount, other.MinLimitedAmount)) return false;
      if (!Equals(EnableOnlyOne, other.EnableOnlyOne)) return false;
      return true;
    }

    /// <summary>
    /// Writes fields in ascending field number, each as a tag (field number shifted left by 3, OR
    /// the wire type) followed by its value. A field that holds its default is skipped, so the
    /// receiver cannot tell "set to 0" from "never set".
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (MTSystemID.Length != 0) { output.WriteTag(1, pb::WireFormat.WireType.LengthDelimited); output.WriteString(MTSystemID); }
      if (MTBrokerID.Length != 0) { output.WriteTag(2, pb::WireFormat.WireType.LengthDelimited); output.WriteString(MTBrokerID); }
      if (ExchangeType.Length != 0) { output.WriteTag(3, pb::WireFormat.WireType.LengthDelimited); output.WriteString(ExchangeType); }
      if (OperatorNo.Length != 0) { output.WriteTag(4, pb::WireFormat.WireType.LengthDelimited); output.WriteString(OperatorNo); }
      if (FundAccount.Length != 0) { output.WriteTag(5, pb::WireFormat.WireType.LengthDelimited); output.WriteString(FundAccount); }
      if (Password.Length != 0) { output.WriteTag(6, pb::WireFormat.WireType.LengthDelimited); output.WriteString(Password); }
      if (Contract.Length != 0) { output.WriteTag(7, pb::WireFormat.WireType.LengthDelimited); output.WriteString(Contract); }
      if (HedgeFlag.Length != 0) { output.WriteTag(8, pb::WireFormat.WireType.LengthDelimited); output.WriteString(HedgeFlag); }
      if (OCFlag.Length != 0) { output.WriteTag(9, pb::WireFormat.WireType.LengthDelimited); output.WriteString(OCFlag); }
      // Price = 1.5 is written as tag byte 81 (10<<3 | 1) followed by 8 bytes of IEEE-754 double.
      if (Price != 0D) { output.WriteTag(10, pb::WireFormat.WireType.Fixed64); output.WriteDouble(Price); }
      // Int64 values are varints: 100 takes one byte, but a negative value always takes ten, since
      // varints carry no sign folding.
      if (EntrustAmount != 0L) { output.WriteTag(11, pb::WireFormat.WireType.Varint); output.WriteInt64(EntrustAmount); }
      if (EntrustBs.Length != 0) { output.WriteTag(12, pb::WireFormat.WireType.LengthDelimited); output.WriteString(EntrustBs); }
      if (Trigger != 0) { output.WriteTag(13, pb::WireFormat.WireType.Varint); output.WriteEnum((int)Trigger); }
      if (GridCount != 0) { output.WriteTag(14, pb::WireFormat.WireType.Varint); output.WriteInt32(GridCount); }
      // Tags up to field 15 fit in one byte: for LongTick, 15<<3 | 0 = 120. From field 16 on the
      // tag needs two bytes, because ShortTick's tag is 128.
      if (LongTick != 0L) { output.WriteTag(15, pb::WireFormat.WireType.Varint); output.WriteInt64(LongTick); }
      if (ShortTick != 0L) { output.WriteTag(16, pb::WireFormat.WireType.Varint); output.WriteInt64(ShortTick); }
      if (PreTick != 0L) { output.WriteTag(17, pb::WireFormat.WireType.Varint); output.WriteInt64(PreTick); }
      if (PriceStep != 0D) { output.WriteTag(18, pb::WireFormat.WireType.Fixed64); output.WriteDouble(PriceStep); }
      // A bool is written only when true, as a one-byte varint 1.
      if (EnableLoss != false) { output.WriteTag(19, pb::WireFormat.WireType.Varint); output.WriteBool(EnableLoss); }
      if (LossPrice != 0D) { output.WriteTag(20, pb::WireFormat.WireType.Fixed64); output.WriteDouble(LossPrice); }
      if (LoopCount != 0) { output.WriteTag(21, pb::WireFormat.WireType.Varint); output.WriteInt32(LoopCount); }
      if (Interval != 0D) { output.WriteTag(22, pb::WireFormat.WireType.Fixed64); output.WriteDouble(Interval); }
      if (StartTime != 0L) { output.WriteTag(23, pb::WireFormat.WireType.Varint); output.WriteInt64(StartTime); }
      if (EndTime != 0L) { output.WriteTag(24, pb::WireFormat.WireType.Varint); output.WriteInt64(EndTime); }
      if (MinLimitedAmount != 0L) { output.WriteTag(25, pb::WireFormat.WireType.Varint); output.WriteInt64(MinLimitedAmount); }
      // The last field, and the highest number, so a reader sees it last in the stream.
      if (EnableOnlyOne != false) { output.WriteTag(26, pb::WireFormat.WireType.Varint); output.WriteBool(EnableOnlyOne); }
    }

    /// <summary>
    /// Has to mirror WriteTo condition for condition, because the size is used to size the output
    /// buffer before writing. Each written field adds its tag size plus its payload size.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (MTSystemID.Length != 0) size += pb::CodedOutputStream.ComputeTagSize(1) + pb::CodedOutputStream.ComputeStringSize(MTSystemID);
      if (MTBrokerID.Length != 0) size += pb::CodedOutputStream.ComputeTagSize(2) + pb::CodedOutputStream.ComputeStringSize(MTBrokerID);
      if (ExchangeType.Length != 0) size += pb::CodedOutputStream.ComputeTagSize(3) + pb::CodedOutputStream.ComputeStringSize(ExchangeType);
      if (OperatorNo.Length != 0) size += pb::CodedOutputStream.ComputeTagSize(4) + pb::CodedOutputStream.ComputeStringSize(OperatorNo);
      if (FundAccount.Length != 0) size += pb::CodedOutputStream.ComputeTagSize(5) + pb::CodedOutputStream.ComputeStringSize(FundAccount);
      if (Password.Length != 0) size += pb::CodedOutputStream.ComputeTagSize(6) + pb::CodedOutputStream.ComputeStringSize(Password);
      if (Contract.Length != 0) size += pb::CodedOutputStream.ComputeTagSize(7) + pb::CodedOutputStream.ComputeStringSize(Contract);
      if (HedgeFlag.Length != 0) size += pb::CodedOutputStream.ComputeTagSize(8) + pb::CodedOutputStream.ComputeStringSize(HedgeFlag);
      if (OCFlag.Length != 0) size += pb::CodedOutputStream.ComputeTagSize(9) + pb::CodedOutputStream.ComputeStringSize(OCFlag);
      // Doubles add a fixed 8 bytes. Price = 1.5 adds 1 byte of tag plus 8, which is 9.
      if (Price != 0D) size += pb::CodedOutputStream.ComputeTagSize(10) + 8;
      if (EntrustAmount != 0L) size += pb::CodedOutputStream.ComputeTagSize(11) + pb::CodedOutputStream.ComputeInt64Size(EntrustAmount);
      if (EntrustBs.Length != 0) size += pb::CodedOutputStream.ComputeTagSize(12) + pb::CodedOutputStream.ComputeStringSize(EntrustBs);
      if (Trigger != 0) size += pb::CodedOutputStream.ComputeTagSize(13) + pb::CodedOutputStream.ComputeEnumSize((int)Trigger);
      // GridCount = 5 adds 1 byte of tag and 1 byte of varint, which is 2. A negative int32 is
      // sign-extended and takes 10 bytes.
      if (GridCount != 0) size += pb::CodedOutputStream.ComputeTagSize(14) + pb::CodedOutputStream.ComputeInt32Size(GridCount);
      if (LongTick != 0L) size += pb::CodedOutputStream.ComputeTagSize(15) + pb::CodedOutputStream.ComputeInt64Size(LongTick);
      // Tag 16 costs 2 bytes here, matching the two-byte tag WriteTo emits.
      if (ShortTick != 0L) size += pb::CodedOutputStream.ComputeTagSize(16) + pb::CodedOutputStream.ComputeInt64Size(ShortTick);
      if (PreTick != 0L) size += pb::CodedOutputStream.ComputeTagSize(17) + pb::CodedOutputStream.ComputeInt64Size(PreTick);
      if (PriceStep != 0D) size += pb::CodedOutputStream.ComputeTagSize(18) + 8;
      // A bool written as true is always 1 byte of payload.
      if (EnableLoss != false) size += pb::CodedOutputStream.ComputeTagSize(19) + 1;
      if (LossPrice != 0D) size += pb::CodedOutputStream.ComputeTagSize(20) + 8;
      if (LoopCount != 0) size += pb::CodedOutputStream.ComputeTagSize(21) + pb::CodedOutputStream.ComputeInt32Size(LoopCount);
      if (Interval != 0D) size += pb::CodedOutputStream.ComputeTagSize(22) + 8;
      if (StartTime != 0L) size += pb::CodedOutputStream.ComputeTagSize(23) + pb::CodedOutputStream.ComputeInt64Size(StartTime);
      if (EndTime != 0L) size += pb::CodedOutputStream.ComputeTagSize(24) + pb::CodedOutputStream.ComputeInt64Size(EndTime);
      if (MinLimitedAmount != 0L) size += pb::CodedOutputStream.ComputeTagSize(25) + pb::CodedOutputStream.ComputeInt64Size(MinLimitedAmount);
      if (EnableOnlyOne != false) size += pb::CodedOutputStream.ComputeTagSize(26) + 1;
      return size;
    }

    /// <summary>
    /// Copies only the other message's non-default fields. So a field that is "", 0 or false in
    /// other leaves this instance's value unchanged and can never clear it, and a null other
    /// changes nothing.
    /// </summary>
    public void MergeFrom(GridOrderModelProto other) {
      if (other == null) return;
      if (other.MTSystemID.Length != 0) MTSystemID = other.MTSystemID;
      if (other.MTBrokerID.Length != 0) MTBrokerID = other.MTBrokerID;
      if (other.ExchangeType.Length != 0) ExchangeType = other.ExchangeType;
      if (other.OperatorNo.Length != 0) OperatorNo = other.OperatorNo;
      if (other.FundAccount.Length != 0) FundAccount = other.FundAccount;
      if (other.Password.Length != 0) Password = other.Password;
      if (other.Contract.Length != 0) Contract = other.Contract;
      if (other.HedgeFlag.Length != 0) HedgeFlag = other.HedgeFlag;
      if (other.OCFlag.Length != 0) OCFlag = other.OCFlag;
      if (other.Price != 0D) Price = other.Price;
      if (other.EntrustAmount != 0L) EntrustAmount = other.EntrustAmount;
      if (other.EntrustBs.Length != 0) EntrustBs = other.EntrustBs;
      // Zero-valued triggers are ignored here too, so merging cannot reset Trigger to its zero
      // value.
      if (other.Trigger != 0) Trigger = other.Trigger;
      if (other.GridCount != 0) GridCount = other.GridCount;
      if (other.LongTick != 0L) LongTick = other.LongTick;
      if (other.ShortTick != 0L) ShortTick = other.ShortTick;
      if (other.PreTick != 0L) PreTick = other.PreTick;
      if (other.PriceStep != 0D) PriceStep = other.PriceStep;
      if (other.EnableLoss != false) EnableLoss = other.EnableLoss;
      if (other.LossPrice != 0D) LossPrice = other.LossPrice;
      if (other.LoopCount != 0) LoopCount = other.LoopCount;
      if (other.Interval != 0D) Interval = other.Interval;
      if (other.StartTime != 0L) StartTime = other.StartTime;
      if (other.EndTime != 0L) EndTime = other.EndTime;
      if (other.MinLimitedAmount != 0L) MinLimitedAmount = other.MinLimitedAmount;
      if (other.EnableOnlyOne != false) EnableOnlyOne = other.EnableOnlyOne;
    }

    /// <summary>
    /// Reads tags until ReadTag returns 0 at the end of input. If a field appears more than once,
    /// the last value wins, and fields absent from the input keep whatever this instance held
    /// before.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch (tag) {
          // 10 is field 1 with wire type 2 (length-delimited): 1<<3 | 2.
          case 10: MTSystemID = input.ReadString(); break;
          case 18: MTBrokerID = input.ReadString(); break;
          case 26: ExchangeType = input.ReadString(); break;
          case 34: OperatorNo = input.ReadString(); break;
          case 42: FundAccount = input.ReadString(); break;
          case 50: Password = input.ReadString(); break;
          case 58: Contract = input.ReadString(); break;
          case 66: HedgeFlag = input.ReadString(); break;
          case 74: OCFlag = input.ReadString(); break;
          // 81 is field 10 with wire type 1 (fixed 64-bit): 10<<3 | 1. A Price sent with any other
          // wire type does not match this case and goes to the skip branch.
          case 81: Price = input.ReadDouble(); break;
          // 88 is field 11 as a varint: 11<<3 | 0.
          case 88: EntrustAmount = input.ReadInt64(); break;
          case 98: EntrustBs = input.ReadString(); break;
          // The raw number is cast without checking, so a value the enum does not name is kept as
          // that number.
          case 104: Trigger = (global::Prironor.StrategyOrder.Official.Grid.TriggerType)input.ReadEnum(); break;
          case 112: GridCount = input.ReadInt32(); break;
          case 120: LongTick = input.ReadInt64(); break;
          // 128 is field 16 as a varint. This is the first two-byte tag of the message.
          case 128: ShortTick = input.ReadInt64(); break;
          case 136: PreTick = input.ReadInt64(); break;
          // 145 is field 18 with wire type 1: 18<<3 | 1.
          case 145: PriceStep = input.ReadDouble(); break;
          case 152: EnableLoss = input.ReadBool(); break;
          case 161: LossPrice = input.ReadDouble(); break;
          case 168: LoopCount = input.ReadInt32(); break;
          case 177: Interval = input.ReadDouble(); break;
          case 184: StartTime = input.ReadInt64(); break;
          case 192: EndTime = input.ReadInt64(); break;
          case 200: MinLimitedAmount = input.ReadInt64(); break;
          // 208 is field 26 as a varint: 26<<3 | 0.
          case 208: EnableOnlyOne = input.ReadBool(); break;
          // Unknown field numbers, and known fields with an unexpected wire type, are skipped over
          // and not kept. Re-serializing the message therefore drops them.
          default: input.SkipLastField(); break;
        }
      }
    }
  }
}
