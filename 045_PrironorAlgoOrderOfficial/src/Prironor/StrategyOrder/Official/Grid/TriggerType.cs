using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace Prironor.StrategyOrder.Official.Grid{
  /// <summary>
  /// 触发类型
  /// </summary>
  public enum TriggerType {
    /// <summary>
    /// Zero is the default enum value, so an unset or missing field reads back as Order.
    /// </summary>
    [pbr::OriginalName("Order")] Order = 0,
    /// <summary>
    /// These numbers travel in serialized messages; renumbering breaks existing data.
    /// </summary>
    [pbr::OriginalName("Traded")] Traded = 1,
    /// <summary>Loop order triggered at the market price (045 LoopOrder).</summary>
    TriggerByDeal = 2,
    /// <summary>Loop order triggered at the trade price (045 LoopOrder).</summary>
    TriggerByTrade = 3,
    /// <summary>Limit-price trigger id of a standard grid command (045 StandardGrid).</summary>
    LimitPrice = 4,
  }

}
