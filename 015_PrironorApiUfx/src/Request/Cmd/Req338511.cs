/*
 * Builds the packet for function 338511 from a strategy order's user, account, instrument, side,
 * volume, price and a raw extra parameter block. InitParams declares every field first and then
 * adds the values in the same order, so each value lands in the field at its position. Several
 * wire names differ from the member names: StrategyType goes out as StrategyID, ExchangeType as
 * ExchangeID, EntrustCode as InstrumentID, EntrustBs as Direction, EntrustAmount as OrderVolume
 * and EntrustPrice as OrderPrice. RequestID and OpStation are not packed here.
 */
namespace Prironor.Api.Ufx.Request.Cmd
{/// <summary>
    /// 接口功能号：338511
    /// 功能简述：查询/添加/修改策略指令
    /// </summary>
    public class Req338511 : T2Conn.IApiReq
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
        /// ExchangeID 
        /// 交易所 
        /// </summary> 
        public string ExchangeType;
        /// <summary> 
        /// InstrumentID 
        /// 证券代码 
        /// </summary> 
        public string EntrustCode;
        /// <summary> 
        /// Direction 
        /// 方向 
        /// </summary> 
        public char EntrustBs;
        /// <summary> 
        /// OrderVolume 
        /// 委托数量 
        /// </summary> 
        public double EntrustAmount;
        /// <summary> 
        /// OrderPrice 
        /// 委托价格 
        /// </summary> 
        public double EntrustPrice;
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
        /// All AddField calls must come before the AddValue calls. Adding or moving a field needs a
        /// value at the same position, or every later value shifts into the wrong field.
        /// </summary>
        public void InitParams(Comm.IT2Packer packer, Comm.IT2DataHandler t2 = null)
        {
            // Each typed field is declared with the same 16000000 width and 4 scale arguments.
            packer.AddField(nameof(UserID), Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(nameof(TradeAddress), Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("StrategyID", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(nameof(ProdAccount), Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(nameof(CombiNo), Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(nameof(TraderId), Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("ExchangeID", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("InstrumentID", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField("Direction", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddField("OrderVolume", Comm.T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
            packer.AddField("OrderPrice", Comm.T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
            // The raw field's declared length comes from ExtraParamLen, which is set separately
            // from ExtraParam, so both need to be filled together.
            packer.AddFieldRaw("ExtraParam", ExtraParamLen);
            packer.AddValue(UserID);
            packer.AddValue(TradeAddress);
            // StrategyType fills the third slot, declared as StrategyID.
            packer.AddValue(StrategyType);
            packer.AddValue(ProdAccount);
            packer.AddValue(CombiNo);
            packer.AddValue(TraderId);
            packer.AddValue(ExchangeType);
            packer.AddValue(EntrustCode);
            // EntrustBs, EntrustAmount and EntrustPrice fill the Direction, OrderVolume and
            // OrderPrice slots in that order.
            packer.AddValue(EntrustBs);
            packer.AddValue(EntrustAmount);
            packer.AddValue(EntrustPrice);
            // The raw bytes go into the ExtraParam field declared last.
            packer.AddValue(ExtraParam);
        }

        /// <summary>
        /// 功能号
        /// </summary>
        public int FunctionID { get { return 338511; } }


    }
}
