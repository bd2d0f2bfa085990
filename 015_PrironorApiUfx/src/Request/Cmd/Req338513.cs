/*
 * Builds the packet for function 338513, a child-order query filtered by user, strategy, product,
 * combination, trader, fund account, order ID and run status. InitParams declares nine fields and
 * then adds nine values in the same order; the value at each position fills the field at that
 * position. StrategyType is sent as StrategyID. There is no raw field here, and RequestID and
 * OpStation are not packed.
 */
namespace Prironor.Api.Ufx.Request.Cmd
{/// <summary>
    /// 接口功能号：338513
    /// 功能简述：查询子单
    /// </summary>
    public class Req338513 : T2Conn.IApiReq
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
        /// AccountID 
        /// 资金账户 
        /// </summary> 
        public string AccountID;
        /// <summary> 
        /// CmdID 
        /// 指令ID 
        /// </summary> 
        public string CmdID;
        /// <summary> 
        /// CmdRunStatus 
        /// 指令运行状态 
        /// </summary> 
        public char CmdRunStatus;

        /// <summary>
        /// Fields must all be added before the values. Changing the order of one list without the
        /// other puts values under the wrong names.
        /// </summary>
        public void InitParams(Comm.IT2Packer packer, Comm.IT2DataHandler t2 = null)
        {
            packer.AddField(nameof(UserID), Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(nameof(TradeAddress), Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // StrategyID is the wire name for the StrategyType member.
            packer.AddField("StrategyID", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(nameof(ProdAccount), Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(nameof(CombiNo), Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(nameof(TraderId), Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(nameof(AccountID), Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            packer.AddField(nameof(CmdID), Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
            // CmdRunStatus is the only char field, declared last, matching the last value added
            // below.
            packer.AddField(nameof(CmdRunStatus), Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
            packer.AddValue(UserID);
            packer.AddValue(TradeAddress);
            packer.AddValue(StrategyType);
            packer.AddValue(ProdAccount);
            packer.AddValue(CombiNo);
            packer.AddValue(TraderId);
            packer.AddValue(AccountID);
            packer.AddValue(CmdID);
            // The ninth value pairs with the ninth field, CmdRunStatus.
            packer.AddValue(CmdRunStatus);
        }

        /// <summary>
        /// 功能号
        /// </summary>
        public int FunctionID { get { return 338513; } }


    }
}
