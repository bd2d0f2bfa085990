/*
 * Declares numbered kinds of stored objects and of SQL operations, plus the ISqlCallback methods a
 * storage layer can call.
 */
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;

namespace Prironor.DataModel.Interface
{
    public enum ObjType
    {
        定标 = 0,
        组合指令,
        组合,
        自选,
        组合模板,
        组合调仓,
        交易指令,
        /// <summary>
        /// Numbering jumps here: 7 and 8 have no name, the members from here take 9 to 14, and 15
        /// is skipped before 条件单 at 16.
        /// </summary>
        数据清算 = 9,
        证券合约,
        期货合约,
        产品信息,
        账户产品,
        资金账户,
        条件单 = 16,
        自由组合,
        TradeCmd,
        TradeCmdLastSequence,
        TradeCmdEntrust,
        TradeCmdLegEntrust,
        UserCombProductSort,
        UserCombCodeSort,
        TradeCmdPosition,
        TradeCmdPositionDetail,
        OperateInfo
    }
    public enum SqlType
    {
        增加 = 0,
        删除,
        修改,
        查找,
        清空,
        清算,
        // Names other callers use; a name that means an existing value shares it.
        ADD = 6,
        DELETE = 7,
        RESET = 8,
        SELECT = 9,
        UPDATE = 10,
    }

    public interface ISqlCallback
    {
        void Load(int requestid, int comboid, int changeflag);
        void AddSelfHQ(string code, string exchange, bool bLocal);
        void SetMarket(string Mic, RspQryHQSnapshot e, int index = -1);
        double GetStepPrice(string code, string exchangetype);
        bool SetCusCodeInfo(CustomArbitrage cus, bool Replace = false, bool IsFromDB = false);
    }
}
