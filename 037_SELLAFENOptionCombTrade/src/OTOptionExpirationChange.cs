using System.Collections.Generic;

namespace SELLAFEN.OptionCombTrade
{
    /// <summary>
    /// 改变选中期权到期日的时候触发的事件
    /// </summary>
    public delegate void OnOptionExpirationChangeEventHandler(object sender, List<OptionExpiration> selOptionExpirations);

}
