/*
 * Defines two protobuf message classes. User holds five strings, a double and an int.
 * GroupEntrustProto holds eleven scalar fields plus a repeated list of User messages. Each class
 * serializes through WriteTo and CalculateSize, which skip the same fields when they hold their
 * default value (empty string or zero), so the size matches the bytes written. Each parses through
 * MergeFrom(CodedInputStream), which dispatches on wire tags and keeps any tag it does not
 * recognise in an UnknownFieldSet. GroupEntrustProto reads and writes its User entries through one
 * shared static codec built on User.Parser, and both descriptors are looked up by position (0 and
 * 1) in GroupReflection.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Google.Protobuf.Group {
  #region Messages
  /// <summary>
  /// Message with seven fields numbered 1 to 7. Every field has a single value, and a default value
  /// means the field is absent on the wire.
  /// </summary>
  public sealed class User : pb::IMessage<User> {
    /// <summary>
    /// The parser builds an empty User through this factory and then fills it from input, so the
    /// parameterless constructor must stay cheap and side-effect free.
    /// </summary>
    private static readonly pb::MessageParser<User> _parser = new pb::MessageParser<User>(() => new User());
    /// <summary>
    /// Stays null until a parse or merge meets a tag this class does not handle; the null checks in
    /// Equals, GetHashCode, WriteTo and CalculateSize rely on that.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    public static pb::MessageParser<User> Parser { get { return _parser; } }
    public static pbr::MessageDescriptor Descriptor {
      // Position 0 in the reflection descriptor's message list; GroupEntrustProto uses position 1.
      get { return global::Google.Protobuf.Group.GroupReflection.Descriptor.MessageTypes[0]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get {
        return Descriptor;
      }
    }

    public User() {
    }

    /// <summary>
    /// Strings are immutable and the other fields are value types, so copying the references is
    /// enough; only the unknown-field set is cloned so the copy does not share it.
    /// </summary>
    public User(User other) : this() {
      mTSystemID_ = other.mTSystemID_;
      mTBrokerID_ = other.mTBrokerID_;
      operatorNo_ = other.operatorNo_;
      password_ = other.password_;
      fundAccount_ = other.fundAccount_;
      multiply_ = other.multiply_;
      level_ = other.level_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    public User Clone() {
      return new User(this);
    }

    public const int MTSystemIDFieldNumber = 1;
    private string mTSystemID_ = "";
    public string MTSystemID {
      get { return mTSystemID_; }
      set {
        // Rejects null, so every string field is either empty or set, and the many .Length checks
        // below never meet a null.
        mTSystemID_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int MTBrokerIDFieldNumber = 2;
    private string mTBrokerID_ = "";
    public string MTBrokerID {
      get { return mTBrokerID_; }
      set {
        mTBrokerID_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int OperatorNoFieldNumber = 3;
    private string operatorNo_ = "";
    public string OperatorNo {
      get { return operatorNo_; }
      set {
        operatorNo_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int PasswordFieldNumber = 4;
    private string password_ = "";
    public string Password {
      get { return password_; }
      set {
        password_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int FundAccountFieldNumber = 5;
    private string fundAccount_ = "";
    public string FundAccount {
      get { return fundAccount_; }
      set {
        fundAccount_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int MultiplyFieldNumber = 6;
    private double multiply_;
    public double Multiply {
      get { return multiply_; }
      set {
        multiply_ = value;
      }
    }

    public const int LevelFieldNumber = 7;
    private int level_;
    public int Level {
      get { return level_; }
      set {
        level_ = value;
      }
    }

    public override bool Equals(object other) {
      return Equals(other as User);
    }

    public bool Equals(User other) {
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
      // Compares the raw bits of the double, so two NaNs with the same bits count as equal, while
      // 0.0 and -0.0 count as different.
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(Multiply, other.Multiply)) return false;
      if (Level != other.Level) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    public override int GetHashCode() {
      int hash = 1;
      // Fields at their default are left out of the hash, matching how WriteTo treats them as
      // absent; XOR makes the result independent of field order.
      if (MTSystemID.Length != 0) hash ^= MTSystemID.GetHashCode();
      if (MTBrokerID.Length != 0) hash ^= MTBrokerID.GetHashCode();
      if (OperatorNo.Length != 0) hash ^= OperatorNo.GetHashCode();
      if (Password.Length != 0) hash ^= Password.GetHashCode();
      if (FundAccount.Length != 0) hash ^= FundAccount.GetHashCode();
      // Uses the bitwise comparer's hash so that it agrees with the bitwise comparison in Equals.
      if (Multiply != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(Multiply);
      if (Level != 0) hash ^= Level.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes fields in ascending field-number order, each as a tag followed by its value, and
    /// appends any unknown fields last so they survive a parse-and-write round trip.
    /// </summary>
    public void WriteTo(pb::CodedOutputStream output) {
      if (MTSystemID.Length != 0) {
        // Protobuf tag = (field number << 3) | wire type; 10 = (1 << 3) | 2, that is, field 1 as a
        // length-delimited string.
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
      // -0.0 compares equal to 0D, so it is treated as default and not written, just like 0.0.
      if (Multiply != 0D) {
        // 49 = (6 << 3) | 1: field 6 as a fixed 64-bit value.
        output.WriteRawTag(49);
        output.WriteDouble(Multiply);
      }
      if (Level != 0) {
        // 56 = (7 << 3) | 0: field 7 as a varint; a negative Level takes the full 10-byte varint
        // form.
        output.WriteRawTag(56);
        output.WriteInt32(Level);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    /// <summary>
    /// Must mirror WriteTo exactly: the same skip conditions and the same byte counts. Each tag
    /// costs 1 byte because every tag value here is below 128.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (MTSystemID.Length != 0) {
        // ComputeStringSize counts the length prefix plus the UTF-8 bytes, so "abc" gives 1 + 3 =
        // 4, and with the tag the total is 5.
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
      if (Multiply != 0D) {
        // A double on the wire is always the 1-byte tag plus 8 fixed bytes, whatever its value.
        size += 1 + 8;
      }
      if (Level != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Level);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// Overwrites a field only when the other message holds a non-default value. This means a merge
    /// can never reset a field back to empty or zero. A null argument leaves this message
    /// unchanged.
    /// </summary>
    public void MergeFrom(User other) {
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
      if (other.Multiply != 0D) {
        Multiply = other.Multiply;
      }
      if (other.Level != 0) {
        Level = other.Level;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Reads tags until ReadTag returns 0 at the end of the input or the current length limit. A
    /// repeated tag overwrites the earlier value, so for scalars the last occurrence wins.
    /// </summary>
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not listed, including a known field number sent with a different wire type,
            // is stored in _unknownFields instead of being dropped.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // Goes through the property, so the not-null check also applies to parsed values.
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
          case 49: {
            Multiply = input.ReadDouble();
            break;
          }
          case 56: {
            Level = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Message with eleven scalar fields (1 to 11) and a repeated field 12 holding User messages. Its
  /// serialization rules match User's: defaults are skipped and unknown tags are kept.
  /// </summary>
  public sealed class GroupEntrustProto : pb::IMessage<GroupEntrustProto> {
    private static readonly pb::MessageParser<GroupEntrustProto> _parser = new pb::MessageParser<GroupEntrustProto>(() => new GroupEntrustProto());
    private pb::UnknownFieldSet _unknownFields;
    public static pb::MessageParser<GroupEntrustProto> Parser { get { return _parser; } }
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Google.Protobuf.Group.GroupReflection.Descriptor.MessageTypes[1]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get {
        return Descriptor;
      }
    }

    public GroupEntrustProto() {
    }

    public GroupEntrustProto(GroupEntrustProto other) : this() {
      exchange_ = other.exchange_;
      code_ = other.code_;
      direction_ = other.direction_;
      offset_ = other.offset_;
      hedge_ = other.hedge_;
      weavetype_ = other.weavetype_;
      volume_ = other.volume_;
      price_ = other.price_;
      groupname_ = other.groupname_;
      mode_ = other.mode_;
      totalweight_ = other.totalweight_;
      // The copy gets its own list, so adding to or removing from one message's Users leaves the
      // other's list unchanged.
      users_ = other.users_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    public GroupEntrustProto Clone() {
      return new GroupEntrustProto(this);
    }

    public const int ExchangeFieldNumber = 1;
    private string exchange_ = "";
    public string Exchange {
      get { return exchange_; }
      set {
        exchange_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int CodeFieldNumber = 2;
    private string code_ = "";
    public string Code {
      get { return code_; }
      set {
        code_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int DirectionFieldNumber = 3;
    private string direction_ = "";
    public string Direction {
      get { return direction_; }
      set {
        direction_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int OffsetFieldNumber = 4;
    private string offset_ = "";
    public string Offset {
      get { return offset_; }
      set {
        offset_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int HedgeFieldNumber = 5;
    private string hedge_ = "";
    public string Hedge {
      get { return hedge_; }
      set {
        hedge_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int WeavetypeFieldNumber = 6;
    private string weavetype_ = "";
    public string Weavetype {
      get { return weavetype_; }
      set {
        weavetype_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int VolumeFieldNumber = 7;
    private int volume_;
    public int Volume {
      get { return volume_; }
      set {
        volume_ = value;
      }
    }

    public const int PriceFieldNumber = 8;
    private double price_;
    public double Price {
      get { return price_; }
      set {
        price_ = value;
      }
    }

    public const int GroupnameFieldNumber = 9;
    private string groupname_ = "";
    public string Groupname {
      get { return groupname_; }
      set {
        groupname_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int ModeFieldNumber = 10;
    /// <summary>
    /// The enum default is its zero value, which is also the value that WriteTo and CalculateSize
    /// treat as absent.
    /// </summary>
    private global::Google.Protobuf.Group.ModeType mode_ = 0;
    public global::Google.Protobuf.Group.ModeType Mode {
      get { return mode_; }
      set {
        mode_ = value;
      }
    }

    public const int TotalweightFieldNumber = 11;
    private double totalweight_;
    public double Totalweight {
      get { return totalweight_; }
      set {
        totalweight_ = value;
      }
    }

    public const int UsersFieldNumber = 12;
    /// <summary>
    /// 98 = (12 &lt;&lt; 3) | 2: each User entry is written as field 12, length-delimited, and the
    /// same codec is used for writing, sizing and parsing.
    /// </summary>
    private static readonly pb::FieldCodec<global::Google.Protobuf.Group.User> _repeated_users_codec
        = pb::FieldCodec.ForMessage(98, global::Google.Protobuf.Group.User.Parser);
    /// <summary>
    /// Readonly with a getter only: callers change the contents of the list but never replace it,
    /// which Clone and MergeFrom depend on.
    /// </summary>
    private readonly pbc::RepeatedField<global::Google.Protobuf.Group.User> users_ = new pbc::RepeatedField<global::Google.Protobuf.Group.User>();
    public pbc::RepeatedField<global::Google.Protobuf.Group.User> Users {
      get { return users_; }
    }

    public override bool Equals(object other) {
      return Equals(other as GroupEntrustProto);
    }

    public bool Equals(GroupEntrustProto other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Exchange != other.Exchange) return false;
      if (Code != other.Code) return false;
      if (Direction != other.Direction) return false;
      if (Offset != other.Offset) return false;
      if (Hedge != other.Hedge) return false;
      if (Weavetype != other.Weavetype) return false;
      if (Volume != other.Volume) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(Price, other.Price)) return false;
      if (Groupname != other.Groupname) return false;
      if (Mode != other.Mode) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(Totalweight, other.Totalweight)) return false;
      // The list comparison checks counts and then each pair of elements in order, using
      // User.Equals.
      if(!users_.Equals(other.users_)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    public override int GetHashCode() {
      int hash = 1;
      if (Exchange.Length != 0) hash ^= Exchange.GetHashCode();
      if (Code.Length != 0) hash ^= Code.GetHashCode();
      if (Direction.Length != 0) hash ^= Direction.GetHashCode();
      if (Offset.Length != 0) hash ^= Offset.GetHashCode();
      if (Hedge.Length != 0) hash ^= Hedge.GetHashCode();
      if (Weavetype.Length != 0) hash ^= Weavetype.GetHashCode();
      if (Volume != 0) hash ^= Volume.GetHashCode();
      if (Price != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(Price);
      if (Groupname.Length != 0) hash ^= Groupname.GetHashCode();
      if (Mode != 0) hash ^= Mode.GetHashCode();
      if (Totalweight != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(Totalweight);
      // The list is hashed unconditionally; an empty list still contributes its own hash.
      hash ^= users_.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (Exchange.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Exchange);
      }
      if (Code.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(Code);
      }
      if (Direction.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(Direction);
      }
      if (Offset.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(Offset);
      }
      if (Hedge.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(Hedge);
      }
      if (Weavetype.Length != 0) {
        // 50 = (6 << 3) | 2. Here field 6 is a string, unlike User, where tag 49 carries field 6
        // as a double.
        output.WriteRawTag(50);
        output.WriteString(Weavetype);
      }
      if (Volume != 0) {
        output.WriteRawTag(56);
        output.WriteInt32(Volume);
      }
      if (Price != 0D) {
        // 65 = (8 << 3) | 1: Price as a fixed 64-bit double.
        output.WriteRawTag(65);
        output.WriteDouble(Price);
      }
      if (Groupname.Length != 0) {
        output.WriteRawTag(74);
        output.WriteString(Groupname);
      }
      if (Mode != 0) {
        // 80 = (10 << 3) | 0: the enum is written as its int value in varint form.
        output.WriteRawTag(80);
        output.WriteEnum((int) Mode);
      }
      if (Totalweight != 0D) {
        // 89 = (11 << 3) | 1: Totalweight as a fixed 64-bit double.
        output.WriteRawTag(89);
        output.WriteDouble(Totalweight);
      }
      // Writes one tag-98 record per User, each with a length prefix and then that User's own
      // bytes. An empty list writes nothing.
      users_.WriteTo(output, _repeated_users_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (Exchange.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Exchange);
      }
      if (Code.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Code);
      }
      if (Direction.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Direction);
      }
      if (Offset.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Offset);
      }
      if (Hedge.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Hedge);
      }
      if (Weavetype.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Weavetype);
      }
      if (Volume != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Volume);
      }
      if (Price != 0D) {
        size += 1 + 8;
      }
      if (Groupname.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Groupname);
      }
      if (Mode != 0) {
        // Enum size follows the int32 varint rule, so a negative enum value costs 10 bytes.
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Mode);
      }
      if (Totalweight != 0D) {
        size += 1 + 8;
      }
      // Adds, for each entry, the tag byte, the length prefix and the User's CalculateSize.
      size += users_.CalculateSize(_repeated_users_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    public void MergeFrom(GroupEntrustProto other) {
      if (other == null) {
        return;
      }
      if (other.Exchange.Length != 0) {
        Exchange = other.Exchange;
      }
      if (other.Code.Length != 0) {
        Code = other.Code;
      }
      if (other.Direction.Length != 0) {
        Direction = other.Direction;
      }
      if (other.Offset.Length != 0) {
        Offset = other.Offset;
      }
      if (other.Hedge.Length != 0) {
        Hedge = other.Hedge;
      }
      if (other.Weavetype.Length != 0) {
        Weavetype = other.Weavetype;
      }
      if (other.Volume != 0) {
        Volume = other.Volume;
      }
      if (other.Price != 0D) {
        Price = other.Price;
      }
      if (other.Groupname.Length != 0) {
        Groupname = other.Groupname;
      }
      if (other.Mode != 0) {
        Mode = other.Mode;
      }
      if (other.Totalweight != 0D) {
        Totalweight = other.Totalweight;
      }
      // Appends the other message's Users after the existing ones instead of replacing them; with
      // lists of 2 and 3 entries the result has 5.
      users_.Add(other.users_);
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            Exchange = input.ReadString();
            break;
          }
          case 18: {
            Code = input.ReadString();
            break;
          }
          case 26: {
            Direction = input.ReadString();
            break;
          }
          case 34: {
            Offset = input.ReadString();
            break;
          }
          case 42: {
            Hedge = input.ReadString();
            break;
          }
          case 50: {
            Weavetype = input.ReadString();
            break;
          }
          case 56: {
            Volume = input.ReadInt32();
            break;
          }
          case 65: {
            Price = input.ReadDouble();
            break;
          }
          case 74: {
            Groupname = input.ReadString();
            break;
          }
          case 80: {
            // Writes the backing field directly with a plain cast, so a numeric value that the
            // enum does not name is still stored and will be written back out.
            mode_ = (global::Google.Protobuf.Group.ModeType) input.ReadEnum();
            break;
          }
          case 89: {
            Totalweight = input.ReadDouble();
            break;
          }
          case 98: {
            // Each occurrence of tag 98 parses one User and appends it, so the entries keep the
            // order in which they appear on the wire.
            users_.AddEntriesFrom(input, _repeated_users_codec);
            break;
          }
        }
      }
    }

  }

  #endregion
}

#endregion Designer generated code
