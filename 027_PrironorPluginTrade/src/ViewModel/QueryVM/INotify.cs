/*
 * Contracts for taking business records, as a full reset or one at a time, and for keyed filters
 * deciding whether an object is shown.
 */
using System.Collections.Generic;

namespace Prironor.Plugin.Trade.ViewModel.QueryVM
{
    interface IBusinessProcessor
    {
        void ResetBusinessDatas(List<DataModel.Rsponse.RspQryBusiness> businesses);

        void AddBusiness(DataModel.Rsponse.RspQryBusiness business);
    }

    interface IFilterCondition<T>
    {
        string Key { get; }

        bool IsShow(T obj);
    }
}
