/*
 * Declares two callback delegates: one narrows the full business list to those to display, and one
 * supplies a status name string.
 */
using System.Collections.Generic;
using Prironor.DataModel.Rsponse;

namespace Prironor.Plugin.TradeCmd.Model
{
    /// <summary>
    /// 业务回调
    /// </summary>
    /// <param name="businesses">全部业务列表</param>
    /// <returns>待展示的业务类型列表</returns>
    public delegate List<RspQryBusiness> OnGetBusinesses(List<RspQryBusiness> businesses);

    public delegate string OnGetStatusName();
}
