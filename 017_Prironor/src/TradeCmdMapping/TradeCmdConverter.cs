/*
 * Converts trade records between the CMDBridge interop structures and the Prironor data-model
 * types, in both directions, by copying fields one to one. Inbound methods turn entrust, fill and
 * strategy-command structures into model objects, casting numeric direction and status codes to
 * char. The outbound method builds a bridge order parameter, casting the char direction back to
 * sbyte, so '1' becomes 49. Extra parameters travel as a pointer plus length on the bridge side
 * and as a byte array on the model side. All methods are static and share no state, so they can be
 * called in any order.
 */
using System;
using Prironor.DataModel.TradeCmd;
using CMDBridge;

namespace TradeCmdMapping
{
    /// <summary>
    /// Cmd转换类
    /// </summary>
    internal class TradeCmdConverter
    {
        #region CmdBridge->Cmd
        //注意，这里的转换只是完成了字段的搬运，更加复杂的类型转换都放到了具体业务中了。
        #region 委托类

        /// <summary>
        /// 下单委托数据结构转换
        /// </summary>
        public static CmdEntrustInfo ToEntrustInfo(CSSTCmdOrderField l)
        {
            // Some names change on the way across, such as ConfirmNo to ConfirmId and ExchangeType
            // to ExchType, and EntrustBs and EntrustStatus are cast to char.
            return new CmdEntrustInfo
            {
                CmdId = l.CmdId,
                ChildCmdId = l.ChildCmdId,
                EntrustNo = l.EntrustNo,
                SessionNo = l.SessionNo,
                EntrustReference = l.EntrustReference,
                ConfirmId = l.ConfirmNo,
                FundAccount = l.FundAccount,
                ExchType = l.ExchangeType,
                Code = l.Code,
                EntrustBs = (char)l.EntrustBs,
                EntrustPrice = l.EntrustPrice,
                EntrustAmount = l.EntrustAmount,
                BusinessAmount = l.BusinessAmount,
                WithdrawAmount = l.WithdrawAmount,
                EntrustStatus = (char)l.EntrustStatus,
                EntrustTime = l.EntrustTime,
                PositionStr = l.PositionStr
            };
        }
        #endregion

        #region 成交类
        /// <summary>
        /// 成交数据结构转换
        /// </summary>
        public static CmdFillInfo ToFillInfo(CSHSFill l)
        {
            // Only these six fields are filled; any other CmdFillInfo members stay as the type
            // initializes them.
            return new CmdFillInfo
            {
                FundAccount = l.FundAccount,
                Code = l.Code,
                EntrustBs = (char)l.EntrustBs,
                BusinessPrice = l.BusinessPrice,
                BusinessAmount = l.BusinessAmount,
                BusinessTime = l.BusinessTime
            };
        }
        #endregion

        #region 策略命令
        /// <summary>
        /// 策略命令转换, Important!这里的TradeCmd是扩充过的，会收到缩小字段大小的影响
        /// </summary>
        public static TradeCmd ToTradeCmd(CSSTCmdField l)
        {
            // ExtraParamLen is copied as given, but ExtraParam is only marshalled when that length
            // is positive and the pointer is non-zero; a length of 5 with a zero pointer yields
            // ExtraParamLen 5 and a null ExtraParam.
            return new TradeCmd
            {
                CmdId = l.CmdID, //Cmd ID
                StrategyKey = l.StrategyID,//策略Key
                TraderId = l.TraderId,//交易员编号
                ProdAccount = l.ProdAccount,//交易账号
                CombiNo = l.CombiNo,//组合号
                ExchangeType = l.ExchangeID,//交易所编号
                EntrustCode = l.InstrumentID,//合约代码
                EntrustBs = (char)l.Direction,//买卖方向
                EntrustAmount = l.OrderVolume,//委托数量
                EntrustPrice = l.OrderPrice,//委托价格
                RunStatus = (char)l.CmdRunStatus,//命令执行状态
                StrategyStatus = (char)l.StrategyStatus,//关联策略状态
                Message = l.CmdMessage,//命令执行返回消息
                InitDate = l.TradingDay,//交易日
                OrderDate = l.OrderDate,//委托日期
                OrderTime = l.OrderTime,//委托时间
                TradeAmount = l.TradeAmount,//成交数量
                TradePrice = l.TradePrice,//成交价格
                CancelAmount = l.CancelAmount,//撤单数量
                Remark = l.Remarks,//备注
                UpdateTime = l.UpdateTime,//更新时间
                ExtraParamLen = l.ExtraParamLen,//额外参数
                ExtraParam = (l.ExtraParamLen > 0 && l.ExtraParam != IntPtr.Zero) ? ExtraParamHelper.MarshalToByteArr(l.ExtraParam, l.ExtraParamLen) : null //额外参数
            };
        }
        #endregion
        #endregion

        #region Cmd->CmdBridge
        /// <summary>
        /// 下单命令
        /// </summary>
        public static CMDBridge.CSHSTradeCmdParam ToBridgeParam(TradeCmdParam l)
        {
            //绝大部分转换操作都已经内置到相关方法中了。
            var r = new CMDBridge.CSHSTradeCmdParam
            {
                StrategyKey = l.StrategyKey,
                TraderId = l.TraderId,
                ProdAccount = l.ProdAccount,
                CombiNo = l.CombiNo,
                ExchangeType = l.ExchangeType,
                EntrustCode = l.EntrustCode,
                EntrustBs = (sbyte)l.EntrustBs,
                EntrustAmount = l.EntrustAmount,
                EntrustPrice = l.EntrustPrice
            };
            //若额外参数长度大于0，且参数不为空
            if (l.ExtraParamLen > 0 && l.ExtraParam != null)
            {
                // Pinning and raw pointers need an unsafe context, so the project must allow
                // unsafe code.
                unsafe
                {
                    // fixed pins the array so the garbage collector cannot move it while p is in
                    // use; p is valid only inside this block.
                    fixed (byte* p = l.ExtraParam)
                    {
                        // The length passed is the caller's ExtraParamLen, not the array's own
                        // Length.
                        r.SetExtraParam(l.ExtraParamLen, p);
                    }

                }
            }
            else
                r.SetExtraParam(0, null); //默认
            // Either branch has called SetExtraParam once before the object is returned, with (0,
            // null) when there is no extra data.
            return r;
        }
        #endregion
    }
}
