/*
 * Builds the packet for function 338512, which controls a strategy order identified by CmdID and
 * carries a new volume, price and raw extra parameter block. InitParams declares the ten fields
 * and then adds ten values in the same order, so positions must match. StrategyType is sent under
 * the name StrategyID. RequestID and OpStation are not packed here.
 */
namespace Prironor.Api.Ufx.Request.Cmd
{/// <summary>
    /// 接口功能号：338512
    /// 功能简述：策略指令控制
    /// </summary>
    public class Req338512 : T2Conn.IApiReq
    {
        /// <summary>
        /// dst_no
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// op_station
        /// 操作站点
        /// </summary>
        public string OpStation { get; set; }
        /// <summary>
        /// trade_address
        /// 登录ip
        /// </summary>
        public string TradeAddress { get; set; }
        /// <summary> 
        /// StrategyID 
        /// 策略类型 
        /// </summary> 
        public string StrategyType;
        /// <summary> 
        /// user_id 
        /// 用户账户 
        /// </summary> 
        public string UserID { get; set; }
        /// <summary> 
        /// cmd_id 
        /// 策略指令ID
        /// </summary> 
        public string CmdID;
        /// <summary> 
        /// ProdAccount 
        /// 产品账户 
        /// </summary> 
        public string ProdAccount;
        /// <summary> 
        /// CombiNo 
        /// 策略编号 
        /// </summary> 
        public string CombiNo;
        /// <summary> 
        /// TraderId 
        /// 交易员标识 
        /// </summary> 
        public string TraderId;
        /// <summary> 
        /// OrderVolume 
        /// 策略数量 
        /// </summary> 
        public double OrderVolume;
        /// <summary> 
        /// OrderPrice 
        /// 策略价格 
        /// </summary> 
        public double OrderPrice;
        /// <summary> 
        /// ExtraParamLen 
        /// 额外参数长度 
        /// </summary> 
        public int ExtraParamLen;
        /// <summary> 
        /// ExtraParam 
        /// 额外参数 
        /// </summary> 
        public byte[] ExtraParam;

        /// <summary>
        /// Fields first, then values. A new field needs its value added at the same position, or
        /// the later values shift into the wrong fields.
        /// </summary>
        public void InitParams(Comm.IT2Packer packer, Comm.IT2DataHandler t2 = null)
        {
            packer.AddField(nameof(UserID), Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(nameof(TradeAddress), Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // StrategyID is the wire name for the StrategyType member, whose value is added third
            // below.
            packer.AddField("StrategyID", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(nameof(CmdID), Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(nameof(ProdAccount), Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(nameof(CombiNo), Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(nameof(TraderId), Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(nameof(OrderVolume), Comm.T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
            packer.AddField(nameof(OrderPrice), Comm.T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
            // The raw field's length comes from ExtraParamLen, independent of ExtraParam, so the
            // two are set together.
            packer.AddFieldRaw("ExtraParam", ExtraParamLen);
            packer.AddValue(UserID);
            packer.AddValue(TradeAddress);
            packer.AddValue(StrategyType);
            packer.AddValue(CmdID);
            packer.AddValue(ProdAccount);
            packer.AddValue(CombiNo);
            packer.AddValue(TraderId);
            // OrderVolume and OrderPrice are doubles and fill the two double fields declared
            // before the raw one.
            packer.AddValue(OrderVolume);
            packer.AddValue(OrderPrice);
            // ExtraParam's bytes go into the raw field declared last.
            packer.AddValue(ExtraParam);
        }

        /// <summary>
        /// 功能号
        /// </summary>
        public int FunctionID { get { return 338512; } }


    }
}
