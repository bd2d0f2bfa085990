/*
 * Turns strategy order requests from the UI layer into trade commands and sends them on. The
 * request types are group, group combination, user combination, condition, iceberg, trace, batch,
 * and cloud condition or stop orders. Most entry methods fill the common fields of a new
 * TradeCmdParam and then call a private Init…Params helper. That helper serializes the strategy
 * details as protobuf into ExtraParam and/or TriggerExtraParam. The entry method then submits the
 * command through CMDService to the Server or Local frame, chosen by the request's IsCmdServer or
 * IsServer flag. The cloud variants go through ClientService instead. The conversion methods do
 * the reverse: they parse those same buffers from received commands to fill display models with
 * resource-string descriptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Google.Protobuf;
using Google.Protobuf.Group;
using Prironor.Business.Cmd.Services.Proto;
using Prironor.Common;
using Prironor.Common.Config;
using Prironor.Common.Converters;
using Prironor.Common.Extend;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.TradeCmd;
using Prironor.DataModel.UserComb;
using Prironor.DataModel.UserCondition;
using Prironor.DataModel.UserBatchOrder;
using Prironor.Api.Ufx.Extend;

using CmdRunStatus = Prironor.DataModel.TradeCmd.CmdRunStatus;
using StrategyStatus = Prironor.DataModel.TradeCmd.StrategyStatus;
using CmdInfo = Prironor.DataModel.TradeCmd.CmdInfo;
using Prironor.Business.Core.Services;

using TradeCmd = Prironor.DataModel.TradeCmd.TradeCmd;
using Prironor.Log;
namespace Prironor.Business.Cmd.Services
{
    /// <summary>
    /// Holds no per-call state. Each public method builds its own TradeCmdParam and payload
    /// messages, so calls do not share mutable data through this class.
    /// </summary>
    public class CMDClientService
    {
        /// <summary>
        /// Created by the static field initializer, so GetInstance returns this one object on every
        /// call.
        /// </summary>
        private static CMDClientService instance = new CMDClientService();
        public static CMDClientService GetInstance()
        {
            return instance;
        }

        #region 组合下单
        /// <summary>
        /// Submits a combination order for a whole user group. The group's user list is serialized
        /// into TriggerExtraParam. The combination contract and its legs are serialized into
        /// ExtraParam. The command is created with bRun true and request ID 0. The method returns
        /// false, after logging the error code, when creation returns nonzero.
        /// </summary>
        public bool EntrustGroupCombo(GroupEntrust groupEntrust, List<CombEntrustLeg> legsInfo)
        {
                // 发送命令到指令服务器
                DataModel.TradeCmd.TradeCmdParam tradeCmd = new DataModel.TradeCmd.TradeCmdParam();
                tradeCmd.StrategyKey = "GroupComboCmd";
                tradeCmd.TriggerID = "GroupTrigger";
                tradeCmd.ExecuteID = "Strategy_Comb";
                // Direction, Offset and Hedge are strings, but the command's fields are single
                // characters, so only index 0 is used here. An empty string throws
                // IndexOutOfRangeException. The full strings still go into the group payload
                // below.
                tradeCmd.EntrustBs = groupEntrust.Direction[0];
                tradeCmd.EntrustCode = groupEntrust.Code;
                tradeCmd.EntrustKp = groupEntrust.Offset[0];
                tradeCmd.HedgeType = groupEntrust.Hedge[0];
                tradeCmd.EntrustAmount = groupEntrust.Volume;
                tradeCmd.EntrustPrice = groupEntrust.Price;
                tradeCmd.ExchangeType = groupEntrust.Exchange;
                tradeCmd.UserID = groupEntrust.GroupUser.Name;
                // Readable summary of the order: group name, "以", the price, buy/sell text and
                // open/close text from EntrustConverter, the volume with "手，", and then the group
                // mode name with "模式".
                tradeCmd.StrategyInfo = groupEntrust.GroupUser.Name + "以" + groupEntrust.Price + EntrustConverter.GetBs(groupEntrust.Direction[0]) +
                                        EntrustConverter.GetKp(groupEntrust.Offset[0])
                                        + groupEntrust.Volume + "手，" +
                                        groupEntrust.GroupUser.Mode + "模式";

                // Group payload. GroupModeType.MODEL01 maps to ModeType.Mode01, and every other
                // mode maps to Mode02. Totalweight is computed once from the group's users.
                GroupEntrustProto groupOrderProto = new GroupEntrustProto
                {
                    Groupname = groupEntrust.GroupUser.Name,
                    Mode = (groupEntrust.GroupUser.Mode == GroupModeType.MODEL01)
                    ? ModeType.Mode01
                    : ModeType.Mode02,
                    Exchange = groupEntrust.Exchange,
                    Code = groupEntrust.Code,
                    Direction = groupEntrust.Direction,
                    Offset = groupEntrust.Offset,
                    Volume = groupEntrust.Volume,
                    Price = groupEntrust.Price,
                    Hedge = groupEntrust.Hedge,
                    Weavetype = groupEntrust.Weave_type,
                    Totalweight = groupEntrust.GroupUser.GetTotalWeight()

                };

                // The current operator account's password is the fallback for group members whose
                // own password is null. When no operator account is returned, the fallback passed
                // to Util.Decrypt is null.
                var account = ClientService.GetInstance().GetOprUsers();
                string encryptoPwd = null;
                if (account != null) encryptoPwd = account.Password;

                var list = new List<Google.Protobuf.Group.User>();
                foreach (GroupUserBase user in groupEntrust.GroupUser.Users)
                {
                    // One protobuf User per group member, carrying operator, decrypted password,
                    // fund account, multiplier and level. The MT system and broker IDs are sent
                    // empty.
                    var gUser = new Google.Protobuf.Group.User
                    {
                        MTSystemID = "",
                        MTBrokerID = "",
                        OperatorNo = user.User.OperatorNo,
                        Password = (user.User.Password == null)
                        ? Util.Decrypt(encryptoPwd)
                        : Util.Decrypt(user.User.Password),
                        FundAccount = user.User.AccountID,
                        Multiply = user.Multiply,
                        Level = user.Level
                    };
                    list.Add(gUser);
                }
                // Orders the payload's users by ascending Level; for example, members with levels
                // 3, 1, 2 are written as 1, 2, 3.
                list.Sort((l, r) => { return l.Level < r.Level ? -1 : 1; });
                groupOrderProto.Users.AddRange(list);
                // CalculateSize gives the exact encoded length, so the array is sized to fit the
                // message written into it. The same length is recorded as TriggerExtraParamLen.
                int orderLen = groupOrderProto.CalculateSize();
                byte[] buf = new byte[orderLen];
                groupOrderProto.WriteTo(new CodedOutputStream(buf));
                // The group payload goes into the trigger slot here. This leaves ExtraParam free
                // for the combination model written further down; EntrustGroup, by contrast, puts
                // the group payload in ExtraParam.
                tradeCmd.TriggerExtraParamLen = orderLen;
                tradeCmd.TriggerExtraParam = buf;

                // Working object used only to assemble the combination model below; it is not
                // submitted itself. The contract is looked up by the order code, and the model
                // below reads combContract without a null check.
                var combEntrust = new DataModel.UserComb.UserCombEntrust
                {                   
                    IsCmdServer = groupEntrust.IsCmdServer,
                    EntrustCode = groupEntrust.Code,
                    ExchangeType = groupEntrust.Exchange,
                    EntrustBs = groupEntrust.Direction[0],
                    EntrustAmount = groupEntrust.Volume,
                    EntrustPrice = groupEntrust.Price,
                    combContract = PublicDataService.GetInstance().GetUserCombContract(groupEntrust.Code),
                    StrategyNo = "",
                    ProductNo = "",
                    TraderId = ClientService.GetInstance().TraderInfo ?.TraderID,
                    entrustLegInfo = new List<CombEntrustLeg>()
                };

                // Legs are added in the caller's order. That order matters because the loop below
                // pairs them with the contract legs by position.
                foreach (var combEntrustLeg in legsInfo)
                {
                    combEntrust.entrustLegInfo.Add(combEntrustLeg.Clone());
                }

            // Combination model: the contract's identity, spread formula and batch limits, plus
            // four tuning values read from StrategyConfig at the time of this call.
            var model = new UserCombContractModelProto
                {
                    LocalID = combEntrust.combContract.LocalID,
                    ServerID = combEntrust.combContract.ServerID,
                    ExchangeType = combEntrust.combContract.ExchangeType,
                    Name = combEntrust.combContract.CombCode,
                    ProductID = combEntrust.combContract.ProductID,
                    ExpireDate = combEntrust.combContract.ExpireDate,
                    SpreadFormula = combEntrust.combContract.SpreadFormula,
                    MinPriceStep = combEntrust.combContract.MinPriceStep,
                    MinBatchNum = combEntrust.combContract.MinBatchNum,
                    MaxBatchNum = combEntrust.combContract.MaxBatchNum,
                    ImproveMarketDataEFT = ConfigManager.GetInstance().StrategyConfig.IsImproveMarketDataEFT,
                    ImproveAggressiveLeg = ConfigManager.GetInstance().StrategyConfig.IsImproveAggressiveLeg,
                    ImproveActionOrder = ConfigManager.GetInstance().StrategyConfig.IsImproveActionOrder,
                    AggressiveBatchNum = ConfigManager.GetInstance().StrategyConfig.AggressiveBatchNum,
                    IsSplitOrder = combEntrust.combContract.IsSplitOrder
                };

                // index pairs the n-th contract leg with the n-th entrust leg. legsInfo must have
                // at least as many items as GetUserCombLegList returns, or the list indexer throws
                // ArgumentOutOfRangeException.
                var index = 0;
                
                    foreach (var legModel in combEntrust.combContract.GetUserCombLegList())
                    {
                        var protoLegModel = new UserCombLegModelProto();
                    var entrustLeg = combEntrust.entrustLegInfo[index++];
                    // The entrust leg's hedge flag, open/close flag, BaseSize and ToleranceTick
                    // are copied only when its code equals the contract leg's contract. On a
                    // mismatch these stay at protobuf defaults (empty string or zero). Account
                    // fields are sent empty here.
                    if (entrustLeg.Code == legModel.Contract)
                    {
                        protoLegModel.MTSystemID = "";
                        protoLegModel.MTBrokerID = "";
                        protoLegModel.OperatorNo = "";
                        protoLegModel.Password = "";
                        protoLegModel.FundAccount = "";
                        protoLegModel.HedgeFlag = entrustLeg.Hedge.ToString();
                        protoLegModel.OCFlag = entrustLeg.KpFlag.ToString();
                        protoLegModel.BaseSize = entrustLeg.BaseSize;
                        protoLegModel.ToleranceTick = entrustLeg.ToleranceTick;
                    }
                    protoLegModel.LocalID = legModel.LocalID;
                    protoLegModel.SequenceID = legModel.SequenceID;
                    protoLegModel.Contract = legModel.Contract;
                    protoLegModel.ExchangeType = legModel.ExchangeType;
                    // A blank ProductID is filled from the HqTypeCode of the latest quote snapshot
                    // for the leg. With no snapshot it stays empty.
                    if (string.IsNullOrWhiteSpace(legModel.ProductID))
                    {
                        var hq = PublicDataService.GetInstance().GetLastHQ(protoLegModel.Contract, protoLegModel.ExchangeType);
                        if (hq != null)
                        {
                            protoLegModel.ProductID = hq.HqTypeCode;
                        }
                    }
                    else
                    {
                        protoLegModel.ProductID = legModel.ProductID;
                    }
                    // Enum and char settings are sent as their ToString text. OrderCommand is cast
                    // straight to int here, while ActionUserComb and InitUserCombStrategyParams
                    // map OrderCommand.Normal to 1.
                    protoLegModel.Direction = legModel.Direction.ToString();
                    protoLegModel.OrderCommand = (int)legModel.OrderCommand;
                    protoLegModel.Mode = legModel.Mode;
                    protoLegModel.MinSustainSize = legModel.MinSustainSize;
                    protoLegModel.IsSustainPriceDepth = legModel.IsUseSustainPriceDepth;
                    protoLegModel.IsUsePriceDepth = legModel.IsUsePriceDepth;
                    protoLegModel.PriceDepth = legModel.PriceDepth;
                    protoLegModel.MinMoveTick = legModel.MinMoveTick;
                    protoLegModel.ActiveRegion = legModel.ActiveRegion;
                    protoLegModel.IsUseStopLossTick = legModel.IsUseStopLossTick;
                    protoLegModel.StopLossTick = legModel.StopLossTick;
                    protoLegModel.IsUseTimeTick = legModel.IsUseTimeTick;
                    protoLegModel.TimeTick = legModel.TimeTick;
                    protoLegModel.StopPriceType = legModel.StopPriceType.ToString();
                    protoLegModel.IsBaseSizeTrade = legModel.IsBaseSizeTrade;
                    model.CombLegs.Add(protoLegModel);
                }
                // The length is taken from the produced array, so ExtraParamLen always matches
                // ExtraParam.
                tradeCmd.ExtraParam = model.ToByteArray();
                tradeCmd.ExtraParamLen = tradeCmd.ExtraParam.Length;

                // IsCmdServer chooses the Server or Local command frame. Both branches create the
                // command under the current operator with bRun true and request ID 0.
                int ret = 0;
                if(groupEntrust.IsCmdServer)
                {
                    ret = CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.Server,
                            ClientService.GetInstance().CurOperatorNo,
                            tradeCmd, true, 0);
                }
                else
                {                
                    ret = CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.Local,
                        ClientService.GetInstance().CurOperatorNo,
                        tradeCmd, true, 0);
                }
                // A nonzero return is treated as failure; the code is logged and the caller gets
                // false.
                if (ret != 0)
                {
                    NLogger.LogBusiError("创建指令失败, 错误号：" + ret, "");
                    return false;
                }
            return true;
        }
        #endregion

        #region 组下单
        /// <summary>
        /// Submits a group order. It uses the same base fields as EntrustGroupCombo, but with its
        /// own strategy, trigger and execute IDs. bRun and nRequestID are passed through to
        /// CreateTradeCmd. The group user list is carried in ExtraParam rather than
        /// TriggerExtraParam.
        /// </summary>
        public bool EntrustGroup(GroupEntrust groupEntrust, bool bRun, int nRequestID)
        {
                var tradeCmd = new DataModel.TradeCmd.TradeCmdParam();
                #region 基础参数
                tradeCmd.StrategyKey = "GroupCmd";
                tradeCmd.TriggerID = "CommStragy";
                tradeCmd.ExecuteID = "GroupExecuter";
                // Only the first characters of Direction, Offset and Hedge fill the char fields,
                // so an empty string throws IndexOutOfRangeException before anything is sent.
                tradeCmd.EntrustBs = groupEntrust.Direction[0];
                tradeCmd.EntrustCode = groupEntrust.Code;
                tradeCmd.EntrustKp = groupEntrust.Offset[0];
                tradeCmd.HedgeType = groupEntrust.Hedge[0];
                tradeCmd.EntrustAmount = groupEntrust.Volume;
                tradeCmd.EntrustPrice = groupEntrust.Price;
                tradeCmd.ExchangeType = groupEntrust.Exchange;
                tradeCmd.UserID = groupEntrust.GroupUser.Name;
                tradeCmd.StrategyInfo = groupEntrust.GroupUser.Name + "以" + groupEntrust.Price + EntrustConverter.GetBs(groupEntrust.Direction[0]) +
                                        EntrustConverter.GetKp(groupEntrust.Offset[0])
                                        + groupEntrust.Volume + "手，" +
                                        groupEntrust.GroupUser.Mode + "模式";


                #endregion

                // Writes the serialized group into tradeCmd.ExtraParam and ExtraParamLen. It must
                // run before CreateTradeCmd so the command carries the user list.
                InitGroupStrategyParams(tradeCmd, groupEntrust);

          

                // The frame is chosen by IsCmdServer; bRun and nRequestID come from the caller
                // unchanged.
                int ret = 0;
                if (groupEntrust.IsCmdServer)
                {
                    ret = CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.Server,
                            ClientService.GetInstance().CurOperatorNo,
                           tradeCmd, bRun, nRequestID);
                }
                else
                {
                    ret = CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.Local,
                            ClientService.GetInstance().CurOperatorNo,
                           tradeCmd, bRun, nRequestID);
                }
                // Nonzero means the command was not created; the code is logged and false
                // returned.
                if (ret != 0 )
                {
                    NLogger.LogBusiError("创建指令失败, 错误号：" + ret, "");
                    return false;
                }              

            return true;
        }

        /// <summary>
        /// Serializes the group's mode, order fields and total weight, plus one User entry per
        /// member, into tradeCmd.ExtraParam. Members with a null password fall back to the current
        /// operator account's password, which is null when there is no such account. Any previous
        /// ExtraParam content is replaced.
        /// </summary>
        private void InitGroupStrategyParams(DataModel.TradeCmd.TradeCmdParam tradeCmd, GroupEntrust groupEntrust)
        {
            GroupEntrustProto groupOrderProto = new GroupEntrustProto
            {
                Groupname = groupEntrust.GroupUser.Name,
                Mode = (groupEntrust.GroupUser.Mode == GroupModeType.MODEL01)
                ? ModeType.Mode01
                : ModeType.Mode02,
                Exchange = groupEntrust.Exchange,
                Code = groupEntrust.Code,
                Direction = groupEntrust.Direction,
                Offset = groupEntrust.Offset,
                Volume = groupEntrust.Volume,
                Price = groupEntrust.Price,
                Hedge = groupEntrust.Hedge,
                Weavetype = groupEntrust.Weave_type,
                Totalweight = groupEntrust.GroupUser.GetTotalWeight()

            };

            // Fallback password source for members that have none of their own.
            var account = ClientService.GetInstance().GetOprUsers();
            string encryptoPwd = null;
            if (account != null) encryptoPwd = account.Password;

            var list = new List<Google.Protobuf.Group.User>();
            foreach (var user in groupEntrust.GroupUser.Users)
            {
                var gUser = new Google.Protobuf.Group.User
                {
                    MTSystemID = "",
                    MTBrokerID = "",
                    OperatorNo = user.User.OperatorNo,
                    Password = (user.User.Password == null)
                        ? Util.Decrypt(encryptoPwd)
                        : Util.Decrypt(user.User.Password),
                    FundAccount = user.User.AccountID,
                    Multiply = user.Multiply,
                    Level = user.Level
                };
                list.Add(gUser);
            }
            // Users are written in ascending Level order; for example, levels 2, 0, 1 become 0, 1,
            // 2.
            list.Sort((l, r) => { return l.Level < r.Level ? -1 : 1; });
            groupOrderProto.Users.AddRange(list);
            // The buffer is sized from CalculateSize and then filled by WriteTo, so the recorded
            // length equals the encoded message size.
            int orderLen = groupOrderProto.CalculateSize();
            byte[] buf = new byte[orderLen];
            groupOrderProto.WriteTo(new CodedOutputStream(buf));
            tradeCmd.ExtraParamLen = orderLen;
            tradeCmd.ExtraParam = buf;
        }
        #endregion

        #region 用户组合-Modified
        
        /// <summary>
        /// Submits a user combination order. The command's UserID is the command user's operator
        /// number, or "" when there is none. Strategy number, product and trader are copied from
        /// the entrust. bImport is forwarded to decide whether contract-leg BaseSize and
        /// ToleranceTick override those of the matching entrust leg.
        /// </summary>
        public bool EntrustUserComb(UserCombEntrust combEntrust, int nRequestID, bool bRun = true, bool bImport = false)
        {
                var tradeCmd = new DataModel.TradeCmd.TradeCmdParam();
                #region 基础参数
                // Yields "" both when GetCmdUsers returns null and when its OperatorNo is null.
                tradeCmd.UserID = ClientService.GetInstance().GetCmdUsers()?.OperatorNo??"";
                tradeCmd.StrategyKey = "CombCmd";
                tradeCmd.ExecuteID = "Strategy_Comb";
                tradeCmd.TriggerID = "CommStragy";
                tradeCmd.EntrustCode = combEntrust.EntrustCode;
                tradeCmd.ExchangeType = combEntrust.ExchangeType;
                tradeCmd.EntrustBs = combEntrust.EntrustBs;
                tradeCmd.EntrustAmount = combEntrust.EntrustAmount;
                tradeCmd.EntrustPrice = combEntrust.EntrustPrice;
                tradeCmd.CombiNo = combEntrust.StrategyNo;
                tradeCmd.ProdAccount = combEntrust.ProductNo;
                tradeCmd.TraderId = combEntrust.TraderId;
                tradeCmd.Remark = combEntrust.Remark;
                #endregion

                // Fills ExtraParam with the combination model, including each matching leg's
                // account credentials.
                InitUserCombStrategyParams(tradeCmd, combEntrust, bImport);

                int ret = 0;
                // IsCmdServer selects the Server or Local frame; bRun and nRequestID pass through
                // unchanged.
                if (combEntrust.IsCmdServer)
                {
                    ret = CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.Server,
                            ClientService.GetInstance().CurOperatorNo,
                            tradeCmd, bRun, nRequestID);
                }
                else
                {
                ret = CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.Local,
                        ClientService.GetInstance().CurOperatorNo,
                        tradeCmd, bRun, nRequestID );
                }
                // Nonzero means failure; it is logged with the code and reported as false.
                if (ret != 0)
                {
                    NLogger.LogBusiError("创建指令失败, 错误号：" + ret, "");
                    return false;
                }
            return true;
        }

        #endregion

        #region 组合策略 操作
        /// <summary>
        /// Modifies the existing command identified by pCmd.EntrustHandle. Only price, amount and
        /// remark are set as base fields. When pCombModel is given, the combination model is
        /// rebuilt from the contract's own legs, with no entrust legs and therefore no account
        /// fields. ModifyTradeCmd's return code is not checked; the method returns true unless
        /// something throws.
        /// </summary>
        public bool ActionUserComb(CombCmd pCmd, UserCombContractModel pCombModel, int nRequestID)
        {
                var tradeCmd = new DataModel.TradeCmd.TradeCmdParam();               
              
                #region 策略参数
                tradeCmd.EntrustPrice = pCmd.EntrustPrice;
                tradeCmd.EntrustAmount = pCmd.EntrustAmount;
                tradeCmd.Remark = pCmd.Remark;
                #endregion

                // With a null pCombModel, ExtraParam stays unset, so the modification carries only
                // price, amount and remark.
                if (pCombModel != null)
                {
                  var model = new UserCombContractModelProto
                {
                    LocalID = pCombModel.LocalID,
                    ServerID = pCombModel.ServerID,
                    ExchangeType = pCombModel.ExchangeType,
                    Name = pCombModel.CombCode,
                    ProductID = pCombModel.ProductID,
                    ExpireDate = pCombModel.ExpireDate,
                    SpreadFormula = pCombModel.SpreadFormula,
                    MinPriceStep = pCombModel.MinPriceStep,//最小变动价位
                    MinBatchNum = pCombModel.MinBatchNum,
                    MaxBatchNum = pCombModel.MaxBatchNum,
                    ImproveMarketDataEFT = ConfigManager.GetInstance().StrategyConfig.IsImproveMarketDataEFT,
                    ImproveAggressiveLeg = ConfigManager.GetInstance().StrategyConfig.IsImproveAggressiveLeg,
                    ImproveActionOrder = ConfigManager.GetInstance().StrategyConfig.IsImproveActionOrder,
                    AggressiveBatchNum = ConfigManager.GetInstance().StrategyConfig.AggressiveBatchNum,
                    IsSplitOrder = pCombModel.IsSplitOrder
                };

                    // Each contract leg is copied directly. There is no positional pairing with
                    // entrust legs here, so hedge comes from the contract leg's HedgeFlag and no
                    // open/close flag is set.
                    foreach (var legModel in pCombModel.GetUserCombLegList())
                {
                    var protoLegModel = new UserCombLegModelProto();
                    protoLegModel.LocalID = legModel.LocalID;
                    protoLegModel.SequenceID = legModel.SequenceID;
                    protoLegModel.Contract = legModel.Contract;
                    protoLegModel.ExchangeType = legModel.ExchangeType;
                    // A blank ProductID is filled from the latest quote snapshot's HqTypeCode when
                    // one exists.
                    if (string.IsNullOrWhiteSpace(legModel.ProductID))
                    {
                        var hq = PublicDataService.GetInstance().GetLastHQ(protoLegModel.Contract,protoLegModel.ExchangeType);
                        if (hq != null)
                        {
                            protoLegModel.ProductID = hq.HqTypeCode;
                        }
                    }
                    else
                    {
                        protoLegModel.ProductID = legModel.ProductID;
                    }
                    protoLegModel.Direction = legModel.Direction.ToString();
                    protoLegModel.HedgeFlag = legModel.HedgeFlag.ToString();
                    // OrderCommand.Normal is sent as 1 regardless of its enum value; any other
                    // command is sent as its integer value.
                    protoLegModel.OrderCommand = (legModel.OrderCommand == OrderCommand.Normal) ? 1 : (int)legModel.OrderCommand;
                    protoLegModel.Mode = legModel.Mode;
                    protoLegModel.BaseSize = legModel.BaseSize;
                    protoLegModel.MinSustainSize = legModel.MinSustainSize;
                    protoLegModel.ToleranceTick = legModel.ToleranceTick;
                    protoLegModel.IsUsePriceDepth = legModel.IsUsePriceDepth;
                    protoLegModel.PriceDepth = legModel.PriceDepth;
                    protoLegModel.MinMoveTick = legModel.MinMoveTick;
                    protoLegModel.ActiveRegion = legModel.ActiveRegion;
                    protoLegModel.IsUseStopLossTick = legModel.IsUseStopLossTick;
                    protoLegModel.StopLossTick = legModel.StopLossTick;
                    protoLegModel.IsUseTimeTick = legModel.IsUseTimeTick;
                    protoLegModel.TimeTick = legModel.TimeTick;
                    protoLegModel.StopPriceType = legModel.StopPriceType.ToString();
                    protoLegModel.IsBaseSizeTrade = legModel.IsBaseSizeTrade;
                    model.CombLegs.Add(protoLegModel);
                }
                tradeCmd.ExtraParam = model.ToByteArray();
                tradeCmd.ExtraParamLen = tradeCmd.ExtraParam.Length;
                }

                // IsServer chooses the frame. The operator argument is passed as an empty string,
                // and the target command is pCmd.EntrustHandle.
                if (pCmd.IsServer)
                {
                CMDService.GetInstance().ModifyTradeCmd(TradeCmdFrameType.Server,
                       "",
                       pCmd.EntrustHandle,
                       tradeCmd, nRequestID);
                }
                else
                {
                    CMDService.GetInstance().ModifyTradeCmd(TradeCmdFrameType.Local,
                        "",
                        pCmd.EntrustHandle,
                        tradeCmd, nRequestID);
                }

            return true;
        }
        #endregion

        #region 条件单
        /// <summary>
        /// Creates a condition combination command whose ExtraParam was serialized beforehand and
        /// is passed through as is. The command always goes to the Local frame. No StrategyKey or
        /// TriggerID is set here.
        /// </summary>
        public bool EntrustConditionComb(ConditionInfo info, bool bRun, int nRequestID)
        {
                var tradeCmd = new DataModel.TradeCmd.TradeCmdParam();
                #region 基础参数
                tradeCmd.UserID = ClientService.GetInstance().GetCmdUsers()?.OperatorNo ?? "";
                tradeCmd.ExecuteID = "Strategy_Comb";
                tradeCmd.EntrustCode = info.EntrustCode;
                tradeCmd.ExchangeType = info.ExchangeType;
                tradeCmd.EntrustBs = info.EntrustBs;
                tradeCmd.EntrustAmount = info.EntrustAmount;
                tradeCmd.EntrustPrice = Convert.ToDouble(info.EntrustPrice);
                tradeCmd.CombiNo = info.CombiNo;
                tradeCmd.ProdAccount = info.ProdAccount;
                tradeCmd.TraderId = info.TraderID;
                tradeCmd.Remark = info.Message;
                // Buffer and length are both taken from the info, so they must already agree;
                // nothing here recomputes the length.
                tradeCmd.ExtraParam = info.ExtraParam;
                tradeCmd.ExtraParamLen = info.ExtraParamLen;
                #endregion          

                int ret = 0;
                ret = CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.Local,
                        ClientService.GetInstance().CurOperatorNo,
                        tradeCmd, bRun, nRequestID);

                // A nonzero return is logged with its code and reported as false.
                if (ret != 0)
                {
                    NLogger.LogBusiError("创建指令失败, 错误号：" + ret, "");
                    return false;
                }
               
            return true;
        }
        #endregion

        #region 用户冰山-
        /// <summary>
        /// Submits an iceberg order. Operator, trader, account and password come from
        /// IcebergEntrust.User, each falling back to "" when the user or value is null.
        /// IcebergEntrust itself must be non-null: the null-conditional reads tolerate it, but the
        /// EntrustCode read below does not.
        /// </summary>
        public bool EntrustUserIceberg(UserIcebergEntrust IcebergEntrust, bool bRun, int nRequestID)
        {
            var tradeCmd = new DataModel.TradeCmd.TradeCmdParam();
            #region 基础参数
            tradeCmd.UserID = IcebergEntrust?.User?.OperatorNo ??"";
            tradeCmd.StrategyKey = "IcebergCmd";
            tradeCmd.TriggerID = "CommStragy";
            tradeCmd.ExecuteID = "Strategy_Iceberg";
            tradeCmd.EntrustCode = IcebergEntrust.EntrustCode;
            tradeCmd.ExchangeType = IcebergEntrust.ExchangeType;
            tradeCmd.EntrustBs = IcebergEntrust.EntrustBs;
            tradeCmd.EntrustAmount = IcebergEntrust.EntrustAmount;
            tradeCmd.EntrustPrice = IcebergEntrust.EntrustPrice;
            tradeCmd.CombiNo = IcebergEntrust.StrategyNo;
            tradeCmd.ProdAccount = IcebergEntrust.ProductNo;
            tradeCmd.TraderId = IcebergEntrust?.User?.TraderID ?? "";
            tradeCmd.OperatorID = IcebergEntrust?.User?.OperatorNo ?? "";
            // The stored password is decrypted before being put on the command. An absent password
            // is passed to Util.Decrypt as "".
            tradeCmd.Password = Util.Decrypt(IcebergEntrust.User?.Password??"");
            tradeCmd.AccountID = IcebergEntrust?.User?.AccountID ?? "";
            #endregion

            // Fills ExtraParam with the iceberg order payload, which carries the min and max slice
            // amounts.
            InitUserIcebergStrategyParams(tradeCmd, IcebergEntrust);

            int ret = 0;
            // IsCmdServer selects the Server or Local frame; bRun and nRequestID pass through.
            if (IcebergEntrust.IsCmdServer)
            {
                ret = CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.Server,
                        ClientService.GetInstance().CurOperatorNo,
                        tradeCmd, bRun, nRequestID);
            }
            else
            {
                ret = CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.Local,
                    ClientService.GetInstance().CurOperatorNo,
                    tradeCmd, bRun, nRequestID);
            }
            // Nonzero means creation failed; the code is logged and false returned.
            if (ret != 0)
            {
                NLogger.LogBusiError("创建指令失败, 错误号：" + ret, "");
                return false;
            }
            return true;
        }
        #endregion

        #region 追价单
        /// <summary>
        /// Submits a trace order. Base fields are filled first, then InitStopLossStrategyParams
        /// builds the execution payload from those same base fields plus the entrust's tracking
        /// settings. IsCmdServer decides both the target frame and whether the exchange code is
        /// converted for the server.
        /// </summary>
        public bool EntrustStopLossStrategy(StopLossEntrust stopLossEntrust, bool bRun, int nRequestID)
        {
            var tradeCmd = new DataModel.TradeCmd.TradeCmdParam();
            #region 基础参数
            tradeCmd.StrategyKey = "TraceCmd";
            tradeCmd.UserID = stopLossEntrust?.User?.OperatorNo??"";
            tradeCmd.ExecuteID = "COMMON";
            tradeCmd.TriggerID = "CommStragy";
            tradeCmd.EntrustCode = stopLossEntrust.EntrustCode;
            // Server-bound commands carry the exchange code converted by Util.ExchangeIdToServer;
            // local commands keep the original code. The payload's ExchangeID inherits whichever
            // value is set here.
            tradeCmd.ExchangeType = stopLossEntrust.IsCmdServer ? Util.ExchangeIdToServer( stopLossEntrust.ExchangeType) : stopLossEntrust.ExchangeType;
            tradeCmd.EntrustBs = stopLossEntrust.EntrustBS;
            tradeCmd.EntrustAmount = stopLossEntrust.EntrustAmount;
            tradeCmd.EntrustPrice = stopLossEntrust.EntrustPrice;
            tradeCmd.CombiNo = stopLossEntrust.StrategyNo;
            tradeCmd.ProdAccount = stopLossEntrust.ProductNo;
            tradeCmd.TraderId = stopLossEntrust?.User?.TraderID??"";
            tradeCmd.EntrustKp = stopLossEntrust.KpFlag;

            tradeCmd.AccountID = stopLossEntrust?.User?.AccountID ?? "";
            tradeCmd.OperatorID = stopLossEntrust?.User?.OperatorNo ?? "";
            // Decrypted password for the command; an absent password is passed to Util.Decrypt as
            // "".
            tradeCmd.Password = Util.Decrypt(stopLossEntrust?.User?.Password ?? "");
            #endregion

            // Must come after the base fields. The helper reads EntrustBs, ExchangeType,
            // EntrustCode, EntrustKp, EntrustPrice, EntrustAmount and WeaveType back from
            // tradeCmd, so reordering would serialize defaults.
            InitStopLossStrategyParams(tradeCmd, stopLossEntrust);

            // The frame follows IsCmdServer, matching the exchange conversion applied above.
            int ret = 0;
            if (stopLossEntrust.IsCmdServer)
            {
                ret = CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.Server,
                            ClientService.GetInstance().CurOperatorNo,
                     tradeCmd, bRun, nRequestID);
            }
            else
            {
                ret = CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.Local,
                     ClientService.GetInstance().CurOperatorNo,
                     tradeCmd, bRun, nRequestID);
            }
            // Nonzero is logged with its code and reported as false.
            if (ret != 0)
            {
                NLogger.LogBusiError("创建指令失败, 错误号：" + ret, "");
                return false;
            }
            return true;
        }
        #endregion

        #region
        /// <summary>
        /// Modifies the trace command identified by cmdID. It rebuilds the same base fields and
        /// execution payload as EntrustStopLossStrategy, but sets no StrategyKey. It returns false,
        /// after logging, when ModifyTradeCmd returns nonzero.
        /// </summary>
        public bool ActionStopLossStrategy(StopLossEntrust stopLossEntrust,string cmdID, int nRequestID)
        {
            var tradeCmd = new DataModel.TradeCmd.TradeCmdParam();
            #region 基础参数
            // Unlike OperatorID below, there is no "" fallback here, so UserID can be null. This
            // value is what ModifyTradeCmd receives as the operator.
            tradeCmd.UserID = stopLossEntrust?.User?.OperatorNo;
            tradeCmd.ExecuteID = "COMMON";
            tradeCmd.TriggerID = "CommStragy";
            tradeCmd.EntrustCode = stopLossEntrust.EntrustCode;
            // The exchange code is converted for server-bound commands, as in
            // EntrustStopLossStrategy.
            tradeCmd.ExchangeType = stopLossEntrust.IsCmdServer ? Util.ExchangeIdToServer(stopLossEntrust.ExchangeType) : stopLossEntrust.ExchangeType;
            tradeCmd.EntrustBs = stopLossEntrust.EntrustBS;
            tradeCmd.EntrustKp = stopLossEntrust.KpFlag;
            tradeCmd.EntrustAmount = stopLossEntrust.EntrustAmount;
            tradeCmd.EntrustPrice = stopLossEntrust.EntrustPrice;
            tradeCmd.CombiNo = stopLossEntrust.StrategyNo;
            tradeCmd.ProdAccount = stopLossEntrust.ProductNo;
            tradeCmd.TraderId = stopLossEntrust?.User?.TraderID ?? "";
            tradeCmd.AccountID = stopLossEntrust?.User?.AccountID ?? "";
            tradeCmd.Password = Util.Decrypt(stopLossEntrust?.User?.Password ?? "");
            tradeCmd.OperatorID = stopLossEntrust?.User?.OperatorNo ?? "";
            #endregion

            // Reads the base fields above from tradeCmd, so it has to follow them.
            InitStopLossStrategyParams(tradeCmd, stopLossEntrust);

            int ret = 0;
            // The frame follows IsCmdServer; the command's UserID and the caller's cmdID identify
            // what is modified.
            if (stopLossEntrust.IsCmdServer)
            {
                ret = CMDService.GetInstance().ModifyTradeCmd(TradeCmdFrameType.Server,
                            tradeCmd.UserID,
                     cmdID,
                     tradeCmd, nRequestID);
            }
            else
            {
                ret = CMDService.GetInstance().ModifyTradeCmd(TradeCmdFrameType.Local,
                     tradeCmd.UserID,
                     cmdID,
                     tradeCmd, nRequestID);
            }
            // Nonzero means the modification failed; it is logged and false returned.
            if (ret != 0)
            {
                NLogger.LogBusiError("修改指令失败, 错误号：" + ret, "");
                return false;
            }
            return true;
        }
        #endregion

        #region CMD转换
        /// <summary>
        /// Converts a received TradeCmd into a CombCmd for display, copying the order, status and
        /// fill fields. For Strategy_Comb commands with a non-empty ExtraParam, it also parses the
        /// leg model into LegInfo and builds pipe-joined offset and account summaries. Parse
        /// failures are logged and swallowed, so the CombCmd is still returned, possibly with only
        /// the legs read before the failure.
        /// </summary>
        public CombCmd TradeCmdToCombCmd(TradeCmd tradeCmd)
        {
            var combCmd = new CombCmd();
            combCmd.CmdName = "组合策略";
            combCmd.IsServer = tradeCmd.IsServer;
            combCmd.EntrustHandle = tradeCmd.CmdId;
            combCmd.ExecuteID = tradeCmd.ExecuteID;
            combCmd.TraderId = tradeCmd.TraderId;
            combCmd.ProdAccount = tradeCmd.ProdAccount;
            combCmd.CombiNo = tradeCmd.CombiNo;
            combCmd.ExchangeType = tradeCmd.ExchangeType;
            combCmd.Code = tradeCmd.EntrustCode;
            combCmd.EntrustBs = tradeCmd.EntrustBs;
            combCmd.FuturesDirection = tradeCmd.EntrustKp;
            combCmd.HedgeType = tradeCmd.HedgeType;
            combCmd.EntrustPrice = tradeCmd.EntrustPrice;
            combCmd.EntrustAmount = tradeCmd.EntrustAmount;
            combCmd.Remark = tradeCmd.Remark;
            // Status enums are converted through int, so values map by number; a number with no
            // named member still casts without error.
            combCmd.RunStatus = (DataModel.TradeCmd.CmdRunStatus)(int)tradeCmd.RunStatus ;
            combCmd.StrategyStatus = (DataModel.TradeCmd.StrategyStatus) (int)tradeCmd.StrategyStatus;
            combCmd.EntrustDate = tradeCmd.OrderDate;
            combCmd.EntrustTime = tradeCmd.OrderTime;
            combCmd.ErrorMessage = tradeCmd.Message;
            combCmd.TradeAmount = tradeCmd.TradeAmount;
            combCmd.TradePrice = tradeCmd.TradePrice;
            combCmd.CancelAmount = tradeCmd.CancelAmount;
            combCmd.UpdateTime = tradeCmd.UpdateTime;

            // Only Strategy_Comb commands carry a UserCombContractModelProto; a length of zero
            // skips parsing entirely.
            if (combCmd.ExecuteID == "Strategy_Comb" && tradeCmd.ExtraParamLen>0)
            {
                try
                {
                    UserCombContractModelProto model = UserCombContractModelProto.Parser.ParseFrom(tradeCmd.ExtraParam);
                    foreach (UserCombLegModelProto legmodel in model.CombLegs)
                    {
                        var leg = new CombLeg();
                        leg.Contract = legmodel.Contract;
                        leg.ExchangeType = legmodel.ExchangeType;
                        leg.ProductID = legmodel.ProductID;
                        leg.FundAccount = legmodel.FundAccount;
                        leg.Mode = legmodel.Mode;
                        // ElementAt(0) takes the first character of each flag string, e.g.
                        // HedgeFlag "1" becomes '1'. An empty string throws
                        // ArgumentOutOfRangeException, which ends leg parsing through the catch
                        // below.
                        leg.HedgeFlag = legmodel.HedgeFlag.ElementAt(0);
                        leg.OCFlag = legmodel.OCFlag.ElementAt(0);
                        leg.Direction = legmodel.Direction.ElementAt(0);
                        leg.OrderCommand = legmodel.OrderCommand;
                        leg.BaseSize = legmodel.BaseSize;
                        leg.MinSustainSize = legmodel.MinSustainSize;
                        leg.ToleranceTick = legmodel.ToleranceTick;
                        leg.IsUsePriceDepth = legmodel.IsUsePriceDepth;
                        leg.PriceDepth = legmodel.PriceDepth;

                        leg.ActiveRegion = legmodel.ActiveRegion;
                        leg.IsUseStopLossTick = legmodel.IsUseStopLossTick;
                        leg.StopLossTick = legmodel.StopLossTick;
                        leg.IsUseTimeTick = legmodel.IsUseTimeTick;
                        leg.TimeTick = legmodel.TimeTick;
                        combCmd.LegInfo.Add(leg);
                    }
                    // One entry per leg in leg order, e.g. two legs give "A|B". Here A and B are
                    // the GetKp texts of each leg's OCFlag.
                    combCmd.OffsetInfo = string.Join("|", combCmd.LegInfo.Select(l => EntrustConverter.GetKp(l.OCFlag)));
                    // Each leg's fund account is shown as the matching user's BusiName when one is
                    // found; otherwise the raw fund account is used.
                    combCmd.AccountInfo = string.Join("|", combCmd.LegInfo.Select(l =>
                    { var user = ClientService.GetInstance().GetUserBaseByStrAcount(l.FundAccount,"",default(char)); if (user != null) return user.BusiName; return l.FundAccount; }));
                }
                catch (Exception ex) {
                    // Logs the parse error and then tries to log the buffer length. The inner
                    // catch discards any error from that second step, such as a null ExtraParam.
                    NLogger.LogSysInfo( ex.Message, "CMDClientService.TradeCmdToCombCmd");
                    try
                    {
                        NLogger.LogSysInfo("ExtraParam length: " + tradeCmd.ExtraParam.Length, "CMDClientService.TradeCmdToCombCmd");
                    }
                    catch
                    {
                    }

                }
            
            }
            return combCmd;
        }
        /// <summary>
        /// Serializes the combination contract and its legs into tradeCmd.ExtraParam, replacing any
        /// earlier content. Contract legs are paired with combEntrust.entrustLegInfo by position.
        /// Each matching entrust leg supplies account credentials, hedge and open/close flags,
        /// BaseSize and ToleranceTick. When bImport is true, the contract leg's own BaseSize and
        /// ToleranceTick replace those values.
        /// </summary>
        public void InitUserCombStrategyParams(DataModel.TradeCmd.TradeCmdParam tradeCmd, UserCombEntrust combEntrust,bool bImport =false)
        {
            var model = new UserCombContractModelProto
            {
                LocalID = combEntrust.combContract.LocalID,
                ServerID = combEntrust.combContract.ServerID,
                ExchangeType = combEntrust.combContract.ExchangeType,
                Name = combEntrust.combContract.CombCode,
                ProductID = combEntrust.combContract.ProductID,
                ExpireDate = combEntrust.combContract.ExpireDate,
                SpreadFormula = combEntrust.combContract.SpreadFormula,
                MinPriceStep = combEntrust.combContract.MinPriceStep,//最小变动价位
                MinBatchNum = combEntrust.combContract.MinBatchNum,
                MaxBatchNum = combEntrust.combContract.MaxBatchNum,
                ImproveMarketDataEFT = ConfigManager.GetInstance().StrategyConfig.IsImproveMarketDataEFT,
                ImproveAggressiveLeg = ConfigManager.GetInstance().StrategyConfig.IsImproveAggressiveLeg,
                ImproveActionOrder = ConfigManager.GetInstance().StrategyConfig.IsImproveActionOrder,
                AggressiveBatchNum = ConfigManager.GetInstance().StrategyConfig.AggressiveBatchNum,
                IsSplitOrder = combEntrust.combContract.IsSplitOrder
            };

            // Positional pairing: entrustLegInfo needs at least as many items as the contract has
            // legs, or the indexer throws ArgumentOutOfRangeException.
            var index = 0;
                foreach (var legModel in combEntrust.combContract.GetUserCombLegList())
                {
                    var protoLegModel = new UserCombLegModelProto();
                var entrustLeg = combEntrust.entrustLegInfo[index++];
                // When codes differ, the leg is still written, but without account, hedge or
                // open/close data.
                if (entrustLeg.Code == legModel.Contract)
                {
                    protoLegModel.MTSystemID = "";
                    protoLegModel.MTBrokerID = "";
                    // Null operator number and password become "". A non-null password is
                    // decrypted with Prironor.Api.Ufx.Extend.Tool.Decrypt rather than
                    // Util.Decrypt. entrustLeg.Account itself must be non-null.
                    protoLegModel.OperatorNo = (entrustLeg.Account.OperatorNo == null)? "" : entrustLeg.Account.OperatorNo;
                    protoLegModel.Password = (entrustLeg.Account.Password == null)
                        ? ""
                        : Prironor.Api.Ufx.Extend.Tool.Decrypt(entrustLeg.Account.Password);
                    protoLegModel.FundAccount = entrustLeg.Account.AccountID;
                    protoLegModel.HedgeFlag = entrustLeg.Hedge.ToString();
                    protoLegModel.OCFlag = entrustLeg.KpFlag.ToString();
                    protoLegModel.BaseSize = entrustLeg.BaseSize;
                    protoLegModel.ToleranceTick = entrustLeg.ToleranceTick;
                }
                protoLegModel.LocalID = legModel.LocalID;
                    protoLegModel.SequenceID = legModel.SequenceID;
                    protoLegModel.Contract = legModel.Contract;
                    protoLegModel.ExchangeType = legModel.ExchangeType;
                    // A blank ProductID is filled from the latest quote snapshot's HqTypeCode;
                    // with no snapshot it stays empty.
                    if (string.IsNullOrWhiteSpace(legModel.ProductID))
                    {
                    var hq = PublicDataService.GetInstance().GetLastHQ(protoLegModel.Contract, protoLegModel.ExchangeType);
                        if (hq != null)
                        {
                            protoLegModel.ProductID = hq.HqTypeCode;
                        }
                    }
                    else
                    {
                        protoLegModel.ProductID = legModel.ProductID;
                    }
                    protoLegModel.Direction = legModel.Direction.ToString();
                // OrderCommand.Normal is sent as 1; other commands are sent as their integer
                // value.
                protoLegModel.OrderCommand = (legModel.OrderCommand == OrderCommand.Normal) ? 1 : (int)legModel.OrderCommand;
                    protoLegModel.Mode = legModel.Mode;
                // Override for imported orders. Example: entrust leg BaseSize 2 and contract leg
                // BaseSize 5 give 2 when bImport is false and 5 when it is true. With bImport
                // true, these two fields are set even on a code mismatch.
                if (bImport)
                {
                    protoLegModel.BaseSize = legModel.BaseSize;
                    protoLegModel.ToleranceTick = legModel.ToleranceTick;
            }

                    protoLegModel.MinSustainSize = legModel.MinSustainSize;
                    protoLegModel.IsSustainPriceDepth =  legModel.IsUseSustainPriceDepth;
                    protoLegModel.IsUsePriceDepth = legModel.IsUsePriceDepth;
                    protoLegModel.PriceDepth = legModel.PriceDepth;
                    protoLegModel.MinMoveTick = legModel.MinMoveTick;
                    protoLegModel.ActiveRegion = legModel.ActiveRegion;
                    protoLegModel.IsUseStopLossTick = legModel.IsUseStopLossTick;
                    protoLegModel.StopLossTick = legModel.StopLossTick;
                    protoLegModel.IsUseTimeTick = legModel.IsUseTimeTick;
                    protoLegModel.TimeTick = legModel.TimeTick;
                    protoLegModel.StopPriceType = legModel.StopPriceType.ToString();                    
                    protoLegModel.IsBaseSizeTrade = legModel.IsBaseSizeTrade;
                    model.CombLegs.Add(protoLegModel);
                }
            // The length is read from the produced array, so it always matches the buffer.
            tradeCmd.ExtraParam = model.ToByteArray();
            tradeCmd.ExtraParamLen = tradeCmd.ExtraParam.Length;
        }

        /// <summary>
        /// Serializes the iceberg order: credentials from the entrust's user with "" fallbacks, the
        /// contract, flags as text, price, total amount, and the min and max slice amounts. The
        /// result is written into tradeCmd.ExtraParam. TradeCmdToCondition later reads HedgeFlag
        /// and OCFlag back from this message for Strategy_Iceberg commands.
        /// </summary>
        private void InitUserIcebergStrategyParams(DataModel.TradeCmd.TradeCmdParam tradeCmd, UserIcebergEntrust IcebergEntrust)
        {

            UserIcebergOrderModelproto IcebergOrderProto = new UserIcebergOrderModelproto
            {
                MTSystemID = "",
                MTBrokerID = ""
            };

           IcebergOrderProto.OperatorNo = IcebergEntrust?.User?.OperatorNo ?? "";
            // Decrypted before serialization; an absent password is passed as "".
            IcebergOrderProto.Password = Util.Decrypt(IcebergEntrust?.User?.Password ?? "");
            IcebergOrderProto.FundAccount = IcebergEntrust?.User?.AccountID ?? "";
            IcebergOrderProto.ExchangeType = IcebergEntrust.ExchangeType;
            IcebergOrderProto.ExchangeType = IcebergEntrust.ExchangeType;
            IcebergOrderProto.Contract = IcebergEntrust.EntrustCode;
            IcebergOrderProto.HedgeFlag = IcebergEntrust.HedgeFlag.ToString();
            IcebergOrderProto.OCFlag = IcebergEntrust.EntrustKp.ToString();
            IcebergOrderProto.EntrustPrice = IcebergEntrust.EntrustPrice;
            // The amounts are cast to long to fit the message's integer fields.
            IcebergOrderProto.EntrustAmount = (long)IcebergEntrust.EntrustAmount;
            IcebergOrderProto.EntrustBs = IcebergEntrust.EntrustBs.ToString();
            IcebergOrderProto.MinAmount = (long)IcebergEntrust.MinAmount;
            IcebergOrderProto.MaxAmount = (long)IcebergEntrust.MaxAmount;
            IcebergOrderProto.SwapOrderFlag = IcebergEntrust.SwapOrderFlag.ToString();


            // Buffer sized by CalculateSize and filled by WriteTo; ExtraParamLen records the same
            // size.
            int orderLen = IcebergOrderProto.CalculateSize();
            byte[] buf = new byte[orderLen];
            IcebergOrderProto.WriteTo(new CodedOutputStream(buf));
            tradeCmd.ExtraParamLen = orderLen;
            tradeCmd.ExtraParam = buf;
        }
        #endregion

        #region 云端 条件单
        /// <summary>
        /// Builds the cloud condition trigger and stores it in TriggerExtraParam. Only
        /// ContingentType and ContingentPrice come from the info; the other fields are fixed
        /// values. On display, TradeCmdToCondition maps ContingentPriceType "0" through
        /// GetPriceTypeName to the strArbLastPrice text. FutuEntrustPriceType "0" makes
        /// GetOrderTypeName show the plain entrust price.
        /// </summary>
        private void InitUserConditionParams(DataModel.TradeCmd.TradeCmdParam tradeCmd, CmdConditionInfo info)
        {
            ContidionModel condition = new ContidionModel
            {
                ContingentConditionType = ByteString.CopyFromUtf8("1"),
                ContingentPriceType = ByteString.CopyFromUtf8("0"),
                ContingentType = ByteString.CopyFromUtf8(info.ContingentType),
                ContingentPrice = info.ContingentPrice,
                ContingentTimes = 1,
                FutuEntrustPriceType = ByteString.CopyFromUtf8("0"),
                PirceFloatTicks = 0,
                ActiveDate = 29991212,
                StrategyEntrustDate = 0,
                StrategyEntrustTime = 0,
                ContingentDate = 0,
                ContingentTime = 0,
                ErrorMsg= ByteString.CopyFromUtf8(""),
         
            };

            // Encoded into an exactly sized buffer; TriggerExtraParamLen records the size.
            int orderLen = condition.CalculateSize();
            byte[] buf = new byte[orderLen];
            condition.WriteTo(new CodedOutputStream(buf));
            tradeCmd.TriggerExtraParamLen = orderLen;
            tradeCmd.TriggerExtraParam = buf;
        }
          
        /// <summary>
        /// Builds the execution payload for cloud orders: an OrderModel holding one UfxOrderModel
        /// and one InsApiOrderModel. It is stored in ExtraParam. The Ufx entry carries only price,
        /// amount and hedge type, with -1 or empty values elsewhere. The InsApi entry carries the
        /// full order.
        /// </summary>
        private void InitConditionExcuParams(DataModel.TradeCmd.TradeCmdParam tradeCmd, CmdConditionInfo info)
        {
            OrderModel model = new OrderModel();

            // FutuEntrustPrice and EntrustAmount are the only Ufx values taken from the order
            // besides HedgeType; the amount is cast to Int32.
            UfxOrderModel protofm = new UfxOrderModel
            {
                FutuEntrustPrice = info.EntrustPrice,
                EntrustAmount = (Int32)info.EntrustAmount,
                ArbitCode = ByteString.CopyFromUtf8(""),
                BranchNo = -1,
                ClientId = ByteString.CopyFromUtf8(""),
                EntrustBs = ByteString.CopyFromUtf8(""),
                EntrustOccasion = ByteString.CopyFromUtf8(""),
                EntrustProp = ByteString.CopyFromUtf8(""),
                FexMinVolume = -1,
                FundAccount = ByteString.CopyFromUtf8(""),
                FutuCode = ByteString.CopyFromUtf8(""),
                FutuExchType = ByteString.CopyFromUtf8(""),
                FuturesAccount = ByteString.CopyFromUtf8(""),
                FuturesDirection = ByteString.CopyFromUtf8(""),
                HedgeType = ByteString.CopyFromUtf8(info.HedgeType.ToString()),
                OpBranchNo = ByteString.CopyFromUtf8(""),
                OpEntrustWay = ByteString.CopyFromUtf8(""),
                OpStation = ByteString.CopyFromUtf8(""),
                Password = ByteString.CopyFromUtf8(""),
                SpringPrice = -1,
                TimeCondition = ByteString.CopyFromUtf8(""),
                ValidDate = -1,
                VolumeCondition = ByteString.CopyFromUtf8(""),
                WeaveType = ByteString.CopyFromUtf8(""),
                SecondCode = ByteString.CopyFromUtf8(""),
            };

            // Direction, offset and hedge are the ToString text of the info's fields. The password
            // is decrypted, with "" passed when absent. OrderCommand is fixed at 1.
            InsApiOrderModel protoim = new InsApiOrderModel
            {
                AccountID =ByteString.CopyFromUtf8( info ?.User?.AccountID??""),
                Direction = ByteString.CopyFromUtf8(info.EntrustBs.ToString()),
                ExchangeID = ByteString.CopyFromUtf8(info.ExchangeType),
                HedgeType = ByteString.CopyFromUtf8(info.HedgeType.ToString()),
                InstrumentID = ByteString.CopyFromUtf8(info.EntrustCode),
                MinVolume = 0,
                OffsetFlag = ByteString.CopyFromUtf8(info.EntrustKp.ToString()),
                OrderCommand = 1,
                OrderPrice = info.EntrustPrice,
                OrderVolume = (int)info.EntrustAmount,
                PassWord =ByteString.CopyFromUtf8( Util.Decrypt(info ?.User?.Password??"")),
                SpringPrice = 0,
                SwapOrderFlag = ByteString.CopyFromUtf8(""),
            };
            model.UfxOrder.Add(protofm);
            model.InsApiOrder.Add(protoim);

            // Buffer sized by CalculateSize and filled by WriteTo; ExtraParamLen records the size.
            int orderLen = model.CalculateSize();
            byte[] buf = new byte[orderLen];
            model.WriteTo(new CodedOutputStream(buf));
            tradeCmd.ExtraParamLen = orderLen;
            tradeCmd.ExtraParam = buf;
            OrderModel om = OrderModel.Parser.ParseFrom(tradeCmd.ExtraParam);
        }
        #endregion

        #region 云端 止损止盈单
        /// <summary>
        /// Builds the cloud stop-loss/stop-profit trigger into TriggerExtraParam. Only the two stop
        /// prices come from the info. StopEntrustFlag "0" makes TradeCmdToCondition show the stop
        /// prices as comparisons. ClosePriceType "1" makes GetOrderTypeName show the strMarketPrice
        /// text.
        /// </summary>
        private void InitUserStopParams(DataModel.TradeCmd.TradeCmdParam tradeCmd, CmdConditionInfo info)
        {
            LossProfitModel condition = new LossProfitModel();

            condition.ClosePriceType = ByteString.CopyFromUtf8( "1");
            condition.LossBasePrice = 0;    
            condition.LossPriceFloatTicks = 0;
            condition.LossPriceType = ByteString.CopyFromUtf8("0");
            condition.LossTimes = 1;
            condition.PriceFloatTicks = 0;
            condition.ProfitPriceType = ByteString.CopyFromUtf8( "0");
            condition.ProfitTimes = 1;
            condition.StopLossPrice = info.StopLossPrice;
            condition.StopProfitPrice = info.StopProfitPrice;
            condition.LossTimes = 1;
            condition.StopEntrustFlag = ByteString.CopyFromUtf8("0");
            condition.StrategyEntrustDate = 0;
            condition.StrategyEntrustTime = 0;
            condition.ContingentDate = 0;
            condition.ContingentTime = 0;
            condition.ErrorMsg= ByteString.CopyFromUtf8("");

            // Encoded into an exactly sized buffer stored in the trigger slot.
            int orderLen = condition.CalculateSize();
            byte[] buf = new byte[orderLen];
            condition.WriteTo(new CodedOutputStream(buf));
            tradeCmd.TriggerExtraParamLen = orderLen;
            tradeCmd.TriggerExtraParam = buf;
        }

        #endregion

        #region 追价单 条件单
        /// <summary>
        /// Builds the trace order's execution payload into ExtraParam. Direction, exchange, code,
        /// offset, price and amount are read from tradeCmd, so the caller must set those first.
        /// Hedge, tolerance, price and time indexes, and the track settings come from
        /// stopLossEntrust.
        /// </summary>
        private void InitStopLossStrategyParams(DataModel.TradeCmd.TradeCmdParam tradeCmd, StopLossEntrust stopLossEntrust)
        {
            OrderModel model = new OrderModel();

            InsApiOrderModel protoim = new InsApiOrderModel
            {
                AccountID = ByteString.CopyFromUtf8(stopLossEntrust?.User?.AccountID ?? ""),
                Direction = ByteString.CopyFromUtf8(tradeCmd.EntrustBs.ToString()),
                ExchangeID = ByteString.CopyFromUtf8(tradeCmd.ExchangeType),
                HedgeType = ByteString.CopyFromUtf8(stopLossEntrust.Hedge.ToString()),
                InstrumentID = ByteString.CopyFromUtf8(tradeCmd.EntrustCode),
                MinVolume = 0,
                OffsetFlag = ByteString.CopyFromUtf8(tradeCmd.EntrustKp.ToString()),
                OrderCommand = 1,
                OrderPrice = tradeCmd.EntrustPrice,
                OrderVolume = (int)tradeCmd.EntrustAmount,
                PassWord = ByteString.CopyFromUtf8(Util.Decrypt(stopLossEntrust?.User?.Password ?? "")),
                SpringPrice = 0,
                SwapOrderFlag = ByteString.CopyFromUtf8(tradeCmd.WeaveType == 0 ? "" : tradeCmd.WeaveType.ToString()),
                TolerAbiliby = stopLossEntrust.ToleranceTick,
                PriceIndex = stopLossEntrust.StopLossTick,
                IsEnablePriceIndex = stopLossEntrust.IsUseStopLossTick,
                TimeIndex = (int)stopLossEntrust.TimeTick,
                IsEnableTimeIndex = stopLossEntrust.IsUseTimeTick,
                TrackPriceType = ByteString.CopyFromUtf8(stopLossEntrust.StopPriceType.ToString()),
                TrackTimes = stopLossEntrust.TrackTimes,
                IsEnableTrackTimes = stopLossEntrust.IsEnableTrackTimes,
                IsWithdrawAfterTrack = stopLossEntrust.IsWithdrawAfterTrack
            };

            UfxOrderModel protofm = new UfxOrderModel
            {
                FutuEntrustPrice = stopLossEntrust.EntrustPrice,
                EntrustAmount = (int)stopLossEntrust.EntrustAmount,
                ArbitCode = ByteString.CopyFromUtf8(""),
                BranchNo = -1,
                ClientId = ByteString.CopyFromUtf8(""),
                EntrustBs = ByteString.CopyFromUtf8(""),
                EntrustOccasion = ByteString.CopyFromUtf8(""),
                EntrustProp = ByteString.CopyFromUtf8(""),
                FexMinVolume = -1,
                FundAccount = ByteString.CopyFromUtf8(""),
                FutuCode = ByteString.CopyFromUtf8(""),
                FutuExchType = ByteString.CopyFromUtf8(""),
                FuturesAccount = ByteString.CopyFromUtf8(""),
                FuturesDirection = ByteString.CopyFromUtf8(""),
                HedgeType = ByteString.CopyFromUtf8(stopLossEntrust.Hedge.ToString()),
                OpBranchNo = ByteString.CopyFromUtf8(""),
                OpEntrustWay = ByteString.CopyFromUtf8(""),
                OpStation = ByteString.CopyFromUtf8(""),
                Password = ByteString.CopyFromUtf8(""),
                SpringPrice = -1,
                TimeCondition = ByteString.CopyFromUtf8(""),
                ValidDate = -1,
                VolumeCondition = ByteString.CopyFromUtf8(""),
                WeaveType = ByteString.CopyFromUtf8(stopLossEntrust.StopPriceType.ToString()),
                SecondCode = ByteString.CopyFromUtf8(""),

            };
            model.UfxOrder.Add(protofm);
            model.InsApiOrder.Add(protoim);

            // Buffer sized by CalculateSize and filled by WriteTo; ExtraParamLen records the size.
            int orderLen = model.CalculateSize();
            byte[] buf = new byte[orderLen];
            model.WriteTo(new CodedOutputStream(buf));
            tradeCmd.ExtraParamLen = orderLen;
            tradeCmd.ExtraParam = buf;
        }


        #endregion

        #region 云端 条件单转换客户端条件单
        /// <summary>
        /// Sends a cloud condition order through ClientService.ReqCreateTradeCmd with -1, not
        /// through CMDService. Trigger and execution payloads are written to separate fields, so
        /// the two Init calls do not overwrite each other. A nonzero return is logged and reported
        /// as false.
        /// </summary>
        public bool EntrustCloudeCondition(CmdConditionInfo info, int nRequestID)
        {
            var tradeCmd = new DataModel.TradeCmd.TradeCmdParam();
            #region 基础参数
            tradeCmd.UserID = info?.User?.OperatorNo ?? "";
            tradeCmd.ExecuteID = "COMMON";
            tradeCmd.TriggerID = "CONDITION";
            tradeCmd.EntrustCode = info.EntrustCode;
            tradeCmd.ExchangeType = info.ExchangeType;
            tradeCmd.EntrustBs = info.EntrustBs;
            tradeCmd.EntrustAmount = info.EntrustAmount;
            tradeCmd.EntrustPrice = info.EntrustPrice;
            tradeCmd.CombiNo = info.CombiNo;
            tradeCmd.ProdAccount = info.ProdAccount;
            tradeCmd.TraderId = info?.User?.TraderID ?? "";
            tradeCmd.EntrustKp = info.EntrustKp;
            tradeCmd.HedgeType = info.HedgeType;
            // Decrypted password for the command; "" is passed when the user or password is
            // absent.
            tradeCmd.Password = Util.Decrypt(info?.User?.Password ?? "");
            tradeCmd.AccountID = info?.User?.AccountID ?? "";
            tradeCmd.OperatorID = info?.User?.OperatorNo ?? "";
            #endregion

            // Fills TriggerExtraParam with the condition trigger.
            InitUserConditionParams(tradeCmd, info);
            // Fills ExtraParam with the Ufx and InsApi order entries.
            InitConditionExcuParams(tradeCmd, info);
            int ret = 0;
            ret = ClientService.GetInstance().ReqCreateTradeCmd(tradeCmd,-1);
            if (ret != 0)
            {
                NLogger.LogBusiError("创建指令失败, 错误号：" + ret, "");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends a cloud stop-loss/stop-profit order the same way as EntrustCloudeCondition, with
        /// TriggerID "STOP" and the stop trigger payload. A nonzero return is logged and reported
        /// as false.
        /// </summary>
        public bool EntrustCloudeProfit(CmdConditionInfo info, int nRequestID)
        {
            var tradeCmd = new DataModel.TradeCmd.TradeCmdParam();
            #region 基础参数
            tradeCmd.UserID = info?.User?.OperatorNo ?? "";
            tradeCmd.ExecuteID = "COMMON";
            tradeCmd.TriggerID = "STOP";
            tradeCmd.EntrustCode = info.EntrustCode;
            tradeCmd.ExchangeType = info.ExchangeType;
            tradeCmd.EntrustBs = info.EntrustBs;
            tradeCmd.EntrustAmount = info.EntrustAmount;
            tradeCmd.EntrustPrice = info.EntrustPrice;
            tradeCmd.CombiNo = info.CombiNo;
            tradeCmd.ProdAccount = info.ProdAccount;
            tradeCmd.TraderId = info?.User?.TraderID ?? "";
            tradeCmd.EntrustKp = info.EntrustKp;
            tradeCmd.HedgeType = info.HedgeType;
            tradeCmd.Password = Util.Decrypt(info?.User?.Password ?? "");
            tradeCmd.AccountID = info?.User?.AccountID ?? "";
            tradeCmd.OperatorID = info?.User?.OperatorNo ?? "";
            #endregion

            // Fills TriggerExtraParam with the stop trigger; the execution payload below goes to
            // ExtraParam.
            InitUserStopParams(tradeCmd, info);
            InitConditionExcuParams(tradeCmd, info);
            int ret = 0;
            ret = ClientService.GetInstance().ReqCreateTradeCmd(tradeCmd, -1);
            if (ret != 0)
            {
                NLogger.LogBusiError("创建指令失败, 错误号：" + ret, "");
                return false;
            }
            return true;
        }



        /// <summary>
        /// Fills display strings on a CmdInfo. First the trigger payload is parsed, chosen by
        /// TriggerID ("CONDITION" or "STOP"). Then HedgeType and EntrustKp are taken from the
        /// execution payload, chosen by ExecuteID. Parse errors in the trigger part are not caught
        /// here and reach the caller. Errors in the ExtraParam part are logged and swallowed.
        /// </summary>
        public void TradeCmdToCondition(CmdInfo combCmd)
        {
            if (combCmd.TriggerParam != null)
            {
                if (combCmd.TriggerID == "CONDITION")
                {
                    ContidionModel condidionModel = ContidionModel.Parser.ParseFrom(combCmd.TriggerParam);

                    // ContidionModel describes the cloud condition trigger written by
                    // InitUserConditionParams.
                    if (condidionModel != null)
                    {
                        string s = "";
                        // 价格类型 
                        s = GetPriceTypeName( condidionModel.ContingentPriceType.ToStringUtf8());
                        
                        // 交易类型
                        char c0 = string.IsNullOrEmpty(condidionModel.FutuEntrustPriceType.ToStringUtf8()) ? default(char) : condidionModel.FutuEntrustPriceType.ToStringUtf8()[0];
                        // An empty price type gives '\0', which matches none of GetOrderTypeName's
                        // named cases. Only the signed tick offset is produced, e.g. "+0.4" for a
                        // buy with 2 ticks and a price step of 0.2.
                        combCmd.StrategyEntrustPrice = GetOrderTypeName(c0, combCmd.EntrustPrice.ToString(),combCmd.entrustBs, condidionModel.PirceFloatTicks, combCmd.code);

                        // Example: price type "0", 1 time, type "1" and price 3500 give the
                        // last-price text, "1", the times text, ">=3500" and the triggered text.
                        combCmd.TriggerInfo = s + condidionModel.ContingentTimes + ResourceUtility.LoadString("strTimes") +
                            ConvertExpress(condidionModel.ContingentType.ToStringUtf8()) + condidionModel.ContingentPrice
                            + ResourceUtility.LoadString("strTriggered");
                    }
                }
                else if (combCmd.TriggerID == "STOP")
                {
                    LossProfitModel profitModel = LossProfitModel.Parser.ParseFrom(combCmd.TriggerParam);

                    if (profitModel != null)
                    {
                        // The first character of StopEntrustFlag, or '\0' when empty, chooses
                        // between comparison text and base-price text.
                        char c0 = string.IsNullOrEmpty(profitModel.StopEntrustFlag.ToStringUtf8()) ? default(char) : profitModel.StopEntrustFlag.ToStringUtf8()[0];
                        if (c0 == '0')
                        {
                            // Direction '1' shows stop-loss as ">=" and stop-profit as "<="; other
                            // directions reverse both. Example: direction '1', loss 3400 and
                            // profit 3600 give the stop-loss text ">=3400", a space, and the
                            // stop-profit text "<=3600".
                            if (combCmd.entrustBs == '1')
                            {
                                combCmd.TriggerInfo = ResourceUtility.LoadString("strStopLossPrice") + ">=" + profitModel.StopLossPrice + " " +
                                                      ResourceUtility.LoadString("strStopProfitPrice") + "<=" + profitModel.StopProfitPrice;
                            }
                            else
                            {
                                combCmd.TriggerInfo = ResourceUtility.LoadString("strStopLossPrice") + "<=" + profitModel.StopLossPrice + " " +
                                                      ResourceUtility.LoadString("strStopProfitPrice") + ">=" + profitModel.StopProfitPrice;
                            }
                        }
                        else
                        {
                            // Otherwise the loss base price is shown with its float ticks
                            // converted to a price offset by TickToFloat.
                            combCmd.TriggerInfo = ResourceUtility.LoadString("strBasePrice") + profitModel.LossBasePrice + ResourceUtility.LoadString("strFloat") +
                                TickToFloat(profitModel.LossPriceFloatTicks, combCmd.code);
                        }
                        // Both condition descriptions are joined by " | ": each gives its price
                        // type name, the count of times, and the price it must reach.
                        combCmd.TriggeringConditions = ResourceUtility.LoadString("strStopProfitConditionPrice") + ": " + GetPriceTypeName(profitModel.ProfitPriceType.ToStringUtf8()) +
                                                 profitModel.ProfitTimes + ResourceUtility.LoadString("strTimes") + ResourceUtility.LoadString("strAchieve") + ResourceUtility.LoadString("strStopProfitPrice") + " | "
                                                 + ResourceUtility.LoadString("strStopLossConditionPrice") + ": " + GetPriceTypeName(profitModel.LossPriceType.ToStringUtf8()) +
                                                 profitModel.LossTimes + ResourceUtility.LoadString("strTimes") + ResourceUtility.LoadString("strAchieve") + ResourceUtility.LoadString("strStopLossPrice");

                        // The first character of ClosePriceType picks how the order price is
                        // displayed; an empty value gives '\0'.
                        char c1 = string.IsNullOrEmpty(profitModel.ClosePriceType.ToStringUtf8()) ? default(char) : profitModel.ClosePriceType.ToStringUtf8()[0];
                        string price = GetOrderTypeName(c1, combCmd.EntrustPrice.ToString(), combCmd.entrustBs,profitModel.PriceFloatTicks, combCmd.code);
                        combCmd.StrategyEntrustPrice = price;
                    }
                }
            }
            // Runs whether or not TriggerParam was present, because the execution payload is
            // independent of the trigger.
            if (combCmd.ExecuteID == "Strategy_Batch")
            {
                if (combCmd.ExtraParamLen > 0)
                {
                    try
                    {
                        UserBatchOrderModelproto batchModel = UserBatchOrderModelproto.Parser.ParseFrom(combCmd.ExtraParam);
                        // First characters of the batch payload's flags; an empty flag throws, and
                        // the catch below logs it.
                        combCmd.HedgeType = batchModel.HedgeFlag.ElementAt(0);
                        combCmd.EntrustKp = batchModel.OCFlag.ElementAt(0);
                    }
                    catch (Exception ex)
                    {
                        // Logs the parse error; the inner try discards any failure while logging
                        // the length, such as a null buffer.
                        NLogger.LogSysInfo(ex.Message, "CMDClientService.TradeCmdToCondition batch");
                        try
                        {
                            NLogger.LogSysInfo("ExtraParam length: " + combCmd.ExtraParam.Length, "CMDClientService.TradeCmdToCondition batch");
                        }
                        catch
                        {
                        }

                    }
                }
            }
            else if (combCmd.ExecuteID == "Strategy_Iceberg")
            {
                if (combCmd.ExtraParamLen > 0)
                {
                    try
                    {
                        UserIcebergOrderModelproto IcebergModel = UserIcebergOrderModelproto.Parser.ParseFrom(combCmd.ExtraParam);
                        // First characters of the iceberg payload's flags; an empty flag throws,
                        // and the catch below logs it.
                        combCmd.HedgeType = IcebergModel.HedgeFlag.ElementAt(0);
                        combCmd.EntrustKp = IcebergModel.OCFlag.ElementAt(0);
                    }
                    catch (Exception ex)
                    {
                        NLogger.LogSysInfo(ex.Message, "CMDClientService.TradeCmdToCondition Iceberg");
                        try
                        {
                            NLogger.LogSysInfo("ExtraParam length: " + combCmd.ExtraParam.Length, "CMDClientService.TradeCmdToCondition Iceberg");
                        }
                        catch
                        {
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Converts a tick count into a price offset by multiplying by the latest snapshot's
        /// PriceStep for the code, looked up with an empty exchange. Example: 3 ticks with step 0.5
        /// give 1.5. Without a snapshot, the tick count is returned unchanged.
        /// </summary>
        public double TickToFloat(double PirceFloatTicks, string code)
        {
            double hq;
            RspQryHQSnapshot snap = PublicDataService.GetInstance().GetLastHQ(code, "");
            if (snap != null)
            {
                hq = PirceFloatTicks * snap.PriceStep;
            }
            else
            {
                hq = PirceFloatTicks;
            }
            return hq;
        }

        /// <summary>
        /// Describes the order price for a price type code. '0' gives the entrust price as passed.
        /// '1' gives the market price text. '2' to '4' give last, bid or ask text plus the float
        /// text. Every code other than '0' and '1', including unknown ones, is followed by a signed
        /// offset from TickToFloat: '+' when entrustBs is '1', '-' otherwise. Example: '3', sell, 2
        /// ticks, step 1 give the bid and float texts followed by "-2".
        /// </summary>
        public string GetOrderTypeName(char FutuEntrustPriceType,string EntrustPrice,char entrustBs, double PirceFloatTicks, string code)
        {
            string names = "";
           
            if (FutuEntrustPriceType == '0')
            {
                names = EntrustPrice;
            }
            else if (FutuEntrustPriceType == '1')
            {
                names = ResourceUtility.LoadString("strMarketPrice");
            }
            else if (FutuEntrustPriceType == '2')
            {
                names = ResourceUtility.LoadString("strArbLastPrice") + ResourceUtility.LoadString("strFloat");
            }
            else if (FutuEntrustPriceType == '3')
            {
                names = ResourceUtility.LoadString("strHQBid") + ResourceUtility.LoadString("strFloat");
            }
            else if (FutuEntrustPriceType == '4')
            {
                names = ResourceUtility.LoadString("strHQAsk") + ResourceUtility.LoadString("strFloat");
            }
            // This applies to unknown codes as well, so they yield only the signed offset.
            if (FutuEntrustPriceType != '0' && FutuEntrustPriceType != '1')
            {
                if (entrustBs == '1')
                {
                    names = names + "+" + TickToFloat(PirceFloatTicks, code);
                }
                else
                {
                    names = names + "-" + TickToFloat(PirceFloatTicks, code);
                }
            }
            return names;
        }

        /// <summary>
        /// Maps the first character of a price type code to its resource text: '0' last, '1' bid,
        /// '2' ask. Any other code, including an empty string, is returned unchanged.
        /// </summary>
        public string GetPriceTypeName(string sType)
        {
            char c0 = string.IsNullOrEmpty(sType) ? default(char) : sType[0];
            if (c0 == '0') // 最新价 
            {
                sType = ResourceUtility.LoadString("strArbLastPrice");
            }
            else if (c0 == '1') // 买一价 
            {
                sType = ResourceUtility.LoadString("strHQBid");
            }
            else if (c0 == '2') // 卖一价 
            {
                sType = ResourceUtility.LoadString("strHQAsk");
            }

            return sType;
        }

        /// <summary>
        /// Maps comparison codes "0" to "3" to "&gt;", "&gt;=", "&lt;" and "&lt;=". Any other value
        /// is returned as given, e.g. "5" stays "5".
        /// </summary>
        public string ConvertExpress(string ex)
        {
            string s = ex;
            switch (ex)
            {
                // 比较条件 
                case "0":
                    s = ">";
                    break;
                case "1":
                    s = ">=";
                    break;
                case "2":
                    s = "<";
                    break;
                case "3":
                    s = "<=";
                    break;
            }

            return s;
        }


        #endregion

        #region 用户下单-Batch

        /// <summary>
        /// Submits a batch order. Credentials come from BatchEntrust.User with "" fallbacks. The
        /// batch payload is serialized into ExtraParam, and the frame is chosen by IsCmdServer. A
        /// nonzero result is logged and reported as false. BatchEntrust must be non-null, since
        /// EntrustCode is read without a null check.
        /// </summary>
        public bool EntrustUserBatch(UserBatchOrder BatchEntrust, bool bRun, int nRequestID)
        {
            var tradeCmd = new DataModel.TradeCmd.TradeCmdParam();
            #region 基础参数
            tradeCmd.UserID = BatchEntrust?.User?.OperatorNo ?? "";
            tradeCmd.TriggerID = "CommStragy";
            tradeCmd.StrategyKey = "BatchCmd";
            tradeCmd.ExecuteID = "Strategy_Batch";
            tradeCmd.EntrustCode = BatchEntrust.EntrustCode;
            tradeCmd.ExchangeType = BatchEntrust.ExchangeType;
            tradeCmd.EntrustBs = BatchEntrust.EntrustBs;
            tradeCmd.EntrustAmount = BatchEntrust.EntrustAmount;
            tradeCmd.EntrustPrice = BatchEntrust.EntrustPrice;
            tradeCmd.CombiNo = BatchEntrust.StrategyNo;
            tradeCmd.ProdAccount = BatchEntrust.ProductNo;
            tradeCmd.TraderId = BatchEntrust?.User?.TraderID ?? "";
            // Decrypted password for the command; "" is passed when the user or password is
            // absent.
            tradeCmd.Password = Util.Decrypt(BatchEntrust?.User?.Password ?? "");
            tradeCmd.AccountID = BatchEntrust?.User?.AccountID ?? "";
            tradeCmd.OperatorID = BatchEntrust?.User?.OperatorNo ?? "";
            #endregion

            // Fills ExtraParam with the batch payload: split amount, spread and swap flag.
            InitUserBatchStrategyParams(tradeCmd, BatchEntrust);

            int ret = 0;
            if (BatchEntrust.IsCmdServer)
            {
                ret = CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.Server,
                        ClientService.GetInstance().CurOperatorNo,
                        tradeCmd, bRun, nRequestID);
            }
            else
            {
                ret = CMDService.GetInstance().CreateTradeCmd(TradeCmdFrameType.Local,
                    ClientService.GetInstance().CurOperatorNo,
                    tradeCmd, bRun, nRequestID);
            }
            // Nonzero means creation failed; it is logged with the code and false returned.
            if (ret != 0)
            {
                NLogger.LogBusiError("创建指令失败, 错误号：" + ret, "");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Serializes the batch order into tradeCmd.ExtraParam. It carries credentials from the
        /// order's user with "" fallbacks, contract and exchange, hedge, open/close and direction
        /// flags as text, price, amount, SplitAmount, Spread and the swap flag. TradeCmdToCondition
        /// reads HedgeFlag and OCFlag back from this message for Strategy_Batch commands.
        /// </summary>
        private void InitUserBatchStrategyParams(DataModel.TradeCmd.TradeCmdParam tradeCmd, UserBatchOrder IcebergEntrust)
        {
            UserBatchOrderModelproto BatchOrderProto = new UserBatchOrderModelproto
            {
                MTSystemID = "",
                MTBrokerID = ""
            };

            BatchOrderProto.OperatorNo = IcebergEntrust?.User?.OperatorNo ?? "";
            // Decrypted before serialization; "" is passed when no password is present.
            BatchOrderProto.Password = Util.Decrypt(IcebergEntrust?.User?.Password ?? "");
            BatchOrderProto.FundAccount = IcebergEntrust?.User?.AccountID ?? "";
            BatchOrderProto.ExchangeType = IcebergEntrust.ExchangeType;
            BatchOrderProto.Contract = IcebergEntrust.EntrustCode;
            BatchOrderProto.HedgeFlag = IcebergEntrust.HedgeFlag.ToString();
            BatchOrderProto.OCFlag = IcebergEntrust.EntrustKp.ToString();
            BatchOrderProto.EntrustPrice = IcebergEntrust.EntrustPrice;
            BatchOrderProto.EntrustAmount = IcebergEntrust.EntrustAmount;
            BatchOrderProto.EntrustBs = IcebergEntrust.EntrustBs.ToString();
            BatchOrderProto.SplitAmount = IcebergEntrust.SplitAmount;
            BatchOrderProto.Spread = IcebergEntrust.Spread;       
            BatchOrderProto.SwapOrderFlag = IcebergEntrust.SwapOrderFlag.ToString();


            // Buffer sized by CalculateSize and filled by WriteTo; ExtraParamLen records the same
            // size.
            int orderLen = BatchOrderProto.CalculateSize();
            byte[] buf = new byte[orderLen];
            BatchOrderProto.WriteTo(new CodedOutputStream(buf));
            tradeCmd.ExtraParamLen = orderLen;
            tradeCmd.ExtraParam = buf;
        }
        #endregion
    }
}
