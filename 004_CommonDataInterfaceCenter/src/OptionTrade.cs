/*
 * Declares the handler type that CommonSecOptionMarketFilter.EventName uses to deliver each
 * CommonSecMarketInfo.
 */
using CommonDataInterfaceCenter.Interface;
using Prironor.Business.Core;
using Prironor.DataModel.Common;
using System.Windows;
using HSUCF.WPF.Core;
using CommonDataInterfaceCenter.Model;


namespace CommonDataInterfaceCenter
{
    public delegate void CommonSecMarketInfoReceivedHander(CommonSecMarketInfo secMarketInfo);
}
