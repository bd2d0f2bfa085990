// GridInfoProto: the grid levels a running grid, combo grid or loop command reports in MessageExtraParam
// (field 1, repeated GridStatus, as in GridInfoReflection's schema).
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
namespace Prironor.StrategyOrder.Official.Grid {

  public sealed class GridInfoProto : pb::IMessage<GridInfoProto> {
    private static readonly pb::MessageParser<GridInfoProto> _parser = new pb::MessageParser<GridInfoProto>(() => new GridInfoProto());
    public static pb::MessageParser<GridInfoProto> Parser { get { return _parser; } }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // Index 1 of GridInfoReflection's message list is taken as this type's descriptor, so
      // reordering messages in that schema would mismatch it.
      get { return GridInfoReflection.Descriptor.MessageTypes[1]; }
    }

    /// <summary>
    /// Tag 10 is field 1 with wire type 2, that is (1 &lt;&lt; 3) | 2 = 10, so each GridStatus is
    /// written as its own length-prefixed entry.
    /// </summary>
    private static readonly pb::FieldCodec<GridStatus> _repeated_grids_codec = pb::FieldCodec.ForMessage(10, GridStatus.Parser);
    private readonly pbc::RepeatedField<GridStatus> grids_ = new pbc::RepeatedField<GridStatus>();
    public pbc::RepeatedField<GridStatus> Grids { get { return grids_; } }

    public GridInfoProto Clone() { var c = new GridInfoProto(); c.MergeFrom(this); return c; }

    public bool Equals(GridInfoProto other) {
      // Compares the grid lists element by element; a null argument gives false.
      return other != null && grids_.Equals(other.grids_);
    }

    public void WriteTo(pb::CodedOutputStream output) {
      grids_.WriteTo(output, _repeated_grids_codec);
    }

    public int CalculateSize() {
      return grids_.CalculateSize(_repeated_grids_codec);
    }

    public void MergeFrom(GridInfoProto other) {
      if (other == null) return;
      // Appends rather than replaces: merging 3 grids into a message with 2 leaves 5, and Clone
      // depends on this by merging into an empty list.
      grids_.Add(other.grids_);
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop; fields with any other tag are
      // skipped and not kept.
      while ((tag = input.ReadTag()) != 0) {
        switch (tag) {
          case 10: grids_.AddEntriesFrom(input, _repeated_grids_codec); break;
          default: input.SkipLastField(); break;
        }
      }
    }
  }
}
