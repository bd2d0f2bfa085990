/*
 * Protobuf-generated enum listing the two trigger kinds for grid strategy orders.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Prironor.StrategyOrder.Official.Grid {

  #region Enums
  public enum TriggerType {
    /// <summary>
    /// Zero is the proto3 default, so an unset field reads as Order.
    /// </summary>
    [pbr::OriginalName("Order")] Order = 0,
    [pbr::OriginalName("Traded")] Traded = 1,
  }
  #endregion

}

#endregion Designer generated code
