/*
 * Defines a protobuf message with an OrderMode enum, a double OrderPercent and five long values
 * (OrderAmount, OrderInterval, RetryInterval, StartTime, EndTime). It also defines the reflection
 * holder that builds its file descriptor and registers OrderMode as a file-level enum. Every field
 * follows one default rule: Mode equal to Percent, and any other field equal to zero, is never
 * written, never hashed and never copied by MergeFrom(other). Parsing reads tag by tag until
 * ReadTag returns 0. Each known tag goes to its property, and all other tags are kept in
 * _unknownFields, which WriteTo emits after the known fields.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Prironor.Business.Cmd.Services.Proto {

  /// <summary>Holder for reflection information generated from TwapOrderModel.proto</summary>
  public static class TwapOrderModelReflection {

    #region Descriptor
    /// <summary>File descriptor for TwapOrderModel.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Runs once, before the first read of Descriptor. The first GeneratedClrTypeInfo argument
    /// registers the OrderMode enum type. The property names are listed in the same order as the
    /// message's fields in the descriptor, so a reordering here would bind the wrong names.
    /// </summary>
    static TwapOrderModelReflection() {
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChRUd2FwT3JkZXJNb2RlbC5wcm90byKsAQoTVHdhcE9yZGVyTW9kZWxQcm90",
            "bxIYCgRNb2RlGAEgASgOMgouT3JkZXJNb2RlEhQKDE9yZGVyUGVyY2VudBgC",
            "IAEoARITCgtPcmRlckFtb3VudBgDIAEoAxIVCg1PcmRlckludGVydmFsGAQg",
            "ASgDEhUKDVJldHJ5SW50ZXJ2YWwYBSABKAMSEQoJU3RhcnRUaW1lGAYgASgD",
            "Eg8KB0VuZFRpbWUYByABKAMqJAoJT3JkZXJNb2RlEgsKB1BlcmNlbnQQABIK",
            "CgZWb2x1bWUQAUIhqgIeTXQuQnVzaW5lc3MuQ21kLlNlcnZpY2VzLlByb3Rv",
            "YgZwcm90bzM="));
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::Prironor.Business.Cmd.Services.Proto.OrderMode), }, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Prironor.Business.Cmd.Services.Proto.TwapOrderModelProto), global::Prironor.Business.Cmd.Services.Proto.TwapOrderModelProto.Parser, new[]{ "Mode", "OrderPercent", "OrderAmount", "OrderInterval", "RetryInterval", "StartTime", "EndTime" }, null, null, null)
          }));
    }
    #endregion

  }
  #region Messages
  public sealed class TwapOrderModelProto : pb::IMessage<TwapOrderModelProto> {
    private pb::UnknownFieldSet _unknownFields;

    public TwapOrderModelProto() {
    }

    /// <summary>
    /// Every field except the unknown-field set is a value type and is copied as is. The
    /// unknown-field set goes through UnknownFieldSet.Clone. Clone() returns a copy made this way.
    /// </summary>
    public TwapOrderModelProto(TwapOrderModelProto other) : this() {
      mode_ = other.mode_;
      orderPercent_ = other.orderPercent_;
      orderAmount_ = other.orderAmount_;
      orderInterval_ = other.orderInterval_;
      retryInterval_ = other.retryInterval_;
      startTime_ = other.startTime_;
      endTime_ = other.endTime_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    public TwapOrderModelProto Clone() {
      return new TwapOrderModelProto(this);
    }

    /// <summary>Field number for the "Mode" field.</summary>
    public const int ModeFieldNumber = 1;
    /// <summary>
    /// Starts at Percent. Percent is the value that the serializer, the hash and MergeFrom(other)
    /// all treat as absent.
    /// </summary>
    private global::Prironor.Business.Cmd.Services.Proto.OrderMode mode_ = global::Prironor.Business.Cmd.Services.Proto.OrderMode.Percent;
    public global::Prironor.Business.Cmd.Services.Proto.OrderMode Mode {
      get { return mode_; }
      set {
        mode_ = value;
      }
    }

    /// <summary>Field number for the "OrderPercent" field.</summary>
    public const int OrderPercentFieldNumber = 2;
    private double orderPercent_;
    public double OrderPercent {
      get { return orderPercent_; }
      set {
        orderPercent_ = value;
      }
    }

    /// <summary>Field number for the "OrderAmount" field.</summary>
    public const int OrderAmountFieldNumber = 3;
    private long orderAmount_;
    public long OrderAmount {
      get { return orderAmount_; }
      set {
        orderAmount_ = value;
      }
    }

    /// <summary>Field number for the "OrderInterval" field.</summary>
    public const int OrderIntervalFieldNumber = 4;
    private long orderInterval_;
    public long OrderInterval {
      get { return orderInterval_; }
      set {
        orderInterval_ = value;
      }
    }

    /// <summary>Field number for the "RetryInterval" field.</summary>
    public const int RetryIntervalFieldNumber = 5;
    private long retryInterval_;
    public long RetryInterval {
      get { return retryInterval_; }
      set {
        retryInterval_ = value;
      }
    }

    /// <summary>Field number for the "StartTime" field.</summary>
    public const int StartTimeFieldNumber = 6;
    private long startTime_;
    public long StartTime {
      get { return startTime_; }
      set {
        startTime_ = value;
      }
    }

    /// <summary>Field number for the "EndTime" field.</summary>
    public const int EndTimeFieldNumber = 7;
    private long endTime_;
    public long EndTime {
      get { return endTime_; }
      set {
        endTime_ = value;
      }
    }

    public override bool Equals(object other) {
      return Equals(other as TwapOrderModelProto);
    }

    /// <summary>
    /// Checks each field in turn and returns false at the first difference. OrderPercent is
    /// compared by its raw bits, so NaN equals NaN and 0.0 differs from -0.0.
    /// </summary>
    public bool Equals(TwapOrderModelProto other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Mode != other.Mode) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(OrderPercent, other.OrderPercent)) return false;
      if (OrderAmount != other.OrderAmount) return false;
      if (OrderInterval != other.OrderInterval) return false;
      if (RetryInterval != other.RetryInterval) return false;
      if (StartTime != other.StartTime) return false;
      if (EndTime != other.EndTime) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Starts at 1 and XORs in only the fields that differ from their defaults. A message holding
    /// only defaults therefore hashes to 1, the same as a new instance.
    /// </summary>
    public override int GetHashCode() {
      int hash = 1;
      if (Mode != global::Prironor.Business.Cmd.Services.Proto.OrderMode.Percent) hash ^= Mode.GetHashCode();
      if (OrderPercent != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(OrderPercent);
      if (OrderAmount != 0L) hash ^= OrderAmount.GetHashCode();
      if (OrderInterval != 0L) hash ^= OrderInterval.GetHashCode();
      if (RetryInterval != 0L) hash ^= RetryInterval.GetHashCode();
      if (StartTime != 0L) hash ^= StartTime.GetHashCode();
      if (EndTime != 0L) hash ^= EndTime.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Fields are written in ascending field number, each tag being (field &lt;&lt; 3) | wire type.
    /// For example, Mode uses 8 = (1&lt;&lt;3)|0 as a varint, OrderPercent uses 17 = (2&lt;&lt;3)|1
    /// as fixed 64-bit, and EndTime uses 56 = (7&lt;&lt;3)|0.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (Mode != global::Prironor.Business.Cmd.Services.Proto.OrderMode.Percent) {
        output.WriteRawTag(8);
        output.WriteEnum((int) Mode);
      }
      if (OrderPercent != 0D) {
        output.WriteRawTag(17);
        output.WriteDouble(OrderPercent);
      }
      if (OrderAmount != 0L) {
        output.WriteRawTag(24);
        // Written as a plain varint, not zigzag. A negative value therefore always takes ten
        // bytes, which CalculateSize reflects through ComputeInt64Size.
        output.WriteInt64(OrderAmount);
      }
      if (OrderInterval != 0L) {
        output.WriteRawTag(32);
        output.WriteInt64(OrderInterval);
      }
      if (RetryInterval != 0L) {
        output.WriteRawTag(40);
        output.WriteInt64(RetryInterval);
      }
      if (StartTime != 0L) {
        output.WriteRawTag(48);
        output.WriteInt64(StartTime);
      }
      if (EndTime != 0L) {
        output.WriteRawTag(56);
        output.WriteInt64(EndTime);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    /// <summary>
    /// Must count exactly the bytes WriteTo produces. Each present field adds one tag byte plus its
    /// value size. For example, OrderAmount = 300 adds 1 + 2 = 3, because 300 needs two varint
    /// bytes, and OrderPercent adds a fixed 1 + 8.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (Mode != global::Prironor.Business.Cmd.Services.Proto.OrderMode.Percent) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Mode);
      }
      if (OrderPercent != 0D) {
        size += 1 + 8;
      }
      if (OrderAmount != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(OrderAmount);
      }
      if (OrderInterval != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(OrderInterval);
      }
      if (RetryInterval != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(RetryInterval);
      }
      if (StartTime != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(StartTime);
      }
      if (EndTime != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(EndTime);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// Overwrites a field only when the other message holds a non-default value there. This means a
    /// zero or Percent in the other message can never reset a value already set here.
    /// </summary>
    public void MergeFrom(TwapOrderModelProto other) {
      if (other == null) {
        return;
      }
      if (other.Mode != global::Prironor.Business.Cmd.Services.Proto.OrderMode.Percent) {
        Mode = other.Mode;
      }
      if (other.OrderPercent != 0D) {
        OrderPercent = other.OrderPercent;
      }
      if (other.OrderAmount != 0L) {
        OrderAmount = other.OrderAmount;
      }
      if (other.OrderInterval != 0L) {
        OrderInterval = other.OrderInterval;
      }
      if (other.RetryInterval != 0L) {
        RetryInterval = other.RetryInterval;
      }
      if (other.StartTime != 0L) {
        StartTime = other.StartTime;
      }
      if (other.EndTime != 0L) {
        EndTime = other.EndTime;
      }
      // Unknown fields from both messages are combined rather than replaced.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // The loop ends when ReadTag returns 0 at the end of input. The switch only matches the
      // exact tag values WriteTo produces.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Keeps any tag that is not listed below, together with its value, so it can be
            // written back unchanged.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            // Assigns mode_ directly with a cast from the raw number. An enum number that
            // OrderMode does not name is therefore kept as that number instead of being rejected.
            mode_ = (global::Prironor.Business.Cmd.Services.Proto.OrderMode) input.ReadEnum();
            break;
          }
          case 17: {
            OrderPercent = input.ReadDouble();
            break;
          }
          case 24: {
            OrderAmount = input.ReadInt64();
            break;
          }
          case 32: {
            OrderInterval = input.ReadInt64();
            break;
          }
          case 40: {
            RetryInterval = input.ReadInt64();
            break;
          }
          case 48: {
            StartTime = input.ReadInt64();
            break;
          }
          case 56: {
            EndTime = input.ReadInt64();
            break;
          }
        }
      }
    }

    /// <summary>
    /// Creates a new empty message for each parse, which MergeFrom(CodedInputStream) then fills.
    /// </summary>
    static readonly pb::MessageParser<TwapOrderModelProto> _parser = new pb::MessageParser<TwapOrderModelProto>(() => new TwapOrderModelProto());
    public static pb::MessageParser<TwapOrderModelProto> Parser { get { return _parser; } }

    /// <summary>
    /// The file defines one message, so it sits at index 0. Reading this property runs the
    /// reflection holder's static constructor if it has not run yet.
    /// </summary>
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Prironor.Business.Cmd.Services.Proto.TwapOrderModelReflection.Descriptor.MessageTypes[0]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

  }
  #endregion

}

#endregion Designer generated code
