/*
 * Pairs two quote snapshots, UpCode and DownCode, as plain public fields with no behaviour. Either
 * may be null until it is assigned.
 */
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Api.TradeApi;
using Prironor.DataModel;
using Prironor.Api.HQAPI;
using Prironor.DataModel.Hq.Request;
using Prironor.Common;
using System.Collections.Concurrent;
using Prironor.Api.Ufx;
using Prironor.Persistence;
using Prironor.Business.Calc;

namespace Prironor.Business.Core.Services
{
    public class OptionCode
    {
        public RspQryHQSnapshot UpCode;
        public RspQryHQSnapshot DownCode;
    }
}
