/*
 * Holds a list of market snapshots: the constructor loads it straight away from the shared public
 * data service, and AllCode stores it through the base class's GetValue and SetValue.
 */
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Hq.Rsponse;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace MarketOverview
{
   internal class MarketCodeViewModel : ViewModelBase
    {
       [MethodImpl(MethodImplOptions.NoInlining)]
        public MarketCodeViewModel()
        {
           // Starts with an empty collection, which LoadAllCode replaces on the next line.
           AllCode = new ObservableCollection<RspQryHQSnapshot>();
           LoadAllCode();
        }
       /// <summary>
       /// 获取市场的信息列表
       /// </summary>
       [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadAllCode()
        {
            // Assigns the service's collection as a new instance through the setter rather than
            // filling the existing one.
            AllCode = PublicDataService.GetInstance().GetAllMarketCode();
        }

       public ObservableCollection<RspQryHQSnapshot> AllCode
       {
           [MethodImpl(MethodImplOptions.NoInlining)]
           get { return GetValue(() => AllCode); }
           [MethodImpl(MethodImplOptions.NoInlining)]
           set { SetValue(() => AllCode, value); }
       }

    }
}
