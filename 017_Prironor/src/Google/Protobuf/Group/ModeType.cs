using System.Diagnostics.Contracts;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;

namespace Google.Protobuf.Group {
    #region Enums
    /// <summary>
    ///模式类型
    /// </summary>
    public enum ModeType {
      /// <summary>
      /// Values are the wire numbers; Ratio is the default at zero.
      /// </summary>
      [OriginalName("RATIO")] Ratio = 0,
      [OriginalName("WEIGHT")] Weight = 1,
      // Names other callers use; a name that means an existing value shares it.
      Mode01 = Ratio,
      Mode02 = Weight,
    }
    #endregion

}
