/*
 * Converts trade-command data between the managed data-model types and the CMDBridge structures.
 * One method builds a bridge request parameter from a TradeCmdParam; the others build
 * CmdEntrustInfo, CmdFillInfo and TradeCmd objects from bridge records. Each method creates a new
 * target object and copies fields one at a time, casting single-character codes between sbyte and
 * char. Extra parameter bytes are pinned when sent outward. When received, they are copied into
 * managed arrays through CCmdTools.CopyData, but only if the length is positive and the pointer is
 * non-null.
 */
using Prironor.DataModel.Common;
using System;
using Prironor.DataModel.TradeCmd;
using CMDBridge;

namespace Prironor.Business.Cmd.Services.Comm
{
    class CMDDataConvertOver
    {
        /// <summary>
        /// Fills a bridge request object from the managed parameters, field by field; the unsafe
        /// context is needed only to pin the extra parameter bytes.
        /// </summary>
        public static unsafe CSHSTradeCmdParam TradeCmdParamToCSHSTradeCmdParam(TradeCmdParam tradeCmd)
        {
            CSHSTradeCmdParam ret = new CSHSTradeCmdParam();

            ret.TraderId = tradeCmd.TraderId;
            ret.ProdAccount = tradeCmd.ProdAccount;
            ret.CombiNo = tradeCmd.CombiNo;
            ret.ExchangeType = tradeCmd.ExchangeType;
            ret.EntrustCode = tradeCmd.EntrustCode;
            // Only the low eight bits of the char are kept, so ASCII side codes such as 'B' (66)
            // pass through unchanged.
            ret.EntrustBs = (sbyte)tradeCmd.EntrustBs;
            ret.EntrustAmount = tradeCmd.EntrustAmount;
            ret.EntrustPrice = tradeCmd.EntrustPrice;
            ret.StrategyKey = tradeCmd.StrategyKey;
            // The length must be positive and the array non-null; otherwise the bridge object gets
            // length 0 and a null pointer, so a filled array with ExtraParamLen 0 sends nothing.
            if(tradeCmd.ExtraParamLen > 0 && tradeCmd.ExtraParam != null)
            {
                // The array is pinned only inside this block, so the pointer is valid only while
                // SetExtraParam runs; the length passed is ExtraParamLen, not the array's own
                // length.
                fixed(byte *chStr = tradeCmd.ExtraParam)
                {
                    ret.SetExtraParam(tradeCmd.ExtraParamLen, chStr);
                }
            }
            else
            {
                ret.SetExtraParam(0, null);
            }

            return ret;
        }

        /// <summary>
        /// Maps a bridge order record onto CmdEntrustInfo; ConfirmNo feeds ConfirmId and
        /// ExchangeType feeds ExchType.
        /// </summary>
        public static CmdEntrustInfo CSHSEntrustToCmdEntrustInfo(CSSTCmdOrderField csEntrust)
        {
            CmdEntrustInfo entrust = new CmdEntrustInfo();

            entrust.CmdId = csEntrust.CmdId;
            entrust.ChildCmdId = csEntrust.ChildCmdId;
            entrust.EntrustNo = csEntrust.EntrustNo;
            entrust.SessionNo = csEntrust.SessionNo;
            entrust.EntrustReference = csEntrust.EntrustReference;
            entrust.ConfirmId = csEntrust.ConfirmNo;
            entrust.FundAccount = csEntrust.FundAccount;
            entrust.ExchType = csEntrust.ExchangeType;
            entrust.Code = csEntrust.Code;
            entrust.EntrustBs = (char)csEntrust.EntrustBs;
            entrust.EntrustPrice = csEntrust.EntrustPrice;
            entrust.EntrustAmount = csEntrust.EntrustAmount;
            entrust.BusinessAmount = csEntrust.BusinessAmount;
            entrust.WithdrawAmount = csEntrust.WithdrawAmount;
            entrust.EntrustStatus = (char)csEntrust.EntrustStatus;
            entrust.EntrustTime = csEntrust.EntrustTime;
            entrust.PositionStr = csEntrust.PositionStr;

            return entrust;
        }


        /// <summary>
        /// Copies only six fill fields; any other CmdFillInfo members keep their defaults.
        /// </summary>
        public static CmdFillInfo CSHSFillToCmdFillInfo(CSHSFill csEntrust)
        {
            CmdFillInfo fill = new CmdFillInfo();
            fill.FundAccount = csEntrust.FundAccount;
            fill.Code = csEntrust.Code;
            fill.EntrustBs = (char)csEntrust.EntrustBs ;
            fill.BusinessPrice = csEntrust.BusinessPrice;
            fill.BusinessAmount = csEntrust.BusinessAmount;
            fill.BusinessTime = csEntrust.BusinessTime;
            return fill;
        }

        /// <summary>
        /// Builds a full TradeCmd from a bridge command record and renames fields on the way, for
        /// example ExchangeID to ExchangeType, InstrumentID to EntrustCode, Direction to EntrustBs,
        /// OffsetFlag to EntrustKp, OrderVolume to EntrustAmount and TradingDay to InitDate.
        /// </summary>
        public static unsafe TradeCmd CSHSTradeCmdToTradeCmd(CSSTCmdField csCmd)
        {
            TradeCmd ret = new TradeCmd();

            ret.CmdId = csCmd.CmdID;
            ret.TraderId = csCmd.TraderId;
            ret.ProdAccount = csCmd.ProdAccount;
            ret.CombiNo = csCmd.CombiNo;
            ret.ExchangeType = csCmd.ExchangeID;
            ret.EntrustCode = csCmd.InstrumentID;
            ret.EntrustBs = (char)csCmd.Direction;
            ret.EntrustKp = (char)csCmd.OffsetFlag;
            ret.HedgeType = (char)csCmd.HedgeType;
            ret.EntrustAmount = csCmd.OrderVolume;
            ret.EntrustPrice = csCmd.OrderPrice;
            ret.RunStatus = (char)csCmd.CmdRunStatus;
            ret.StrategyStatus = (char)csCmd.StrategyStatus;
            ret.Message = csCmd.CmdMessage;
            ret.InitDate = csCmd.TradingDay;
            ret.OrderDate = csCmd.OrderDate;
            ret.OrderTime = csCmd.OrderTime;
            ret.TradeAmount = csCmd.TradeAmount;
            ret.TradePrice = csCmd.TradePrice;
            ret.CancelAmount = csCmd.CancelAmount;
            ret.Remark = csCmd.Remarks;
            ret.UpdateTime = csCmd.UpdateTime;
            ret.ExecuteID = csCmd.ExecuteID;
            // The length is copied as reported, whether or not the copy below runs; with length 5
            // and a null pointer, ExtraParamLen is 5 and ExtraParam is left unset.
            ret.ExtraParamLen = csCmd.ExtraParamLen;
            ret.StrategyKey = csCmd.StrategyKey;
            ret.StrategyInfo = csCmd.StrategyInfo;
            // Bytes are copied only when the length is positive and the pointer is non-zero, so
            // the TradeCmd holds its own array.
            if (csCmd.ExtraParamLen > 0 && (IntPtr)csCmd.ExtraParam != IntPtr.Zero)
            {
                ret.ExtraParam = CCmdTools.CopyData(csCmd.ExtraParam, csCmd.ExtraParamLen);
            }

            ret.TriggerID = csCmd.TriggerID;
            ret.TriggerExtraParamLen = csCmd.TriggerExtraParamLen;
            // Trigger parameters follow the same guard and copy as the extra parameters.
            if (csCmd.TriggerExtraParamLen > 0 && (IntPtr)csCmd.TriggerExtraParam != IntPtr.Zero)
            {
                ret.TriggerExtraParam = CCmdTools.CopyData(csCmd.TriggerExtraParam, csCmd.TriggerExtraParamLen);
            }

            // Message extra parameters are read here but not in the action-response converter
            // below.
            ret.MessageExtraParamLen = csCmd.MessageExtraParamLen;
            if (csCmd.MessageExtraParamLen > 0 && (IntPtr)csCmd.MessageExtraParam != IntPtr.Zero)
            {
                ret.MessageExtraParam = CCmdTools.CopyData(csCmd.MessageExtraParam, csCmd.MessageExtraParamLen);
            }

            return ret;
        }

        /// <summary>
        /// Builds a partial TradeCmd from a command-action response. It fills the ID, volume,
        /// price, statuses, strategy, execute and trigger fields, plus the extra and trigger
        /// parameter bytes; account, code and side fields stay at their defaults.
        /// </summary>
        public static unsafe TradeCmd CSSTRspCmdActionFieldToTradeCmd(CSSTRspCmdActionField pRspCmdAction)
        {
            TradeCmd ret = new TradeCmd();

            ret.CmdId = pRspCmdAction.CmdID;
            ret.EntrustAmount = pRspCmdAction.OrderVolume;
            ret.EntrustPrice = pRspCmdAction.OrderPrice;
            ret.RunStatus = (char)pRspCmdAction.CmdRunStatus;
            ret.StrategyStatus = (char)pRspCmdAction.StrategyStatus;
            ret.StrategyKey = pRspCmdAction.StrategyKey;
            ret.StrategyInfo = pRspCmdAction.StrategyInfo;
            ret.ExecuteID = pRspCmdAction.ExecuteID;
            ret.ExtraParamLen = pRspCmdAction.ExtraParamLen;
            if (pRspCmdAction.ExtraParamLen > 0 && (IntPtr)pRspCmdAction.ExtraParam != IntPtr.Zero)
            {
                ret.ExtraParam = CCmdTools.CopyData(pRspCmdAction.ExtraParam, pRspCmdAction.ExtraParamLen);
            }

            ret.TriggerID = pRspCmdAction.TriggerID;
            ret.TriggerExtraParamLen = pRspCmdAction.TriggerExtraParamLen;
            if (pRspCmdAction.TriggerExtraParamLen > 0 && (IntPtr)pRspCmdAction.TriggerExtraParam != IntPtr.Zero)
            {
                ret.TriggerExtraParam = CCmdTools.CopyData(pRspCmdAction.TriggerExtraParam, pRspCmdAction.TriggerExtraParamLen);
            }
            return ret;
        }
    }
}
