/*
 * Defines a protobuf message, GridStatus, holding eleven scalar values (seven int32 and four
 * double), along with a static holder that builds the descriptor for the .proto file. The holder's
 * static constructor turns an embedded Base64 blob into a FileDescriptor and registers the CLR
 * types. GridStatus.Descriptor then reads its own message entry from that FileDescriptor. The
 * write path is CalculateSize and WriteTo, and the read path is Parser, which creates an empty
 * instance and fills it through MergeFrom(CodedInputStream). Proto3 defaults apply throughout: a
 * field equal to zero is never written, merged or hashed. Tags that the switch does not recognise
 * are kept in _unknownFields so they survive a round trip.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Prironor.StrategyOrder.Official.Grid {

  /// <summary>Holder for reflection information generated from GridInfo.proto</summary>
  public static class GridInfoReflection {

    #region Descriptor
    /// <summary>
    /// Only the static constructor assigns this. The runtime runs that constructor before any
    /// static member of the class is used, so Descriptor returns the built value rather than null.
    /// </summary>
    private static pbr::FileDescriptor rawDescriptor;

    /// <summary>File descriptor for GridInfo.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return rawDescriptor; }
    }
    
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static GridInfoReflection() {
      // The Base64 text is the serialized file descriptor. If the text were malformed,
      // FromBase64String would throw a FormatException during type initialization, and every later
      // use of this class would then fail with a TypeInitializationException.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "Cg5HcmlkSW5mby5wcm90bxISTXQuU3RyYXRlZ3lPcmRlci4iysEBCgpHcmlk",
            "U3RhdHVzEg0KBUluZGV4GAEgASgFEg0KBVByaWNlGAIgASgBEhQKDExpbWl0",
            "ZWRQcmljZRgDIAEoARIOCgZWb2x1bWUYBCABKAUSEgoKUG9zaXRpb25Wb2wY",
            "BSABKAUSEAoIT3JkZXJWb2wYBiABKAUSFgoOTGltaXRlZE9yZGVyVm9sGAcg",
            "ASgFEhYKDlRvdGFsVHJhZGVkVm9sGAggASgFEhoKElRvdGFsTGltaXRlZFRy",
            "YWRlZFZvbBgJIAEoBRIUCgxBdmVyYWdlUHJpY2UYCiABKAESGgoSTGltaXRl",
            "ZEF2ZXJhZ2VQcmljZRgLIAEoASJLCg1HcmlkSW5mb1Byb3RvEjoKCEdyaWRJ",
            "bmZvGAEgAygLMiguTXQuU3RyYXRlZ3lPcmRlci5HcmlkU3RhdHVzUHJvdG9i",
            "BnByb3RvMw=="));
      // The descriptor has no dependencies, as shown by the empty array. The type-info list pairs
      // CLR types with messages in the descriptor's own order, which is why GridStatus reads
      // MessageTypes[0]. Each property-name array must follow the field order in that message for
      // reflection to bind the right properties.
      rawDescriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Prironor.StrategyOrder.Official.Grid.GridStatus), global::Prironor.StrategyOrder.Official.Grid.GridStatus.Parser, new[]{ "Index", "Price", "LimitedPrice", "Volume", "PositionVol", "OrderVol", "LimitedOrderVol", "TotalTradedVol", "TotalLimitedTradedVol", "AveragePrice", "LimitedAveragePrice" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Prironor.StrategyOrder.Official.Grid.GridInfoProto), global::Prironor.StrategyOrder.Official.Grid.GridInfoProto.Parser, new[]{ "GridInfo" }, null, null, null)
          }));
    }
    #endregion
    
  }
  #region Messages
  /// <summary>
  /// 网格信息
  /// </summary>
  public sealed class GridStatus : pb::IMessage<GridStatus> {
    /// <summary>
    /// A single shared parser is used for all parsing. Its factory hands out a fresh empty
    /// GridStatus for each parse, so parsed messages never share state.
    /// </summary>
    private static readonly pb::MessageParser<GridStatus> _parser = new pb::MessageParser<GridStatus>(() => new GridStatus());
    /// <summary>
    /// This stays null until MergeFrom meets a tag with no matching case. It is cloned, compared,
    /// hashed, sized and written back together with the known fields.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<GridStatus> Parser { [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return global::Prironor.StrategyOrder.Official.Grid.GridInfoReflection.Descriptor.MessageTypes[0]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public GridStatus() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public GridStatus(GridStatus other) : this() {
      // Every field is an int or a double, so assigning it copies the value. Only the
      // unknown-field set needs an explicit clone, so that the two messages do not share one
      // mutable set.
      index_ = other.index_;
      price_ = other.price_;
      limitedPrice_ = other.limitedPrice_;
      volume_ = other.volume_;
      positionVol_ = other.positionVol_;
      orderVol_ = other.orderVol_;
      limitedOrderVol_ = other.limitedOrderVol_;
      totalTradedVol_ = other.totalTradedVol_;
      totalLimitedTradedVol_ = other.totalLimitedTradedVol_;
      averagePrice_ = other.averagePrice_;
      limitedAveragePrice_ = other.limitedAveragePrice_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public GridStatus Clone() {
      // The result is a full copy built by the copy constructor, so later changes to either
      // instance do not affect the other.
      return new GridStatus(this);
    }

    /// <summary>Field number for the "Index" field.</summary>
    public const int IndexFieldNumber = 1;
    /// <summary>
    /// The default is 0, and 0 also means "absent on the wire": WriteTo skips it and
    /// MergeFrom(GridStatus) does not copy it.
    /// </summary>
    private int index_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Index {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return index_; }
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set {
        // No validation is done, so any int is accepted. A negative value is encoded as a
        // sign-extended varint of 10 bytes rather than 1 to 5.
        index_ = value;
      }
    }

    /// <summary>Field number for the "Price" field.</summary>
    public const int PriceFieldNumber = 2;
    /// <summary>
    /// Doubles are encoded as 8-byte fixed64 values whatever their magnitude, unlike the varint int
    /// fields.
    /// </summary>
    private double price_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double Price {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return price_; }
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set {
        price_ = value;
      }
    }

    /// <summary>Field number for the "LimitedPrice" field.</summary>
    public const int LimitedPriceFieldNumber = 3;
    private double limitedPrice_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double LimitedPrice {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return limitedPrice_; }
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set {
        limitedPrice_ = value;
      }
    }

    /// <summary>Field number for the "Volume" field.</summary>
    public const int VolumeFieldNumber = 4;
    private int volume_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Volume {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return volume_; }
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set {
        volume_ = value;
      }
    }

    /// <summary>Field number for the "PositionVol" field.</summary>
    public const int PositionVolFieldNumber = 5;
    private int positionVol_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int PositionVol {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return positionVol_; }
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set {
        positionVol_ = value;
      }
    }

    /// <summary>Field number for the "OrderVol" field.</summary>
    public const int OrderVolFieldNumber = 6;
    private int orderVol_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int OrderVol {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return orderVol_; }
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set {
        orderVol_ = value;
      }
    }

    /// <summary>Field number for the "LimitedOrderVol" field.</summary>
    public const int LimitedOrderVolFieldNumber = 7;
    private int limitedOrderVol_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int LimitedOrderVol {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return limitedOrderVol_; }
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set {
        limitedOrderVol_ = value;
      }
    }

    /// <summary>Field number for the "TotalTradedVol" field.</summary>
    public const int TotalTradedVolFieldNumber = 8;
    private int totalTradedVol_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TotalTradedVol {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return totalTradedVol_; }
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set {
        totalTradedVol_ = value;
      }
    }

    /// <summary>Field number for the "TotalLimitedTradedVol" field.</summary>
    public const int TotalLimitedTradedVolFieldNumber = 9;
    private int totalLimitedTradedVol_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TotalLimitedTradedVol {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return totalLimitedTradedVol_; }
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set {
        totalLimitedTradedVol_ = value;
      }
    }

    /// <summary>Field number for the "AveragePrice" field.</summary>
    public const int AveragePriceFieldNumber = 10;
    private double averagePrice_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double AveragePrice {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return averagePrice_; }
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set {
        averagePrice_ = value;
      }
    }

    /// <summary>Field number for the "LimitedAveragePrice" field.</summary>
    public const int LimitedAveragePriceFieldNumber = 11;
    private double limitedAveragePrice_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public double LimitedAveragePrice {
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return limitedAveragePrice_; }
      [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set {
        limitedAveragePrice_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override bool Equals(object other) {
      // The as-cast gives null for a null argument or any other type, and the typed overload
      // returns false for null.
      return Equals(other as GridStatus);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool Equals(GridStatus other) {
      // The null check comes first, so a.Equals(null) returns false instead of throwing when the
      // fields are read.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // The fields are compared in field-number order, and the method returns at the first
      // difference.
      if (Index != other.Index) return false;
      // The comparison works on bit patterns rather than ==. Two NaNs with the same bits therefore
      // count as equal, while 0.0 and -0.0 count as different.
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(Price, other.Price)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(LimitedPrice, other.LimitedPrice)) return false;
      if (Volume != other.Volume) return false;
      if (PositionVol != other.PositionVol) return false;
      if (OrderVol != other.OrderVol) return false;
      if (LimitedOrderVol != other.LimitedOrderVol) return false;
      if (TotalTradedVol != other.TotalTradedVol) return false;
      if (TotalLimitedTradedVol != other.TotalLimitedTradedVol) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(AveragePrice, other.AveragePrice)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(LimitedAveragePrice, other.LimitedAveragePrice)) return false;
      // The static object.Equals treats two null sets as equal and one null set as unequal;
      // otherwise it defers to the set's own Equals.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override int GetHashCode() {
      // The hash starts at 1 and XORs in the hash of each non-zero field. A default-valued field
      // adds nothing, so a message with all fields at zero and no unknown fields hashes to 1.
      int hash = 1;
      if (Index != 0) hash ^= Index.GetHashCode();
      // Double hashes use the same bitwise comparer as Equals, which keeps hashing consistent with
      // how equality treats NaN payloads.
      if (Price != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(Price);
      if (LimitedPrice != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(LimitedPrice);
      if (Volume != 0) hash ^= Volume.GetHashCode();
      if (PositionVol != 0) hash ^= PositionVol.GetHashCode();
      if (OrderVol != 0) hash ^= OrderVol.GetHashCode();
      if (LimitedOrderVol != 0) hash ^= LimitedOrderVol.GetHashCode();
      if (TotalTradedVol != 0) hash ^= TotalTradedVol.GetHashCode();
      if (TotalLimitedTradedVol != 0) hash ^= TotalLimitedTradedVol.GetHashCode();
      if (AveragePrice != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(AveragePrice);
      if (LimitedAveragePrice != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(LimitedAveragePrice);
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override string ToString() {
      // Returns a JSON rendering for diagnostics and logging. It is not meant as a format for
      // parsing.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void WriteTo(pb::CodedOutputStream output) {
      // Each raw tag is (field number << 3) | wire type. For Index, field 1 with varint type 0
      // gives 8. Any field whose value is zero is skipped entirely.
      if (Index != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Index);
      }
      // For a double, the tag is (2 << 3) | 1 = 17, where 1 is the fixed64 wire type. Since -0.0
      // != 0D is false, a negative zero is not written and reads back as 0. NaN is not equal to 0,
      // so NaN is written.
      if (Price != 0D) {
        output.WriteRawTag(17);
        output.WriteDouble(Price);
      }
      if (LimitedPrice != 0D) {
        output.WriteRawTag(25);
        output.WriteDouble(LimitedPrice);
      }
      if (Volume != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(Volume);
      }
      if (PositionVol != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(PositionVol);
      }
      if (OrderVol != 0) {
        output.WriteRawTag(48);
        output.WriteInt32(OrderVol);
      }
      if (LimitedOrderVol != 0) {
        output.WriteRawTag(56);
        output.WriteInt32(LimitedOrderVol);
      }
      if (TotalTradedVol != 0) {
        output.WriteRawTag(64);
        output.WriteInt32(TotalTradedVol);
      }
      if (TotalLimitedTradedVol != 0) {
        output.WriteRawTag(72);
        output.WriteInt32(TotalLimitedTradedVol);
      }
      if (AveragePrice != 0D) {
        // Field 10 as fixed64 gives (10 << 3) | 1 = 81. Likewise field 11 below gives 89.
        output.WriteRawTag(81);
        output.WriteDouble(AveragePrice);
      }
      if (LimitedAveragePrice != 0D) {
        output.WriteRawTag(89);
        output.WriteDouble(LimitedAveragePrice);
      }
      // Unknown fields are written after all known fields, so their bytes come last in the output.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public int CalculateSize() {
      // CalculateSize has to match WriteTo exactly, because it is used to size the output. Each
      // tag here is below 128, so it costs one byte.
      int size = 0;
      if (Index != 0) {
        // As an example, Index = 5 takes a one-byte varint, for 2 bytes in total. Index = 300
        // takes 2 bytes, for 3 in total, and a negative Index takes 10 bytes, for 11 in total.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Index);
      }
      if (Price != 0D) {
        // A double always costs 9 bytes: one tag byte plus the fixed 8-byte value.
        size += 1 + 8;
      }
      if (LimitedPrice != 0D) {
        size += 1 + 8;
      }
      if (Volume != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Volume);
      }
      if (PositionVol != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(PositionVol);
      }
      if (OrderVol != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(OrderVol);
      }
      if (LimitedOrderVol != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(LimitedOrderVol);
      }
      if (TotalTradedVol != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TotalTradedVol);
      }
      if (TotalLimitedTradedVol != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TotalLimitedTradedVol);
      }
      if (AveragePrice != 0D) {
        size += 1 + 8;
      }
      if (LimitedAveragePrice != 0D) {
        size += 1 + 8;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void MergeFrom(GridStatus other) {
      // A null source is a no-op rather than an error.
      if (other == null) {
        return;
      }
      // A field is copied only when it is non-zero in the source, so a zero there can never clear
      // a value here. For example, if this.Volume is 10 and other.Volume is 0, Volume stays 10.
      if (other.Index != 0) {
        Index = other.Index;
      }
      if (other.Price != 0D) {
        Price = other.Price;
      }
      if (other.LimitedPrice != 0D) {
        LimitedPrice = other.LimitedPrice;
      }
      if (other.Volume != 0) {
        Volume = other.Volume;
      }
      if (other.PositionVol != 0) {
        PositionVol = other.PositionVol;
      }
      if (other.OrderVol != 0) {
        OrderVol = other.OrderVol;
      }
      if (other.LimitedOrderVol != 0) {
        LimitedOrderVol = other.LimitedOrderVol;
      }
      if (other.TotalTradedVol != 0) {
        TotalTradedVol = other.TotalTradedVol;
      }
      if (other.TotalLimitedTradedVol != 0) {
        TotalLimitedTradedVol = other.TotalLimitedTradedVol;
      }
      if (other.AveragePrice != 0D) {
        AveragePrice = other.AveragePrice;
      }
      if (other.LimitedAveragePrice != 0D) {
        LimitedAveragePrice = other.LimitedAveragePrice;
      }
      // Unknown fields from both messages are combined, not replaced. The helper also handles the
      // case where either set is null.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or at the current length limit, and that ends
      // the loop. Fields may arrive in any order.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag without a case lands here and is stored rather than dropped. This includes a
            // known field number sent with an unexpected wire type, such as field 1 with fixed64,
            // which gives tag 9.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            // When a field occurs more than once in the input, each read overwrites the previous
            // value, so the last occurrence wins.
            Index = input.ReadInt32();
            break;
          }
          case 17: {
            // Tag 17 is field 2 with the fixed64 wire type, so exactly 8 bytes are read as a
            // little-endian double.
            Price = input.ReadDouble();
            break;
          }
          case 25: {
            LimitedPrice = input.ReadDouble();
            break;
          }
          case 32: {
            Volume = input.ReadInt32();
            break;
          }
          case 40: {
            PositionVol = input.ReadInt32();
            break;
          }
          case 48: {
            OrderVol = input.ReadInt32();
            break;
          }
          case 56: {
            LimitedOrderVol = input.ReadInt32();
            break;
          }
          case 64: {
            TotalTradedVol = input.ReadInt32();
            break;
          }
          case 72: {
            TotalLimitedTradedVol = input.ReadInt32();
            break;
          }
          case 81: {
            // Tag 81 is field 10 with the fixed64 wire type. A zero read here leaves the property
            // at its default, the same as if the field were absent.
            AveragePrice = input.ReadDouble();
            break;
          }
          case 89: {
            LimitedAveragePrice = input.ReadDouble();
            break;
          }
        }
      }
    }
  }

  #endregion

}

#endregion Designer generated code
