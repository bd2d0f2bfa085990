using CommonDataInterfaceCenter.Interface;
using Prironor.Business.Core;
using Prironor.Common.BusiCommon;
using Prironor.Common.BusiCommon.Message;
using Prironor.DataModel.Attr;
using Prironor.DataModel.Cache;
using Prironor.DataModel.Common;
using Prironor.DataModel.Option;
using Prironor.DataModel.ParmItem;
using Prironor.DataModel.RecordItem.Event;
using System.Windows;
using HSUCF.WPF.Core;
using Prironor.DataModel.MarketInfo;
using CommonDataInterfaceCenter.Model;
using Prironor.DataModel.RecordItem;
using Prironor.DataModel.EnvironmentItem;
using Prironor.DataModel.ParmItem.TradePanel;
using Prironor.Common.BusiCommon.Item;
using Prironor.DataModel.RecordItem.Status;
using Prironor.DataModel.RecordItem.Operation;


namespace CommonDataInterfaceCenter
{
    /// <summary>
    /// Callback for one stock quote, used by CommonSecOptionMarketFilter.
    /// </summary>
    public delegate void CommonSecMarketInfoReceivedHander(CommonSecMarketInfo secMarketInfo);
}
