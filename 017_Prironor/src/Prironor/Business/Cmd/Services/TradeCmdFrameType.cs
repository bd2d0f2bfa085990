using Mt.Log;
using Prironor.Persistence;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Group;
using Prironor.Business.Calc.Engine;
using Prironor.Business.Core;
using Prironor.Business.Core.Utils;
using Prironor.Business.Cmd.Services.Comm;
using Prironor.Business.Cmd.Services.Interface;
using Prironor.Business.Cmd.Services.Proto;
using Prironor.DataModel;
using Prironor.DataModel.Common;
using Prironor.DataModel.Order;
using Prironor.DataModel.Trade;
using Prironor.DataModel.TradeCmd;
using Prironor.Api.Ufx;
using CLRStrategyFrame;

namespace Prironor.Business.Cmd.Services
{
    public enum TradeCmdFrameType
    {
        /// <summary>
        /// Values are the character codes '1' and '2', not 1 and 2, so casting to int gives their
        /// character values.
        /// </summary>
        Local = '1',
        //本地模式
        Server = '2',
        //服务端模式
    }
}
