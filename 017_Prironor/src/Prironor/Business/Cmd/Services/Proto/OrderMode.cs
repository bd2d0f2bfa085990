/*
 * Defines how an order quantity is given: as a percentage (0) or as a volume (1); Count is another
 * name for Volume.
 */
using System.Diagnostics.Contracts;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using Google.Protobuf.Group;

namespace Prironor.Business.Cmd.Services.Proto {
  #region Enums
 
  /// <summary>
  /// 订单模式
  /// </summary>
  public enum OrderMode {
    [OriginalName("Percent")] Percent = 0, //按比例
    [OriginalName("Volume")] Volume = 1, //按量
    Count = Volume,
  }

  #endregion

}
