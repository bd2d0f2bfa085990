/*
 * Signature reporting an added and a removed ConditionInfo plus a refresh flag.
 */
using Prironor.DataModel.Common;

namespace Prironor.Plugin.Trade.ViewModel
{
    public delegate void ConditionInfosChanged(ConditionInfo add, ConditionInfo del,bool NeedReferesh);

}
