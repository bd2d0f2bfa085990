/*
 * Selects where a trade command is handled: Local, whose value is the character code '1', or
 * Server, whose value is '2'. Every other member is an alias of one of these two, so the enum
 * holds only two distinct values.
 */
using Prironor.Persistence;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Group;
using Prironor.Business.Core;
using Prironor.Business.Cmd.Services.Comm;
using Prironor.Business.Cmd.Services.Interface;
using Prironor.Business.Cmd.Services.Proto;
using Prironor.DataModel;
using Prironor.DataModel.Common;
using Prironor.DataModel.TradeCmd;
using Prironor.Api.Ufx;
using CMDBridge;

namespace Prironor.Business.Cmd.Services
{
    public enum TradeCmdFrameType
    {
        /// <summary>
        /// The values are char codes, so casting Local to char gives '1' and casting it to int
        /// gives 49.
        /// </summary>
        Local = '1',
        //本地模式
        Server = '2',
        //服务端模式
        // Names other callers use; a name that means an existing value shares it.
        local = Local,
        /// <summary>
        /// Because aliases share values, ToString on a value may return any of its names, and a
        /// switch cannot list two aliases of one value as separate cases.
        /// </summary>
        server = Server,
        mqfCmdLocal = Local,
        mqfCmdServer = Server,
        Online = Server,
        ServerOrder = Server,
        ServerTradeConditionOrder = Server,
        PBOX_CMD_MARSHALL_REQ = Server,
        SVR_N_CONDITION = Server,
        AlgoOrderReq = Server,
        USER_BATCH_ORDER_SERVER = Server,
        ACTION_CHANGE_CMD_SERVER = Server,
        ServerRequestModify = Server,
        /// <summary>
        /// From here on, every name maps to the local mode.
        /// </summary>
        NormalOrder = Local,
        TradeConditionOrder = Local,
        PBOX_CMD_TRADE_NOTIFY_REQ = Local,
        N_CONDITION = Local,
        AlgoLocalOrderReq = Local,
        USER_BATCH_ORDER_REQ = Local,
        ACTION_CHANGE_CMD = Local,
        ClientRequestGroupModify = Local,
        // Client-side algorithm orders and their actions run on the local engine.
        GenerateSnipeOrder = Local,
        TwapOrder = Local,
        MTOAlgoOrderEntrust = Local,
        SEND_ALGORITHM_ORDER = Local,
        TC_OPTION_STOP_LOSS = Local,
        TRADE_CMD_FRAME_SAVEONLY_TACTICS = Local,
        ModifyCmdOrder = Local,
        WithdrawtByCmd = Local,
    }
}
