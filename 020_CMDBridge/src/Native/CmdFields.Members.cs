// Members of the bridge's field classes that the command service (017) uses and the decompiled classes lack.
using System;
using System.Runtime.InteropServices;

namespace CMDBridge
{
    /// <summary>Copies a caller's buffer into memory the field keeps.</summary>
    internal static unsafe class ParamCopy
    {
        /// <summary>
        /// Returns a new unmanaged copy of len bytes, or null when len is not positive or data is
        /// null; len 16 gives a fresh 16-byte block and len 0 gives null. The block comes from
        /// Marshal.AllocHGlobal, so whoever ends up holding it must release it with
        /// Marshal.FreeHGlobal. The caller's own buffer can be freed once this returns.
        /// </summary>
        public static void* Copy(int len, byte* data)
        {
            if (len <= 0 || data == null) return null;
            byte* block = (byte*)Marshal.AllocHGlobal(len);
            Buffer.MemoryCopy(data, block, len, len);
            return block;
        }
    }

    public partial class CSSTReqCmdInsertField
    {
        /// <summary>
        /// Extra command fields that CSCMDApi.ReqCmdInsert copies one to one into the engine's Cmd.
        /// </summary>
        public string MTSystemID, MTBrokerID, Password, ProductID, ExecuteID, TriggerID, StrategyKey, StrategyInfo;
        public sbyte OffsetFlag, HedgeType;
        public int TriggerExtraParamLen;
        public unsafe void* TriggerExtraParam;
        /// <summary>
        /// Pointer and length are set together, and when no copy is made the length is forced to 0.
        /// For example, len 8 with a null data pointer leaves ExtraParam null and ExtraParamLen 0.
        /// </summary>
        public unsafe void SetExtraParamByCopy(int len, byte* data) { ExtraParam = ParamCopy.Copy(len, data); ExtraParamLen = ExtraParam == null ? 0 : len; }
        public unsafe void SetTriggerExtraParamByCopy(int len, byte* data) { TriggerExtraParam = ParamCopy.Copy(len, data); TriggerExtraParamLen = TriggerExtraParam == null ? 0 : len; }
    }

    public partial class CSSTReqCmdActionField
    {
        public string MTSystemID, MTBrokerID, Password, ExecuteID, TriggerID, StrategyKey, StrategyInfo;
        public int TriggerExtraParamLen;
        public unsafe void* TriggerExtraParam;
        public unsafe void SetExtraParamByCopy(int len, byte* data) { ExtraParam = ParamCopy.Copy(len, data); ExtraParamLen = ExtraParam == null ? 0 : len; }
        public unsafe void SetTriggerExtraParamByCopy(int len, byte* data) { TriggerExtraParam = ParamCopy.Copy(len, data); TriggerExtraParamLen = TriggerExtraParam == null ? 0 : len; }
    }

    public partial class CSSTCmdField
    {
        public string MTSystemID, MTBrokerID, Password, ProductID, ExecuteID, TriggerID, StrategyKey, StrategyInfo;
        public sbyte OffsetFlag, HedgeType;
        /// <summary>
        /// Each length pairs with the pointer of the same name, and the ByCopy setters keep them in
        /// step.
        /// </summary>
        public int TriggerExtraParamLen, MessageExtraParamLen;
        public unsafe void* TriggerExtraParam;
        public unsafe void* MessageExtraParam;
        public unsafe void SetExtraParamByCopy(int len, byte* data) { ExtraParam = ParamCopy.Copy(len, data); ExtraParamLen = ExtraParam == null ? 0 : len; }
        public unsafe void SetTriggerExtraParamByCopy(int len, byte* data) { TriggerExtraParam = ParamCopy.Copy(len, data); TriggerExtraParamLen = TriggerExtraParam == null ? 0 : len; }
        public unsafe void SetMessageExtraParamByCopy(int len, byte* data) { MessageExtraParam = ParamCopy.Copy(len, data); MessageExtraParamLen = MessageExtraParam == null ? 0 : len; }
    }

    public partial class CSSTReqCmdStatusActionField
    {
        public string MTSystemID, MTBrokerID, Password;
    }

    public partial class CSSTRspCmdInsertField
    {
        /// <summary>
        /// Filled by CmdSpiBridge.OnRspCmdInsert from the engine command; unlike the request, there
        /// is no Password.
        /// </summary>
        public string MTSystemID, MTBrokerID, ProductID, ExecuteID, TriggerID, StrategyKey, StrategyInfo;
        public sbyte OffsetFlag, HedgeType;
        public int TriggerExtraParamLen;
        public unsafe void* TriggerExtraParam;
    }

    public partial class CSSTRspCmdActionField
    {
        /// <summary>
        /// Filled by CmdSpiBridge.OnRspCmdAction from the engine command.
        /// </summary>
        public string MTSystemID, MTBrokerID, ExecuteID, TriggerID, StrategyKey, StrategyInfo;
        public int TriggerExtraParamLen;
        public unsafe void* TriggerExtraParam;
    }

    public partial class CSHSInitCmdField
    {
        /// <summary>Highest command serial number already used on the trading day.</summary>
        public int MaxSerialID { get; set; }
    }

    public partial class CSHSTradeCmdParam
    {
        /// <summary>
        /// Applies the same copy rule to this class's buffer and bufferLength: when no copy is
        /// made, the length is 0.
        /// </summary>
        public unsafe void SetExtraParam(int len, byte* data)
        {
            buffer = (byte*)ParamCopy.Copy(len, data);
            bufferLength = buffer == null ? 0 : len;
        }
    }

    public partial class CSHSReqEntrustField
    {
        /// <summary>
        /// CmdTradeAdapterBridge.ReqOrderInsert sets this to 0 for a positive price and to 6
        /// otherwise.
        /// </summary>
        public int OrderCommand;
        public sbyte SwapOrderFlag, SplitType;
    }

    public partial class CSHSEntrustAns
    {
        public byte OrderErrorType;
    }

    public partial class CSHSEntrustRsp
    {
        public double BusinessPrice;
        public int OrderCommand;
    }

    public partial class CSHSMarketSnapshot
    {
        public sbyte DataType;
        public int TradingDay;
    }
}
