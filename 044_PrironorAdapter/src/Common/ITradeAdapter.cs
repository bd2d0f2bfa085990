/*
 * Declares a trading contract where each call acts for a given user: placing and withdrawing
 * orders, querying orders, business records and holds, and raising events as business and order
 * records arrive.
 */
using System;
using System.Collections.Generic;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;

namespace Prironor.Adapter.Common
{
    public interface ITradeAdapter
    {

        int Entrust(ReqEntrustField req, UserBase user);
        int Withdraw(ReqWithdrawField req, UserBase user);
        
        List<RspQryOrder> GetOrders(UserBase user);
        List<RspQryBusiness> GetBusinesses(UserBase user);
        List<RspQryHold> GetHolds(UserBase user);
    
    
    
        event Action<RspQryBusiness> BusinessReceieved;
        event Action<RspQryOrder> OrderReceieved;
    }
}
